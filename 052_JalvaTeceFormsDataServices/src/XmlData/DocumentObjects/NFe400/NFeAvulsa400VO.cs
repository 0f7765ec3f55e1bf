/*
 * Eleven string fields, each written as a child element named after the field; dates and amounts
 * such as dEmi and vDAR are plain text, so the caller formats them.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    public class NFeAvulsa400VO : XmlDataBaseClass
    {
        public string CNPJ = string.Empty;
        public string xOrgao = string.Empty;
        public string matr = string.Empty;
        public string xAgente = string.Empty;
        public string fone = string.Empty;
        public string UF = string.Empty;
        public string nDAR = string.Empty;
        public string dEmi = string.Empty;
        public string vDAR = string.Empty;
        public string repEmi = string.Empty;
        public string dPag = string.Empty;
    }
}
