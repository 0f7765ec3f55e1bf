/*
 * Cancellation envelope pairing the request, cancCTe, with its return, retCancCTe, under a
 * procCancCTe300 root. Both sides carry a versao attribute and an infCanc child, but of different
 * classes. Each nested reference starts null, so the caller builds the tree top-down before
 * setting its values.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe300
{
	/// <summary>
	/// Sets the root element name. Without it the serializer would use the class name.
	/// </summary>
	[XmlRoot(ElementName="procCancCTe300")]
	public class CTeProcCancCTe300VO : XmlDataBaseClass
	{
		[XmlElement(ElementName="cancCTe")] public CTeCancCTe300VO cancCTe;
		[XmlElement(ElementName="retCancCTe")] public CTeRetCancCTe300VO retCancCTe;
		[XmlAttribute(AttributeName="versao")] public string versao = string.Empty;
	}

	public class CTeCancCTe300VO : XmlDataBaseClass
	{
		/// <summary>
		/// The element name infCanc is shared with CTeRetCancCTe300VO.infCanc, but that one binds
		/// to CTeInfRetCanc300VO. The element name alone does not decide which class is used; the
		/// containing class does.
		/// </summary>
		[XmlElement(ElementName="infCanc")] public CTeInfCanc300VO infCanc;
		[XmlAttribute(AttributeName="versao")] public string versao = string.Empty;
	}

	public class CTeInfCanc300VO : XmlDataBaseClass
	{
		/// <summary>
		/// Written as an attribute of infCanc. The other fields are child elements in declaration
		/// order.
		/// </summary>
		[XmlAttribute(AttributeName="Id")] public string Id = string.Empty;
		public string tpAmb = string.Empty;
		public string xServ = string.Empty;
		public string chCTe = string.Empty;
		public string nProt = string.Empty;
		public string xJust = string.Empty;
	}

	public class CTeRetCancCTe300VO : XmlDataBaseClass
	{
		[XmlElement(ElementName="infCanc")] public CTeInfRetCanc300VO infCanc;
		[XmlAttribute(AttributeName="versao")] public string versao = string.Empty;
	}

	/// <summary>
	/// Return-side fields, all text. cStat is not interpreted here, so success or failure has to be
	/// judged by the caller.
	/// </summary>
	public class CTeInfRetCanc300VO : XmlDataBaseClass
	{
		[XmlAttribute(AttributeName="Id")] public string Id = string.Empty;
		public string tpAmb = string.Empty;
		public string cUF = string.Empty;
		public string verAplic = string.Empty;
		public string cStat = string.Empty;
		public string xMotivo = string.Empty;
		public string chCTe = string.Empty;
		public string dhRecbto = string.Empty;
		public string nProt = string.Empty;
	}
}
