/*
 * Maps log-document actions to TBLOGDOCUMENTACTION. Each row is tied to one log document and
 * records the date, the kind and the user.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Mappings.Abstract;

namespace JalvaTec.eForms.New.Mappings.LogDocument
{
    public class LogDocumentActionVOMap : AbstractMap<LogDocumentActionVO>
    {
        public LogDocumentActionVOMap()
            : base()
        {
            Table("TBLOGDOCUMENTACTION");
            Id(x => x.Id).Column("ACTIONID").GeneratedBy.Native("TBLOGDOCUMENTACTION_SEQ");
            References(x => x.LogDocument).Column("LOGDOCID").Cascade.None().Not.Nullable();
            Map(x => x.ActionDate).Not.Nullable();
            Map(x => x.Kind).Not.Nullable();
            // The column holds at most 50 characters of username.
            Map(x => x.Username).Length(50).Not.Nullable();
        }
    }
}
