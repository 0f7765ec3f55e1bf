/*
 * Six string fields plus a lacres list. Each NFeLacre400VO item is written as its own lacres
 * element with no wrapper, so an empty list writes nothing.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    public class NFeVolume400VO : XmlDataBaseClass
    {
        public string qVol = string.Empty;
        public string esp = string.Empty;
        public string marca = string.Empty;
        public string nVol = string.Empty;
        public string pesoL = string.Empty;
        public string pesoB = string.Empty;
        [XmlElement(ElementName = "lacres", Type = typeof(NFeLacre400VO))]
        public ArrayList lacres = new ArrayList();
    }
}
