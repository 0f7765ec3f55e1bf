/*
 * Maps a nested tax block to XmlSerializer classes. CTeImp400VO holds the ICMS, ICMSUFFim and
 * IBSCBS groups plus three total strings. CTeICMS400VO holds alternative ICMS groups.
 * CTeIBSCBS400VO nests further groups down to pairs of p and v strings. Every nested group
 * defaults to null and is omitted until assigned, while every string defaults to an empty string.
 * Amounts and rates are stored as text; these classes do no parsing or formatting, so values are
 * written exactly as set.
 */
using JalvaTec.eForms.DataServices.XmlData;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe400
{
    public class CTeImp400VO : XmlDataBaseClass
    {
        /// <summary>
        /// The groups are declared before the strings, so any assigned group is written ahead of
        /// vTotTrib, infAdFisco and vTotDFe, in that order.
        /// </summary>
        public CTeICMS400VO ICMS = null;
        public CTeICMSUFFim400VO ICMSUFFim = null;
        public CTeIBSCBS400VO IBSCBS = null;
        public string vTotTrib = string.Empty;
        public string infAdFisco = string.Empty;
        public string vTotDFe = string.Empty;
    }

    /// <summary>
    /// Each member is an alternative group. XmlSerializer writes every non-null one in declaration
    /// order, so assigning two groups produces two sibling elements.
    /// </summary>
    public class CTeICMS400VO : XmlDataBaseClass
    {
        public CTeICMS00400VO ICMS00 = null;
        public CTeICMS20400VO ICMS20 = null;
        public CTeICMS45400VO ICMS45 = null;
        public CTeICMS60400VO ICMS60 = null;
        public CTeICMS90400VO ICMS90 = null;
        public CTeICMSOutraUF400VO ICMSOutraUF = null;
        public CTeICMSSN400VO ICMSSN = null;
        /// <summary>
        /// Declared after all the ICMS variants, so when assigned it is written last inside ICMS.
        /// </summary>
        public CTeICMSPrevistoPagtoAntecip400VO gICMSPrevistoPagtoAntecip = null;
    }

    /// <summary>
    /// Written as CST, vBC, pICMS, vICMS; none defaults to null.
    /// </summary>
    public class CTeICMS00400VO : XmlDataBaseClass
    {
        public string CST = string.Empty;
        public string vBC = string.Empty;
        public string pICMS = string.Empty;
        public string vICMS = string.Empty;
    }

    /// <summary>
    /// Unlike CTeICMS00400VO, pRedBC precedes vBC here, and vICMSDeson and cBenef follow vICMS.
    /// </summary>
    public class CTeICMS20400VO : XmlDataBaseClass
    {
        public string CST = string.Empty;
        public string pRedBC = string.Empty;
        public string vBC = string.Empty;
        public string pICMS = string.Empty;
        public string vICMS = string.Empty;
        public string vICMSDeson = string.Empty;
        public string cBenef = string.Empty;
    }

    public class CTeICMS45400VO : XmlDataBaseClass
    {
        public string CST = string.Empty;
        public string vICMSDeson = string.Empty;
        public string cBenef = string.Empty;
    }

    public class CTeICMS60400VO : XmlDataBaseClass
    {
        public string CST = string.Empty;
        public string vBCSTRet = string.Empty;
        public string vICMSSTRet = string.Empty;
        public string pICMSSTRet = string.Empty;
        public string vCred = string.Empty;
        public string vICMSDeson = string.Empty;
        public string cBenef = string.Empty;
    }

    public class CTeICMS90400VO : XmlDataBaseClass
    {
        public string CST = string.Empty;
        public string pRedBC = string.Empty;
        public string vBC = string.Empty;
        public string pICMS = string.Empty;
        public string vICMS = string.Empty;
        public string vCred = string.Empty;
        public string vICMSDeson = string.Empty;
        public string cBenef = string.Empty;
    }

    public class CTeICMSOutraUF400VO : XmlDataBaseClass
    {
        public string CST = string.Empty;
        public string pRedBCOutraUF = string.Empty;
        public string vBCOutraUF = string.Empty;
        public string pICMSOutraUF = string.Empty;
        public string vICMSOutraUF = string.Empty;
        public string vICMSDeson = string.Empty;
        public string cBenef = string.Empty;
    }

    /// <summary>
    /// Carries only CST and indSN.
    /// </summary>
    public class CTeICMSSN400VO : XmlDataBaseClass
    {
        public string CST = string.Empty;
        public string indSN = string.Empty;
    }

    /// <summary>
    /// A single vICMSPrevisto string; the group is written only when ICMS has it assigned.
    /// </summary>
    public class CTeICMSPrevistoPagtoAntecip400VO : XmlDataBaseClass
    {
        public string vICMSPrevisto = string.Empty;
    }

    /// <summary>
    /// Eight strings written in declaration order. This group sits beside ICMS in CTeImp400VO, not
    /// inside it.
    /// </summary>
    public class CTeICMSUFFim400VO : XmlDataBaseClass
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

    /// <summary>
    /// The two optional groups are declared first, so when assigned they come before CST,
    /// cClassTrib and indDoacao in the output.
    /// </summary>
    public class CTeIBSCBS400VO : XmlDataBaseClass
    {
        public CTegIBSCBS400VO gIBSCBS = null;
        public CTegEstornoCred400VO gEstornoCred = null;
        public string CST = string.Empty;
        public string cClassTrib = string.Empty;
        public string indDoacao = string.Empty;
    }
    /// <summary>
    /// Five optional groups are declared ahead of vBC and vIBS, so those two strings are written
    /// last.
    /// </summary>
    public class CTegIBSCBS400VO : XmlDataBaseClass
    {
        public CTegIBSUF400VO gIBSUF = null;
        public CTegIBSMun400VO gIBSMun = null;
        public CTegCBS400VO gCBS = null;
        public CTegTribRegular400VO gTribRegular = null;
        public CTegTribCompraGov400VO gTribCompraGov = null;
        public string vBC = string.Empty;
        public string vIBS = string.Empty;
    }

    public class CTegEstornoCred400VO : XmlDataBaseClass
    {
        public string vIBSEstCred = string.Empty;
        public string vCBSEstCred = string.Empty;
    }

    /// <summary>
    /// CTegIBSUF400VO, CTegIBSMun400VO and CTegCBS400VO share a layout: optional gDif, gDevTrib and
    /// gRed, then a p and a v string. Each has its own gDif class with the same two fields.
    /// </summary>
    public class CTegIBSUF400VO : XmlDataBaseClass
    {
        public CTegIBSUFgDif400VO gDif = null;
        /// <summary>
        /// CTegDevTrib400VO and CTegRed400VO are reused by the IBSUF, IBSMun and CBS groups, so
        /// changing either class alters all three.
        /// </summary>
        public CTegDevTrib400VO gDevTrib = null;
        public CTegRed400VO gRed = null;
        public string pIBSUF = string.Empty;
        public string vIBSUF = string.Empty;
    }

    /// <summary>
    /// Same fields as CTegIBSMungDif400VO and CTegCBSgDif400VO but a separate type, so an edit here
    /// does not reach the other two.
    /// </summary>
    public class CTegIBSUFgDif400VO : XmlDataBaseClass
    {
        public string pDif = string.Empty;
        public string vDif = string.Empty;
    }

    /// <summary>
    /// vDevTrib is declared, and so written, before pDevTrib. This is the reverse of the p-then-v
    /// order in the gDif classes.
    /// </summary>
    public class CTegDevTrib400VO : XmlDataBaseClass
    {
        public string vDevTrib = string.Empty;
        public string pDevTrib = string.Empty;
    }

    public class CTegRed400VO : XmlDataBaseClass
    {
        public string pRedAliq = string.Empty;
        public string pAliqEfet = string.Empty;
    }

    /// <summary>
    /// Same shape as CTegIBSUF400VO, with pIBSMun and vIBSMun as its closing pair.
    /// </summary>
    public class CTegIBSMun400VO : XmlDataBaseClass
    {
        public CTegIBSMungDif400VO gDif = null;
        public CTegDevTrib400VO gDevTrib = null;
        public CTegRed400VO gRed = null;
        public string pIBSMun = string.Empty;
        public string vIBSMun = string.Empty;
    }

    public class CTegIBSMungDif400VO : XmlDataBaseClass
    {
        public string pDif = string.Empty;
        public string vDif = string.Empty;
    }

    public class CTegCBS400VO : XmlDataBaseClass
    {
        public CTegCBSgDif400VO gDif = null;
        public CTegDevTrib400VO gDevTrib = null;
        public CTegRed400VO gRed = null;
        /// <summary>
        /// Only CTegCBS400VO has this extra group; it is written after gRed and before pCBS.
        /// </summary>
        public CTegCBSgALCZFMCBS400VO gALCZFMCBS = null;
        public string pCBS = string.Empty;
        public string vCBS = string.Empty;
    }

    public class CTegCBSgDif400VO : XmlDataBaseClass
    {
        public string pDif = string.Empty;
        public string vDif = string.Empty;
    }

    /// <summary>
    /// Its fields have the same names as the CBS pair in CTegTribRegular400VO, but it is a separate
    /// type.
    /// </summary>
    public class CTegCBSgALCZFMCBS400VO : XmlDataBaseClass
    {
        public string pAliqEfetRegCBS = string.Empty;
        public string vTribRegCBS = string.Empty;
    }

    /// <summary>
    /// Written as CSTReg and cClassTribReg, then p and v pairs for IBSUF, IBSMun and CBS.
    /// </summary>
    public class CTegTribRegular400VO : XmlDataBaseClass
    {
        public string CSTReg = string.Empty;
        public string cClassTribReg = string.Empty;
        public string pAliqEfetRegIBSUF = string.Empty;
        public string vTribRegIBSUF = string.Empty;
        public string pAliqEfetRegIBSMun = string.Empty;
        public string vTribRegIBSMun = string.Empty;
        public string pAliqEfetRegCBS = string.Empty;
        public string vTribRegCBS = string.Empty;
    }

    /// <summary>
    /// Uses the same IBSUF, IBSMun, CBS pair order as CTegTribRegular400VO, without the CST and
    /// class fields.
    /// </summary>
    public class CTegTribCompraGov400VO : XmlDataBaseClass
    {
        public string pAliqIBSUF = string.Empty;
        public string vTribIBSUF = string.Empty;
        public string pAliqIBSMun = string.Empty;
        public string vTribIBSMun = string.Empty;
        public string pAliqCBS = string.Empty;
        public string vTribCBS = string.Empty;
    }
}
