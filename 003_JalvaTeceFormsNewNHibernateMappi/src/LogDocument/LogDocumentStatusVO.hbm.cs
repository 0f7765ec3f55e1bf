/*
 * Maps LogDocumentStatusVO to TBLOGDOCUMENTSTATUS, recording a status kind and date for the log
 * document identified by LOGDOCID, with an optional process id and CSTAT value.
 */
using FluentNHibernate.Mapping;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;

namespace JalvaTec.eForms.New.NHibernate.Mappings.Mappings.LogDocument
{
    /// <summary>
    /// This class defines the mapping for the LogDocumentStatusVO Class
    /// </summary>
    public class LogDocumentStatusVOMap : ClassMap<LogDocumentStatusVO>
    {
        public LogDocumentStatusVOMap()
		{
            this.Table("TBLOGDOCUMENTSTATUS");
            // The id is stored in LOGDOCSTATUSID, a column separate from the LOGDOCID link below.
            this.Id( x => x.Id).Column("LOGDOCSTATUSID").GeneratedBy.Native("TBLOGDOCUMENTSTATUS_SEQ");
			
			this.Map(x => x.LogDocId).Column("LOGDOCID")
                .Not.Nullable();
			
			this.Map(x => x.ProcessId).Column ("PROCESSID")
                .Nullable();
			
			this.Map(x => x.Kind)
                .Not.Nullable();
			
			this.Map(x => x.StatusDate).Column("DATESTATUS")
                .Not.Nullable();
			
			// No nullability is declared for CSTAT, so this mapping adds no not-null rule.
			this.Map(x => x.CStatNullable).Column("CSTAT");
        }
    }
}
