using System;

namespace JalvaTec.Validation.Core
{
    /// <summary>
    /// Thrown by a check that found an error; carries the error result to the validator.
    /// </summary>
    public class ValidationException : Exception
    {
        public ValidationException(AbstractErrorResult result)
            : base(result == null ? null : result.Message)
        {
            Result = result;
        }

        public AbstractErrorResult Result { get; private set; }
    }
}
