using System.Collections;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe300
{
    // One repeated group of the 3.00 print data with the fields added to it, as in the 2.00 layout
    // (CTeFull*200VO).
    public class CTeFullOriginalDocument300VO : XmlDataBaseClass
    {
        public CTeOriginalDocument300VO OriginalDocument = new CTeOriginalDocument300VO();
        public ArrayList Additionals = new ArrayList();
    }

    public class CTeFullWayWaterItem300VO : XmlDataBaseClass
    {
        public CTeWayWaterItem300VO WayWaterItem = new CTeWayWaterItem300VO();
    }

    public class CTeFullDangerousProductItem300VO : XmlDataBaseClass
    {
        public CTeDangerousProductItem300VO DangerousProductItem = new CTeDangerousProductItem300VO();
    }

    public class CTeFullRoadItem300VO : XmlDataBaseClass
    {
        public CTeRoadItem300VO RoadItem = new CTeRoadItem300VO();
        public ArrayList Additionals = new ArrayList();
    }
}
