/*
 * xCampo is written as an XML attribute on the element and xTexto as a child element.
 */
using JalvaTec.eForms.DataServices.XmlData;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe400
{
    public class CTeObsFisco400VO : XmlDataBaseClass
    {
        [XmlAttribute(AttributeName = "xCampo")]
        public string xCampo = string.Empty;
        public string xTexto = string.Empty;
    }
}
