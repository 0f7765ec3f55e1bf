/*
 * Success body from the integration API, giving a CNPJ's client identifier and secret.
 */
namespace JalvaTec.eForms.Services.Business.Pix.Api.Dto
{
    public class IntegracaoApiResponseSuccess
    {
          public string Cnpj { get; set; }
          public string ClientSecret { get; set; }
          public string ClientIdentifier { get; set; }
    }
}
