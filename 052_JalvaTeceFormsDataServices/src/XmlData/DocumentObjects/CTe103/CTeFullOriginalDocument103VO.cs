/*
 * Pairs 1.03 item types with extra entries. The Full classes for the original document, rail-road
 * item and road item each hold one item plus an untyped Additionals ArrayList. The
 * dangerous-product and the two supplemented-item classes hold only the item. Each item is created
 * at construction, so callers can set its fields without a null check.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe103
{
	using System.Collections;
	using JalvaTec.eForms.DataServices.XmlData;

	public class CTeFullOriginalDocument103VO : XmlDataBaseClass
	{
		public CTeOriginalDocument103VO OriginalDocument = new CTeOriginalDocument103VO();
		public ArrayList Additionals = new ArrayList();
	}

	public class CTeFullRailRoadItem103VO : XmlDataBaseClass
	{
		public CTeRailRoadItem103VO RailRoadItem = new CTeRailRoadItem103VO();
		public ArrayList Additionals = new ArrayList();
	}

	public class CTeFullRoadItem103VO : XmlDataBaseClass
	{
		public CTeRoadItem103VO RoadItem = new CTeRoadItem103VO();
		public ArrayList Additionals = new ArrayList();
	}

	public class CTeFullDangerousProductItem103VO : XmlDataBaseClass
	{
		public CTeDangerousProductItem103VO DangerousProductItem = new CTeDangerousProductItem103VO();
	}

	public class CTeFullDocumentSupplementedItem103VO : XmlDataBaseClass
	{
		public CTeDocumentSupplementedItem103VO DocumentSupplementedItem = new CTeDocumentSupplementedItem103VO();
	}

	public class CTeFullPrestSupplementedItem103VO : XmlDataBaseClass
	{
		public CTePrestSupplementedItem103VO PrestSupplementedItem = new CTePrestSupplementedItem103VO();
	}
}
