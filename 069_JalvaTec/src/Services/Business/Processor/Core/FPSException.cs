/*
 * Declares FPSException, a ConnectorException whose three constructors forward message and inner
 * exception unchanged to the base.
 */
using System;

namespace JalvaTec.Services.Business.Processor.Core
{
    public class FPSException : ConnectorException
    {
        public FPSException() : base() { }
        public FPSException(string message) : base(message) { }
        public FPSException(string message, Exception innerException) : base(message, innerException) { }
    }
}
