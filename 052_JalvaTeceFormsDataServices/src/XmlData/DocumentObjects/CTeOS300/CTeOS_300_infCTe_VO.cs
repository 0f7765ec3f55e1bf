/*
 * Maps a processed-document root for XmlSerializer: the document plus its protocol block, each
 * carrying a version attribute. Public fields become child elements named after the field. Unset
 * class fields stay null and are omitted on write, and string fields default to empty.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTeOS300
{
    /// <summary>
    /// XmlRoot renames the element only when this type is serialized as the root; nested uses take
    /// the name of the referring field.
    /// </summary>
    [XmlRoot(ElementName = "cteOSProc")]
    public class CTeOS_300_cteOSProc_VO : XmlDataBaseClass
    {
        public CTeOS_300_VO CTeOS;
        public CTeOS_300_cteOSProc_protCTe_VO protCTe;

        [System.Xml.Serialization.XmlAttribute("versao")]
        public string versao = string.Empty;
    }

    public class CTeOS_300_cteOSProc_protCTe_VO : XmlDataBaseClass
    {
        public CTeOS_300_cteOSProc_protCTe_infProt_VO infProt;
        public CTeOS_300_cteOSProc_protCTe_infFisco_VO infFisco;

        [System.Xml.Serialization.XmlAttribute("versao")]
        public string versao = string.Empty;
    }

    /// <summary>
    /// Both message fields are plain text and are written as empty elements until assigned.
    /// </summary>
    public class CTeOS_300_cteOSProc_protCTe_infFisco_VO : XmlDataBaseClass
    {
        public string cMsg = string.Empty;
        public string xMsg = string.Empty;
    }

    public class CTeOS_300_cteOSProc_protCTe_infProt_VO : XmlDataBaseClass
    {
        [System.Xml.Serialization.XmlAttribute(AttributeName = "Id")]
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
