/*
 * Pairs a single optional obsCont with a single optional obsFisco, each null until set. The two
 * observation classes share a shape, an xCampo attribute plus an xTexto child element, but they
 * are separate types and cannot stand in for each other.
 */
using System;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    public class NFeObsItem400VO : XmlDataBaseClass
    {
        [XmlElement(ElementName = "obsCont", Type = typeof(NFeObsCont400VO))]
        public NFeObsCont400VO obsCont;
        [XmlElement(ElementName = "obsFisco", Type = typeof(NFeObsFisco400VO))]
        public NFeObsFisco400VO obsFisco;

    }

    public class NFeObsCont400VO : XmlDataBaseClass
    {
        [XmlAttribute(AttributeName = "xCampo")]
        public string xCampo = string.Empty;
        public string xTexto = string.Empty;
    }

    public class NFeObsFisco400VO : XmlDataBaseClass
    {
        [XmlAttribute(AttributeName = "xCampo")]
        public string xCampo = string.Empty;
        public string xTexto = string.Empty;
    }
}
