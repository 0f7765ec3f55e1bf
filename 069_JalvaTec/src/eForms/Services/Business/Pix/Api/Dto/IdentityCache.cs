/*
 * Per-CNPJ record of client credentials together with the current token and its expiry time.
 */
using System;

namespace JalvaTec.eForms.Services.Business.Pix.Api.Dto
{
	public class IdentityCache
	{
		public string Cnpj { get; set; }
		public string ClientId { get; set; }
		public string Secret { get; set; }
		public string Token { get; set; }
		public DateTime TokenExpire { get; set; }
	}
}
