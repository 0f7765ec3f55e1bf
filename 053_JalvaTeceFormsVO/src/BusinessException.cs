/*
 * Defines a business-rule exception deriving from ApplicationException; its three constructors
 * pass the message and inner exception straight to the base class unchanged.
 */
using System;

namespace JalvaTec.eForms.VO
{
    public class BusinessException : ApplicationException
    {
        #region Public Constructors

        public BusinessException()
        {
        }

        public BusinessException(string message) : base(message)
        { }

        public BusinessException(string message, Exception innerException)
                : base(message, innerException)
        {
        }

        #endregion Public Constructors
    }
}
