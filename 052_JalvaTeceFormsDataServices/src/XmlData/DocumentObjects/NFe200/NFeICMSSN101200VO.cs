/*
 * Four-string tax group keyed by CSOSN instead of CST. pCredSN and vCredICMSSN are written after
 * orig and CSOSN, in that order.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;
   
    public class NFeICMSSN101200VO : XmlDataBaseClass
    {
        public string orig = String.Empty;
        public string CSOSN = String.Empty;
        public string pCredSN = String.Empty;
        public string vCredICMSSN = String.Empty;
    }
}
