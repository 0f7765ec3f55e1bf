/*
 * Declares NFeException, a ConnectorException whose three constructors forward message and inner
 * exception unchanged to the base.
 */
using System;

namespace JalvaTec.Services.Business.Processor.Core
{
    public class NFeException : ConnectorException
    {
        public NFeException() : base() { }
        public NFeException(string message) : base(message) { }
        public NFeException(string message, Exception innerException) : base(message, innerException) { }
    }
}
