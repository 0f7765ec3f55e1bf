/*
 * Declares a single parameterless void type check with no return value.
 */
using JalvaTec.Validation.Xml;

namespace JalvaTec.Validation.Core
{
    public interface ITypeValidable
    {
        void ValidateType();
    }
}
