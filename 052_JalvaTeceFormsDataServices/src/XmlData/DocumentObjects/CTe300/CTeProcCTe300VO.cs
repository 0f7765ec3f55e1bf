/*
 * Processed-document envelope: the root holds a CTe with infCte and infCTeSupl, plus a protCTe
 * with infProt and infFisco. Each level carries only references, so a caller has to create the
 * nested objects before filling them; otherwise the sections are omitted on output and stay null
 * after reading input that lacks them. versao attributes appear on both the root and protCTe.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe300
{
	/// <summary>
	/// XmlRoot names the document element cteProc300 when this class is serialized as the root.
	/// Renaming the class does not change that name.
	/// </summary>
	[XmlRoot(ElementName="cteProc300")]
	public class CTeProcCTe300VO : XmlDataBaseClass
	{
		[XmlElement(ElementName="CTe")] public CTeCTe300VO CTe;
		[XmlElement(ElementName="protCTe")] public CTeProtCTe300VO protCTe;
		[XmlAttribute(AttributeName="versao")] public string versao = string.Empty;
	}

	public class CTeCTe300VO : XmlDataBaseClass
	{
		[XmlElement(ElementName="infCte")] public CTeInfCTe300VO infCte;
		[XmlElement(ElementName="infCTeSupl")] public CTeInfCTeSupl300VO infCTeSupl;
	}

	public class CTeProtCTe300VO : XmlDataBaseClass
	{
		[XmlElement(ElementName="infProt")] public CTeInfProt300VO infProt;
		/// <summary>
		/// infFisco starts null, so a protCTe without it serializes only infProt and the versao
		/// attribute.
		/// </summary>
		[XmlElement(ElementName="infFisco")] public CTeInfFisco300VO infFisco;
		[XmlAttribute(AttributeName="versao")] public string versao = string.Empty;
	}

	public class CTeInfFisco300VO : XmlDataBaseClass
	{
		public string cMsg = string.Empty;
		public string xMsg = string.Empty;
	}

	public class CTeInfProt300VO : XmlDataBaseClass
	{
		/// <summary>
		/// Id is an attribute of infProt, while the status fields such as cStat and xMotivo are
		/// child elements kept as text.
		/// </summary>
		[XmlAttribute(AttributeName="Id")] public string Id = string.Empty;
		public string tpAmb = string.Empty;
		public string verAplic = string.Empty;
		public string chCTe = string.Empty;
		public string dhRecbto = string.Empty;
		public string nProt = string.Empty;
		public string digVal = string.Empty;
		public string cStat = string.Empty;
		public string xMotivo = string.Empty;
	}
}
