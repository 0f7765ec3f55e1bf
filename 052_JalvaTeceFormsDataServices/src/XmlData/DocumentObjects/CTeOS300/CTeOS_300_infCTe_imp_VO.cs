/*
 * Maps a tax-value tree for XmlSerializer. The top object links three optional groups and two text
 * totals, and the ICMS group holds six alternative variants as separate nullable fields. All
 * amounts and rates are strings, so these classes do no parsing, rounding or formatting, and the
 * text read is the text written.
 */
using JalvaTec.eForms.DataServices.XmlData;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTeOS300
{
    public class CTeOS_300_infCTe_imp_VO : XmlDataBaseClass
    {
        public CTeOS_300_infCTe_imp_ICMS_VO ICMS;
        public CTeOS_300_infCTe_imp_ICMSUFFim_VO ICMSUFFim;
        public CTeOS_300_infCTe_imp_infTribFed_VO infTribFed;

        /// <summary>
        /// These totals are not derived from the groups above; whatever text is assigned is written
        /// as is.
        /// </summary>
        public string vTotTrib = string.Empty;
        public string infAdFisco = string.Empty;
    }

    /// <summary>
    /// Nothing here limits how many of the six variants are set. Each non-null one is written as
    /// its own child element, and a missing one reads back as null.
    /// </summary>
    public class CTeOS_300_infCTe_imp_ICMS_VO : XmlDataBaseClass
    {
        public CTeOS_300_infCTe_imp_ICMS_ICMS00_VO ICMS00;
        public CTeOS_300_infCTe_imp_ICMS_ICMS20_VO ICMS20;
        public CTeOS_300_infCTe_imp_ICMS_ICMS45_VO ICMS45;
        public CTeOS_300_infCTe_imp_ICMS_ICMS90_VO ICMS90;
        public CTeOS_300_infCTe_imp_ICMS_ICMSOutraUF_VO ICMSOutraUF;
        public CTeOS_300_infCTe_imp_ICMS_ICMSSN_VO ICMSSN;
    }

    public class CTeOS_300_infCTe_imp_ICMS_ICMS00_VO : XmlDataBaseClass
    {
        public string CST = string.Empty;
        public string vBC = string.Empty;
        public string pICMS = string.Empty;
        public string vICMS = string.Empty;
    }

    /// <summary>
    /// Differs from ICMS00 only by pRedBC. Moving that field changes where its element appears
    /// relative to vBC.
    /// </summary>
    public class CTeOS_300_infCTe_imp_ICMS_ICMS20_VO : XmlDataBaseClass
    {
        public string CST = string.Empty;
        public string pRedBC = string.Empty;
        public string vBC = string.Empty;
        public string pICMS = string.Empty;
        public string vICMS = string.Empty;
    }

    public class CTeOS_300_infCTe_imp_ICMS_ICMS45_VO : XmlDataBaseClass
    {
        public string CST = string.Empty;
    }

    /// <summary>
    /// Carries the ICMS20 fields plus vCred. With no Order on any attribute, element order follows
    /// the order the fields are declared in.
    /// </summary>
    public class CTeOS_300_infCTe_imp_ICMS_ICMS90_VO : XmlDataBaseClass
    {
        public string CST = string.Empty;
        public string pRedBC = string.Empty;
        public string vBC = string.Empty;
        public string pICMS = string.Empty;
        public string vICMS = string.Empty;
        public string vCred = string.Empty;
    }

    /// <summary>
    /// Uses its own OutraUF-suffixed names, so its values do not line up by name with the other
    /// variants.
    /// </summary>
    public class CTeOS_300_infCTe_imp_ICMS_ICMSOutraUF_VO : XmlDataBaseClass
    {
        public string CST = string.Empty;
        public string pRedBCOutraUF = string.Empty;
        public string vBCOutraUF = string.Empty;
        public string pICMSOutraUF = string.Empty;
        public string vICMSOutraUF = string.Empty;
    }

    public class CTeOS_300_infCTe_imp_ICMS_ICMSSN_VO : XmlDataBaseClass
    {
        public string CST = string.Empty;
        public string indSN = string.Empty;
    }

    /// <summary>
    /// Eight independent strings; no relation between them is computed or checked here.
    /// </summary>
    public class CTeOS_300_infCTe_imp_ICMSUFFim_VO : XmlDataBaseClass
    {
        public string vBCUFFim = string.Empty;
        public string pFCPUFFim = string.Empty;
        public string pICMSUFFim = string.Empty;
        public string pICMSInter = string.Empty;
        public string pICMSInterPart = string.Empty;
        public string vFCPUFFim = string.Empty;
        public string vICMSUFFim = string.Empty;
        public string vICMSUFIni = string.Empty;
    }

    public class CTeOS_300_infCTe_imp_infTribFed_VO : XmlDataBaseClass
    {
        public string vPIS = string.Empty;
        public string vCOFINS = string.Empty;
        public string vIR = string.Empty;
        public string vINSS = string.Empty;
        public string vCSLL = string.Empty;
    }
}
