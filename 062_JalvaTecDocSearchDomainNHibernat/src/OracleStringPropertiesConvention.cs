/*
 * Stores every string property as NCLOB through NHibernate's StringClob type; properties of other
 * types are left as the other conventions map them.
 */
using FluentNHibernate.Conventions;
using FluentNHibernate.Conventions.Inspections;
using FluentNHibernate.Conventions.Instances;

namespace JalvaTec.DocSearch.Domain.NHibernate.Context
{
    public class OracleStringPropertiesConvention : IPropertyConvention
    {
        public void Apply(IPropertyInstance instance)
        {
            // The instance is cast to reach the property's declared type, the only test applied.
            if (((IExposedThroughPropertyInspector)instance).Property.PropertyType == typeof(string))
            {
                instance.CustomType("StringClob");
                instance.CustomSqlType("NCLOB");
            }
        }
    }
}
