/*
 * Declares FilterException, which derives from EFormsException directly, so handlers catching
 * ConnectorException do not catch it.
 */
using System;

namespace JalvaTec.Services.Business.Processor.Core
{
    public class FilterException : JalvaTec.eForms.Services.Business.Processor.Core.EFormsException
    {
        public FilterException() : base() { }
        public FilterException(string message) : base(message) { }
        public FilterException(string message, Exception innerException) : base(message, innerException) { }
    }
}
