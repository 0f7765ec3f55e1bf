using FluentNHibernate.Conventions;
using System;

namespace JalvaTec.eForms.New.Mappings.Conventions.SQL_Server
{

    /// <summary>
    /// Classe responsável por gerenciar o tratamento de toda as propriedades  do tipo System.String,
    ///  para o banco de dados SqlServer.
    /// </summary>
    public class SQLStringPropertiesConvention : IPropertyConvention
    {
        /// <summary>
        /// Método que aplica a alteração do tipo (System.String -> nvarchar(max))
        /// </summary>
        /// <param name="instance">Instância do objeto a ser tratado.</param>
        public void Apply(FluentNHibernate.Conventions.Instances.IPropertyInstance instance)
        {
            // Only exact System.String properties are affected, and every one becomes
            // nvarchar(max) whatever Length the map sets.
            if (instance.Property.PropertyType == typeof(String))
            {
                // StringClob lets NHibernate send values longer than the usual parameter size
                // limit.
                instance.CustomType("StringClob");
                instance.CustomSqlType("nvarchar(max)");
            }
        }
    }
}
