/*
 * Declares FormsException, a ConnectorException whose three constructors forward message and inner
 * exception unchanged to the base.
 */
using System;

namespace JalvaTec.Services.Business.Processor.Core
{
    public class FormsException : ConnectorException
    {
        public FormsException() : base() { }
        public FormsException(string message) : base(message) { }
        public FormsException(string message, Exception innerException) : base(message, innerException) { }
    }
}
