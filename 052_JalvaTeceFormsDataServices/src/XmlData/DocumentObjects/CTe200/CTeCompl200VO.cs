/*
 * Data classes that the XML serializer maps to and from nested elements. CTeCompl200VO holds
 * free-text strings, two repeated observation lists, a CTeFluxo200VO route block and a
 * CTeEntrega200VO block; each of these nests smaller leaf classes. Every string field here starts
 * as string.Empty, so an unset value is still written as an empty element, and an element missing
 * on input reads back as empty rather than null. Reference fields start null and are left out of
 * the output until assigned. Elements are written in the order the fields are declared.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe200
{
	public class CTeCompl200VO : XmlDataBaseClass
	{
		/// <summary>
		/// Stays null until a caller assigns it, and a null fluxo produces no element at all.
		/// Entrega behaves the same way.
		/// </summary>
		public CTeFluxo200VO fluxo;
		public CTeEntrega200VO Entrega;
		public string xCaracAd = string.Empty;
		public string xCaracSer = string.Empty;
		public string xEmi = string.Empty;
		public string origCalc = string.Empty;
		public string destCalc = string.Empty;
		public string xObs = string.Empty;
		/// <summary>
		/// The Type argument tells the serializer what the untyped ArrayList holds. Items are
		/// written as repeated ObsCont siblings with no wrapper element. An item of any other class
		/// makes serialization fail.
		/// </summary>
		[XmlElement(ElementName="ObsCont", Type=typeof(CTeObsCont200VO))]
		public ArrayList ObsCont = new ArrayList();
		[XmlElement(ElementName="ObsFisco", Type=typeof(CTeObsFisco200VO))]
		public ArrayList ObsFisco = new ArrayList();
	}

	public class CTeFluxo200VO : XmlDataBaseClass
	{
		public string xOrig = string.Empty;
		/// <summary>
		/// Repeated pass elements sit between xOrig and xDest in the output, following field
		/// declaration order.
		/// </summary>
		[XmlElement(ElementName="pass", Type=typeof(CTePass200VO))]
		public ArrayList pass = new ArrayList();
		public string xDest = string.Empty;
		public string xRota = string.Empty;
	}

	public class CTePass200VO : XmlDataBaseClass
	{
		public string xPass = string.Empty;
	}

	public class CTeEntrega200VO : XmlDataBaseClass
	{
		/// <summary>
		/// The six references all start null and nothing here enforces a choice between them. Only
		/// the ones assigned are written, so assigning two emits both elements.
		/// </summary>
		public CTeSemData200VO semData;
		public CTeComData200VO comData;
		public CTeNoPeriodo200VO noPeriodo;
		public CTeSemHora200VO semHora;
		public CTeComHora200VO comHora;
		public CTeNoInter200VO noInter;
	}

	public class CTeSemData200VO : XmlDataBaseClass
	{
		public string tpPer = string.Empty;
	}

	public class CTeComData200VO : XmlDataBaseClass
	{
		public string tpPer = string.Empty;
		public string dProg = string.Empty;
	}

	public class CTeNoPeriodo200VO : XmlDataBaseClass
	{
		public string tpPer = string.Empty;
		public string dIni = string.Empty;
		public string dFim = string.Empty;
	}

	public class CTeSemHora200VO : XmlDataBaseClass
	{
		public string tpHor = string.Empty;
	}

	public class CTeComHora200VO : XmlDataBaseClass
	{
		public string tpHor = string.Empty;
		public string hProg = string.Empty;
	}

	public class CTeNoInter200VO : XmlDataBaseClass
	{
		public string tpHor = string.Empty;
		public string hIni = string.Empty;
		public string hFim = string.Empty;
	}

	public class CTeObsCont200VO : XmlDataBaseClass
	{
		/// <summary>
		/// XmlAttribute makes xCampo an attribute of the element, while xTexto stays a child
		/// element. For example: &lt;ObsCont
		/// xCampo="a"&gt;&lt;xTexto&gt;b&lt;/xTexto&gt;&lt;/ObsCont&gt;.
		/// </summary>
		[XmlAttribute(AttributeName="xCampo")]
		public string xCampo = string.Empty;
		public string xTexto = string.Empty;
	}

	public class CTeObsFisco200VO : XmlDataBaseClass
	{
		/// <summary>
		/// Same layout as CTeObsCont200VO, but a separate class, so the serializer binds it only to
		/// the ObsFisco list.
		/// </summary>
		[XmlAttribute(AttributeName="xCampo")]
		public string xCampo = string.Empty;
		public string xTexto = string.Empty;
	}
}
