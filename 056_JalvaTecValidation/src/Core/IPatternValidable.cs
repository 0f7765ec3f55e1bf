/*
 * Declares a single parameterless void pattern check with no return value.
 */
namespace JalvaTec.Validation.Core
{
    public interface IPatternValidable
    {
        void ValidatePattern();
    }
}
