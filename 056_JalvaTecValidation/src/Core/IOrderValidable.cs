/*
 * Declares a single parameterless void check that takes no input and returns nothing.
 */
using JalvaTec.Validation.Xml;

namespace JalvaTec.Validation.Core
{
    public interface IOrderValidable
    {
        void ValidateOrder();
    }
}
