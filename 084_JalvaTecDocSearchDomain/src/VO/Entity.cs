namespace JalvaTec.DocSearch.Domain.VO
{
    /// <summary>
    /// Base of the persisted value objects: 062 maps every subclass in this namespace to the
    /// configured request table, with ProtocolID as the identifier.
    /// </summary>
    public abstract class Entity
    {
    }
}
