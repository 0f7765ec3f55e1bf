using System;

namespace TORRELIO.Space.Base.Domain.Exceptions
{
    /// <summary>A rule of the business was broken; ErrorCode tells the kind (BadRequest by default).</summary>
    [Serializable]
    public class BusinessException : Exception
    {
        public ErrorCodes ErrorCode { get; }

        public BusinessException(ErrorCodes errorCode = ErrorCodes.BadRequest, string message = null) : base(message)
        {
            ErrorCode = errorCode;
        }

        public BusinessException(string message) : this(ErrorCodes.BadRequest, message)
        {
        }
    }
}
