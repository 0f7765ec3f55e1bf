using FluentNHibernate.Mapping;
using JalvaTec.eForms.New.Core.Business.Model.Database;
using JalvaTec.eForms.New.Mappings.Abstract;

namespace JalvaTec.eForms.New.Mappings.Database
{
    /// <summary>
    /// Classe de mapeamento de base de dados para objeto do modelo.
    /// Responsável por definir o mapeamento das propriedades do objeto de negócio para as colunas da tabela no database.
    /// </summary>
    public class DatabaseInputVOMap : AbstractMap<DatabaseInputVO>
    {
        /// <summary>
        /// Construtor de mapeamento em que são especificadas as associações entre as propriedades do objeto no modelo/objeto de negócio e as colunas da tabela em banco de dados.
        /// </summary>
        public DatabaseInputVOMap()
        {
            Table("TBDATABASEINPUT");

            Id(x => x.Id).GeneratedBy.Native("TBDATABASEINPUT_SEQ");
            Map(x => x.DocumentData).Not.Nullable();
            Map(x => x.Status).Not.Nullable();
            // JobKey maps to column JOB and is capped at 30 characters, as is DocumentUser.
            Map(x => x.JobKey).Column("JOB").Length(30).Nullable();
            Map(x => x.DocumentUser).Length(30).Nullable();
            // Unlike the dynamic input map, Kind is mandatory here.
            Map(x => x.Kind).Not.Nullable();

            // Input rows are cached in the Configuration region, so status changes written
            // directly to the table may go unseen by cached sessions.
            Cache.ReadWrite().Region("Configuration").IncludeAll();
        }
    }
}
