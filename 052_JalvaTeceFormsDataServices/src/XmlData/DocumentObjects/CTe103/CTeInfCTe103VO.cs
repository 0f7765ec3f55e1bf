/*
 * Object model of a 1.03 infCte document for XML serialization. CTeInfCTe103VO is the root group:
 * it writes versao and Id as attributes and has one child per section. Each section class holds
 * its own strings, nested groups and repeating lists. Strings start empty and nested groups start
 * null, so XmlSerializer writes empty elements for unset strings and drops unset groups. Repeating
 * data sits in ArrayLists tagged with XmlElement and an item Type, and each item is written as a
 * sibling element with no wrapper. Alternative groups, such as toma03 and toma4 or the CST
 * children, sit side by side, and the caller picks which to fill.
 */
using System;
using System.Xml.Serialization;
using JalvaTec.eForms.DataServices.XmlData;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe103
{
    /// <summary>
    /// Root group. versao and Id become attributes of the infCte element, and every other member
    /// becomes a child element named by its XmlElement attribute.
    /// </summary>
    public class CTeInfCTe103VO : XmlDataBaseClass
    {
        #region Atributes

        /// <summary>
        /// Left as the empty default, this is still written, as versao with an empty value, because
        /// only null strings are dropped.
        /// </summary>
        [XmlAttribute(AttributeName="versao")]
        public string versao = string.Empty;
        [XmlAttribute(AttributeName = "Id")]
        public string Id = string.Empty;
        #endregion

        #region Properties

        /// <summary>
        /// These XmlElement names equal the field names, so they change nothing now, but they keep
        /// the element name fixed if a field is renamed.
        /// </summary>
        [XmlElement(ElementName = "ide")]
        public CTeIDE103VO ide = null;

        [XmlElement(ElementName = "compl")]
        public CTeCompl103VO compl = null;

        [XmlElement(ElementName = "emit")]
        public CTeEmit103VO emit = null;

        [XmlElement(ElementName = "rem")]
        public CTeRem103VO rem = null;

        [XmlElement(ElementName = "exped")]
        public CTeExped103VO exped = null;

        [XmlElement(ElementName = "receb")]
        public CTeReceb103VO receb = null;

        [XmlElement(ElementName = "dest")]
        public CTeDest103VO dest = null;

        [XmlElement(ElementName = "vPrest")]
        public CTeVPrest103VO vPrest = null;

        [XmlElement(ElementName = "imp")]
        public CTeImp103VO imp = null;

        /// <summary>
        /// Element names are case-sensitive: infCTeNorm uses CTe in capitals while infCteAnu and
        /// infCteComp use Cte, and changing either spelling stops existing XML from mapping onto
        /// these fields.
        /// </summary>
        [XmlElement(ElementName = "infCTeNorm")]
        public CTeInfCTeNorm103VO infCTeNorm = null;

        [XmlElement(ElementName = "infCteAnu")]
        public CTeInfCteAnu103VO infCteAnu = null;

        /// <summary>
        /// Each CTeInfCTe103VO in the list becomes its own infCteComp element directly under
        /// infCte. An empty list writes nothing, and an item of any other type makes XmlSerializer
        /// throw.
        /// </summary>
        [XmlElement(ElementName = "infCteComp", Type=typeof(CTeInfCTeComp103VO))]
        public System.Collections.ArrayList infCteComp = new System.Collections.ArrayList();
        #endregion
    }

    /// <summary>
    /// Shared address shape used by enderToma, enderReme, enderExped, enderReceb and enderDest.
    /// Besides the split fields it carries endereco as one more free string.
    /// </summary>
    public class CTeEndereco103VO : XmlDataBaseClass
    {
        public string xLgr = string.Empty;
        public string nro = string.Empty;
        public string xCpl = string.Empty;
        public string xBairro = string.Empty;
        public string cMun = string.Empty;
        public string xMun = string.Empty;
        public string CEP = string.Empty;
        public string UF = string.Empty;
        public string cPais = string.Empty;
        public string xPais = string.Empty;
        public string endereco = string.Empty;

    }

    /// <summary>
    /// Identification group. toma03 and toma4 are separate nullable children, and each is written
    /// only while non-null.
    /// </summary>
    public class CTeIDE103VO : XmlDataBaseClass
    {
        public CTeToma03103VO toma03 = null;
        public CTeToma4103VO toma4  = null;
        /// <summary>
        /// Every value here, including dhEmi and the numeric codes, is kept as raw text. This class
        /// checks no format or range, so a value such as nCT goes out exactly as the caller set it.
        /// </summary>
        public string cUF = string.Empty;
        public string cCT = string.Empty;
        public string CFOP = string.Empty;
        public string natOp = string.Empty;
        public string forPag = string.Empty;
        public string mod = string.Empty;
        public string serie = string.Empty;
        public string nCT = string.Empty;
        public string dhEmi = string.Empty;
        public string tpImp = string.Empty;
        public string tpEmis = string.Empty;
        public string cDV = string.Empty;
        public string tpAmb = string.Empty;
        public string tpCTe = string.Empty;
        public string procEmi = string.Empty;
        public string verProc = string.Empty;
        public string refCTE = string.Empty;
        public string cMunEmi = string.Empty;
        public string xMunEmi = string.Empty;
        public string UFEmi = string.Empty;
        public string modal = string.Empty;
        public string tpServ = string.Empty;
        public string cMunIni = string.Empty;
        public string xMunIni = string.Empty;
        public string UFIni = string.Empty;
        public string cMunFim = string.Empty;
        public string xMunFim = string.Empty;
        public string UFFim = string.Empty;
        public string retira = string.Empty;
        public string xDetRetira = string.Empty;
        public string nProt = string.Empty;
        public string msgRePrint = string.Empty;
    }

    public class CTeToma03103VO : XmlDataBaseClass
    {
        public string toma = string.Empty;
    }

    /// <summary>
    /// Unlike CTeToma03103VO, this carries a full identity and an enderToma address next to toma,
    /// and that address starts null.
    /// </summary>
    public class CTeToma4103VO : XmlDataBaseClass
    {
        public CTeEndereco103VO enderToma = null;
        public string toma = string.Empty;
        public string CNPJ = string.Empty;
        public string CPF = string.Empty;
        public string IE = string.Empty;
        public string xNome = string.Empty;
        public string xFant = string.Empty;

        public string fone = string.Empty;
    }

    /// <summary>
    /// fluxo and Entrega are optional and omitted while null. Entrega keeps its capital E, so its
    /// element is named Entrega.
    /// </summary>
    public class CTeCompl103VO : XmlDataBaseClass
    {
        public CTeFluxo103VO fluxo = null;
        public CTeEntrega103VO Entrega = null;
        public string xCaracAd = string.Empty;
        public string xCaracSer = string.Empty;
        public string xEmi = string.Empty;
        public string origCalc = string.Empty;
        public string destCalc = string.Empty;
        public string xObs = string.Empty;
        /// <summary>
        /// The XML element name is ObsCont, the same as the field name. XML read or written
        /// through this field uses ObsCont.
        /// </summary>
        [XmlElement(ElementName = "ObsCont", Type = typeof(CTeObsCont103VO))]
        public System.Collections.ArrayList ObsCont = new System.Collections.ArrayList();
        /// <summary>
        /// Items must be CTeObsFisco103VO. Each becomes an ObsFisco sibling element with xCampo as
        /// an attribute.
        /// </summary>
        [XmlElement(ElementName = "ObsFisco", Type = typeof(CTeObsFisco103VO))]
        public System.Collections.ArrayList ObsFisco = new System.Collections.ArrayList();
    }

    public class CTeFluxo103VO : XmlDataBaseClass
    {
        public string xOrig = string.Empty;
        /// <summary>
        /// Each CTePass103VO item becomes a pass element inside fluxo, with no wrapping element. An
        /// empty list writes no pass at all.
        /// </summary>
        [XmlElement(ElementName = "pass", Type = typeof(CTePass103VO))]
        public System.Collections.ArrayList pass = new System.Collections.ArrayList();
        public string xDest = string.Empty;
        public string xRota = string.Empty;
    }

    public class CTePass103VO : XmlDataBaseClass
    {
        public string xPass = string.Empty;
    }

    /// <summary>
    /// Six optional children, each written only while non-null. semData, comData and noPeriodo each
    /// carry tpPer, and semHora, comHora and noInter each carry a tpHor element.
    /// </summary>
    public class CTeEntrega103VO : XmlDataBaseClass
    {
        public CTeSemData103VO semData = null;
        public CTeComData103VO comData = null;
        public CTeNoPeriodo103VO noPeriodo = null;
        public CTeSemHora103VO semHora = null;
        public CTeComHora103VO comHora = null;
        public CTeNoInter103VO noInter = null;
    }

    public class CTeSemData103VO : XmlDataBaseClass
    {
        public string tpPer = string.Empty;
    }

    public class CTeComData103VO : XmlDataBaseClass
    {
        public string tpPer = string.Empty;
        public string dProg = string.Empty;
    }

    public class CTeNoPeriodo103VO : XmlDataBaseClass
    {
        public string tpPer = string.Empty;
        public string dIni = string.Empty;
        public string dFim = string.Empty;
    }

    public class CTeSemHora103VO : XmlDataBaseClass
    {
        public string tpHor = string.Empty;
    }

    public class CTeComHora103VO : XmlDataBaseClass
    {
        public string tpHor = string.Empty;
        public string hProg = string.Empty;
    }

    public class CTeNoInter103VO : XmlDataBaseClass
    {
        /// <summary>
        /// The element is named tpHor, as in the sibling classes, although the field name is
        /// lowercase tphor.
        /// </summary>
        [XmlElement(ElementName = "tpHor")]
        public string tphor = string.Empty;
        public string hIni = string.Empty;
        public string hFim = string.Empty;
    }

    /// <summary>
    /// xCampo is written as an attribute and xTexto as a child element, so one item becomes an
    /// ObsCont element with an xCampo attribute and an xTexto child.
    /// </summary>
    public class CTeObsCont103VO : XmlDataBaseClass
    {
        [XmlAttribute(AttributeName="xCampo")]
        public string xCampo = string.Empty;
        public string xTexto = string.Empty;
    }

    /// <summary>
    /// Same shape as CTeObsCont103VO but a separate type, so an item in one list cannot go into the
    /// other without making XmlSerializer throw.
    /// </summary>
    public class CTeObsFisco103VO : XmlDataBaseClass
    {
        [XmlAttribute(AttributeName = "xCampo")]
        public string xCampo = string.Empty;
        public string xTexto = string.Empty;
    }

    /// <summary>
    /// Unlike the other party classes here, this has CNPJ but no CPF, and its address is a
    /// CTeEnderEmit103VO, which holds fone inside the address.
    /// </summary>
    public class CTeEmit103VO : XmlDataBaseClass
    {
        public CTeEnderEmit103VO enderEmit = null;
        public string CNPJ = string.Empty;
        public string IE = string.Empty;
        public string xNome = string.Empty;
        public string xFant = string.Empty;
    }

    public class CTeEnderEmit103VO : XmlDataBaseClass
    {
        public string xLgr = string.Empty;
        public string nro = string.Empty;
        public string xCpl = string.Empty;
        public string xBairro = string.Empty;
        public string cMun = string.Empty;
        public string xMun = string.Empty;
        public string CEP = string.Empty;
        public string UF = string.Empty;
        public string cPais = string.Empty;
        public string xPais = string.Empty;
        public string fone = string.Empty;
        public string endereco = string.Empty;
    }

    /// <summary>
    /// Besides identity and address, this party holds three lists. Each item must match its list's
    /// type and is written as a repeated infNF, infNFe or infOutros element.
    /// </summary>
    public class CTeRem103VO : XmlDataBaseClass
    {
        public CTeEndereco103VO enderReme = null;
        /// <summary>
        /// CNPJ_COLD and CPF_COLD are ordinary fields, so they are written as elements with exactly
        /// those names alongside CNPJ and CPF.
        /// </summary>
        public string CNPJ_COLD = string.Empty;
        public string CPF_COLD = string.Empty;
        public string CNPJ = string.Empty;
        public string CPF = string.Empty;
        public string IE = string.Empty;
        public string xNome = string.Empty;
        public string xFant = string.Empty;
        public string fone = string.Empty;

        [XmlElement(ElementName = "infNF", Type = typeof(CTeInfNF103VO))]
        public System.Collections.ArrayList infNF = new System.Collections.ArrayList();
        [XmlElement(ElementName = "infNFe", Type = typeof(CTeInfNFe103VO))]
        public System.Collections.ArrayList infNFe = new System.Collections.ArrayList();
        [XmlElement(ElementName = "infOutros", Type = typeof(CTeInfOutros103VO))]
        public System.Collections.ArrayList infOutros = new System.Collections.ArrayList();
    }

    /// <summary>
    /// locRet reuses CTeEndReEnt103VO, the same shape as dest.locEnt. vBC, vNF, nPeso and the other
    /// values are text, so any number formatting is up to the caller.
    /// </summary>
    public class CTeInfNF103VO : XmlDataBaseClass
    {
        public CTeEndReEnt103VO locRet = null;
        public string nRoma = string.Empty;
        public string nPed = string.Empty;
        public string serie = string.Empty;
        public string nDoc = string.Empty;
        public string dEmi = string.Empty;
        public string vBC = string.Empty;
        public string vICMS = string.Empty;
        public string vBCST = string.Empty;
        public string vST = string.Empty;
        public string vProd = string.Empty;
        public string vNF = string.Empty;
        public string nCFOP = string.Empty;
        public string nPeso = string.Empty;
        public string PIN = string.Empty;
        public string tpDoc = string.Empty;
    }

    /// <summary>
    /// Party-plus-address shape without IE, CEP, cPais, xPais or fone. It is used by infNF.locRet
    /// and dest.locEnt.
    /// </summary>
    public class CTeEndReEnt103VO : XmlDataBaseClass
    {
        public string CNPJ = string.Empty;
        public string CPF = string.Empty;
        public string xNome = string.Empty;
        public string xLgr = string.Empty;
        public string nro = string.Empty;
        public string xCpl = string.Empty;
        public string xBairro = string.Empty;
        public string cMun = string.Empty;
        public string xMun = string.Empty;
        public string UF = string.Empty;
    }

    public class CTeInfNFe103VO : XmlDataBaseClass
    {
        public string chave = string.Empty;
        public string PIN = string.Empty;
        public string tpDoc = string.Empty;
    }

    public class CTeInfOutros103VO : XmlDataBaseClass
    {
        public string tpDoc = string.Empty;
        public string descOutros = string.Empty;
        public string nDoc = string.Empty;
        public string dEmi = string.Empty;
        public string vDocFisc = string.Empty;
    }

    public class CTeExped103VO : XmlDataBaseClass
    {
        public CTeEndereco103VO enderExped = null;
        public string CNPJ_COLD = string.Empty;
        public string CPF_COLD = string.Empty;
        public string CNPJ = string.Empty;
        public string CPF = string.Empty;
        public string IE = string.Empty;
        public string xNome = string.Empty;
        public string fone = string.Empty;
    }

    public class CTeReceb103VO : XmlDataBaseClass
    {
        public CTeEndereco103VO enderReceb = null;
        public string CNPJ_COLD = string.Empty;
        public string CPF_COLD = string.Empty;
        public string CNPJ = string.Empty;
        public string CPF = string.Empty;
        public string IE = string.Empty;
        public string xNome = string.Empty;
        public string fone = string.Empty;
    }

    /// <summary>
    /// Unlike the other party classes here, this has two address children: enderDest, a full
    /// CTeEndereco103VO, and locEnt, a CTeEndReEnt103VO. Both start null.
    /// </summary>
    public class CTeDest103VO : XmlDataBaseClass
    {
        public CTeEndereco103VO enderDest = null;
        public CTeEndReEnt103VO locEnt = null;
        public string CNPJ_COLD = string.Empty;
        public string CPF_COLD = string.Empty;
        public string CNPJ = string.Empty;
        public string CPF = string.Empty;
        public string IE = string.Empty;
        public string xNome = string.Empty;
        public string fone = string.Empty;
        public string ISUF = string.Empty;
    }

    public class CTeVPrest103VO : XmlDataBaseClass
    {
        public string vTPrest = string.Empty;
        public string vRec = string.Empty;
        /// <summary>
        /// The element name is Comp with a capital C. Each CTeComp103VO becomes one Comp element
        /// holding xNome and vComp.
        /// </summary>
        [XmlElement(ElementName = "Comp", Type = typeof(CTeComp103VO))]
        public System.Collections.ArrayList Comp = new System.Collections.ArrayList();
    }

    public class CTeComp103VO : XmlDataBaseClass
    {
        public string xNome = string.Empty;
        public string vComp = string.Empty;
    }

    public class CTeImp103VO : XmlDataBaseClass
    {
        public CTeICMS103VO ICMS = null;
        public string infAdFisco = string.Empty;
    }

    /// <summary>
    /// Six alternative children, each omitted while null, and the caller chooses which to set.
    /// CST45 has only CST; CST20, CST81 and CST90 add pRedBC; CST80 and CST90 add vCred.
    /// </summary>
    public class CTeICMS103VO : XmlDataBaseClass
    {
        public CTeCST00103VO CST00 = null;
        public CTeCST20103VO CST20 = null;
        public CTeCST45103VO CST45 = null;
        public CTeCST80103VO CST80 = null;
        public CTeCST81103VO CST81 = null;
        public CTeCST90103VO CST90 = null;
        
    }

    /// <summary>
    /// The CST string inside each child is independent of which child field holds it, and nothing
    /// here keeps the two in step.
    /// </summary>
    public class CTeCST00103VO : XmlDataBaseClass
    {
        public string CST = string.Empty;
        public string vBC = string.Empty;
        public string pICMS = string.Empty;
        public string vICMS = string.Empty;
    }

    public class CTeCST20103VO : XmlDataBaseClass
    {
        public string CST = string.Empty;
        public string pRedBC = string.Empty;
        public string vBC = string.Empty;
        public string pICMS = string.Empty;
        public string vICMS = string.Empty;
    }

    public class CTeCST45103VO : XmlDataBaseClass
    {
        public string CST = string.Empty;
    }

    public class CTeCST80103VO : XmlDataBaseClass
    {
        public string CST = string.Empty;
        public string vBC = string.Empty;
        public string pICMS = string.Empty;
        public string vICMS = string.Empty;
        public string vCred = string.Empty;
    }

    public class CTeCST81103VO : XmlDataBaseClass
    {
        public string CST = string.Empty;
        public string pRedBC = string.Empty;
        public string vBC = string.Empty;
        public string pICMS = string.Empty;
        public string vICMS = string.Empty;
    }

    public class CTeCST90103VO : XmlDataBaseClass
    {
        public string CST = string.Empty;
        public string pRedBC = string.Empty;
        public string vBC = string.Empty;
        public string pICMS = string.Empty;
        public string vICMS = string.Empty;
        public string vCred = string.Empty;
    }

    /// <summary>
    /// Single optional children infCarga, docAnt, rodo, aereo, aquav, ferrov, duto and infCteSub,
    /// each dropped while null, plus four repeating lists.
    /// </summary>
    public class CTeInfCTeNorm103VO : XmlDataBaseClass
    {
        public CTeInfCarga103VO infCarga = null;
        public CTeDocAnt103VO docAnt = null;
        public CTeRodo103VO rodo = null;
        public CTeAereo103VO aereo = null;
        public CTeAquav103VO aquav = null;
        public CTeFerrov103VO ferrov = null;
        public CTeDuto103VO duto = null;
        public CTeInfCteSub103VO infCteSub = null;

        /// <summary>
        /// Each of these four lists needs items of the type named in its XmlElement attribute. Each
        /// item is written as a sibling element, and an empty list writes no element at all.
        /// </summary>
        [XmlElement(ElementName = "contQt", Type = typeof(CTeContQt103VO))]
        public System.Collections.ArrayList contQt = new System.Collections.ArrayList();
        [XmlElement(ElementName = "seg", Type = typeof(CTeSeg103VO))]
        public System.Collections.ArrayList seg = new System.Collections.ArrayList();
        [XmlElement(ElementName = "peri", Type = typeof(CTePeri103VO))]
        public System.Collections.ArrayList peri = new System.Collections.ArrayList();
        [XmlElement(ElementName = "veicNovos", Type = typeof(CTeVeicNovos103VO))]
        public System.Collections.ArrayList veicNovos = new System.Collections.ArrayList();
    }

    public class CTeInfCarga103VO : XmlDataBaseClass
    {
        public string vMerc = string.Empty;
        public string proPred = string.Empty;
        public string xOutCat = string.Empty;

        /// <summary>
        /// Each CTeInfQ103VO becomes an infQ element with cUnid, tpMed and qCarga as text.
        /// </summary>
        [XmlElement(ElementName = "infQ", Type = typeof(CTeInfQ103VO))]
        public System.Collections.ArrayList infQ = new System.Collections.ArrayList();
    }

    public class CTeInfQ103VO : XmlDataBaseClass
    {
        public string cUnid = string.Empty;
        public string tpMed = string.Empty;
        public string qCarga = string.Empty;
    }
}
