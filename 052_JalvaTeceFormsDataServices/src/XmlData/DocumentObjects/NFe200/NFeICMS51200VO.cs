/*
 * String-only tax group whose seven fields XmlSerializer writes as child elements in declaration
 * order. Here pRedBC precedes vBC, whereas NFeICMS90200VO declares vBC first.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;
   
    public class NFeICMS51200VO : XmlDataBaseClass
    {
        public string orig = String.Empty;
        public string CST = String.Empty;
        public string modBC = String.Empty;
        public string pRedBC = String.Empty;
        public string vBC = String.Empty;
        public string pICMS = String.Empty;
        public string vICMS = String.Empty;
    }
}
