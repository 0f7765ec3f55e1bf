/*
 * Wraps a 1.30 document for XML. The cteProc130 root holds a CTe element, whose infCte is a
 * CTeInfCTe130VO, and a protCTe element. The infProt inside protCTe carries Id as an attribute and
 * its other values as text elements. Null children are omitted.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe130
{
    [XmlRoot(ElementName = "cteProc130")]
    public class CTeProcCTe130VO : XmlDataBaseClass
    {
        [XmlElement(ElementName = "CTe")]
        public CTeCTe130VO CTe = null;
        [XmlElement(ElementName = "protCTe")]
        public CTeProtCTe130VO protCTe = null;
    }

    public class CTeCTe130VO : XmlDataBaseClass
    {
        [XmlElement(ElementName = "infCte")]
        public CTeInfCTe130VO infCte = null;
    }

    public partial class CTeProtCTe130VO : XmlDataBaseClass
    {
        /// <summary>
        /// While infProt is null, protCTe is still written, but as an empty element.
        /// </summary>
        [XmlElement(ElementName = "infProt")]
        public CTeInfProt130VO infProt = null;
    }

    public partial class CTeInfProt130VO : XmlDataBaseClass
    {
        [XmlAttribute(AttributeName = "Id")]
        public string Id = string.Empty;
        public string tpAmb = string.Empty;
        public string verAplic = string.Empty;
        public string chCTe = string.Empty;
        public string dhRecbto = string.Empty;
        public string nProt = string.Empty;
        public string digVal = string.Empty;
        public string cStat = string.Empty;
        public string xMotivo = string.Empty;
    }
}
