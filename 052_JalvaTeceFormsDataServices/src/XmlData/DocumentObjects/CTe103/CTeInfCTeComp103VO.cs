/*
 * Models the 1.03 infCteComp group: a chave string, a vPresComp child with a total and a repeating
 * compComp list, and an impComp child. The ICMSComp group inside impComp holds seven alternative
 * tax children. CTeInfCTe103VO.infCteComp lists these objects, CTeDocumentSupplementedItem103VO
 * wraps one, and CTePrestSupplementedItem103VO wraps a CTeCompComp103VO.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe103
{
    public class CTeInfCTeComp103VO : XmlDataBaseClass
    {
        /// <summary>
        /// chave starts empty and is always written. vPresComp and impComp start null and are
        /// omitted until set.
        /// </summary>
        public string chave = string.Empty;
        [XmlElement(ElementName="vPresComp")]
        public CTeVPresComp103VO vPresComp = null;
        [XmlElement(ElementName = "impComp")]
        public CTeImpComp103VO impComp = null;
    }

    public class CTeVPresComp103VO : XmlDataBaseClass
    {
        public string vTPrest = string.Empty;
        /// <summary>
        /// Each CTeCompComp103VO becomes its own compComp element under vPresComp. An item of any
        /// other type makes XmlSerializer throw.
        /// </summary>
        [XmlElement(ElementName="compComp", Type=typeof(CTeCompComp103VO))]
        public System.Collections.ArrayList compComp = new System.Collections.ArrayList();
    }

    public class CTeCompComp103VO : XmlDataBaseClass
    {
        public string xNome = string.Empty;
        public string vComp = string.Empty;
    }

    public class CTeImpComp103VO : XmlDataBaseClass
    {  
        [XmlElement(ElementName = "ICMSComp")]
        public CTeICMSComp103VO ICMSComp = null;
        public string vTotTrib = string.Empty;
        public string infAdFisco = string.Empty;
    }

    /// <summary>
    /// Seven optional children, omitted while null. ICMSSN is the only one without a CST field and
    /// carries just indSN, and ICMSOutraUF puts an OutraUF suffix on its value fields.
    /// </summary>
    public class CTeICMSComp103VO : XmlDataBaseClass
    {
        public CTeICMS00Comp103VO ICMS00 = null;
        public CTeICMS20Comp103VO ICMS20 = null;
        public CTeICMS45Comp103VO ICMS45 = null;
        public CTeICMS60Comp103VO ICMS60 = null;
        public CTeICMS90Comp103VO ICMS90 = null;
        public CTeICMSOutraUFComp103VO ICMSOutraUF = null;
        public CTeICMSSNComp103VO ICMSSN = null;
    }

    public class CTeICMS00Comp103VO : XmlDataBaseClass
    {
        public string CST = string.Empty;
        public string vBC = string.Empty;
        public string pICMS = string.Empty;
        public string vICMS = string.Empty;
    }

    public class CTeICMS20Comp103VO : XmlDataBaseClass
    {
        public string CST = string.Empty;
        public string pRedBC = string.Empty;
        public string vBC = string.Empty;
        public string pICMS = string.Empty;
        public string vICMS = string.Empty;
    }

    public class CTeICMS45Comp103VO : XmlDataBaseClass
    {
        public string CST = string.Empty;
    }

    /// <summary>
    /// Holds vBCSTRet, vICMSSTRet and pICMSSTRet plus vCred in place of the vBC, pICMS and vICMS
    /// found in the other CST-bearing classes.
    /// </summary>
    public class CTeICMS60Comp103VO : XmlDataBaseClass
    {
        public string CST = string.Empty;
        public string vBCSTRet = string.Empty;
        public string vICMSSTRet = string.Empty;
        public string pICMSSTRet = string.Empty;
        public string vCred = string.Empty;
    }

    public class CTeICMS90Comp103VO : XmlDataBaseClass
    {
        public string CST = string.Empty;
        public string pRedBC = string.Empty;
        public string vBC = string.Empty;
        public string pICMS = string.Empty;
        public string vICMS = string.Empty;
        public string vCred = string.Empty;
    }

    public class CTeICMSOutraUFComp103VO : XmlDataBaseClass
    {
        public string CST = string.Empty;
        public string pRedBCOutraUF = string.Empty;
        public string vBCOutraUF = string.Empty;
        public string pICMSOutraUF = string.Empty;
        public string vICMSOutraUF = string.Empty;
    }

    public class CTeICMSSNComp103VO : XmlDataBaseClass
    {
        public string indSN = string.Empty;
    }
}
