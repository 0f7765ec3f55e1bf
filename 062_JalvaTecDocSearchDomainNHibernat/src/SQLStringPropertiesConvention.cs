/*
 * Maps every string property to an nvarchar(max) column through NHibernate's StringClob type, so
 * text is not cut to a declared column length; other types are untouched.
 */
using FluentNHibernate.Conventions;
using FluentNHibernate.Conventions.Inspections;
using FluentNHibernate.Conventions.Instances;

namespace JalvaTec.DocSearch.Domain.NHibernate.Context
{
    public class SQLStringPropertiesConvention : IPropertyConvention
    {
        public void Apply(IPropertyInstance instance)
        {
            // The cast gives access to the property's declared type, the only test applied.
            if (((IExposedThroughPropertyInspector)instance).Property.PropertyType == typeof(string))
            {
                instance.CustomType("StringClob");
                instance.CustomSqlType("nvarchar(max)");
            }
        }
    }
}
