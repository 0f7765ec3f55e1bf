using FluentNHibernate.Conventions;
using System;

namespace JalvaTec.eForms.New.Mappings.Conventions.Oracle
{

    /// <summary>
    /// Classe responsável por gerenciar o tratamento de toda as propriedades  do tipo System.String,
    ///  para o banco de dados Oracle.
    /// </summary>
    public class OracleStringPropertiesConvention : IPropertyConvention
    {
        /// <summary>
        /// Método que aplica a alteração do tipo (System.String -> NCLOB)
        /// </summary>
        /// <param name="instance">Instância do objeto a ser tratado.</param>
        public void Apply(FluentNHibernate.Conventions.Instances.IPropertyInstance instance)
        {
            // Every string property becomes NCLOB, overriding any Length given in the maps.
            if (instance.Property.PropertyType == typeof(String))
            {
                // StringClob is paired here with a national character column type, which differs
                // from the SQL Server convention.
                instance.CustomType("StringClob");
                instance.CustomSqlType("NCLOB");
            }
        }
    }
}
