/*
 * Specialises EFormsException for processing failures; Process in the manifest-event processor
 * wraps unexpected errors in it before rethrowing.
 */
using System;

namespace JalvaTec.eForms.Services.Business.Processor.Core
{
    public class EntryException : EFormsException
    {
        public EntryException()
        {
        }

        public EntryException(String message) : base(message)
        {
        }

        public EntryException(String message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

}
