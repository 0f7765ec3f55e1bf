/*
 * Flat record of twelve string fields written as child elements. dCompet and cRegTrib sit among
 * the amounts but are kept as text like the rest, and nothing here totals them.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    public class NFeISSQNTotal400VO : XmlDataBaseClass
    {
        public string vServ = string.Empty;
        public string vBC = string.Empty;
        public string vISS = string.Empty;
        public string vPIS = string.Empty;
        public string vCOFINS = string.Empty;
        public string dCompet = string.Empty;
        public string vDeducao = string.Empty;
        public string vOutro = string.Empty;
        public string vDescIncond = string.Empty;
        public string vDescCond = string.Empty;
        public string vISSRet = string.Empty;
        public string cRegTrib = string.Empty;
    }
}
