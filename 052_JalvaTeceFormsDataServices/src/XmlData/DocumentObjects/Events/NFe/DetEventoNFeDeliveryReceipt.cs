/*
 * Models the detail of a delivery receipt event. It records the author fields (cOrgaoAutor,
 * tpAutor, verAplic), the delivery date-time dhEntrega, the receiver's nDoc and xNome, optional
 * GPS coordinates, and a proof hash with an optional hash timestamp. Child elements carry
 * XmlElement Order 1 to 11, which fixes their XML sequence after the versao attribute. The
 * ValidateInfo Order runs one higher because versao takes 1 there.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe
{
    using System.Diagnostics.CodeAnalysis;
    using System.Xml.Serialization;

    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class DetEventoNFeDeliveryReceipt : DetEvento
    {
        /// <summary>
        /// In memory only: XmlIgnore keeps Line and LineNumber out of the XML; both are optional
        /// strings of 1 to 7 characters.
        /// </summary>
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;

        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line;

        [XmlAttribute("versao")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 4, TagName = "versao", UniqueId = "versaoDetEvento", Optional = true, Order = 1, CustomVerifyAction = "VerifyVersaoEvento")]
        public string versao;

        [XmlElement("descEvento", Order = 1)]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "descEvento", UniqueId = "descEvento", Order = 2, CustomVerifyAction = "VerifyDescEvento")]
        public string descEvento;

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
        /// Date-times are checked by named actions. dhEntrega uses VerifyDhEntrega, while
        /// dhHashComprovante below reuses VerifyDhEvento.
        /// </summary>
        [XmlElement("dhEntrega", Order = 5)]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "dhEntrega", CustomVerifyAction = "VerifyDhEntrega", UniqueId = "dhEntrega", Order = 6)]
        public string dhEntrega;

        /// <summary>
        /// nDoc takes 2 to 20 characters and xNome 2 to 60.
        /// </summary>
        [XmlElement("nDoc", Order = 6)]
        [ValidateInfo(DataType = typeof(string), MinLenght = 2, MaxLenght = 20, TagName = "nDoc", UniqueId = "nDoc", Order = 7)]
        public string nDoc;

        [XmlElement("xNome", Order = 7)]
        [ValidateInfo(DataType = typeof(string), MinLenght = 2, MaxLenght = 60, TagName = "xNome", UniqueId = "xNome", Order = 8)]
        public string xNome;

        /// <summary>
        /// Optional, with checks delegated to VerifyLatitude and VerifyLongitude; a null coordinate
        /// is simply not written by XmlSerializer.
        /// </summary>
        [XmlElement("latGPS", Order = 8)]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "latGPS", CustomVerifyAction = "VerifyLatitude", UniqueId = "latGPS", Optional = true, Order = 9)]
        public string latGPS;

        [XmlElement("longGPS", Order = 9)]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "longGPS", CustomVerifyAction = "VerifyLongitude", UniqueId = "longGPS", Optional = true, Order = 10)]
        public string longGPS;

        /// <summary>
        /// hashComprovante is required with 1 to 100 characters, while its timestamp
        /// dhHashComprovante is optional.
        /// </summary>
        [XmlElement("hashComprovante", Order = 10)]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 100, TagName = "hashComprovante", UniqueId = "hashComprovante", Order = 11)]
        public string hashComprovante;

        [XmlElement("dhHashComprovante", Order = 11)]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "dhHashComprovante", CustomVerifyAction = "VerifyDhEvento", UniqueId = "dhHashComprovante", Optional = true, Order = 12)]
        public string dhHashComprovante;

        /// <summary>
        /// Constant type tag, excluded from XML.
        /// </summary>
        [XmlIgnore]
        public override string Kind => "NFeDeliveryReceipt";
    }
}
