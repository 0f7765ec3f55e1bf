namespace TORRELIO.Space.Base.Domain.SharedKernel
{
    /// <summary>
    /// Base of the aggregates kept by the repositories, with the long identity of IEntity. An
    /// aggregate keyed otherwise (e.g. by a Guid) declares its own Id over it.
    /// </summary>
    public abstract class Entity : IEntity
    {
        public long Id { get; set; }
    }
}
