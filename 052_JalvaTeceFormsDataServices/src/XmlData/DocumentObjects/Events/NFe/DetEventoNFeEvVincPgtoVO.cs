/*
 * Declares the detail of an NF-e payment-linking event, derived from DetEvento. It writes the
 * versao attribute, then descEvento, cOrgaoAutor, tpAutor, verAplic, nProt and a gPgto group in
 * XmlElement Order 0 to 5. The ValidateInfo Order values run from 1 to 6 and are a separate
 * sequence.
 */
using System;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe
{
	[Serializable]
	public class DetEventoNFeEvVincPgtoVO : DetEvento
	{		
		/// <summary>
		/// Overrides the base Kind with "NFeEvVincPgto". XmlIgnore keeps it out of the XML.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public override string Kind { get { return "NFeEvVincPgto"; } }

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

		[System.Xml.Serialization.XmlAttribute("versao")]
		[ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 4, TagName = "versao", UniqueId = "versaoDetEvento", Order = 1, CustomVerifyAction = "VerifyVersaoEvento")]
		public string versao;

        /// <summary>
        /// Starts with a fixed description whose 23 characters, V-i-n-c-u-l-a-ç-ã-o, a space, "do",
        /// a space and "Pagamento", meet the metadata limit of 1 to 23 exactly.
        /// </summary>
        [System.Xml.Serialization.XmlElement("descEvento", Order = 0)]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 23, TagName = "descEvento", Order = 2)]
        public string descEvento = "Vinculação do Pagamento";

        /// <summary>
        /// The metadata requires exactly two characters and names VerifycOrgao.
        /// </summary>
        [System.Xml.Serialization.XmlElement("cOrgaoAutor", Order = 1)]
		[ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 2, MaxLenght = 2, TagName = "cOrgaoAutor", UniqueId = "cOrgaoAutor", Order = 3, CustomVerifyAction = "VerifycOrgao")]
		public string cOrgaoAutor;

		[System.Xml.Serialization.XmlElement("tpAutor", Order = 2)]
		[ValidateInfo(DataType = typeof(CustomVerify), TagName = "tpAutor", CustomVerifyAction = "VerifyTpAutor", UniqueId = "tpAutor", Optional = false, Order = 4)]
		public string tpAutor;

		[System.Xml.Serialization.XmlElement("verAplic", Order = 3)]
		[ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 20, TagName = "verAplic", UniqueId = "verAplic", Order = 5)]
		public string verAplic;

        /// <summary>
        /// Unlike the MDF-e nProt fields, this one uses plain string metadata with no custom
        /// action, still fixed at 15 characters.
        /// </summary>
        [System.Xml.Serialization.XmlElement("nProt", Order = 4)]
        [ValidateInfo(DataType = typeof(string), MinLenght = 15, MaxLenght = 15, TagName = "nProt", Order = 6)]
        public string nProt;

        /// <summary>
        /// Created with an instance, so a gPgto element is written unless code sets the field to
        /// null. Type pins the element to DetEventoPgto.
        /// </summary>
        [System.Xml.Serialization.XmlElement("gPgto", Type = typeof(DetEventoPgto), Order = 5)]
        public DetEventoPgto gPgto = new DetEventoPgto();
    }
}
