/*
 * Per-CNPJ record kept in the memory cache, holding the client credentials and the token with its
 * shortened expiry time.
 */
namespace TORRELIO.PowerBI.NFe.Sdk.Api.Dto.Identity
{
    using System;

    public class IdentityCache
    {
        public string Cnpj { get; set; }

        public string ClientId { get; set; }

        public string Secret { get; set; }

        public string Token { get; set; }

        public DateTime TokenExpire { get; set; }
    }
}
