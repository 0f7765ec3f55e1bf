/*
 * Exception for integration API failures that also exposes the message as ErrorMessage.
 */
using System;

namespace JalvaTec.eForms.Services.Business.Pix.Api.Exceptions
{
	public class IntegracaoHttpException : Exception
	{
		public string ErrorMessage { get; set; }
		public IntegracaoHttpException(string errorMessage) : base(errorMessage)
		{
			ErrorMessage = errorMessage;
		}
	}
}
