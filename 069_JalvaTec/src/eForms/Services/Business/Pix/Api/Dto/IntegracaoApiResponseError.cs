/*
 * Error body returned by the integration API: a code, a message and a list of errors.
 */
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.Pix.Api.Dto
{
	public class IntegracaoApiResponseError
	{
		public string ErrorCode { get; set; }
		public string ErrorMessage { get; set; }
		public IList<string> Erros { get; set; }
	}
}
