/*
 * One item of NFeCana200VO's forDia list: dia is written as an attribute of forDia, and qtde as a
 * child element.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;
   
    public class NFeCanaForDia200VO : XmlDataBaseClass
    {
        [XmlAttribute(AttributeName="dia")]
        public string dia = String.Empty;
        public string qtde = String.Empty;
    }
}
