using FluentNHibernate;
using FluentNHibernate.Conventions;
using System;

namespace JalvaTec.eForms.New.Mappings.Conventions
{
    /// <summary>
    /// Classe responsável por tratar todas as colunas que possuem valores provindos de Enumerators.
    /// </summary>
    public class EnumPropertiesConvention : IPropertyConvention, IPropertyConventionAcceptance
    {
        /// <summary>
        /// Método onde é aplicada a convenção na criação dos mapeamentos das entidades seguindo o criterio passado 
        /// no <see cref="Accept"/>.
        /// </summary>
        /// <param name="instance">Instancia de uma propriedade de um objeto de negócio.</param>
        public void Apply(FluentNHibernate.Conventions.Instances.IPropertyInstance instance)
        {
            // Mapping the enum type itself as the custom type makes NHibernate store the enum by
            // its NHibernate enum handling rather than as a plain string property.
            instance.CustomType(instance.Property.PropertyType);
        }

        /// <summary>
        /// Método onde é definido o critério para a aplicação da convenção para cada entidade/mapeamento. 
        /// </summary>
        /// <param name="criteria">Critério de aceitação, define para todas as propriedades, que serão usadas 
        /// para elas aplicar esta convenção.</param>
        public void Accept(FluentNHibernate.Conventions.AcceptanceCriteria.IAcceptanceCriteria<FluentNHibernate.Conventions.Inspections.IPropertyInspector> criteria)
        {
            // IsSubclassOf(typeof(Enum)) matches concrete enum types only; nullable enums such as
            // int? style Nullable<MyEnum> are not subclasses of Enum and are skipped.
            criteria.Expect(x => x.Property.PropertyType.IsSubclassOf(typeof(Enum)));
        }
    }
}
