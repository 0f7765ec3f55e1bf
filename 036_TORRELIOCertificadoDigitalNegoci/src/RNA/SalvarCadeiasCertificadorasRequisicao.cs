/*
 * Input for storing chains: the PFX and its password, the CNPJ and names to file the chains under,
 * and whether to delete old rows first.
 */
namespace TORRELIO.CertificadoDigital.Negocio.RNA
{
    public class SalvarCadeiasCertificadorasRequisicao
    {
        public long Cnpj { get; set; }
        public string Nome { get; set; }
        public string NomeAmigavel { get; set; }
        public byte[] DadosDoPfx { get; set; }
        public string Senha { get; set; }
        public bool Atualizacao { get; set; }
    }
}
