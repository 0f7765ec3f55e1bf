/*
 * Base exception for this processing layer, derived from ApplicationException; its three
 * constructors pass the message and inner exception straight to the base.
 */
using System;

namespace JalvaTec.eForms.Services.Business.Processor.Core
{
    public class EFormsException : ApplicationException
    {
        public EFormsException()
        {
        }

        public EFormsException(String message) : base(message)
        {
        }

        public EFormsException(String message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
