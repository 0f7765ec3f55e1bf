using FluentNHibernate.Mapping;
using JalvaTec.eForms.New.Core.Business.Model.VO.Cold;
using JalvaTec.eForms.New.Core.Business.Model.VO.Entry;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Mappings.Abstract;
namespace JalvaTec.eForms.New.Mappings.Entry
{
	/// <summary>
	/// Classe de mapeamento de base de dados para objeto do modelo.
	/// Responsável por definir o mapeamento das propriedades do objeto de negócio para as colunas da tabela no database.
	/// </summary>
	public class EntryExecutorVOMap : AbstractMap<EntryExecutorVO>
	{
		/// <summary>
		/// Construtor de mapeamento em que são especificadas as associações entre as propriedades do objeto no modelo/objeto de negócio e as colunas da tabela em banco de dados.
		/// </summary>
		public EntryExecutorVOMap()
		{
			Table("TBENTRYEXECUTOR");

			// No Column is given, so the identifier column name comes from the default or a
			// convention.
			Id(x => x.Id).GeneratedBy.Native("TBENTRYEXECUTOR_SEQ");
			Map(x => x.Name).Length(50).Not.Nullable();
			Map(x => x.JobPriority).Not.Nullable();

			// Both references are nullable and never cascade, so an executor can exist without an
			// instance, and deleting it leaves instances intact.
			References<ColdInstanceVO>(x => x.ColdInstance).Column("COLDINSTANCEID").Cascade.None();
			References<EntryInstanceVO>(x => x.EntryInstance).Column("ENTRYINSTANCEID").Cascade.None();
			Map(x => x.VersionDll).Column("VERSIONDLL");
			// Inverse puts the foreign key under the job side's control, while Cascade.All saves
			// and deletes jobs together with their executor.
			HasMany(x => x.TorrelioJobs).KeyColumn("ENTRYEXECUTORID").Inverse().Cascade.All();

            // The entity sits in the shared Configuration cache region, so direct database edits
            // may stay invisible until that region is evicted.
            Cache.ReadWrite().Region("Configuration").IncludeAll();
        }
	}
}
