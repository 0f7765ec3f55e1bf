/*
 * Maps LogDocumentMessageVO rows in TBLOGDOCMESSAGE, each tied to a log document by the required
 * LOGDOCID value. Each row has a required date, code, status and kind, plus an optional process
 * id, description and type.
 */
using FluentNHibernate.Mapping;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;

namespace JalvaTec.eForms.New.NHibernate.Mappings.Mappings.LogDocument
{
    /// <summary>
    /// This class defines the mapping for the LogDocumentMessageVO Class
    /// </summary>
    public class LogDocumentMessageVOMap : ClassMap<LogDocumentMessageVO>
    {
        public LogDocumentMessageVOMap()
		{
            this.Table("TBLOGDOCMESSAGE");
            // The key column is MSGID, not the default Id name.
            this.Id( x => x.Id).Column("MSGID").GeneratedBy.Native("TBLOGDOCMESSAGE_SEQ");
			
			this.Map(x => x.LogDocId).Column("LOGDOCID")
                .Not.Nullable();
			
			this.Map(x => x.ProcessId).Column ("PROCESSID")
                .Nullable();
			
			// The date goes through NHibernate's Timestamp type instead of the type chosen by
			// default from the property.
			this.Map(x => x.MessageDate).Column("MSGDATE").CustomType("Timestamp")
                .Not.Nullable();
			
			this.Map(x => x.MessageCode).Column("MSGCODE")
                .Not.Nullable();
			
			this.Map(x => x.Status).Column("MSGSTATUSID")
                .Not.Nullable();
			
			this.Map(x => x.Kind)
                .Not.Nullable();
			
			this.Map(x => x.MessageDesc).Column("MSGDESCRIPTION");
			
			this.Map(x => x.MessageType).Column("MSGTYPE");
        }
    }
}
