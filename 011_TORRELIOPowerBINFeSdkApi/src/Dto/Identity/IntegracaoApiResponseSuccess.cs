/*
 * Plain data holder pairing a CNPJ with a client identifier and secret.
 */
namespace TORRELIO.PowerBI.NFe.Sdk.Api.Dto.Identity
{
    public class IntegracaoApiResponseSuccess
    {
        public string Cnpj { get; set; }

        public string ClientSecret { get; set; }

        public string ClientIdentifier { get; set; }
    }

}
