/*
 * Flat record written as the ICMSTot child of NFeTotal200VO. Its fifteen fields are plain strings,
 * so nothing here sums the det lines or checks vNF. Whatever text the caller stores is written,
 * and an unset field appears as an empty element.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;
   
   
    public class NFeICMSTotal200VO : XmlDataBaseClass
    {
        public string vBC = String.Empty;
        public string vICMS = String.Empty;
        public string vBCST = String.Empty;
        public string vST = String.Empty;
        public string vProd = String.Empty;
        public string vFrete = String.Empty;
        public string vSeg = String.Empty;
        public string vDesc = String.Empty;
        public string vII = String.Empty;
        public string vIPI = String.Empty;
        public string vPIS = String.Empty;
        public string vCOFINS = String.Empty;
        public string vOutro = String.Empty;
        public string vNF = String.Empty;
        public string vTotTrib = String.Empty;
    }
}
