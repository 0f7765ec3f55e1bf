/*
 * Four-string CSOSN group carrying vBCSTRet and vICMSSTRet after orig and CSOSN, each written as a
 * child element in declaration order.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;
   
    public class NFeICMSSN500200VO : XmlDataBaseClass
    {
        public string orig = String.Empty;
        public string CSOSN = String.Empty;
        public string vBCSTRet = String.Empty;
        public string vICMSSTRet = String.Empty;
    }
}
