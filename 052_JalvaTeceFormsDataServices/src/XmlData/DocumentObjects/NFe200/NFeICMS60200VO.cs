/*
 * Four-string tax group holding orig, CST, vBCSTRet and vICMSSTRet. It matches NFeICMSSN500200VO
 * field for field, except that CST stands where that class has CSOSN.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;
   
    public class NFeICMS60200VO : XmlDataBaseClass
    {
        public string orig = String.Empty;
        public string CST = String.Empty;
        public string vBCSTRet = String.Empty;
        public string vICMSSTRet = String.Empty;
    }
}
