using FluentNHibernate.Mapping;

namespace JalvaTec.eForms.New.Mappings.Abstract
{
    /// <summary>
    /// Base of the entity mappings: each one names its table, identifier and columns.
    /// </summary>
    public abstract class AbstractMap<T> : ClassMap<T>
    {
    }

    /// <summary>
    /// Base of the subclass mappings of a single-table hierarchy (DiscriminatorValue and the
    /// subclass's own columns).
    /// </summary>
    public abstract class AbstractSubclassMap<T> : SubclassMap<T>
    {
    }
}
