/*
 * Same shape as NFeObsCont200VO, used for the obsFisco list: xCampo is an attribute and xTexto a
 * child element.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;
   
    public class NFeObsFisco200VO : XmlDataBaseClass
    {
        [XmlAttribute(AttributeName="xCampo")]
        public string xCampo = String.Empty;
        public string xTexto = String.Empty;
    }
}
