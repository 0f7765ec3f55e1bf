/*
 * Print-data wrappers for the 4.00 layout. Each Full class creates its item object on
 * construction, so that item is never null, and some also start an empty Additionals list that
 * callers can add to directly. The item classes hold group references that start null; a null
 * group is left out when XmlSerializer writes the object.
 */
using System.Collections;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe400
{
    // One repeated group of the 4.00 print data with the fields added to it, as in the 3.00 layout
    // (CTeFull*300VO, CTeOriginalDocument300VO and the item VOs).
    public class CTeOriginalDocument400VO : XmlDataBaseClass
    {
        /// <summary>
        /// Only the document groups that are set are written; the unset ones stay null.
        /// </summary>
        public CTeInfNF400VO infNF;
        public CTeInfNFe400VO infNFe;
        public CTeInfOutros400VO infOutros;
        public string CNPJ = string.Empty;
        public string CPF = string.Empty;
        public string IE = string.Empty;
        public string UF = string.Empty;
        public string xNome = string.Empty;
        /// <summary>
        /// idDocAnt starts empty so items can be added without a null check.
        /// </summary>
        public ArrayList idDocAnt = new ArrayList();
    }

    public class CTeWayWaterItem400VO : XmlDataBaseClass
    {
        /// <summary>
        /// detCont, peri and veicNovos each start null until the converter sets them.
        /// </summary>
        public CTeDetCont400VO detCont;
    }

    public class CTeDangerousProductItem400VO : XmlDataBaseClass
    {
        public CTePeri400VO peri;
    }

    public class CTeRoadItem400VO : XmlDataBaseClass
    {
        public CTeVeicNovos400VO veicNovos;
    }

    public class CTeFullOriginalDocument400VO : XmlDataBaseClass
    {
        public CTeOriginalDocument400VO OriginalDocument = new CTeOriginalDocument400VO();
        /// <summary>
        /// Additionals starts empty in both wrappers that carry it.
        /// </summary>
        public ArrayList Additionals = new ArrayList();
    }

    public class CTeFullWayWaterItem400VO : XmlDataBaseClass
    {
        public CTeWayWaterItem400VO WayWaterItem = new CTeWayWaterItem400VO();
    }

    public class CTeFullDangerousProductItem400VO : XmlDataBaseClass
    {
        public CTeDangerousProductItem400VO DangerousProductItem = new CTeDangerousProductItem400VO();
    }

    public class CTeFullRoadItem400VO : XmlDataBaseClass
    {
        public CTeRoadItem400VO RoadItem = new CTeRoadItem400VO();
        public ArrayList Additionals = new ArrayList();
    }
}
