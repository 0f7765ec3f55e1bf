/*
 * Defines the detEvento body for a payment-linking event. DetEventoCTeEvVincPgtoVO wraps
 * CTeEvVincPgtoVO, which holds the description, a protocol number and one pgto block.
 * DetEventoPgto writes nPag and idTransacao as attributes of pgto, and the payment type and the
 * two CNPJ values as child elements.
 */
using System;
using JalvaTec.eForms.DataServices.XmlData.Builder;
using System.Xml.Serialization;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.CTeSimp;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFeSimp;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.CTe
{
    public class DetEventoCTeEvVincPgtoVO : CTeDetEventoVO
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

        [XmlElement("evVincPgto", Order = 0)]
        public CTeEvVincPgtoVO evVincPgto;

    }

    public class CTeEvVincPgtoVO
    {
        /// <summary>
        /// The default text is 23 characters, the declared maximum, counting ç and ã as one
        /// character each.
        /// </summary>
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 23, TagName = "descEvento", Order = 2)]
        public string descEvento = "Vinculação do Pagamento";
        /// <summary>
        /// This starts null, unlike the nProt fields in sibling event bodies that start empty, so
        /// an unset value leaves the element out.
        /// </summary>
        [ValidateInfo(DataType = typeof(string), MinLenght = 15, MaxLenght = 15, TagName = "nProt", Order = 3)]
        public string nProt;
        /// <summary>
        /// Created up front, so pgto is always written unless a caller replaces it with null. Only
        /// one payment block fits here, not a list.
        /// </summary>
        [XmlElement(ElementName = "pgto", Type = typeof(DetEventoPgto))]
        public DetEventoPgto pgto = new DetEventoPgto();
    }

    public class DetEventoPgto
    {
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;

        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line;

        /// <summary>
        /// ValidateInfo Order 0 belongs to the ignored Line field. The serialized fields count up
        /// from 1, with the attributes before the elements.
        /// </summary>
        [XmlAttribute(AttributeName = "nPag")]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "nPag", CustomVerifyAction = "VerifyNPag", UniqueId = "nPag", Order = 1)]
        public string nPag;

        [XmlAttribute(AttributeName = "idTransacao")]
        [ValidateInfo(DataType = typeof(string), MinLenght = 2, MaxLenght = 35, TagName = "idTransacao", Order = 2)]
        public string idTransacao;

        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "tpMeioPgto", CustomVerifyAction = "VerifyTpMeioPgto", UniqueId = "tpMeioPgto", Order = 3)]
        public string tpMeioPgto;

        /// <summary>
        /// CNPJReceb and CNPJBasePSP name different custom actions and declare no length bounds of
        /// their own.
        /// </summary>
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "CNPJReceb", CustomVerifyAction = "VerifyTCnpjRTC", UniqueId = "CNPJReceb", Order = 4)]
        public string CNPJReceb;

        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "CNPJBasePSP", CustomVerifyAction = "VerifyTCnpjBaseRTC", UniqueId = "CNPJBasePSP", Order = 5)]
        public string CNPJBasePSP;
    }
}
