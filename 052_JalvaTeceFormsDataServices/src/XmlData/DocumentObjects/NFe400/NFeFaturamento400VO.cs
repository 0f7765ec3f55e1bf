/*
 * Four string fields for the fat child of NFeCobranca400VO; vOrig, vDesc and vLiq are text, not
 * numbers.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    public class NFeFaturamento400VO : XmlDataBaseClass
    {
        public string nFat = string.Empty;
        public string vOrig = string.Empty;
        public string vDesc = string.Empty;
        public string vLiq = string.Empty;
    }
}
