/*
 * Entity that ties a log document to a way connection, with a short status code and raw XML and
 * message text.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.VO;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument
{
    public class WayDocumentVO : Entity
    {
        public virtual short Status { get; set; }
        public virtual LogDocumentVO LogDocument { get; set; }
        public virtual WayConnectionVO WayConnection { get; set; }
        public virtual string XmlData { get; set; }
        public virtual string MessageData { get; set; }
    }
}
