/*
 * Declares four parameterless void bound checks, covering minimum and maximum limits, each
 * inclusive or exclusive.
 */
namespace JalvaTec.Validation.Core
{
    public interface IRangeValidable
    {
        void ValidateMinInclusive();

        void ValidateMinExclusive();

        void ValidateMaxInclusive();

        void ValidateMaxExclusive();
    }
}
