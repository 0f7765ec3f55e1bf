/*
 * An ApplicationException subclass whose three constructors just forward their arguments to the
 * base constructors.
 */
using System;

namespace JalvaTec.eForms.VO
{
    public class MissingCertificateException : ApplicationException
    {
        public MissingCertificateException() : base() { }
        public MissingCertificateException(string message) : base(message) { }
        /// <summary>
        /// Wraps a caught exception, which callers can read back as InnerException.
        /// </summary>
        public MissingCertificateException(string message, Exception innerException) : base(message, innerException) { }
    }
}
