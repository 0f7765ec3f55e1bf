using System;

namespace JalvaTec.Validation.Core
{
    /// <summary>
    /// One validation error: the element it concerns, the exception the validator raised for it,
    /// and a message telling what is wrong.
    /// </summary>
    public abstract class AbstractErrorResult
    {
        public Exception Exception { get; set; }

        public ErrorElement Element { get; set; }

        public abstract string Message { get; }

        public override string ToString()
        {
            return Element == null ? Message : string.Format("{0}: {1}", Element, Message);
        }
    }
}
