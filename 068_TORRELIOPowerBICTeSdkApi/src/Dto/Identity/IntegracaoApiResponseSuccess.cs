/*
 * Carries a CNPJ together with a client identifier and a client secret.
 */
namespace TORRELIO.PowerBI.CTe.Sdk.Api.Dto.Identity
{
    public class IntegracaoApiResponseSuccess
    {
        public string Cnpj { get; set; }
        public string ClientSecret { get; set; }
        public string ClientIdentifier { get; set; }
    }
}
