/*
 * Record that holds two XML result strings, an integer status and an access key.
 */
using JalvaTec.eForms.New.Core.VO;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.TORRELIOConnect
{
    public class ListDataVO : Entity
    {
        public virtual string XmlResNFe { get; set; }
        public virtual string XmlResCanc { get; set; }
        public virtual int Status { get; set; }
        public virtual string AcessKey { get; set; }
    }
}
