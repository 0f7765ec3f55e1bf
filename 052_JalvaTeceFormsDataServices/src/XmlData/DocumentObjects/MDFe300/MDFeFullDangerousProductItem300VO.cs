/*
 * Wraps one dangerous-product item: the outer class creates DangerousProductItem in its
 * constructor, but that item's peri field stays null until a caller assigns it.
 */
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.MDFe260;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.MDFe300
{
    public class MDFeFullDangerousProductItem300VO : XmlDataBaseClass
	{
		public MDFeDangerousProductItem300VO DangerousProductItem { get; set; }

		public MDFeFullDangerousProductItem300VO()
		{
			this.DangerousProductItem = new MDFeDangerousProductItem300VO();
		}
	}

	public class MDFeDangerousProductItem300VO : XmlDataBaseClass
	{
		public MDFePeri300VO peri;
	}
}
