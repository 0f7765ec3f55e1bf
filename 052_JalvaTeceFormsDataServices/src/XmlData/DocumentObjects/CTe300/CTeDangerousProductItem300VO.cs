/*
 * Holds one peri reference that starts null and is omitted until assigned.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe300
{
	public class CTeDangerousProductItem300VO : XmlDataBaseClass
	{
		public CTePeri300VO peri;
	}
}
