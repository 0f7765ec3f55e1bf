/*
 * Exception that carries a Pix API error response: its code, its message, and the field errors.
 */
using JalvaTec.eForms.Services.Business.Pix.Api.Dto;
using System;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.Pix.Api.Exceptions
{
	public class PixHttpException : Exception
	{
		public int Codigo { get; set; }
		public string Mensagem { get; set; }
		public IList<PixRespostaErros> Erros { get; set; }

		/// <summary>
		/// The message is passed to the base Exception and also stored in Mensagem.
		/// </summary>
		public PixHttpException(int codigo, string mensagem, IList<PixRespostaErros> erros) : base(mensagem)
		{
			Codigo = codigo;
			Mensagem = mensagem;
			Erros = erros;
		}
	}
}
