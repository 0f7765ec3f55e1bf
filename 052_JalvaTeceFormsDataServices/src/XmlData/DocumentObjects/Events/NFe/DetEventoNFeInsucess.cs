/*
 * Maps an NFe event detail whose elements carry no XmlElement Order, so moving a field can change
 * where XmlSerializer writes it. The ValidateInfo Order values 2 to 12 list the intended sequence.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe
{
    public class DetEventoNFeInsucess : DetEvento
    {
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber = null;
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line = null;

        [XmlAttribute("versao")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 4, TagName = "versao", UniqueId = "versaoDetEvento", Order = 1, CustomVerifyAction = "VerifyVersaoEvento")]
        public string versao;

        /// <summary>
        /// An Order cannot be added here alone, because XmlSerializer then requires one on every
        /// element field of the class.
        /// </summary>
        [XmlElement("descEvento")]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "descEvento", UniqueId = "descEvento", Order = 2, CustomVerifyAction = "VerifyDescEvento")]
        public string descEvento;

        /// <summary>
        /// Unlike the other details, cOrgaoAutor here is a plain string of exactly 2 characters
        /// with no custom check.
        /// </summary>
        [XmlElement("cOrgaoAutor")]
        [ValidateInfo(DataType = typeof(string), MinLenght = 2, MaxLenght = 2, TagName = "cOrgaoAutor", UniqueId = "cOrgaoAutor", Order = 3)]
        public string cOrgaoAutor;

        [XmlElement("verAplic")]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 20, TagName = "verAplic", UniqueId = "verAplic", Order = 4)]
        public string verAplic;

        /// <summary>
        /// Required and checked by VerifyDhTentativaEntrega, the same check used for the optional
        /// dhHashTentativaEntrega below.
        /// </summary>
        [XmlElement("dhTentativaEntrega")]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "dhTentativaEntrega", CustomVerifyAction = "VerifyDhTentativaEntrega", UniqueId = "dhTentativaEntrega", Order = 5)]
        public string dhTentativaEntrega;

        /// <summary>
        /// An optional count held as text. ValidateInfo declares it an int with the limits shown
        /// and gives it no UniqueId.
        /// </summary>
        [XmlElement("nTentativa")]
        [ValidateInfo(DataType = typeof(int), MinLenght = 1, MaxLenght = 3, TagName = "nTentativa", Order = 6, Optional = true, MinValue = 1, MaxValue = 9999)]
        public string nTentativa;

        [XmlElement("tpMotivo")]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "tpMotivo", CustomVerifyAction = "VerifytpMotivo", UniqueId = "tpMotivo", Optional = false, Order = 7)]
        public string tpMotivo;

        /// <summary>
        /// Optional, but a value that is present must be 25 to 255 characters long, so a
        /// 10-character note breaks the declared minimum.
        /// </summary>
        [XmlElement("xJustMotivo")]
        [ValidateInfo(DataType = typeof(string), MinLenght = 25, MaxLenght = 255, TagName = "xJustMotivo", UniqueId = "xJustMotivo", Optional = true, Order = 8)]
        public string xJustMotivo;

        /// <summary>
        /// latGPS and longGPS are both optional, and each has its own coordinate check.
        /// </summary>
        [XmlElement("latGPS")]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "latGPS", CustomVerifyAction = "VerifyLatitude", UniqueId = "latGPS", Optional = true, Order = 9)]
        public string latGPS;

        [XmlElement("longGPS")]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "longGPS", CustomVerifyAction = "VerifyLongitude", UniqueId = "longGPS", Optional = true, Order = 10)]
        public string longGPS;

        /// <summary>
        /// Text of 1 to 100 characters. It sets no Optional flag, while the dhHashTentativaEntrega
        /// that follows is marked optional.
        /// </summary>
        [XmlElement("hashTentativaEntrega")]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 100, TagName = "hashTentativaEntrega", UniqueId = "hashTentativaEntrega", Order = 11)]
        public string hashTentativaEntrega;

        [XmlElement("dhHashTentativaEntrega")]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "dhHashTentativaEntrega", CustomVerifyAction = "VerifyDhTentativaEntrega", UniqueId = "dhHashTentativaEntrega", Optional = true, Order = 12)]
        public string dhHashTentativaEntrega;

        /// <summary>
        /// A fixed tag for this variant, kept out of the XML.
        /// </summary>
        [XmlIgnore]
        public override string Kind
        {
            get { return "NFeInsucess"; }
        }
    }
}
