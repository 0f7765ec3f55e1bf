/*
 * Service value totals with a repeating list of named components, each written as a flat Comp
 * sibling element.
 */
using JalvaTec.eForms.DataServices.XmlData;
using System.Collections;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTeOS300
{
    public class CTeOS_300_infCTe_vPrest_VO : XmlDataBaseClass
    {
        public string vTPrest = string.Empty;
        public string vRec = string.Empty;

        /// <summary>
        /// Starts empty; each item must be a CTeOS_300_infCTe_vPrest_Comp_VO, or writing the list
        /// fails.
        /// </summary>
        [XmlElement(ElementName = "Comp", Type = typeof(CTeOS_300_infCTe_vPrest_Comp_VO))]
        public ArrayList Comp = new ArrayList();
    }

    public class CTeOS_300_infCTe_vPrest_Comp_VO : XmlDataBaseClass
    {
        public string xNome = string.Empty;
        public string vComp = string.Empty;
    }
}
