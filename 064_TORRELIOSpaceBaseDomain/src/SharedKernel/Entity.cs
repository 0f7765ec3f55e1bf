namespace TORRELIO.Space.Base.Domain.SharedKernel
{
    /// <summary>
    /// Base of the aggregates kept by the repositories. The long identity of IEntity is implemented
    /// explicitly, so an aggregate may declare its own public Id of another type (e.g. Guid).
    /// </summary>
    public abstract class Entity : IEntity
    {
        long IEntity.Id { get; set; }
    }
}
