/*
 * Maps a procCancNFe document as a tree of five classes. The root holds the cancNFe and retCancNFe
 * children, and each of those carries its own versao attribute. Both children contain an element
 * named infCanc, but of different types: NFeInfCanc200VO under cancNFe and NFeInfRetCanc200VO
 * under retCancNFe. The parent, not the element name, decides which class is read.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;
   
    /// <summary>
    /// Sets the root element name used when this type is serialized or read as the top of a
    /// document.
    /// </summary>
    [XmlRoot(ElementName="procCancNFe")]
    public class NFeProcCancNFe200VO : XmlDataBaseClass
    {
        [XmlAttribute(AttributeName="versao")]
        public string versao = String.Empty;
        [XmlElement(ElementName="cancNFe")]
        public NFeCancNFe200VO cancNFe;
        [XmlElement(ElementName="retCancNFe")]
        public NFeRetCancNFe200VO retCancNFe;
    }
    public class NFeCancNFe200VO : XmlDataBaseClass
    {
        [XmlAttribute(AttributeName="versao")]
        public string versao = String.Empty;
        [XmlElement(ElementName="infCanc")]
        public NFeInfCanc200VO infCanc;
    }
    public class NFeInfCanc200VO : XmlDataBaseClass
    {
        /// <summary>
        /// Written as the Id attribute of infCanc; the remaining fields are child elements in
        /// declaration order.
        /// </summary>
        [XmlAttribute(AttributeName="Id")]
        public string Id = String.Empty;
        public string tpAmb = String.Empty;
        public string xServ = String.Empty;
        public string chNFe = String.Empty;
        public string nProt = String.Empty;
        public string xJust = String.Empty;
    }
    public class NFeRetCancNFe200VO : XmlDataBaseClass
    {
        [XmlAttribute(AttributeName="versao")]
        public string versao = String.Empty;
        /// <summary>
        /// Same element name as NFeCancNFe200VO.infCanc, but mapped to NFeInfRetCanc200VO, so
        /// fields such as cStat and dhRecbto are read from here.
        /// </summary>
        [XmlElement(ElementName="infCanc")]
        public NFeInfRetCanc200VO infCanc;
    }
    public class NFeInfRetCanc200VO : XmlDataBaseClass
    {
        [XmlAttribute(AttributeName="Id")]
        public string Id = String.Empty;
        public string tpAmb = String.Empty;
        public string verAplic = String.Empty;
        public string cStat = String.Empty;
        public string xMotivo = String.Empty;
        public string cUF = String.Empty;
        public string chNFe = String.Empty;
        public string dhRecbto = String.Empty;
        public string nProt = String.Empty;
    }

}
