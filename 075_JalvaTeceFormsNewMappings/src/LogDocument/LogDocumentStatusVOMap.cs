/*
 * Maps log-document status entries to TBLOGDOCUMENTSTATUS. Each entry links to its log document
 * and to an optional process.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Mappings.Abstract;

namespace JalvaTec.eForms.New.Mappings.LogDocument
{
    public class LogDocumentStatusVOMap : AbstractMap<LogDocumentStatusVO>
    {
        public LogDocumentStatusVOMap()
            : base()
        {
            Table("TBLOGDOCUMENTSTATUS");
            Id(x => x.Id).Column("LOGDOCSTATUSID").GeneratedBy.Native("TBLOGDOCUMENTSTATUS_SEQ");
            // This reference is what writes LOGDOCID. The LogDocId mapping below reads that same
            // column without inserting or updating it, because NHibernate rejects a column written
            // twice.
            References(x => x.Document).Column("LOGDOCID").Cascade.None().Not.Nullable();
            References(x => x.Process).Column("PROCESSID").Cascade.None().Nullable();
            // The ids the HQL lookups filter on, read from the references' columns (0 for a status without a process).
            Map(x => x.LogDocId).Column("LOGDOCID").Not.Insert().Not.Update();
            // The formula is evaluated in SQL and never written. A PROCESSID of 7 reads as 7, and
            // a null PROCESSID reads as 0.
            Map(x => x.ProcessId).Formula("COALESCE(PROCESSID, 0)");
            Map(x => x.Kind).Not.Nullable();
            Map(x => x.StatusDate).Column("DATESTATUS").Not.Nullable();
            // CSTAT is nullable, so a status can be saved without one.
            Map(x => x.CStatNullable).Column("CSTAT");
        }
    }
}
