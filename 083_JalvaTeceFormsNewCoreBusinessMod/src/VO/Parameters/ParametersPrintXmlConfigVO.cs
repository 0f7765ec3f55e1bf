/*
 * Holds print settings under root ConfigPrintVO: format-field IDs for NFe, CT-e and MDF-e, and a
 * reprint message.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Parameters
{
    [XmlRoot("ConfigPrintVO")]
    public class ParametersPrintXmlConfigVO
    {
        #region - Propriedades da classe -

        public long FormatFieldsIdNFe { get; set; }
        
        public long FormatFieldsIdCTe { get; set; }
        
        public long FormatFieldsIdMDFe { get; set; }

        public string MsgRePrint { get; set; }



        #endregion

        #region - Construtores -

        public ParametersPrintXmlConfigVO()
        {
            // The reprint message defaults to the Portuguese word for reprint, while the three IDs
            // stay 0.
            this.MsgRePrint = "REIMPRESSÃO";
        }

        #endregion
    }
}
