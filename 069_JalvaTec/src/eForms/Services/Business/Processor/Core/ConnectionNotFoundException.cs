/*
 * Exception type visible only inside its assembly; each constructor passes the optional message
 * and inner exception straight to System.Exception.
 */
using System;

namespace JalvaTec.eForms.Services.Business.Processor.Core
{
    class ConnectionNotFoundException : Exception
    {
        public ConnectionNotFoundException()
        {
        }

        public ConnectionNotFoundException(string message) : base(message)
        {
        }

        public ConnectionNotFoundException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
