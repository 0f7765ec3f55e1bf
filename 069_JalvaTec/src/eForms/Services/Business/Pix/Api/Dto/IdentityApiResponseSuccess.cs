/*
 * Token response from the identity API, with its field names mapped from snake_case JSON.
 */
using Newtonsoft.Json;

namespace JalvaTec.eForms.Services.Business.Pix.Api.Dto
{
	public class IdentityApiResponseSuccess
	{
		[JsonProperty("access_token")]
		public string AcessToken { get; set; }
		[JsonProperty("expires_in")]
		public string Expire { get; set; }
	}
}
