/*
 * Describes a delivery-failure event body as plain public fields that XmlSerializer turns into
 * XML, while ValidateInfo attributes declare each value's length, order and optional flag.
 * CTeEvIECTeVO holds the event data and an infEntrega list, and each item in that list is an
 * infEntregaIECTe carrying one 44-character key.
 */
using System;
using System.Xml.Serialization;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.CTeSimp;
using JalvaTec.eForms.DataServices.XmlData.Builder;
using System.Collections;


namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.CTe
{
    public class CTeEvIECTeVO
    {
        /// <summary>
        /// The default text is exactly 28 characters, so it meets MaxLenght 28 with no room to
        /// spare; changing the text means changing the bound too.
        /// </summary>
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 28, TagName = "descEvento", Order = 2, Optional = false)]
        public string descEvento = "Insucesso na Entrega do CT-e";
        [ValidateInfo(DataType = typeof(string), MinLenght = 15, MaxLenght = 15, TagName = "nProt", Order = 3, Optional = false)]
        public string nProt = string.Empty;
        /// <summary>
        /// Checked through the named custom action instead of a fixed length;
        /// dhHashTentativaEntrega names the same action.
        /// </summary>
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "dhTentativaEntrega", CustomVerifyAction = "VerifyDhEvento", UniqueId = "dhTentativaEntrega", Order = 4)]
        public string dhTentativaEntrega;
        [ValidateInfo(DataType = typeof(string), MinLenght = 3, MaxLenght = 3, TagName = "nTentativa", Order = 5, Optional = true)]
        public string nTentativa;
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "tpMotivo", UniqueId = "tpMotivo", CustomVerifyAction = "VerifytpMotivoIeCTe", Order = 6)]
        public string tpMotivo;
        [ValidateInfo(DataType = typeof(string), MinLenght = 15, MaxLenght = 255, TagName = "xJustMotivo", Order = 7, Optional = true)]
        public string xJustMotivo;
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "latitude", UniqueId = "latitude", CustomVerifyAction = "VerifyLatitude", Optional = true, Order = 8)]
        public string latitude;
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "longitude", UniqueId = "longitude", CustomVerifyAction = "VerifyLongitude", Optional = true, Order = 9)]
        public string longitude;
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 100, TagName = "hashTentativaEntrega", Order = 10, Optional = true)]
        public string hashTentativaEntrega;
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "dhHashTentativaEntrega", CustomVerifyAction = "VerifyDhEvento", UniqueId = "dhHashTentativaEntrega", Order = 11, Optional = true)]
        public string dhHashTentativaEntrega;
        /// <summary>
        /// Each list item is written as a separate infEntrega element with no wrapping element. An
        /// empty list writes nothing, and an item of any other type makes XmlSerializer throw when
        /// serializing.
        /// </summary>
        [XmlElement(ElementName = "infEntrega", Type = typeof(infEntregaIECTe))]
        public ArrayList infEntrega = new ArrayList();
    }


    public class infEntregaIECTe
    {
        /// <summary>
        /// XmlIgnore keeps this out of the XML, but it still declares ValidateInfo limits of up to
        /// 7 characters.
        /// </summary>
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;

        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line;

        /// <summary>
        /// The field is named chCTe, but it is read and written as the chNFe element.
        /// </summary>
        [XmlElement("chNFe", Order = 1)]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 44, MaxLenght = 44, TagName = "chNFe", UniqueId = "chNFe", Order = 1, CustomVerifyAction = "VerifyDigitoChave")]
        public string chCTe;
    }
}
