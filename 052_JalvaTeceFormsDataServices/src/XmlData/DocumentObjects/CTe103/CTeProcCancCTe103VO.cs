/*
 * The procCancCTe103 root wraps a cancCTe object and a retCancCTe object, each with its own versao
 * attribute and an infCanc child. The two infCanc classes differ, so the same element name maps to
 * CTeInfCanc103VO under cancCTe and to CTeInfRetCanc103VO under retCancCTe.
 */
using System;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Xml.Serialization;
using log4net;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe103
{
    [XmlRoot(ElementName = "procCancCTe103")]
    public class CTeProcCancCTe103VO: XmlDataBaseClass
    {
        /// <summary>
        /// A versao still at String.Empty is written as an empty attribute rather than omitted;
        /// only a null value drops it.
        /// </summary>
        [XmlAttribute(AttributeName = "versao")]
        public string versao = String.Empty;
        [XmlElement(ElementName = "cancCTe")]
        public CTeCancCTe103VO cancCTe;
        [XmlElement(ElementName = "retCancCTe")]
        public CTeRetCancCTe103VO retCancCTe;
    }

    public class CTeCancCTe103VO: XmlDataBaseClass
    {
        [XmlAttribute(AttributeName = "versao")]
        public string versao = String.Empty;
        [XmlElement(ElementName = "infCanc")]
        public CTeInfCanc103VO infCanc;
    }

    public class CTeInfCanc103VO: XmlDataBaseClass
    {
        /// <summary>
        /// Id is an attribute of the infCanc element, while the five strings that follow are child
        /// elements in declared order.
        /// </summary>
        [XmlAttribute(AttributeName = "Id")]
        public string Id = String.Empty;
        public string tpAmb = String.Empty;
        public string xServ = String.Empty;
        public string chCTe = String.Empty;
        public string nProt = String.Empty;
        public string xJust = String.Empty;
    }

    public class CTeRetCancCTe103VO: XmlDataBaseClass
    {
        [XmlAttribute(AttributeName = "versao")]
        public string versao = String.Empty;
        [XmlElement(ElementName = "infCanc")]
        public CTeInfRetCanc103VO infCanc;
    }

    public class CTeInfRetCanc103VO: XmlDataBaseClass
    {
        [XmlAttribute(AttributeName = "Id")]
        public string Id = String.Empty;
        public string tpAmb = String.Empty;
        public string cUF = String.Empty;
        public string verAplic = String.Empty;
        public string cStat = String.Empty;
        /// <summary>
        /// Written as xMotivo, between cStat and chCTe.
        /// </summary>
        [XmlElement(ElementName = "xMotivo")]
        public string xMoti103VO = String.Empty;
        public string chCTe = String.Empty;
        public string dhRecbto = String.Empty;
        public string nProt = String.Empty;
    }
}
