/*
 * Plain holder for the Cnpj and CnpjStr strings and the nullable CnpjBase, CnpjOrdem and CnpjDv
 * values, with no logic or validation.
 */
namespace JalvaTec.eForms.Services.Business.Processor.Core
{
    public class CNPJCPFAlfanumerico
    {
        public string Cnpj { get; set; }

        public string CnpjStr { get; set; }

        public long? CnpjBase { get; set; }

        public int? CnpjOrdem { get; set; }

        public byte? CnpjDv { get; set; }
    }
}
