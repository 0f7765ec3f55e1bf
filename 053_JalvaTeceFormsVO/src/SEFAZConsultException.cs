/*
 * Exception type deriving from ApplicationException; its constructors forward message and inner
 * exception to the base, and a protected constructor takes SerializationInfo and StreamingContext.
 */
using System;
using System.Runtime.Serialization;

namespace JalvaTec.eForms.VO
{
    public class SEFAZConsultException : ApplicationException
    {
        public SEFAZConsultException()
        {
        }

        public SEFAZConsultException(string message) : base(message)
        { }

        public SEFAZConsultException(string message, Exception innerException)
                : base(message, innerException)
        {
        }
        protected SEFAZConsultException(
           SerializationInfo info,
           StreamingContext context) { }
    }
}
