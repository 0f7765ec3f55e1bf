/*
 * Error body returned by the Pix API: a code, a message and a list of field-level errors.
 */
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.Pix.Api.Dto
{
	public class PixApiRespostaError
	{
		public int Codigo { get; set; }
		public string Mensagem { get; set; }
		public IList<PixRespostaErros> Erros { get ; set; }
	}

	/// <summary>
	/// Describes one rejected field, its error message and the suggested correction.
	/// </summary>
	public class PixRespostaErros 
	{
		public string Campo { get; set; }
		public string MensagemDeErro { get; set; }
		public string Correcao { get; set; }
	}
}
