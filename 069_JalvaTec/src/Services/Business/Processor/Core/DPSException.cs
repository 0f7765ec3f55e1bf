/*
 * Declares DPSException, a ConnectorException whose three constructors forward message and inner
 * exception unchanged to the base.
 */
using System;

namespace JalvaTec.Services.Business.Processor.Core
{
    public class DPSException : ConnectorException
    {
        public DPSException() : base() { }
        public DPSException(string message) : base(message) { }
        public DPSException(string message, Exception innerException) : base(message, innerException) { }
    }
}
