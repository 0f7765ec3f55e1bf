/*
 * Maps each enum-typed property with its own enum type as the custom NHibernate type. The
 * acceptance criteria limit the convention to those properties.
 */
using FluentNHibernate.Conventions;
using FluentNHibernate.Conventions.AcceptanceCriteria;
using FluentNHibernate.Conventions.Inspections;
using FluentNHibernate.Conventions.Instances;
using System;

namespace JalvaTec.DocSearch.Domain.NHibernate.Context
{
    public class EnumPropertiesConvention : IPropertyConvention, IPropertyConventionAcceptance
    {
        public void Apply(IPropertyInstance instance)
        {
            instance.CustomType(instance.Property.PropertyType);
        }

        public void Accept(IAcceptanceCriteria<IPropertyInspector> criteria)
        {
            // Enum types derive from System.Enum, so they pass; a nullable enum's type is
            // Nullable<T> and does not match.
            criteria.Expect(x => x.Property.PropertyType.IsSubclassOf(typeof(Enum)));
        }
    }
}
