/*
 * Seven string totals with no nested groups; base and value pairs such as vBCIRRF and vIRRF are
 * stored independently and never cross-checked here.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    public class NFeRetTribTotal400VO : XmlDataBaseClass
    {
        public string vRetPIS = string.Empty;
        public string vRetCOFINS = string.Empty;
        public string vRetCSLL = string.Empty;
        public string vBCIRRF = string.Empty;
        public string vIRRF = string.Empty;
        public string vBCRetPrev = string.Empty;
        public string vRetPrev = string.Empty;
    }
}
