/*
 * Declares ColdException, a ConnectorException whose three constructors forward message and inner
 * exception unchanged to the base.
 */
using System;

namespace JalvaTec.Services.Business.Processor.Core
{
    public class ColdException : ConnectorException
    {
        public ColdException() : base() { }
        public ColdException(string message) : base(message) { }
        public ColdException(string message, Exception innerException) : base(message, innerException) { }
    }
}
