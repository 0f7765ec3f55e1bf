/*
 * Exception raised for failures when calling the identity API.
 */
using System;

namespace JalvaTec.eForms.Services.Business.Pix.Api.Exceptions
{
	public class IdentityHttpException : Exception
	{
		public IdentityHttpException(string message) : base(message)
		{
		}
	}
}
