/*
 * One item of NFeInfAdic200VO's obsCont list: xCampo is written as an attribute and xTexto as a
 * child element.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;
   
    public class NFeObsCont200VO : XmlDataBaseClass
    {
        [XmlAttribute(AttributeName="xCampo")]
        public string xCampo = String.Empty;
        public string xTexto = String.Empty;
    }
}
