/*
 * Maps way documents to TBWAYDOCUMENT, each optionally linked to a log document and a way
 * connection.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Mappings.Abstract;

namespace JalvaTec.eForms.New.Mappings.LogDocument
{
    public class WayDocumentVOMap : AbstractMap<WayDocumentVO>
    {
        public WayDocumentVOMap()
        {
            Table("TBWAYDOCUMENT");
            Id(x => x.Id).GeneratedBy.Native("TBWAYDOCUMENT_SEQ");
            // XmlData is capped at 5000 characters and MessageData at 300 in the column
            // definitions.
            Map(x => x.XmlData).Length(5000).Nullable();
            Map(x => x.Status).Nullable();
            Map(x => x.MessageData).Length(300).Nullable();
            References(x => x.LogDocument).Column("LOGDOCID").Cascade.None().Nullable();
            References(x => x.WayConnection).Column("WAYID").Cascade.None().Nullable();
        }
    }
}
