/*
 * Flat totals record of 29 string fields with no nested objects, each becoming a child element
 * named after the field. Every field starts as an empty string, so under default XmlSerializer
 * rules a total that is never set is written as an empty element rather than left out.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    public class NFeICMSTotal400VO : XmlDataBaseClass
    {
        public string vBC = string.Empty;
        public string vICMS = string.Empty;
        public string vICMSDeson = string.Empty;
        public string vFCPUFDest = string.Empty;
        public string vICMSUFDest = string.Empty;
        public string vICMSUFRemet = string.Empty;
        public string vFCP = string.Empty;
        public string vBCST = string.Empty;
        public string vST = string.Empty;
        public string vFCPST = string.Empty;
        public string vFCPSTRet = string.Empty;
        public string vProd = string.Empty;
        public string vFrete = string.Empty;
        public string vSeg = string.Empty;
        public string vDesc = string.Empty;
        public string vII = string.Empty;
        public string vIPI = string.Empty;
        public string vIPIDevol = string.Empty;
        public string vPIS = string.Empty;
        public string vCOFINS = string.Empty;
        public string vOutro = string.Empty;
        /// <summary>
        /// vNF is stored, not derived: nothing in this class computes it from vProd, vFrete, vDesc
        /// or the others.
        /// </summary>
        public string vNF = string.Empty;
        public string vTotTrib = string.Empty;
        public string vICMSMono = string.Empty;
        public string vICMSMonoReten = string.Empty;
        public string vICMSMonoRet = string.Empty;
        public string qBCMono = string.Empty;
        public string qBCMonoReten = string.Empty;
        public string qBCMonoRet = string.Empty;
    }
}
