/*
 * Holds four connection IDs for contingency services under root ConfigContingencyVO.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Parameters
{
    [XmlRoot(ElementName = "ConfigContingencyVO")]
    public class ParametersContingencyXmlConfigVO
    {
        #region - Propriedades da classe -

        public int SVCRSConnectionID { get; set; }

        public int SVCSPConnectionID { get; set; }

        public int SVCANNFeConnectionID { get; set; }

        public int SVCRSNFeConnectionID { get; set; }
        
        #endregion

        #region - Construtores -

        /// <summary>
        /// Each ID starts at -1, which differs from the 0 a fresh int would otherwise hold.
        /// </summary>
        public ParametersContingencyXmlConfigVO()
        {
            this.SVCRSNFeConnectionID = -1;
            this.SVCANNFeConnectionID = -1;
            this.SVCSPConnectionID = -1;
            this.SVCRSConnectionID = -1;
        }
        #endregion
    }
}
