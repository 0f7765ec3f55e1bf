using FluentNHibernate.Mapping;
using JalvaTec.eForms.New.Core.Business.Model.VO.Cold;
using JalvaTec.eForms.New.Core.Business.Model.VO.Entry;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Mappings.Abstract;
namespace JalvaTec.eForms.New.Mappings.Entry
{
	/// <summary>
	/// Classe de mapeamento de base de dados para objeto do modelo.
	/// Responsável por definir o mapeamento das propriedades do objeto de negócio para as colunas da tabela no database.
	/// </summary>
	public class EntryDocumentVOMap : AbstractMap<EntryDocumentVO>
	{
		/// <summary>
		/// Construtor de mapeamento em que são especificadas as associações entre as propriedades do objeto no modelo/objeto de negócio e as colunas da tabela em banco de dados.
		/// </summary>
		public EntryDocumentVOMap()
		{
			// A document cannot be stored without its log document; the sequence name follows the
			// TABLE_SEQ pattern used elsewhere.
			Table("TBENTRYDOCUMENT");

			Id(x => x.Id).Column("ENTRYDOCUMENTID").GeneratedBy.Native("TBENTRYDOCUMENT_SEQ");
			// Length 60 bounds the generated column, so longer corporate names fail on insert
			// unless truncated first.
			Map(x => x.CorporateName).Length(60).Nullable();
			Map(x => x.TotalValue).Nullable();
			Map(x => x.TotalValueDFe).Nullable();

			Map(x => x.CnpjDest).Nullable();
			// Not.Nullable plus Cascade.None requires a persisted log document to be attached
			// before save.
			References<LogDocumentVO>(x => x.LogDocument).Column("LOGDOCID").Cascade.None().Not.Nullable();

			// The string, base, order and check-digit parts sit beside CnpjDest and are all
			// nullable, so rows may carry only the combined value.
			Map(x => x.CnpjDestStr).Nullable();
			Map(x => x.CnpjDestBase).Nullable();
			Map(x => x.CnpjDestOrdem).Nullable();
			Map(x => x.CnpjDestDv).Nullable();
		}
	}
}
