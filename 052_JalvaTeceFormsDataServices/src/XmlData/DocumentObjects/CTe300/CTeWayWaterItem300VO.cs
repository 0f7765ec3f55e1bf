/*
 * Holds one detCont reference that starts null and is omitted until assigned.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe300
{
	public class CTeWayWaterItem300VO : XmlDataBaseClass
	{
		public CTeDetCont300VO detCont;
	}
}
