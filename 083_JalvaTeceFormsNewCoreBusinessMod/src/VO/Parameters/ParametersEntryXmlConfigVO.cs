/*
 * Holds the path for invalid entry documents under root ConfigEntryDocumentsVO. The constructor
 * sets it to empty, so it does not start null.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Parameters
{
    [XmlRoot("ConfigEntryDocumentsVO")]
    public class ParametersEntryXmlConfigVO
    {
        #region - Propriedades da classe -

        public string PathInvalidEntry { get; set; }
        
        #endregion

        #region - Construtores -

        public ParametersEntryXmlConfigVO() 
        {
            this.PathInvalidEntry = string.Empty;
        }
        #endregion
    }
}
