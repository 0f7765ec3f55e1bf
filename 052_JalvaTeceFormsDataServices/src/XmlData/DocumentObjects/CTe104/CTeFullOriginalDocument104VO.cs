/*
 * Wrapper types that each hold one CTe104 item object, created at construction. The
 * original-document and road wrappers also hold an ArrayList, so callers can fill fields straight
 * away without creating them first.
 */
using System.Collections;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe104
{
    public class CTeFullOriginalDocument104VO : XmlDataBaseClass
    {
        public CTeOriginalDocument104VO OriginalDocument = new CTeOriginalDocument104VO();
        /// <summary>
        /// An untyped list, so it accepts objects of any type. This class does not check what is
        /// added to it.
        /// </summary>
        public ArrayList Additionals = new ArrayList();
    }

    public class CTeFullRailRoadItem104VO : XmlDataBaseClass
    {
        public CTeRailRoadItem104VO RailRoadItem = new CTeRailRoadItem104VO();
    }

    public class CTeFullRoadItem104VO : XmlDataBaseClass
    {
        public CTeRoadItem104VO RoadItem = new CTeRoadItem104VO();
        public ArrayList Additionals = new ArrayList();
    }

    public class CTeFullDangerousProductItem104VO : XmlDataBaseClass
    {
        public CTeDangerousProductItem104VO DangerousProductItem = new CTeDangerousProductItem104VO();
    }

    public class CTeFullDocumentSupplementedItem104VO : XmlDataBaseClass
    {
        public CTeDocumentSupplementedItem104VO DocumentSupplementedItem = new CTeDocumentSupplementedItem104VO();
    }
}
