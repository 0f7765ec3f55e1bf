/*
 * Models the detail of the cancel-of-delivery-receipt event: author organ and type, application
 * version and the protocol number nProtEvento. Every child element has an XmlElement Order, so
 * XmlSerializer writes them in the sequence 1 to 5 after the versao attribute.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe
{
    using System.Diagnostics.CodeAnalysis;
    using System.Xml.Serialization;

    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class DetEventoNFeCancelOfDeliveryReceipt : DetEvento
    {
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;

        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line;

        /// <summary>
        /// Marked optional here, unlike versao in DetEventoNFeCancelFinancialConciliation.
        /// </summary>
        [XmlAttribute("versao")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 4, TagName = "versao",
            UniqueId = "versaoDetEvento", Optional = true, Order = 1, CustomVerifyAction = "VerifyVersaoEvento")]
        public string versao;

        [XmlElement("descEvento", Order = 1)]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "descEvento", UniqueId = "descEvento", Order = 2, CustomVerifyAction = "VerifyDescEvento")]
        public string descEvento;

        /// <summary>
        /// cOrgaoAutor is a fixed two characters and tpAutor a single character. Both are plain
        /// string checks with no custom action.
        /// </summary>
        [XmlElement("cOrgaoAutor", Order = 2)]
        [ValidateInfo(DataType = typeof(string), MinLenght = 2, MaxLenght = 2, TagName = "cOrgaoAutor", UniqueId = "cOrgaoAutor", Order = 3)]
        public string cOrgaoAutor;

        [XmlElement("tpAutor", Order = 3)]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 1, TagName = "tpAutor", UniqueId = "tpAutor", Order = 4)]
        public string tpAutor;

        [XmlElement("verAplic", Order = 4)]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 20, TagName = "verAplic", UniqueId = "verAplic", Order = 5)]
        public string verAplic;

        /// <summary>
        /// Accepts 15 to 17 characters, wider than the fixed 15 in
        /// DetEventoNFeCancelFinancialConciliation.
        /// </summary>
        [XmlElement("nProtEvento", Order = 5)]
        [ValidateInfo(DataType = typeof(string), MinLenght = 15, MaxLenght = 17, TagName = "nProtEvento", UniqueId = "nProtEvento", Order = 6)]
        public string nProtEvento;

        /// <summary>
        /// Constant type tag, excluded from XML.
        /// </summary>
        [XmlIgnore]
        public override string Kind => "NFeCancelOfDeliveryReceipt";
    }
}
