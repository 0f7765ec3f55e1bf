/*
 * Defines the detEvento body for a delivery-proof event. DetEventoCTeCEVO nests CTeEventoCEVO,
 * which records the protocol, the delivery time and the receiver's document and name. It also
 * holds optional coordinates and hash data, plus a list of infEntregaCECTe items, each with one
 * 44-character key. Its protocol, coordinate, hash and key-list fields follow the same layout as
 * the delivery-failure body.
 */
using System;
using System.Collections;
using JalvaTec.eForms.DataServices.XmlData.Builder;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFeSimp;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.CTeSimp
{
    public class DetEventoCTeCEVO : CTeDetEventoVO
    {

        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;

        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line;

        [XmlAttribute("versaoEvento")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 4, TagName = "versao", UniqueId = "versaoDetEvento", Order = 1, CustomVerifyAction = "VerifyVersaoEventoCTe")]
        public string versao;

        [XmlElement("evCECTe", Order = 0)]
        public CTeEventoCEVO evCECTe;
    }

    public class CTeEventoCEVO
    {
        /// <summary>
        /// The default text is 30 characters, under MaxLenght 41.
        /// </summary>
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 41, TagName = "descEvento", Order = 2, Optional = false)]
        public string descEvento = "Comprovante de Entrega do CT-e";
        /// <summary>
        /// Starts empty, and XmlSerializer still writes an empty string as an empty element. Zero
        /// characters falls below the declared exact length of 15.
        /// </summary>
        [ValidateInfo(DataType = typeof(string), MinLenght = 15, MaxLenght = 15, TagName = "nProt", Order = 3, Optional = false)]
        public string nProt = string.Empty;
        /// <summary>
        /// Uses the same custom time action as dhHashEntrega and has no length bound of its own.
        /// </summary>
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "dhEntrega", CustomVerifyAction = "VerifyDhEvento", UniqueId = "dhEntrega", Order = 4)]
        public string dhEntrega;
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 20, TagName = "nDoc", Order = 5, Optional = false)]
        public string nDoc;
        [ValidateInfo(DataType = typeof(string), MinLenght = 2, MaxLenght = 60, TagName = "xNome", Order = 6, Optional = false)]
        public string xNome;
        /// <summary>
        /// Latitude and longitude are both optional, and each goes through its own custom action.
        /// </summary>
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "latitude", UniqueId = "latitude", CustomVerifyAction = "VerifyLatitude", Optional = true, Order = 7)]
        public string latitude;
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "longitude", UniqueId = "longitude", CustomVerifyAction = "VerifyLongitude", Optional = true, Order = 8)]
        public string longitude;
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 100, TagName = "hashEntrega", Order = 9, Optional = true)]
        public string hashEntrega;
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "dhHashEntrega", CustomVerifyAction = "VerifyDhEvento", UniqueId = "dhHashEntrega", Order = 10, Optional = true)]
        public string dhHashEntrega;
        /// <summary>
        /// Created up front so items can be added at once. Each item becomes a sibling infEntrega
        /// element, and an empty list writes none.
        /// </summary>
        [XmlElement(ElementName = "infEntrega", Type = typeof(infEntregaCECTe))]
        public ArrayList infEntrega = new ArrayList();
    }

    public class infEntregaCECTe
    {
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;

        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line;

        /// <summary>
        /// Named chCTe in code but serialized as chNFe. It is paired with a 44-character bound and
        /// the VerifyDigitoChave action.
        /// </summary>
        [XmlElement("chNFe", Order = 1)]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 44, MaxLenght = 44, TagName = "chNFe", UniqueId = "chNFe", Order = 1, CustomVerifyAction = "VerifyDigitoChave")]
        public string chCTe;
    }

}
