/*
 * Holds a list of strings, used as gPagAntecipado in NFeIDE400VO, that serializes as repeated
 * refNFe elements, one per item.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    public class NFPagAntecipado400VO : XmlDataBaseClass
    {
        /// <summary>
        /// Only string items fit this mapping, so adding two strings yields two sibling refNFe
        /// elements with no wrapper.
        /// </summary>
        [XmlElement(ElementName = "refNFe", Type = typeof(string))]
        public ArrayList refNFe = new ArrayList();
    }
}
