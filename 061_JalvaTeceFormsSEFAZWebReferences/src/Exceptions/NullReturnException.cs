/*
 * Signals a missing web service reply: WSHelper.VerifyWSReturn throws it with a fixed message
 * whenever the reply node it checks is null.
 */
using System;

namespace JalvaTec.eForms.SEFAZ.WebReferences.Exceptions
{
    /// <summary>
    /// Exceção para o retorno nulo do WebService
    /// </summary>
    public class NullReturnException : ApplicationException
    {
        public NullReturnException()
        {
        }

        public NullReturnException(string message)
            : base(message)
        {
        }

        public NullReturnException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
