/*
 * Declares parameterless void checks on a number's fraction digits and total digits.
 */
using JalvaTec.Validation.Xml;

namespace JalvaTec.Validation.Core
{
    public interface INumberValidable
    {
        void ValidateFractionDigits();

        void ValidateTotalDigits();
    }
}
