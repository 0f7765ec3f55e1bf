/*
 * CSOSN group with orig, CSOSN and the six fields from modBCST to vICMSST. It is NFeICMSSN201200VO
 * without the trailing pCredSN and vCredICMSSN pair.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;
   
    public class NFeICMSSN202200VO : XmlDataBaseClass
    {
        public string orig = String.Empty;
        public string CSOSN = String.Empty;
        public string modBCST = String.Empty;
        public string pMVAST = String.Empty;
        public string pRedBCST = String.Empty;
        public string vBCST = String.Empty;
        public string pICMSST = String.Empty;
        public string vICMSST = String.Empty;
    }
}
