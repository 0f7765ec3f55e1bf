/*
 * Shape of the identity API's token reply; expires_in arrives as a string and is converted to
 * seconds by the token code.
 */
namespace TORRELIO.PowerBI.NFe.Sdk.Api.Dto.Identity
{
    using Newtonsoft.Json;

    public class IdentityApiResponseSuccess
    {
        [JsonProperty("access_token")]
        public string AcessToken { get; set; }

        [JsonProperty("expires_in")]
        public string Expire { get; set; }
    }
}
