/*
 * Settings for the SDK: the cache lifetime in minutes (adjusted in CachePowerBIImpl) and the base
 * URLs of the identity and PowerBI CTe APIs.
 */
namespace TORRELIO.PowerBI.CTe.Sdk.Api.Configuracoes
{
    public class ConfiguracaoSdkPowerBICTe
    {
        public int ArmazenamentoCacheEmMinutos { get; set; }
        public string UrlApiIdentity { get; set; }
        public string UrlApiPowerBICTe { get; set; }
    }
}
