/*
 * Enterprise record whose CNPJ is kept as text, unlike the numeric CNPJ in EnterpriseDcVO.
 */
namespace JalvaTec.eForms.VO.Enterprise
{
    public class EnterpriseVO
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string CNPJ { get; set; }
    }
}
