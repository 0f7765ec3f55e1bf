/*
 * Six string fields, with CFOP and cMunFG kept as text codes, each written as a same-named child
 * element and starting empty.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    public class NFeRetTransp400VO : XmlDataBaseClass
    {
        public string vServ = string.Empty;
        public string vBCRet = string.Empty;
        public string pICMSRet = string.Empty;
        public string vICMSRet = string.Empty;
        public string CFOP = string.Empty;
        public string cMunFG = string.Empty;
    }
}
