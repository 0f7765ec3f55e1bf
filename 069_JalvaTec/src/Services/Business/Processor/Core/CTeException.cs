/*
 * Declares CTeException, a ConnectorException whose three constructors forward message and inner
 * exception unchanged to the base.
 */
using System;

namespace JalvaTec.Services.Business.Processor.Core
{
    public class CTeException : ConnectorException
    {
        public CTeException() : base() { }
        public CTeException(string message) : base(message) { }
        public CTeException(string message, Exception innerException) : base(message, innerException) { }
    }
}
