/*
 * Maps RelatedDocumentVO to TBRELATEDDOCUMENT, linking a required log document id in LOGDOCID to
 * an optional parent id in PARENTID.
 */
using FluentNHibernate.Mapping;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;

namespace JalvaTec.eForms.New.NHibernate.Mappings.Mappings.LogDocument
{
    /// <summary>
    /// This class defines the mapping for the RelatedDocumentVO Class
    /// </summary>
    public class RelatedDocumentVOMap : ClassMap<RelatedDocumentVO>
    {
        public RelatedDocumentVOMap()
		{
            this.Table("TBRELATEDDOCUMENT");
            this.Id( x => x.Id).GeneratedBy.Native("TBRELATEDDOCUMENT_SEQ");
			
			this.Map(x => x.LogDocId).Column("LOGDOCID")
                .Not.Nullable();
			
			// A null PARENTID leaves the related document without a parent.
			this.Map(x => x.ParentIdNullable).Column ("PARENTID")
                .Nullable();
        }
    }
}
