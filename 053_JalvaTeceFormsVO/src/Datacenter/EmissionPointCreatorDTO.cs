/*
 * Carries the data for creating an emission point and its formularies; both start non-null through
 * their initializers. FilialName, FilialCNPJ and FilialIE describe a filial to create, alongside
 * the CreateNewFilial flag.
 */
using System.Collections.Generic;

namespace JalvaTec.eForms.VO.Datacenter
{
    public class EmissionPointCreatorDTO
    {
        public EmissionPointVO EmissionPoint { get; set; } = new EmissionPointVO();

        public List<DCFormularyVO> Formularies { get; set; } = new List<DCFormularyVO>();

        public long EnterpriseId { get; set; }

        public long FilialId { get; set; }

        public bool CreateNewFilial { get; set; }

        public bool UseEnterpriseLegalEntity { get; set; }

        public long EnterpriseLegalEntityId { get; set; }

        public long FilialParametersId { get; set; }

        public long WebServicesId { get; set; }
        // Caso decida criar uma filial
        public string FilialName { get; set; }

        public string FilialCNPJ { get; set; }

        public string FilialIE { get; set; }
    }
}
