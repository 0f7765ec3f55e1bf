/*
 * Maps a rejections root holding repeated code elements, each wrapping one nested integer code
 * element, into a list of Code objects.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Parameters
{
    [XmlRoot("rejections")]
    public class ParametersRejectCodeSelderixXmlConfigVO
    {

        [XmlElement("code")]
        public List<Code> RejectCodes { get; set; }
    }

   
    public class Code
    {
        [XmlElement("code")]
        public int RejectCode { get; set; }
    }
}
