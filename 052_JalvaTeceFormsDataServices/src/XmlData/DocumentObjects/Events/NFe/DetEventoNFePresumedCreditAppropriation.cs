/*
 * Maps a presumed-credit event detail: the shared header fields followed by a list of
 * gCredPresOper entries. Each entry holds an item number, a base amount and a numeric code, plus
 * two nested groups, gIBSCredPres and gCBSCredPres, and each group pairs a rate-style decimal with
 * an amount. XmlSerializer reads and writes the tree, and ValidateInfo attributes declare lengths,
 * ranges, order and named checks at every level.
 */
using System.Xml.Serialization;
using System.Collections;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe
{
    public class DetEventoNFePresumedCreditAppropriation : DetEvento
    {
        /// <summary>
        /// Excluded from the XML and optional in validation, like the matching fields in the nested
        /// classes.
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

        /// <summary>
        /// The XmlElement Order values here begin at 2 rather than 1. XmlSerializer only compares
        /// Order values with each other, so the output sequence is the same, and these values match
        /// the ValidateInfo Order numbers.
        /// </summary>
        [XmlElement("descEvento", Order = 2)]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "descEvento", UniqueId = "descEvento", Order = 2, CustomVerifyAction = "VerifyDescEventoReform")]
        public string descEvento;

		[XmlElement("cOrgaoAutor", Order = 3)]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 2, MaxLenght = 2, TagName = "cOrgaoAutor", UniqueId = "cOrgaoAutor", Order = 3, CustomVerifyAction = "VerifycOrgao")]
        public string cOrgaoAutor;

        /// <summary>
        /// Besides VerifyTpAutor, this field also declares a length of exactly 1 character, which
        /// the other details leave out.
        /// </summary>
        [XmlElement("tpAutor", Order = 4)]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 1, TagName = "tpAutor", UniqueId = "tpAutor", Order = 4, CustomVerifyAction = "VerifyTpAutor")]
        public string tpAutor;

        [XmlElement("verAplic", Order = 5)]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 20, TagName = "verAplic", UniqueId = "verAplic", Order = 5)]
        public string verAplic;

        /// <summary>
        /// Items are written as repeated gCredPresOper sibling elements with no wrapper, and are
        /// read back as DetEventoNFePresumedCreditAppropriationgCredPresOper objects. A null list,
        /// which is the starting value, writes none.
        /// </summary>
        [XmlElement(ElementName = "gCredPresOper", Type = typeof(DetEventoNFePresumedCreditAppropriationgCredPresOper), Order = 6)]
        public ArrayList gCredPresOper;

        /// <summary>
        /// A fixed tag for this variant, kept out of the XML.
        /// </summary>
        [XmlIgnore]
        public override string Kind
        {
            get { return "NFePresumedCreditAppropriation"; }
        }
    }
    /// <summary>
    /// One gCredPresOper entry. It carries two nested groups, in the order IBS then CBS.
    /// </summary>
    public class DetEventoNFePresumedCreditAppropriationgCredPresOper
    {
		[XmlIgnore]
		[ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
		public string LineNumber = null;
		[XmlIgnore]
		[ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
		public string Line = null;


		/// <summary>
		/// Declared as an int from 1 to 999 in up to 3 characters and written as the nItem
		/// attribute. For example, "42" passes, while "1000" breaks both the length and MaxValue.
		/// </summary>
		[XmlAttribute("nItem")]
        [ValidateInfo(DataType = typeof(int), MinLenght = 1, MaxLenght = 3, TagName = "nItem", Order = 1, Optional = false, MinValue = 1, MaxValue = 999)]
        public string nItem;

        /// <summary>
        /// A required base amount, checked by VerifyDecimal13Inteiras2Decimal.
        /// </summary>
        [XmlElement("vBCCredPres", Order = 2)]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "vBCCredPres", CustomVerifyAction = "VerifyDecimal13Inteiras2Decimal", UniqueId = "vBCCredPres", Optional = false, Order = 2)]
        public string vBCCredPres;

        /// <summary>
        /// A required code held as text and declared as an int from 1 to 99 in at most 2
        /// characters. For example, "7" passes, "0" is below MinValue, and "100" exceeds both
        /// limits.
        /// </summary>
        [XmlElement("cCredPres", Order = 3)]
        [ValidateInfo(DataType = typeof(int), MinLenght = 1, MaxLenght = 2, TagName = "cCredPres", Order = 3, Optional = false, MinValue = 1, MaxValue = 99)]
        public string cCredPres;

        /// <summary>
        /// Both nested groups are created with the entry, so each serialized entry writes
        /// gIBSCredPres and gCBSCredPres elements unless a field is set to null.
        /// </summary>
        [XmlElement("gIBSCredPres", Order = 4)]
        public DetEventoNFePresumedCreditAppropriationgCredPresgIBSCredPres gIBSCredPres = new DetEventoNFePresumedCreditAppropriationgCredPresgIBSCredPres();

        [XmlElement("gCBSCredPres", Order = 5)]
        public DetEventoNFePresumedCreditAppropriationgCredPresgCBSCredPres gCBSCredPres = new DetEventoNFePresumedCreditAppropriationgCredPresgCBSCredPres();
    }

	/// <summary>
	/// Has the same fields as the CBS group below, but the two are separate classes, so a change to
	/// one does not carry over to the other.
	/// </summary>
	public class DetEventoNFePresumedCreditAppropriationgCredPresgIBSCredPres
	{
		[XmlIgnore]
		[ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
		public string LineNumber = null;
		[XmlIgnore]
		[ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
		public string Line = null;


		/// <summary>
		/// A required value, checked by VerifyDecimal3Inteiras2_4Decimal rather than the 13-digit
		/// check used for vCredPres.
		/// </summary>
		[XmlElement("pCredPres", Order = 1)]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "pCredPres", CustomVerifyAction = "VerifyDecimal3Inteiras2_4Decimal", UniqueId = "pCredPres", Optional = false, Order = 1)]
        public string pCredPres;

        /// <summary>
        /// A required amount, checked by VerifyDecimal13Inteiras2Decimal.
        /// </summary>
        [XmlElement("vCredPres", Order = 2)]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "vCredPres", CustomVerifyAction = "VerifyDecimal13Inteiras2Decimal", UniqueId = "vCredPres", Optional = false, Order = 2)]
        public string vCredPres;
	}

	/// <summary>
	/// The CBS counterpart of the IBS group above, with the same element names, orders and checks.
	/// </summary>
	public class DetEventoNFePresumedCreditAppropriationgCredPresgCBSCredPres
	{
		[XmlIgnore]
		[ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
		public string LineNumber = null;
		[XmlIgnore]
		[ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
		public string Line = null;


		/// <summary>
		/// A required value with the same check as pCredPres in the IBS group.
		/// </summary>
		[XmlElement("pCredPres", Order = 1)]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "pCredPres", CustomVerifyAction = "VerifyDecimal3Inteiras2_4Decimal", UniqueId = "pCredPres", Optional = false, Order = 1)]
        public string pCredPres;

        /// <summary>
        /// A required amount, and the last element of the CBS group.
        /// </summary>
        [XmlElement("vCredPres", Order = 2)]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "vCredPres", CustomVerifyAction = "VerifyDecimal13Inteiras2Decimal", UniqueId = "vCredPres", Optional = false, Order = 2)]
        public string vCredPres;
	}
}
