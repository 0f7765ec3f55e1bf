/*
 * Holds chCte and dEmi as raw text; both default to empty, so a missing element reads back as an
 * empty string.
 */
using JalvaTec.eForms.DataServices.XmlData;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTeOS300
{
    public class CTeOS_300_infCTe_infCteAnu_VO : XmlDataBaseClass
    {
        public string chCte = string.Empty;
        public string dEmi = string.Empty;
    }
}
