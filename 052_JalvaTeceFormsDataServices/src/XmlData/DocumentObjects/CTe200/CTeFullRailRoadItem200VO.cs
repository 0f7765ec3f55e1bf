/*
 * Holds one eagerly created RailRoadItem, so the element appears even when left untouched.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe200
{
	public class CTeFullRailRoadItem200VO : XmlDataBaseClass
	{
		public CTeRailRoadItem200VO RailRoadItem = new CTeRailRoadItem200VO();
	}
}
