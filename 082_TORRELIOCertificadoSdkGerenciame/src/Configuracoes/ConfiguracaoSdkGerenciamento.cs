/*
 * Holds the SDK settings: a cache duration in minutes and the certificate API base URL.
 */
namespace TORRELIO.Certificado.Sdk.Gerenciamento.Configuracoes
{
    public class ConfiguracaoSdkGerenciamento
    {
        public int ArmazenamentoCacheEmMinutos { get; set; }

        public string UrlApiCertificado { get; set; }
    }
}
