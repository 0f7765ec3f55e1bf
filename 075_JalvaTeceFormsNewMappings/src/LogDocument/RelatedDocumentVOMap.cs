/*
 * Maps related documents as a tree of nodes in TBRELATEDDOCUMENT, each node optionally tied to a
 * log document.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Mappings.Abstract;

namespace JalvaTec.eForms.New.Mappings.LogDocument
{
    public class RelatedDocumentVOMap : AbstractMap<RelatedDocumentVO>
    {
        public RelatedDocumentVOMap()
        {
            Table("TBRELATEDDOCUMENT");
            Id(x => x.Id).GeneratedBy.Native("TBRELATEDDOCUMENT_SEQ");
            References(x => x.LogDocument).Column("LOGDOCID").Cascade.None();
            References(x => x.Parent).Column("PARENTID").Cascade.None();
            // The collection is inverse, so only a child's Parent reference writes PARENTID.
            // Cascade.All carries saves and deletes down to the children.
            HasMany(x => x.Children).KeyColumn("PARENTID").Inverse().Cascade.All();
        }
    }
}
