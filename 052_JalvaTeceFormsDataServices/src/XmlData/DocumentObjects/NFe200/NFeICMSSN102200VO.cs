/*
 * Minimal CSOSN group with only orig and CSOSN, both written as text elements.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;
   
    public class NFeICMSSN102200VO : XmlDataBaseClass
    {
        public string orig = String.Empty;
        public string CSOSN = String.Empty;
    }
}
