/*
 * Pairs an eagerly created road item with an Additionals list.
 */
using System.Collections;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe200
{
	public class CTeFullRoadItem200VO : XmlDataBaseClass
	{
		public CTeRoadItem200VO RoadItem = new CTeRoadItem200VO();
		/// <summary>
		/// Has no XmlElement, so the list is wrapped in an Additionals element.
		/// </summary>
		public ArrayList Additionals = new ArrayList();
	}
}
