/*
 * Models the detail of the cancel financial conciliation event. versao is written as an attribute,
 * then descEvento, verAplic and nProtEvento follow as child elements in the sequence fixed by
 * their XmlElement Order values. Line and LineNumber stay out of the XML.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe
{
    using System.Diagnostics.CodeAnalysis;
    using System.Xml.Serialization;

    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class DetEventoNFeCancelFinancialConciliation : DetEvento
    {
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;

        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line;

        [XmlAttribute("versao")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 4, TagName = "versao",
            UniqueId = "versaoDetEvento", Order = 1, CustomVerifyAction = "VerifyVersaoEvento")]
        public string versao;

        /// <summary>
        /// XmlElement Order sets the position in the XML. The ValidateInfo Order is a separate
        /// numbering in which versao takes 1, so each element's value there is one higher.
        /// </summary>
        [XmlElement("descEvento", Order = 1)]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "descEvento", UniqueId = "descEvento", Order = 2, CustomVerifyAction = "VerifyDescEvento")]
        public string descEvento;

        [XmlElement("verAplic", Order = 2)]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 20, TagName = "verAplic", UniqueId = "verAplic", Order = 3)]
        public string verAplic;

        /// <summary>
        /// The metadata requires nProtEvento to be exactly 15 characters.
        /// </summary>
        [XmlElement("nProtEvento", Order = 3)]
        [ValidateInfo(DataType = typeof(string), MinLenght = 15, MaxLenght = 15, TagName = "nProtEvento", UniqueId = "nProtEvento", Order = 4)]
        public string nProtEvento;

        [XmlIgnore]
        public override string Kind => "NFeCancelFinancialConciliation";
    }
}
