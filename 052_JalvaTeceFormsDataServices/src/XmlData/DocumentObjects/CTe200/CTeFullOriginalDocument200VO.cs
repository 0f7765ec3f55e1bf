/*
 * Pairs an eagerly created original document with an Additionals list.
 */
using System.Collections;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe200
{
	public class CTeFullOriginalDocument200VO : XmlDataBaseClass
	{
		public CTeOriginalDocument200VO OriginalDocument = new CTeOriginalDocument200VO();
		/// <summary>
		/// Has no XmlElement attribute, so the list is written inside a wrapper element named
		/// Additionals instead of as bare repeated elements.
		/// </summary>
		public ArrayList Additionals = new ArrayList();
	}
}
