/*
 * Token request fields named as OAuth form keys; GerarToken copies each one into the posted form.
 */
namespace TORRELIO.PowerBI.NFe.Sdk.Api.Dto.Identity
{
    public class ParametrosIdentityDto
    {
        public string grant_type { get; set; }

        public string client_id { get; set; }

        public string scope { get; set; }

        public string client_secret { get; set; }
    }
}
