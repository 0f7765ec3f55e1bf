/*
 * Pairs one item with a list of further entries. OriginalDocument and Additionals are non-null
 * from construction, while the item's infDocRef stays null until assigned.
 */
using System.Collections;
using JalvaTec.eForms.DataServices.XmlData;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTeOS300
{
    public class CTeOSFullOriginalDocument300VO : XmlDataBaseClass
    {
        public CTeOSItem300VO OriginalDocument = new CTeOSItem300VO();
        public ArrayList Additionals = new ArrayList();
    }

    public class CTeOSItem300VO : XmlDataBaseClass
    {
        public CTeOS_300_infCTe_infDocRef_VO infDocRef;
    }
}
