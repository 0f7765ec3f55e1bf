/*
 * Holds one veicNovos reference that starts null and is omitted until set.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe300
{
	public class CTeRoadItem300VO : XmlDataBaseClass
	{
		public CTeVeicNovos300VO veicNovos;
	}
}
