/*
 * Container for five optional totals groups, each null and omitted until set, plus vProdLiqTot and
 * vNFTot strings that start empty.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    public class NFeTotal400VO : XmlDataBaseClass
    {
        public NFeICMSTotal400VO ICMSTot;
        public NFeISSQNTotal400VO ISSQNtot;
        public NFeRetTribTotal400VO retTrib;
        public NFeISTot400VO ISTot;
        public NFeIBSCBSTot400VO IBSCBSTot;
        public string vProdLiqTot = string.Empty;
        public string vNFTot = string.Empty;
    }
}
