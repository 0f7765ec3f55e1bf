/*
 * Defines two event details that share the same header fields (versao, descEvento, cOrgaoAutor,
 * tpAutor, verAplic) and end with a repeating group of per-item entries. In the first detail, each
 * gConsumoComb entry carries an item number, two amounts and one nested gControleEstoque block
 * holding a quantity and a unit. In the second, each gCredito entry carries an item number and two
 * credit amounts. XmlSerializer reads and writes the whole tree, and ValidateInfo attributes at
 * every level declare lengths, ranges, order and named custom checks.
 */
using System.Xml.Serialization;
using System.Collections;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe
{
    public class DetEventoNFeFuelCreditAppropriation : DetEvento
    {
        /// <summary>
        /// Like every class in this file, it carries LineNumber and Line fields that are excluded
        /// from the XML and optional in validation.
        /// </summary>
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber = null;
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line = null;

        [XmlAttribute("versao")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 4, TagName = "versao", UniqueId = "versaoDetEvento", Order = 1, CustomVerifyAction = "VerifyVersaoEvento")]
        public string versao;

        [XmlElement("descEvento", Order = 1)]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "descEvento", UniqueId = "descEvento", Order = 2, CustomVerifyAction = "VerifyDescEventoReform")]
        public string descEvento;

        [XmlElement("cOrgaoAutor", Order = 2)]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 2, MaxLenght = 2, TagName = "cOrgaoAutor", UniqueId = "cOrgaoAutor", Order = 3, CustomVerifyAction = "VerifycOrgao")]
        public string cOrgaoAutor;

        [XmlElement("tpAutor", Order = 3)]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "tpAutor", CustomVerifyAction = "VerifyTpAutor", UniqueId = "tpAutor", Optional = false, Order = 4)]
        public string tpAutor;

        [XmlElement("verAplic", Order = 4)]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 20, TagName = "verAplic", UniqueId = "verAplic", Order = 5)]
        public string verAplic;

        /// <summary>
        /// Items are written as repeated gConsumoComb sibling elements with no wrapping element.
        /// The Type argument tells XmlSerializer to build
        /// DetEventoNFeFuelCreditAppropriationgConsumoComb objects when reading them, so only that
        /// type belongs in the list. The field starts as null, and a null list writes no
        /// gConsumoComb element.
        /// </summary>
        [XmlElement(ElementName = "gConsumoComb", Type = typeof(DetEventoNFeFuelCreditAppropriationgConsumoComb), Order = 5)]
        public ArrayList gConsumoComb;

        [XmlIgnore]
        public override string Kind
        {
            // A fixed tag identifying this variant. XmlIgnore keeps it out of the XML.
            get { return "NFeFuelCreditAppropriation"; }
        }
    }

    /// <summary>
    /// One entry of the gConsumoComb list. It holds only item data and no header fields.
    /// </summary>
    public class DetEventoNFeFuelCreditAppropriationgConsumoComb
    {
		[XmlIgnore]
		[ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
		public string LineNumber = null;
		[XmlIgnore]
		[ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
		public string Line = null;


		/// <summary>
		/// Held as text but declared as an int from 1 to 999 in at most 3 characters. For example,
		/// "12" meets every limit, "0" falls below MinValue, and "1000" exceeds both the length and
		/// MaxValue. It is written as an attribute of the gConsumoComb element.
		/// </summary>
		[XmlAttribute("nItem")]
        [ValidateInfo(DataType = typeof(int), MinLenght = 1, MaxLenght = 3, TagName = "nItem", Order = 1, Optional = false, MinValue = 1, MaxValue = 999)]
        public string nItem;

        /// <summary>
        /// vIBS and vCBS are both required and share the VerifyDecimal13Inteiras2Decimal check.
        /// </summary>
        [XmlElement("vIBS", Order = 2)]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "vIBS", CustomVerifyAction = "VerifyDecimal13Inteiras2Decimal", UniqueId = "vIBS", Optional = false, Order = 2)]
        public string vIBS;

        [XmlElement("vCBS", Order = 3)]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "vCBS", CustomVerifyAction = "VerifyDecimal13Inteiras2Decimal", UniqueId = "vCBS", Optional = false, Order = 3)]
        public string vCBS;

        /// <summary>
        /// Created together with the entry, and XmlSerializer also goes through the parameterless
        /// constructor, so the field is non-null after reading even if the element is absent.
        /// Serializing the entry writes a gControleEstoque element unless this field has been set
        /// to null.
        /// </summary>
        [XmlElement("gControleEstoque", Order = 4)]
        public DetEventoNFeFuelCreditAppropriationgControleEstoque gControleEstoque = new DetEventoNFeFuelCreditAppropriationgControleEstoque();
    }
	/// <summary>
	/// Nested once inside each gConsumoComb entry. It pairs a quantity with its unit.
	/// </summary>
	public class DetEventoNFeFuelCreditAppropriationgControleEstoque
	{
		[XmlIgnore]
		[ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
		public string LineNumber = null;
		[XmlIgnore]
		[ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
		public string Line = null;


		/// <summary>
		/// A required quantity, checked by VerifyDecimal11Inteiras0_4Decimal.
		/// </summary>
		[XmlElement("qComb", Order = 1)]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "qComb", CustomVerifyAction = "VerifyDecimal11Inteiras0_4Decimal", UniqueId = "qComb", Optional = false, Order = 1)]
        public string qComb;

        /// <summary>
        /// Unit text of 1 to 6 characters, with no custom check.
        /// </summary>
        [XmlElement("uComb", Order = 2)]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 6, TagName = "uComb", UniqueId = "uComb", Order = 2)]
        public string uComb;
	}

	/// <summary>
	/// The second event detail in this file. It has the same header fields and Order values as the
	/// fuel variant but ends with a gCredito list.
	/// </summary>
	public class DetEventoNFeDependentActivityCreditAppropriation : DetEvento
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

        [XmlElement("descEvento", Order = 1)]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "descEvento", UniqueId = "descEvento", Order = 2, CustomVerifyAction = "VerifyDescEventoReform")]
        public string descEvento;

        [XmlElement("cOrgaoAutor", Order = 2)]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 2, MaxLenght = 2, TagName = "cOrgaoAutor", UniqueId = "cOrgaoAutor", Order = 3, CustomVerifyAction = "VerifycOrgao")]
        public string cOrgaoAutor;

        [XmlElement("tpAutor", Order = 3)]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "tpAutor", CustomVerifyAction = "VerifyTpAutor", UniqueId = "tpAutor", Optional = false, Order = 4)]
        public string tpAutor;

        [XmlElement("verAplic", Order = 4)]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 20, TagName = "verAplic", UniqueId = "verAplic", Order = 5)]
        public string verAplic;

        /// <summary>
        /// Mapped the same way as gConsumoComb: each item becomes one gCredito element, and a null
        /// list writes none.
        /// </summary>
        [XmlElement(ElementName = "gCredito", Type = typeof(DetEventoNFeDependentActivityCreditAppropriationgCredito), Order = 5)]
        public ArrayList gCredito;

        /// <summary>
        /// A fixed tag for this variant, excluded from the XML.
        /// </summary>
        [XmlIgnore]
        public override string Kind
        {
            get { return "NFeDependentActivityCreditAppropriation"; }
        }
    }
    /// <summary>
    /// An entry of the gCredito list. Unlike gConsumoComb, it has no nested block.
    /// </summary>
    public class DetEventoNFeDependentActivityCreditAppropriationgCredito
    {
		[XmlIgnore]
		[ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
		public string LineNumber = null;
		[XmlIgnore]
		[ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
		public string Line = null;


		/// <summary>
		/// Has the same 1–999, up-to-3-character item-number limits as gConsumoComb, written as the
		/// nItem attribute.
		/// </summary>
		[XmlAttribute("nItem")]
        [ValidateInfo(DataType = typeof(int), MinLenght = 1, MaxLenght = 3, TagName = "nItem", Order = 1, Optional = false, MinValue = 1, MaxValue = 999)]
        public string nItem;

        /// <summary>
        /// vCredIBS and vCredCBS are both required and use the same decimal check.
        /// </summary>
        [XmlElement("vCredIBS", Order = 2)]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "vCredIBS", CustomVerifyAction = "VerifyDecimal13Inteiras2Decimal", UniqueId = "vCredIBS", Optional = false, Order = 2)]
        public string vCredIBS;

        [XmlElement("vCredCBS", Order = 3)]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "vCredCBS", CustomVerifyAction = "VerifyDecimal13Inteiras2Decimal", UniqueId = "vCredCBS", Optional = false, Order = 3)]
        public string vCredCBS;
	}
}
