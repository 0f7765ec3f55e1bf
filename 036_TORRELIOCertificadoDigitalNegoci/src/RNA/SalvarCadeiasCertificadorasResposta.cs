/*
 * Result of storing chains, echoing the CNPJ and names; the state and update flag keep their
 * initial values in the shown implementation.
 */
namespace TORRELIO.CertificadoDigital.Negocio.RNA
{
    public class SalvarCadeiasCertificadorasResposta
    {
        public EstadoSalvamentoEnum Estado { get; set; }
        public bool Atualizacao { get; set; }
        public string Nome { get; set; }
        public string NomeAmigavel { get; set; }
        public long Cnpj { get; set; }
    }
}
