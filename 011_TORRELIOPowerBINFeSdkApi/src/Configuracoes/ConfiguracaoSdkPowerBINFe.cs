/*
 * Settings object: the cache lifetime in minutes, used by CachePowerBIImpl, and API base URLs,
 * including the identity URL used for tokens.
 */
namespace TORRELIO.PowerBI.NFe.Sdk.Api.Configuracoes
{
    public class ConfiguracaoSdkPowerBINFe
    {
        public int ArmazenamentoCacheEmMinutos { get; set; }

        public string UrlApiIdentity { get; set; }

        public string UrlApiPowerBINFe { get; set; }

        public string UrlApiImportacao { get; set; }
    }
}
