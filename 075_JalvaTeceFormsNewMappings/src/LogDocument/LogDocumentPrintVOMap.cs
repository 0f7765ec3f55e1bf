/*
 * Maps a log document's print records to TBLOGDOCUMENTPRINTED, each with a required status and
 * date.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Mappings.Abstract;

namespace JalvaTec.eForms.New.Mappings.LogDocument
{
    public class LogDocumentPrintVOMap : AbstractMap<LogDocumentPrintVO>
    {
        public LogDocumentPrintVOMap()
        {
            Table("TBLOGDOCUMENTPRINTED");
            Id(x => x.Id).Column("PRINTEDID").GeneratedBy.Native("TBLOGDOCUMENTPRINTED_SEQ");
            // With Cascade.None, saving a print record never saves its log document, so that
            // document must already be persisted.
            References(x => x.LogDocument).Column("LOGDOCID").Cascade.None().Not.Nullable();
            Map(x => x.PrintedStatus).Not.Nullable();
            Map(x => x.PrintedDate).Not.Nullable();
        }
    }
}
