using FluentNHibernate.Mapping;
using JalvaTec.eForms.New.Core.Business.Model.VO.Entry;
using JalvaTec.eForms.New.Mappings.Abstract;
namespace JalvaTec.eForms.New.Mappings.Entry
{
	/// <summary>
	/// Classe de mapeamento de base de dados para objeto do modelo.
	/// Responsável por definir o mapeamento das propriedades do objeto de negócio para as colunas da tabela no database.
	/// </summary>
	public class InvalidEntryDocumentVOMap : AbstractMap<InvalidEntryDocumentVO>
	{
		/// <summary>
		/// Construtor de mapeamento em que são especificadas as associações entre as propriedades do objeto no modelo/objeto de negócio e as colunas da tabela em banco de dados.
		/// </summary>
		public InvalidEntryDocumentVOMap()
		{
			Table("TBINVALIDENTRYDOCUMENT");

			Id(x => x.Id).Column("INVALIDENTRYDOCID").GeneratedBy.Native("TBINVALIDENTRYDOCUMENT_SEQ");
			// Every rejected entry must point at an existing job; Cascade.None leaves the job
			// untouched on save or delete.
			References(x => x.Job).Column("JOBID").Cascade.None().Not.Nullable();
			Map(x => x.EntryDate).Not.Nullable();
			// The property names differ from the columns, so ORIGINKIND and MSGCODE are given
			// explicitly.
			Map(x => x.Kind).Column("ORIGINKIND").Not.Nullable();
			Map(x => x.RejectMessageCode).Column("MSGCODE").Not.Nullable();
			Map(x => x.EntryTitle).Length(255).Not.Nullable();
			Map(x => x.FileName).Length(255).Not.Nullable();
			// Unlike the other text columns, the sender has no nullability constraint, since not
			// every origin has an email.
			Map(x => x.EmailSender).Length(255);
			Map(x => x.FilePath).Length(255).Not.Nullable();
		}
	}
}
