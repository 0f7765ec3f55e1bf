/*
 * Enterprise record in which CNPJ is held as a long, so leading zeros are not kept.
 */
namespace JalvaTec.eForms.VO.Datacenter
{
    public class EnterpriseDcVO
    {
        public long Id { get; set; }

        public long WebservicesID { get; set; }

        public long LegalEntityId { get; set; }

        public string Name { get; set; }

        public long CNPJ { get; set; }

        public string StateInscription { get; set; }
    }
}
