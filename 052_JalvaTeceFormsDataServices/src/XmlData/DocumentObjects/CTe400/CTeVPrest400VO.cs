/*
 * Holds three total strings followed by a Comp list that serializes as one Comp element per
 * CTeComp400VO item.
 */
using System;
using JalvaTec.eForms.DataServices.XmlData;
using System.Xml.Serialization;
using System.Collections;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe400
{
    public class CTeVPrest400VO : XmlDataBaseClass
    {
        public string vTPrest = string.Empty;
        public string vRec = string.Empty;
        public string vTPrestLiq = string.Empty;
        /// <summary>
        /// Comp items follow vTPrestLiq; an empty list writes no Comp element.
        /// </summary>
        [XmlElement(ElementName = "Comp", Type = typeof(CTeComp400VO))]
        public ArrayList Comp = new ArrayList();
    }

    public class CTeComp400VO : XmlDataBaseClass
    {
        public string xNome = string.Empty;
        public string vComp = string.Empty;
    }
}
