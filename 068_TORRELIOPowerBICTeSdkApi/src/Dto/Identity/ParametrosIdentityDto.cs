/*
 * Token request fields whose lowercase names match the OAuth 2.0 token request parameters
 * grant_type, client_id, scope and client_secret.
 */
namespace TORRELIO.PowerBI.CTe.Sdk.Api.Dto.Identity
{
    public class ParametrosIdentityDto
    {
        public string grant_type{ get; set; }
        public string client_id { get; set; }
        public string scope { get; set; }
        public string client_secret { get; set; }
    }
}
