/*
 * Declares parameterless void checks for minimum and maximum occurrence counts.
 */
using JalvaTec.Validation.Xml;

namespace JalvaTec.Validation.Core
{
    public interface IOccurrenceValidable
    {
        void ValidateMinOccurs();

        void ValidateMaxOccurs();
    }
}
