/*
 * Has the same thirteen fields as NFeICMS70200VO, but declares vBC before pRedBC, so the two
 * classes write those elements in opposite order. Every field starts empty, so a value left unset
 * is still written as an empty element.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;
   
    public class NFeICMS90200VO : XmlDataBaseClass
    {
        public string orig = String.Empty;
        public string CST = String.Empty;
        public string modBC = String.Empty;
        public string vBC = String.Empty;
        public string pRedBC = String.Empty;
        public string pICMS = String.Empty;
        public string vICMS = String.Empty;
        public string modBCST = String.Empty;
        public string pMVAST = String.Empty;
        public string pRedBCST = String.Empty;
        public string vBCST = String.Empty;
        public string pICMSST = String.Empty;
        public string vICMSST = String.Empty;
    }
}
