/*
 * Value block with two totals and a repeated list of component items.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe200
{
	public class CTeVPrest200VO : XmlDataBaseClass
	{
		public string vTPrest = string.Empty;
		public string vRec = string.Empty;
		/// <summary>
		/// Each CTeComp200VO is written as a Comp sibling element. Totals in vTPrest are strings,
		/// so nothing here sums the vComp entries.
		/// </summary>
		[XmlElement(ElementName="Comp", Type=typeof(CTeComp200VO))]
		public ArrayList Comp = new ArrayList();
	}

	public class CTeComp200VO : XmlDataBaseClass
	{
		public string xNome = string.Empty;
		public string vComp = string.Empty;
	}
}
