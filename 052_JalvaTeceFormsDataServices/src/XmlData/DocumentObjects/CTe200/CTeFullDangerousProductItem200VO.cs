/*
 * Wraps one item that is created eagerly, so it is never null by default and is always written.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe200
{
	public class CTeFullDangerousProductItem200VO : XmlDataBaseClass
	{
		public CTeDangerousProductItem200VO DangerousProductItem = new CTeDangerousProductItem200VO();
	}
}
