/*
 * Maps log-document messages to TBLOGDOCMESSAGE. Each message belongs to one log document and can
 * also point at a process.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Mappings.Abstract;

namespace JalvaTec.eForms.New.Mappings.LogDocument
{
    public class LogDocumentMessageVOMap : AbstractMap<LogDocumentMessageVO>
    {
        public LogDocumentMessageVOMap()
        {
            Table("TBLOGDOCMESSAGE");
            Id(x => x.Id).Column("MSGID").GeneratedBy.Native("TBLOGDOCMESSAGE_SEQ");
            References(x => x.Document).Column("LOGDOCID").Cascade.None().Not.Nullable();
            // The process is optional, so a message without one stores PROCESSID as null.
            References(x => x.Process).Column("PROCESSID").Cascade.None().Nullable();
            // Read and written through NHibernate's Timestamp type rather than the default
            // date-time type.
            Map(x => x.MessageDate).Column("MSGDATE").CustomType("Timestamp").Not.Nullable();
            Map(x => x.MessageCode).Column("MSGCODE").Not.Nullable();
            Map(x => x.Status).Column("MSGSTATUSID").Not.Nullable();
            Map(x => x.Kind).Not.Nullable();
            Map(x => x.MessageDesc).Column("MSGDESCRIPTION");
            Map(x => x.MessageType).Column("MSGTYPE");
        }
    }
}
