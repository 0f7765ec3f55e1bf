/*
 * Road block holding a string plus a repeated occ list, each entry with an optional issuer record.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe300
{
	public class CTeRodo300VO : XmlDataBaseClass
	{
		public string RNTRC = string.Empty;

		/// <summary>
		/// Each CTeOcc300VO is written as its own occ element; an empty list writes none.
		/// </summary>
		[XmlElement(ElementName="occ", Type=typeof(CTeOcc300VO))]
		public System.Collections.ArrayList occ = new ArrayList();

	}

	public class CTeOcc300VO : XmlDataBaseClass
	{
		/// <summary>
		/// Starts null, so an occ without it serializes only serie, nOcc and dEmi.
		/// </summary>
		public CTeEmiOcc300VO emiOcc;
		public string serie = string.Empty;
		public string nOcc = string.Empty;
		public string dEmi = string.Empty;

	}

	public class CTeEmiOcc300VO : XmlDataBaseClass
	{
		public string CNPJ = string.Empty;
		public string cInt = string.Empty;
		public string IE = string.Empty;
		public string UF = string.Empty;
		public string fone = string.Empty;

	}
}
