/*
 * Maps the log document in TBLOGDOCUMENT. The action, message, print, status, related and way
 * records refer to it through LOGDOCID, and each log document belongs to one job.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Mappings.Abstract;

namespace JalvaTec.eForms.New.Mappings.LogDocument
{
    public class LogDocumentVOMap : AbstractMap<LogDocumentVO>
    {
        public LogDocumentVOMap()
            : base()
        {
            Table("TBLOGDOCUMENT");
            Id(x => x.Id).Column("LOGDOCID").GeneratedBy.Native("TBLOGDOCUMENT_SEQ");
            // A log document can't be stored without its job, and saving a log document never
            // cascades to the job.
            References(x => x.Job).Column("JOBID").Cascade.None().Not.Nullable();
            Map(x => x.DocumentNumber).Not.Nullable();
            Map(x => x.DocumentDate).Not.Nullable();
            Map(x => x.EmissionDate).Not.Nullable();
            Map(x => x.AllowDelete).Not.Nullable();
            Map(x => x.Hidden).Not.Nullable();
            Map(x => x.Serie).Not.Nullable();
            Map(x => x.DocumentStatus).Not.Nullable();
            Map(x => x.LastInteraction).Not.Nullable();
            // From here on every field is optional, whereas everything above is declared not-null.
            Map(x => x.ErpControl).Nullable();
            Map(x => x.DestName).Nullable();
            Map(x => x.Dest).Nullable();
            Map(x => x.TotalValueDFe).Nullable();
            Map(x => x.AccessKey).Column("ACCESSKEY").Nullable();
            Map(x => x.EmissionType).Column("EMISSIONTYPE").Nullable();
            Map(x => x.Model).Column("MODEL").Nullable();
            // The emitter identifier is mapped both as one string and as three part columns. No
            // mapping here derives one form from the other.
            Map(x => x.CNPJEmitStr).Column("CNPJEMITSTR").Nullable();
            Map(x => x.CNPJEmitBase).Column("CNPJEMITBASE").Nullable();
            Map(x => x.CNPJEmitOrdem).Column("CNPJEMITORDEM").Nullable();
            Map(x => x.CNPJEmitDV).Column("CNPJEMITDV").Nullable();
        }
    }
}
