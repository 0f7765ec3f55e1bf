/*
 * One item of NFeCana200VO's deduc list, written as two string child elements.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;
   
    public class NFeCanaDeduc200VO : XmlDataBaseClass
    {
        public string xDed = String.Empty;
        public string vDed = String.Empty;
    }
}
