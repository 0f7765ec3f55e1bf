/*
 * Holds one eagerly created WayWaterItem, so the element is written even when unused.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe200
{
	public class CTeFullWayWaterItem200VO : XmlDataBaseClass
	{
		public CTeWayWaterItem200VO WayWaterItem = new CTeWayWaterItem200VO();
	}
}
