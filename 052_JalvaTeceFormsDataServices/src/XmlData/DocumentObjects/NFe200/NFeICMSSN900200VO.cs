/*
 * Widest CSOSN group: orig and CSOSN, the modBC block with vBC before pRedBC as in NFeICMS90200VO,
 * the modBCST block, and finally pCredSN and vCredICMSSN. All fifteen fields are strings that
 * start empty, so every one is written unless it is set to null.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;
   
    public class NFeICMSSN900200VO : XmlDataBaseClass
    {
        public string orig = String.Empty;
        public string CSOSN = String.Empty;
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
        public string pCredSN = String.Empty;
        public string vCredICMSSN = String.Empty;
    }
}
