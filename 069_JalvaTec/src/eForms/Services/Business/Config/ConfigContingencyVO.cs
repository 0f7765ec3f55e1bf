/*
 * Holds four contingency connection ids, one for each SVC name in the property names. The
 * constructor sets all four to InitField.iNumberOpt, so every unset id carries the same marker.
 */
using JalvaTec.eForms.VO.Util;

namespace JalvaTec.eForms.Services.Business.Config
{
    public class ConfigContingencyVO
    {
        public int SVCRSConnectionID { get; set; }
        public int SVCSPConnectionID { get; set; }
        public int SVCANNFeConnectionID { get; set; }
        public int SVCRSNFeConnectionID { get; set; }

        public ConfigContingencyVO()
        {
            this.SVCRSNFeConnectionID = InitField.iNumberOpt;
            this.SVCANNFeConnectionID = InitField.iNumberOpt;
            this.SVCSPConnectionID = InitField.iNumberOpt;
            this.SVCRSConnectionID = InitField.iNumberOpt;
        }
    }
}
