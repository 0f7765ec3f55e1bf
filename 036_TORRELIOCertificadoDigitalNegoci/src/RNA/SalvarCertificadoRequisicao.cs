/*
 * Input for saving a PFX; CnpjCompleto picks the full CNPJ over the CNPJ root as the key.
 */
namespace TORRELIO.CertificadoDigital.Negocio.RNA
{
    public class SalvarCertificadoRequisicao
    {
        public bool CnpjCompleto { get; set; }
        public bool Nome { get; set; }
        public byte[] DadosDoPfx { get; set; }
        public string Senha { get; set; }
    }
}
