/*
 * Two text fields followed by three repeating lists, obsCont, obsFisco and procRef. Each list item
 * is written as a flat sibling element named after its list.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    public class NFeInfAdic400VO : XmlDataBaseClass
    {
        public string infAdFisco = string.Empty;
        public string infCpl = string.Empty;
        /// <summary>
        /// Items must be NFeObsCont400VO, the same class NFeObsItem400VO uses for its single
        /// obsCont.
        /// </summary>
        [XmlElement(ElementName = "obsCont", Type = typeof(NFeObsCont400VO))]
        public ArrayList obsCont = new ArrayList();
        [XmlElement(ElementName = "obsFisco", Type = typeof(NFeObsFisco400VO))]
        public ArrayList obsFisco = new ArrayList();
        [XmlElement(ElementName = "procRef", Type = typeof(NFeProcRef400VO))]
        public ArrayList procRef = new ArrayList();
    }

    public class NFeProcRef400VO : XmlDataBaseClass
    {
        public string nProc = string.Empty;
        public string indProc = string.Empty;
        public string tpAto = string.Empty;
    }
}
