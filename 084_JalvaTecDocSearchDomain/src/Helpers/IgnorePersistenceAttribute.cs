using System;

namespace JalvaTec.DocSearch.Domain.Helpers
{
    /// <summary>
    /// Marks a value-object member that the NHibernate mapping leaves out.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class IgnorePersistenceAttribute : Attribute
    {
    }
}
