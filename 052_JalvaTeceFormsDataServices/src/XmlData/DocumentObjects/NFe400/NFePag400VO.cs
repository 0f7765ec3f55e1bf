/*
 * A detPag list of NFePagamento400VO items, each written as a detPag element, followed by a vTroco
 * string.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    public class NFePag400VO : XmlDataBaseClass
    {
        [XmlElement(ElementName = "detPag", Type = typeof(NFePagamento400VO))]
        public ArrayList detPag = new ArrayList();
        public string vTroco = string.Empty;
    }
}
