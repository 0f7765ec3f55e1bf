/*
 * Models the infEvento block of an MDF-e event. It writes Id as an attribute, then cOrgao, tpAmb,
 * CNPJ or CPF, chMDFe, dhEvento, tpEvento, nSeqEvento and detEvento in the sequence fixed by
 * XmlElement Order. A single stored CpfCnpj value feeds both the cnpj and cpf properties, and its
 * length decides which of the two elements is written. The ValidateInfo Order numbers form a
 * separate sequence: cOrgao, for example, has XmlElement Order 1 but ValidateInfo Order 2.
 */
using System;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.MDFe
{
    [Serializable]
    public class MDFeInfEvento : InfEvento
    {
        #region Non-Class Members

        [System.Xml.Serialization.XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7,TagName = "LineNumber", Optional = true)]
        public string LineNumber;
        #endregion
		
        #region Non Tags

        [System.Xml.Serialization.XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7,TagName = "Line", Order= 0, Optional = true)]
        public string Line;

        #endregion 

        /// <summary>
        /// Serialized as the Id attribute. Attributes are not affected by XmlElement Order. The
        /// metadata requires 54 to 55 characters and names VerifyIdInfEvento.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("Id")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 54, MaxLenght = 55, TagName = "Id", UniqueId = "idInfEvento", CustomVerifyAction = "VerifyIdInfEvento", Order = 1)]
        public string id;

        [System.Xml.Serialization.XmlElement("cOrgao", Order = 1)]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 2, TagName = "cOrgao", UniqueId = "cOrgao", CustomVerifyAction = "VerifycOrgao", Order = 2)]
        public string cOrgao;

        [System.Xml.Serialization.XmlElement("tpAmb", Order = 2)]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 1, TagName = "tpAmb", UniqueId = "tpAmb", CustomVerifyAction = "VerifyTpAmb", Order = 3)]
        public string tpAmb;

        /// <summary>
        /// CpfCnpj is XmlIgnore and holds the raw document number behind both the cnpj and cpf
        /// properties. Its metadata covers 11 to 14 characters.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 11, MaxLenght = 14, TagName = "CPF/CNPJ", UniqueId = "CPF/CNPJ", Order = 4, CustomVerifyAction = "VerifyCPFCNPJ")]
		public string CpfCnpj;

		[System.Xml.Serialization.XmlElement("CNPJ", Order = 3)]
        public string cnpj
        {
            // Returns null when CpfCnpj is empty or at most 11 characters; otherwise it left-pads
            // with zeros to 14. For example, a 13-character value becomes "0" plus the value,
            // while an 11-character value gives null here. A null string element is not written by
            // XmlSerializer, so CNPJ only appears for values longer than 11 characters.
            get { return (string.IsNullOrEmpty(CpfCnpj)) ? null : (CpfCnpj.Length <= 11) ? null : CpfCnpj.PadLeft(14, '0'); }
            // Ignores null or empty input, so a missing CNPJ element cannot clear a value already
            // set through cpf. Either setter overwrites the shared CpfCnpj.
            set { if (!string.IsNullOrEmpty(value))CpfCnpj = value; }
        }

        [System.Xml.Serialization.XmlElement("CPF", Order = 4)]
        public string cpf
        {
            // Mirrors cnpj. It returns null for values longer than 11 characters, and otherwise
            // pads to 11, so "123456789" becomes "00123456789". Exactly one of CPF and CNPJ is
            // therefore written whenever CpfCnpj is non-empty.
            get { return (string.IsNullOrEmpty(CpfCnpj)) ? null : (CpfCnpj.Length > 11) ? null : CpfCnpj.PadLeft(11, '0'); }
            set { if (!string.IsNullOrEmpty(value))CpfCnpj = value; }
        }

        [System.Xml.Serialization.XmlElement("chMDFe", Order = 5)]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 44, MaxLenght = 44, TagName = "chMDFe", UniqueId = "chMDFe", Order = 5, CustomVerifyAction = "VerifyDigitoChave")]
        public string chMDFe;

        [System.Xml.Serialization.XmlElement("dhEvento", Order = 6)]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "dhEvento", CustomVerifyAction = "VerifyDhEventoMDFe", UniqueId = "dhEvento", Order = 6)]
        public string dhEvento;

        [System.Xml.Serialization.XmlElement("tpEvento", Order = 7)]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 6, MaxLenght = 6, TagName = "tpEvento", UniqueId = "tpEvento", Order = 7, CustomVerifyAction = "VerifyTpEvento")]
        public string tpEvento;

        [System.Xml.Serialization.XmlElement("nSeqEvento", Order = 8)]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 3, TagName = "nSeqEvento", UniqueId = "nSeqEvento", CustomVerifyAction = "VerifynSeqEvento", Order = 8)]
        public string nSeqEvento;

        /// <summary>
        /// Declared as the base MDFeDetEventoVO. XmlSerializer relies on that type's XmlInclude
        /// list to write a derived detail, and it marks the derived type with an xsi:type
        /// attribute.
        /// </summary>
        [System.Xml.Serialization.XmlElement("detEvento", Order = 9)]
        public MDFeDetEventoVO detEvento;
	}
}
