/*
 * Maps LogDocumentVO to TBLOGDOCUMENT, whose LOGDOCID key is the value that message, status and
 * related-document rows carry to point at a document. Required columns hold the job, number,
 * dates, series, status and flags. Optional ones hold the destination, total value, access key,
 * emission type, model and four emitter CNPJ parts.
 */
using FluentNHibernate.Mapping;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;

namespace JalvaTec.eForms.New.NHibernate.Mappings.Mappings.LogDocument
{
    /// <summary>
    /// This class defines the mapping for the LogDocumentVO Class
    /// </summary>
    public class LogDocumentVOMap : ClassMap<LogDocumentVO>
    {
        public LogDocumentVOMap()
        {
            this.Table("TBLOGDOCUMENT");
            // Keyed on LOGDOCID rather than the default column name, which matches the LOGDOCID
            // columns in the other log tables.
            this.Id(x => x.Id).Column("LOGDOCID").GeneratedBy.Native("TBLOGDOCUMENT_SEQ");

            this.Map(x => x.JobId).Column("JOBID")
                .Not.Nullable();

            this.Map(x => x.DocumentNumber)
                .Not.Nullable();

            this.Map(x => x.DocumentDate)
                .Not.Nullable();

            this.Map(x => x.EmissionDate)
                .Not.Nullable();

            this.Map(x => x.AllowDelete)
                .Not.Nullable();

            this.Map(x => x.Hidden)
                .Not.Nullable();

            this.Map(x => x.Serie)
                .Not.Nullable();

            this.Map(x => x.DocumentStatus)
                .Not.Nullable();

            this.Map(x => x.LastInteraction)
                .Not.Nullable();

            // From here on every column is nullable, so rows can be stored with any of these
            // values absent.
            this.Map(x => x.ErpControl)
                .Nullable();

            this.Map(x => x.DestName)
                .Nullable();

            this.Map(x => x.Dest)
                .Nullable();

            this.Map(x => x.TotalValueDFe)
                .Nullable();

			this.Map(x => x.AccessKey).Column("ACCESSKEY")
				.Nullable();

			this.Map(x => x.EmissionType).Column("EMISSIONTYPE")
				.Nullable();

			this.Map(x => x.Model).Column("MODEL")
				.Nullable();

            this.Map(x => x.CNPJEmitStr).Column("CNPJEMITSTR")
                .Nullable();

            this.Map(x => x.CNPJEmitBase).Column("CNPJEMITBASE")
                .Nullable();

            this.Map(x => x.CNPJEmitOrdem).Column("CNPJEMITORDEM")
                .Nullable();

            this.Map(x => x.CNPJEmitDV).Column("CNPJEMITDV")
                .Nullable();
        }
    }
}
