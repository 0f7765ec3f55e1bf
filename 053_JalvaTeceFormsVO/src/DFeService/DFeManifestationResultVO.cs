using System;

namespace JalvaTec.eForms.VO.DFeService
{
    /// <summary>
    /// Result of a manifestation sent to the authority. Kind starts as Empty, and InstanceId stays
    /// null when no instance is linked.
    /// </summary>
    public class DFeManifestationResultVO
    {
        public DFeManifestationResultVO()
        {
            this.Kind = DFeReturnKindEnum.Empty;
        }

        public long Id { get; set; }
        public string Cnpj { get; set; }
        public DateTime Date { get; set; }
        public string DocumentKey { get; set; }
        public DFeManifestationStatusEnum Status { get; set; }
        public long? InstanceId { get; set; }
        public string Document { get; set; }
        public DFeReturnKindEnum Kind { get; set; }

        /// <summary>
        /// Indica se o retorno da manifestação deve ser retornado e armazenado para envio ao ERP.
        /// </summary>
        public bool Integrate { get; set; }
    }
}
