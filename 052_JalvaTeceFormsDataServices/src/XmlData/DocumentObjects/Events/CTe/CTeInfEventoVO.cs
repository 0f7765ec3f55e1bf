/*
 * Models the event envelope that is sent and the processed record that comes back. CTeInfEventoVO
 * carries the identifying fields and a detEvento body, and CTeProcEventoCTeVO pairs an event with
 * its RetEventoCTeVO reply. XmlElement Order fixes the element sequence in the output, while
 * ValidateInfo declares lengths and custom check actions. The reply classes carry no ValidateInfo
 * and only hold parsed values.
 */
using JalvaTec.eForms.DataServices.XmlData.Builder;
using System.Xml.Serialization;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.CTeSimp;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFeSimp;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.CTe
{
    public class CTeInfEventoVO
    {

        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;

        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line;

        /// <summary>
        /// Written as the Id attribute. ValidateInfo numbering starts at 1 here, so each later
        /// field's ValidateInfo Order is one above its XmlElement Order; for example, cOrgao is 1
        /// for XML and 2 for validation.
        /// </summary>
        [XmlAttribute("Id")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 54, MaxLenght = 55, TagName = "Id", UniqueId = "idInfEvento", CustomVerifyAction = "VerifyIdInfEvento", Order = 1)]
        public string id;

        /// <summary>
        /// Once one element member has an XmlElement Order, XmlSerializer requires an Order on
        /// every serialized element member, so any new element field here needs one too.
        /// </summary>
        [XmlElement("cOrgao", Order = 1)]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 2, TagName = "cOrgao", UniqueId = "cOrgao", CustomVerifyAction = "VerifycOrgao", Order = 2)]
        public string cOrgao;
        [XmlElement("tpAmb", Order = 2)]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 1, TagName = "tpAmb", UniqueId = "tpAmb", CustomVerifyAction = "VerifyTpAmb", Order = 3)]
        public string tpAmb;
        [XmlElement("CNPJ", Order = 3)]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 14, MaxLenght = 14, TagName = "CNPJ", UniqueId = "CNPJ", CustomVerifyAction = "VerifyTCnpjRTC", Order = 4)]
        public string cnpj;
        [XmlElement("chCTe", Order = 4)]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 44, MaxLenght = 44, TagName = "chCTe", UniqueId = "chCTe", Order = 5, CustomVerifyAction = "VerifyDigitoChave")]
        public string chCTe;
        [XmlElement("dhEvento", Order = 5)]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "dhEvento", CustomVerifyAction = "VerifyDhEventoCTe", UniqueId = "dhEvento", Order = 6)]
        public string dhEvento;
        [XmlElement("tpEvento", Order = 6)]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 6, MaxLenght = 6, TagName = "tpEvento", UniqueId = "tpEvento", Order = 7, CustomVerifyAction = "VerifyTpEvento")]
        public string tpEvento;
        [XmlElement("nSeqEvento", Order = 7)]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 3, TagName = "nSeqEvento", UniqueId = "nSeqEvento", CustomVerifyAction = "VerifynSeqEvento", Order = 8)]
        public string nSeqEvento;
        /// <summary>
        /// Declared as the base type. The caller's concrete body class is written with an xsi:type
        /// attribute, which works only for the types listed by XmlInclude on CTeDetEventoVO.
        /// </summary>
        [XmlElement("detEvento", Order = 8)]
        public CTeDetEventoVO detEvento;
        /// <summary>
        /// If this is left null, the element is omitted from the output.
        /// </summary>
        [XmlElement("CampoAdicional", Order = 9)]
        public CampoAdicionalCTe campoAdicional;
    }

    /// <summary>
    /// Both fields share ValidateInfo Order 0 and are optional; ComprovanteEntrega declares no
    /// length bounds.
    /// </summary>
    public class CampoAdicionalCTe
    {
        [XmlElement("Motivo")]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 250, TagName = "Motivo", UniqueId = "Motivo", Order = 0, Optional = true)]
        public string Motivo;

        [XmlElement("ComprovanteEntrega")]
        [ValidateInfo(DataType = typeof(string), TagName = "ComprovanteEntrega", UniqueId = "ComprovanteEntrega", Order = 0, Optional = true)]
        public string ComprovanteEntrega;
    }


    [XmlRoot(ElementName = "procEventoCTe")]
    public class CTeProcEventoCTeVO
    {
        [XmlAttribute(AttributeName = "versao")]
        public string versao = string.Empty;
        /// <summary>
        /// These two fields have no XmlElement attributes, so each is written as an element named
        /// after the field itself.
        /// </summary>
        public CTeEventVO eventoCTe;
        public RetEventoCTeVO retEventoCTe;
    }

    [XmlRoot("retEventoCTe")]
    public class RetEventoCTeVO
    {
        [XmlAttribute("versao")]
        public string versao;
        public RetEventoCTeInfEventoVO infEvento;
    }

    /// <summary>
    /// Every member is a plain string, so values such as cStat or dhRegEvento are kept as text
    /// exactly as read.
    /// </summary>
    public class RetEventoCTeInfEventoVO
    {
        [XmlAttribute("Id")]
        public string Id;
        public string tpAmb;
        public string verAplic;
        public string cOrgao;
        public string cStat;
        public string xMotivo;
        public string chCTe;
        public string tpEvento;
        public string xEvento;
        public string nSeqEvento;
        public string dhRegEvento;
        public string nProt;
    }
}
