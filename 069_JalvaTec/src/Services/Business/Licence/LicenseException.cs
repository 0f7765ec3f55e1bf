/*
 * Exception type for license-check failures, offering the standard constructors that forward
 * message and inner exception to ApplicationException.
 */
using System;

namespace JalvaTec.Services.Business.Licence
{
	public class LicenseException : ApplicationException
	{
		public LicenseException()
		{
		}
	
		public LicenseException(string message) : base(message)
		{
		}

		public LicenseException(string message, System.Exception innerException) : base(message, innerException)
		{
		}
	}
}
