/*
 * Contract for objects that check their own state and report the outcome as a bool.
 */
namespace JallaTec.Infra.Validation
{
    public interface IValidationEntity
    {
        bool Validate();
    }
}
