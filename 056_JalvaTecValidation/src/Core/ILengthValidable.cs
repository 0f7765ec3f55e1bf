/*
 * Declares three parameterless void length checks, so any outcome is reported without a return
 * value.
 */
using JalvaTec.Validation.Xml;

namespace JalvaTec.Validation.Core
{
    public interface ILengthValidable
    {
        void ValidateLength();

        void ValidateMaxLength();

        void ValidateMinLength();
    }
}
