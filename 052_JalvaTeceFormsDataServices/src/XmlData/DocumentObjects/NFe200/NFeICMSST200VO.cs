namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;
   
    /// <summary>
    /// ICMS ST group; VBCSTRet starts with a capital letter but is serialized under the
    /// element name vBCSTRet, as in other classes.
    /// </summary>
    public class NFeICMSST200VO : XmlDataBaseClass
    {
        public string orig = String.Empty;
        public string CST = String.Empty;
        [XmlElement("vBCSTRet")]
        public string VBCSTRet = String.Empty;
        public string vICMSSTRet = String.Empty;
        public string vBCSTDest = String.Empty;
        public string vICMSSTDest = String.Empty;
    }
}
