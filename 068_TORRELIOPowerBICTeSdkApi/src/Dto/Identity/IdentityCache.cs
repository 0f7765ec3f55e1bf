/*
 * Cached identity record for one company: its CNPJ, client credentials, the issued token and when
 * that token expires.
 */
using System;

namespace TORRELIO.PowerBI.CTe.Sdk.Api.Dto.Identity
{
    public class IdentityCache
    {
        public string Cnpj { get; set; }
        public string ClientId { get; set; }
        public string Secret { get; set; }
        public string Token { get; set; }
        /// <summary>
        /// Expiry of the token itself, separate from the cache entry's AbsoluteExpiration set in
        /// AdicionaEmCache.
        /// </summary>
        public DateTime TokenExpire { get; set; }
    }
}
