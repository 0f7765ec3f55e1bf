/*
 * Models the interested-player event detail: author organ and type, application version, one
 * autXML block, and optional tpAutorizacao and xCondUso values. Child elements carry XmlElement
 * Order, so XmlSerializer writes them in that sequence after the versao attribute. Line and
 * LineNumber stay in memory only.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe
{
    using System.Diagnostics.CodeAnalysis;
    using System.Xml.Serialization;

    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class DetEventoNFeInterestedPlayer : DetEvento
    {
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;

        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line;

        [XmlAttribute("versao")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 4, TagName = "versao",
            UniqueId = "versaoDetEvento", Optional = true, Order = 1, CustomVerifyAction = "VerifyVersaoEvento")]
        public string versao;

        /// <summary>
        /// descEvento is required and checked by VerifyDescEvento, while versao above is optional.
        /// </summary>
        [XmlElement("descEvento", Order = 1)]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "descEvento", UniqueId = "descEvento", Order = 2, CustomVerifyAction = "VerifyDescEvento")]
        public string descEvento;

        /// <summary>
        /// Unlike the delivery receipt events, cOrgaoAutor here also goes through the VerifycOrgao
        /// action besides its fixed two-character length.
        /// </summary>
        [XmlElement("cOrgaoAutor", Order = 2)]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 2, MaxLenght = 2, TagName = "cOrgaoAutor", UniqueId = "cOrgaoAutor", Order = 3, CustomVerifyAction = "VerifycOrgao")]
        public string cOrgaoAutor;

        [XmlElement("tpAutor", Order = 3)]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 1, TagName = "tpAutor", UniqueId = "tpAutor", Order = 4)]
        public string tpAutor;

        [XmlElement("verAplic", Order = 4)]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 20, TagName = "verAplic", UniqueId = "verAplic", Order = 5)]
        public string verAplic;

        /// <summary>
        /// A single AutXml instance written as autXML; when null, no element is written. It carries
        /// no ValidateInfo metadata here.
        /// </summary>
        [XmlElement("autXML", Order = 5, Type = typeof(AutXml))]
        public AutXml autXml;

        /// <summary>
        /// Both trailing values allow empty text (minimum length 0), are optional, and set
        /// MustHaveSeparator to false. tpAutorizacao takes at most 1 character and xCondUso at most
        /// 215.
        /// </summary>
        [XmlElement("tpAutorizacao", Order = 7)]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 0, MaxLenght = 1, TagName = "tpAutorizacao",
            UniqueId = "tpAutorizacao", Order = 7, Optional = true, MustHaveSeparator = false)]
        public string tpAutorizacao;

        [XmlElement("xCondUso", Order = 8)]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 0, MaxLenght = 215, TagName = "xCondUso",
            UniqueId = "xCondUso", Order = 8, Optional = true, MustHaveSeparator = false)]
        public string xCondUso;

        [XmlIgnore]
        public override string Kind => "NFeInterestedPlayer";
    }
}
