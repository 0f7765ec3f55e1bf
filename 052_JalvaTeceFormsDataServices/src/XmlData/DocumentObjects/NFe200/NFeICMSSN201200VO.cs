/*
 * CSOSN group holding the six fields from modBCST to vICMSST, as in NFeICMSSN202200VO, plus
 * pCredSN and vCredICMSSN at the end. Since XmlSerializer follows declaration order, those two are
 * always written after vICMSST.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;
   
    public class NFeICMSSN201200VO : XmlDataBaseClass
    {
        public string orig = String.Empty;
        public string CSOSN = String.Empty;
        public string modBCST = String.Empty;
        public string pMVAST = String.Empty;
        public string pRedBCST = String.Empty;
        public string vBCST = String.Empty;
        public string pICMSST = String.Empty;
        public string vICMSST = String.Empty;
        public string pCredSN = String.Empty;
        public string vCredICMSSN = String.Empty;
    }
}
