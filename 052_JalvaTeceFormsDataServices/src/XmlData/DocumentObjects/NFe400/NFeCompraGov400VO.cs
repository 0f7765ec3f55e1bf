/*
 * Three string fields followed by refDFeAnt, a list of strings in which each item becomes its own
 * refDFeAnt element; an empty list writes none.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    public class NFeCompraGov400VO : XmlDataBaseClass
    {
        public string tpEnteGov = string.Empty;
        public string pRedutor = string.Empty;
        public string tpOperGov = string.Empty;
        [XmlElement(ElementName = "refDFeAnt", Type = typeof(string))]
        public ArrayList refDFeAnt = new ArrayList();
    }
}
