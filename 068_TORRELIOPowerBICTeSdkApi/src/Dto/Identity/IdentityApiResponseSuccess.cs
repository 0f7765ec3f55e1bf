/*
 * Maps the identity API's success JSON: JsonProperty binds access_token and expires_in to these
 * properties, with expires_in kept as a string.
 */
using Newtonsoft.Json;

namespace TORRELIO.PowerBI.CTe.Sdk.Api.Dto.Identity
{
    public class IdentityApiResponseSuccess
    {
        [JsonProperty("access_token")]
        public string AcessToken { get; set; }
        [JsonProperty("expires_in")]
        public string Expire { get; set; }
    }
}
