/*
 * Request carrying the CNPJ and name that identify a certificate's chains.
 */
namespace TORRELIO.CertificadoDigital.Negocio.RNA.BuscarCadeiasCertificadoras
{
    public class BuscaCadeiasCertificadorasRequisicao
    {
        public long Cnpj { get; set; }

        public string Nome { get; set; }
    }
}
