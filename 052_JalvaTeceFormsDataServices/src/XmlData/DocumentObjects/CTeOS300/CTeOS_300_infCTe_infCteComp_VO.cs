/*
 * Single string that defaults to empty rather than null when its element is absent.
 */
using JalvaTec.eForms.DataServices.XmlData;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTeOS300
{
    public class CTeOS_300_infCTe_infCteComp_VO : XmlDataBaseClass
    {
        public string chCTe = string.Empty;
    }
}
