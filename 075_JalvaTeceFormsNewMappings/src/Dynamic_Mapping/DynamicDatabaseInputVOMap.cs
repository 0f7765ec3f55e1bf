using FluentNHibernate.Mapping;
using JalvaTec.eForms.New.Core.Business.Model.VO.Dynamic;
using JalvaTec.eForms.New.Mappings.Abstract;

namespace JalvaTec.eForms.New.Mappings.Dynamic_Mapping
{
    /// <summary>
    /// Classe de mapeamento de base de dados para objeto do modelo.
    /// Responsável por definir o mapeamento das propriedades do objeto de negócio para as colunas da tabela no database.
    /// </summary>
    public class DynamicDatabaseInputVOMap : AbstractMap<DynamicDatabaseInputVO>
    {
        /// <summary>
        /// Construtor de mapeamento em que são especificadas as associações entre as propriedades do objeto no modelo/objeto de negócio e as colunas da tabela em banco de dados.
        /// </summary>
        public DynamicDatabaseInputVOMap()
        {
            // With neither Table nor a generator given, the table name and sequence have to come
            // from conventions such as SequenceToDynamicTableConvention added at runtime.
            Id(x => x.Id);
            Map(x => x.DocumentData).Not.Nullable();
            Map(x => x.Status).Not.Nullable();
            Map(x => x.JobKey).Column("JOB").Length(30).Nullable();
            Map(x => x.DocumentUser).Length(30).Nullable();
            // Kind is nullable here, unlike in DatabaseInputVOMap, so rows without a kind are
            // accepted.
            Map(x => x.Kind).Nullable();
        }
    }
}
