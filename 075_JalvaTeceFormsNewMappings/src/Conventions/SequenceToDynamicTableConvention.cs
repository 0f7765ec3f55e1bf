using FluentNHibernate.Conventions;

namespace JalvaTec.eForms.New.Mappings.Conventions
{
    /// <summary>
    /// Classe responsável por definir o campo de identificação de forma genérica para todas
    /// as entidades, sendo necessário apenas passar o nome da tabela, pois esta convenção
    /// da como sequence {tableName}_SEQ. Caso a coluna não siga esta nomenclatura,
    /// deve-se resolver isto no mapeamento da classe individualmente.
    /// </summary>
    public class SequenceToDynamicTableConvention : IIdConvention
    {
        /// <summary>
        /// An instance is bound to one table; a separate convention has to be built per dynamic
        /// table.
        /// </summary>
        string _tableName = string.Empty;

        public SequenceToDynamicTableConvention(string tableName)
        {
            _tableName = tableName;
        }

        public void Apply(FluentNHibernate.Conventions.Instances.IIdentityInstance instance)
        {
            // For example, table "TBDYNAMIC" gives sequence "TBDYNAMIC_SEQ"; this overrides any
            // generator on every identifier the convention is applied to.
            instance.GeneratedBy.Native(_tableName + "_SEQ");
        }
    }
}
