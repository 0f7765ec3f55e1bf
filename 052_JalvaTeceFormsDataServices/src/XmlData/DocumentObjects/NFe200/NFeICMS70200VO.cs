/*
 * String-only tax group of thirteen fields: orig and CST, then the modBC block, then the modBCST
 * block. pRedBC is declared before vBC here, as in NFeICMS51200VO. XmlSerializer keeps declaration
 * order, so swapping the two changes the element order written.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;
   
    public class NFeICMS70200VO : XmlDataBaseClass
    {
        public string orig = String.Empty;
        public string CST = String.Empty;
        public string modBC = String.Empty;
        public string pRedBC = String.Empty;
        public string vBC = String.Empty;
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
