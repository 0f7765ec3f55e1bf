/*
 * Maps a distribution response to objects through XmlSerializer. The root holds status fields and
 * the NSU range, and its optional lot holds two repeated lists: document entries whose content is
 * kept as element text, and summary records as resNFe items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.DFe
{
    /// <summary>
    /// retDistDFeInt
    /// </summary>
    [XmlRoot(ElementName = "retDistDFeInt")]
    public class RetDistDFeVO
    {
        [XmlAttribute(AttributeName = "versao")]
        public string versao;
        [XmlElement(ElementName = "tpAmb")]
        public string tpAmb;
        [XmlElement(ElementName = "verAplic")]
        public string verAplic;
        [XmlElement(ElementName = "cStat")]
        public string cStat;
        [XmlElement(ElementName = "xMotivo")]
        public string xMotivo;
        [XmlElement(ElementName = "dhResp")]
        public string dhResp;
        /// <summary>
        /// ultNSU and maxNSU are strings, so comparing them as numbers needs parsing first.
        /// </summary>
        [XmlElement(ElementName = "ultNSU")]
        public string ultNSU;
        [XmlElement(ElementName = "maxNSU")]
        public string maxNSU;
        [XmlElement(ElementName = "loteDistDFeInt")]
        public LoteDistDFeInt loteDistDFeInt;
    }

    public class LoteDistDFeInt
    {
        /// <summary>
        /// Without a wrapper element, each docZip element maps straight to one list item; a lot
        /// with none leaves this list empty.
        /// </summary>
        [XmlElement(ElementName = "docZip", Type = typeof(DocZip))]
        public List<DocZip> docZip = new List<DocZip>();
        /// <summary>
        /// The serializer reads every resNFe element as a resNFe object, even though the list
        /// itself is untyped.
        /// </summary>
        [XmlElement(ElementName = "resNFe", Type = typeof(resNFe))]
        public ArrayList resNFe = new ArrayList();
    }

    public class DocZip
    {
        /// <summary>
        /// XmlIgnore means Reprocess is never read from or written to XML, so it lives in memory
        /// only.
        /// </summary>
        [XmlIgnore]
        public int Reprocess;
        /// <summary>
        /// As a long, a non-numeric NSU attribute makes deserialization throw.
        /// </summary>
        [XmlAttribute("NSU")]
        public long NSU { get; set; }
        [XmlAttribute("schema")]
        public string Schema { get; set; }
        /// <summary>
        /// XmlText puts the element's inner text into Value.
        /// </summary>
        [XmlText]
        public string Value { get; set; }
    }

    public class resNFe
    {
        [XmlAttribute(AttributeName = "versao")]
        public string versao;
        [XmlElement(ElementName = "chNFe")]
        public string chNFe;
        [XmlElement(ElementName = "CNPJ")]
        public string CNPJ;
        [XmlElement(ElementName = "CPF")]
        public string CPF;
        [XmlElement(ElementName = "xNome")]
        public string xNome;
        [XmlElement(ElementName = "IE")]
        public string IE;
        [XmlElement(ElementName = "dhEmi")]
        public string dhEmi;
        [XmlElement(ElementName = "tpNF")]
        public string tpNF;
        [XmlElement(ElementName = "vNF")]
        public string vNF;
        [XmlElement(ElementName = "digVal")]
        public string digVal;
        [XmlElement(ElementName = "dhRecbto")]
        public string dhRecbto;
        [XmlElement(ElementName = "nProt")]
        public string nProt;
        [XmlElement(ElementName = "cSitNFe")]
        public string cSitNFe;
    }
}
