/*
 * Object model of a cancelled CT-e 4.00 proc. The procCancCTe400 root holds the cancellation
 * request (cancCTe/infCanc) and the authority's return (retCancCTe/infCanc), and each level
 * carries a versao attribute. When AbstractXmlDataManager.ProcessType fills these objects, plain
 * string fields take the text of the child element with the same name, and the Id and versao
 * fields are read from attributes.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe400
{
    /// <summary>
    /// Cancelled CT-e 4.00 (cancCTe plus retCancCTe), as in the 3.00 layout (CTeProcCancCTe300VO).
    /// </summary>
    [XmlRoot(ElementName = "procCancCTe400")]
    public class CTeProcCancCTe400VO : XmlDataBaseClass
    {
        [XmlElement(ElementName = "cancCTe")] public CTeCancCTe400VO cancCTe;
        /// <summary>
        /// The return's inner element is also named infCanc but has its own type,
        /// CTeInfRetCanc400VO, so the two infCanc groups are told apart only by their parent.
        /// </summary>
        [XmlElement(ElementName = "retCancCTe")] public CTeRetCancCTe400VO retCancCTe;
        /// <summary>
        /// Starts as an empty string, so a missing attribute leaves it empty rather than null, and
        /// ProcessGenerateType writes no register for an empty value.
        /// </summary>
        [XmlAttribute(AttributeName = "versao")] public string versao = string.Empty;
    }

    public class CTeCancCTe400VO : XmlDataBaseClass
    {
        [XmlElement(ElementName = "infCanc")] public CTeInfCanc400VO infCanc;
        [XmlAttribute(AttributeName = "versao")] public string versao = string.Empty;
    }

    public class CTeInfCanc400VO : XmlDataBaseClass
    {
        [XmlAttribute(AttributeName = "Id")] public string Id = string.Empty;
        public string tpAmb = string.Empty;
        public string xServ = string.Empty;
        public string chCTe = string.Empty;
        public string nProt = string.Empty;
        public string xJust = string.Empty;
    }

    public class CTeRetCancCTe400VO : XmlDataBaseClass
    {
        [XmlElement(ElementName = "infCanc")] public CTeInfRetCanc400VO infCanc;
        [XmlAttribute(AttributeName = "versao")] public string versao = string.Empty;
    }

    public class CTeInfRetCanc400VO : XmlDataBaseClass
    {
        [XmlAttribute(AttributeName = "Id")] public string Id = string.Empty;
        public string tpAmb = string.Empty;
        public string cUF = string.Empty;
        public string verAplic = string.Empty;
        public string cStat = string.Empty;
        public string xMotivo = string.Empty;
        public string chCTe = string.Empty;
        public string dhRecbto = string.Empty;
        public string nProt = string.Empty;
    }
}
