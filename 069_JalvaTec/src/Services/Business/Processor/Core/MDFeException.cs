/*
 * Declares MDFeException, a ConnectorException whose three constructors forward message and inner
 * exception unchanged to the base.
 */
using System;

namespace JalvaTec.Services.Business.Processor.Core
{
    public class MDFeException : ConnectorException
    {
        public MDFeException() : base() { }
        public MDFeException(string message) : base(message) { }
        public MDFeException(string message, Exception innerException) : base(message, innerException) { }
    }
}
