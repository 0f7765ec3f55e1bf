/*
 * Top of the 200-layout content tree. Each section class in this namespace hangs off one field
 * here under an explicit element name, while versao and Id become attributes of the enclosing
 * element. Sections that are never assigned stay null and are omitted.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe200
{
	public class CTeInfCTe200VO : XmlDataBaseClass
	{
		/// <summary>
		/// The ElementName values match the field names, so renaming a field alone does not change
		/// the XML.
		/// </summary>
		[XmlElement(ElementName="ide")] public CTeIDE200VO ide;
		[XmlElement(ElementName="compl")] public CTeCompl200VO compl;
		[XmlElement(ElementName="emit")] public CTeEmit200VO emit;
		[XmlElement(ElementName="rem")] public CTeRem200VO rem;
		[XmlElement(ElementName="exped")] public CTeExped200VO exped;
		[XmlElement(ElementName="receb")] public CTeReceb200VO receb;
		[XmlElement(ElementName="dest")] public CTeDest200VO dest;
		[XmlElement(ElementName="vPrest")] public CTeVPrest200VO vPrest;
		[XmlElement(ElementName="imp")] public CTeImp200VO imp;
		[XmlElement(ElementName="infCTeNorm")] public CTeInfCTeNorm200VO infCTeNorm;
		[XmlElement(ElementName="infCteComp")] public CTeInfCTeComp200VO infCteComp;
		[XmlElement(ElementName="infCteAnu")] public CTeInfCteAnu200VO infCteAnu;
		/// <summary>
		/// Written as attributes on the element that holds this object, not as child elements.
		/// </summary>
		[XmlAttribute(AttributeName="versao")] public string versao = string.Empty;
		[XmlAttribute(AttributeName="Id")] public string Id = string.Empty;
		/// <summary>
		/// Repeated autXML siblings holding CTeInfCteAutXml200VO items; an item of another class
		/// makes serialization fail.
		/// </summary>
		[XmlElement(ElementName="autXML", Type=typeof(CTeInfCteAutXml200VO))]
		public ArrayList autXML = new ArrayList();
	}
}
