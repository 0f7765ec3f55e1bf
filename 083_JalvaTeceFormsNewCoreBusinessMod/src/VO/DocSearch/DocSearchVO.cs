/*
 * Base search record with a protocol id, group, identifier, incoming header and message, outgoing
 * message, status and created flag; unlike most records here, its properties are not virtual.
 */
namespace JalvaTec.eForms.New.Core.Business.Model.VO.DocSearch
{
    public class DocSearchVO : JalvaTec.eForms.New.Core.VO.Entity
    {
        public long ProtocolId { get; set; }

        public int GroupId { get; set; }

        public string Identify { get; set; }

        public string HeaderIn { get; set; }

        public string MessageIn { get; set; }

        public string MessageOut { get; set; }

        public short Status { get; set; }

        public bool Created { get; set; }                
    }
}
