/*
 * Maps an item immobilization event detail: the shared header fields followed by a list of
 * gImobilizacao entries. Each entry holds an item number, two required amounts and one nested
 * gControleEstoque block with the immobilized quantity and its unit. XmlSerializer reads and
 * writes the tree, and ValidateInfo attributes declare lengths, ranges, order and named checks at
 * each level.
 */
using System.Xml.Serialization;
using System.Collections;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe
{
    public class DetEventoNFeItemImmobilization : DetEvento
    {
        /// <summary>
        /// Kept out of the XML and optional in validation, like the matching fields in the nested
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

        [XmlElement("descEvento", Order = 1)]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "descEvento", UniqueId = "descEvento", Order = 2, CustomVerifyAction = "VerifyDescEventoReform")]
        public string descEvento;

        [XmlElement("cOrgaoAutor", Order = 2)]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 2, MaxLenght = 2, TagName = "cOrgaoAutor", UniqueId = "cOrgaoAutor", Order = 3, CustomVerifyAction = "VerifycOrgao")]
        public string cOrgaoAutor;

        /// <summary>
        /// Required and checked by VerifyTpAutor. Its Order 3 places it after cOrgaoAutor and
        /// before verAplic.
        /// </summary>
        [XmlElement("tpAutor", Order = 3)]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "tpAutor", CustomVerifyAction = "VerifyTpAutor", UniqueId = "tpAutor", Optional = false, Order = 4)]
        public string tpAutor;

        [XmlElement("verAplic", Order = 4)]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 20, TagName = "verAplic", UniqueId = "verAplic", Order = 5)]
        public string verAplic;

        /// <summary>
        /// Items are written as repeated gImobilizacao sibling elements with no wrapper. When
        /// reading, the Type argument makes XmlSerializer build
        /// DetEventoNFeItemImmobilizationgImobilizacao objects. The field starts as null, and a
        /// null list writes no gImobilizacao element.
        /// </summary>
        [XmlElement(ElementName = "gImobilizacao", Type = typeof(DetEventoNFeItemImmobilizationgImobilizacao), Order = 5)]
        public ArrayList gImobilizacao;

        /// <summary>
        /// A fixed tag identifying this variant. XmlIgnore keeps it out of the document.
        /// </summary>
        [XmlIgnore]
        public override string Kind
        {
            get { return "NFeItemImmobilization"; }
        }
    }
    /// <summary>
    /// One gImobilizacao entry. It has the same layout as a gConsumoComb entry, but its stock block
    /// uses different element names.
    /// </summary>
    public class DetEventoNFeItemImmobilizationgImobilizacao
    {
		[XmlIgnore]
		[ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
		public string LineNumber = null;
		[XmlIgnore]
		[ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
		public string Line = null;


		/// <summary>
		/// Held as text but declared as an int from 1 to 999 in up to 3 characters. For example,
		/// "5" passes, while "0" and "1000" fall outside the declared range. It is written as an
		/// attribute.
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
        /// Created with the entry, so after construction or reading the field is non-null unless it
        /// is later set to null, and serializing writes a gControleEstoque element.
        /// </summary>
        [XmlElement("gControleEstoque", Order = 4)]
        public DetEventoNFeItemImmobilizationgImobilizacaogControleEstoque gControleEstoque = new DetEventoNFeItemImmobilizationgImobilizacaogControleEstoque();
    }

	/// <summary>
	/// Sits once inside each gImobilizacao entry. It uses qImobilizado and uImobilizado instead of
	/// the fuel names qComb and uComb.
	/// </summary>
	public class DetEventoNFeItemImmobilizationgImobilizacaogControleEstoque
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
		[XmlElement("qImobilizado", Order = 1)]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "qImobilizado", CustomVerifyAction = "VerifyDecimal11Inteiras0_4Decimal", UniqueId = "qImobilizado", Optional = false, Order = 1)]
        public string qImobilizado;

        /// <summary>
        /// Unit text of 1 to 6 characters, with no custom check.
        /// </summary>
        [XmlElement("uImobilizado", Order = 2)]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 6, TagName = "uImobilizado", UniqueId = "uImobilizado", Order = 2)]
        public string uImobilizado;
	}
}
