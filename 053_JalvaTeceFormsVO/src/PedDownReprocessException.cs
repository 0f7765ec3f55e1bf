/*
 * Exception type deriving from ApplicationException with the usual message and inner-exception
 * constructors plus a protected constructor taking SerializationInfo and StreamingContext; it adds
 * no members of its own.
 */
using System;
using System.Runtime.Serialization;

namespace JalvaTec.eForms.VO
{
    public class PedDownReprocessException : ApplicationException
    {
        #region Public Constructors

        public PedDownReprocessException() { }
        public PedDownReprocessException(string message) : base(message) { }
        public PedDownReprocessException(string message, Exception innerException) : base(message, innerException) { }
        protected PedDownReprocessException(
          SerializationInfo info,
          StreamingContext context) { }

        #endregion Public Constructors
    }
}
