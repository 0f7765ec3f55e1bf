/*
 * Contract for entities identified by a settable 64-bit long Id.
 */
namespace TORRELIO.Space.Base.Domain.SharedKernel
{
    public interface IEntity
    {
        long Id { get; set; }
    }
}
