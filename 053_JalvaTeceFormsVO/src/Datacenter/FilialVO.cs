/*
 * Filial record with legal entity, name, numeric CNPJ, state inscription and a UseEnterpriseInfo
 * flag.
 */
namespace JalvaTec.eForms.VO.Datacenter
{
    public class FilialVO
    {
        public long Id { get; set; }

        public bool UseEnterpriseInfo { get; set; }

        public long LegalEntityId { get; set; }

        public string Name { get; set; }

        public long CNPJ { get; set; }

        public string StateInscription { get; set; }
    }
}
