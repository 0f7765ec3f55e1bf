using FluentNHibernate.Mapping;
using JalvaTec.eForms.New.Core.Business.Model.VO.Cold;
using JalvaTec.eForms.New.Core.Business.Model.VO.Entry;
using JalvaTec.eForms.New.Mappings.Abstract;
namespace JalvaTec.eForms.New.Mappings.Entry
{
	/// <summary>
	/// Classe de mapeamento de base de dados para objeto do modelo.
	/// Responsável por definir o mapeamento das propriedades do objeto de negócio para as colunas da tabela no database.
	/// </summary>
	public class EntryInstanceVOMap : AbstractMap<EntryInstanceVO>
	{
		/// <summary>
		/// Construtor de mapeamento em que são especificadas as associações entre as propriedades do objeto no modelo/objeto de negócio e as colunas da tabela em banco de dados.
		/// </summary>
		public EntryInstanceVOMap()
		{
			Table("TBENTRYINSTANCE");

			Id(x => x.Id).GeneratedBy.Native("TBENTRYINSTANCE_SEQ");
			Map(x => x.Name).Length(50).Not.Nullable();
			Map(x => x.Registered).Nullable();
			Map(x => x.ServiceName).Length(50).Not.Nullable();
			Map(x => x.ControlId).Nullable();
			// Cascade.All with Inverse means deleting an instance deletes its executors, and each
			// executor must set EntryInstance itself for the key to be written.
			HasMany(x => x.EntryExecutors).KeyColumn("ENTRYINSTANCEID").Inverse().Cascade.All();

            // Cached read-write in the Configuration region, like the executors it owns.
            Cache.ReadWrite().Region("Configuration").IncludeAll();
        }
	}
}
