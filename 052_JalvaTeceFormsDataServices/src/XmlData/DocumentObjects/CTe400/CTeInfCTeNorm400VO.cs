/*
 * Maps a nested XML block to XmlSerializer classes. CTeInfCTeNorm400VO groups the infCarga,
 * infDoc, docAnt, infModal, cobr, infCteSub, infGlobalizado and infServVinc sections plus a
 * repeated veicNovos list, and each section nests further classes. Repeating children are
 * ArrayList fields marked with XmlElement, giving an element name and item type. These serialize
 * as flat sibling elements with no wrapper and deserialize into instances of that type. Single
 * child objects default to null and are omitted until assigned, and strings default to empty.
 * Element order follows field declaration order, even where a list sits between string fields.
 */
using System;
using JalvaTec.eForms.DataServices.XmlData;
using System.Xml.Serialization;
using System.Collections;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe400
{
    public class CTeInfCTeNorm400VO : XmlDataBaseClass
    {
        public CTeInfCarga400VO infCarga = null;
        public CTeInfNormInfDoc400VO infDoc = null;
        public CTeDocAnt400VO docAnt = null;
        public CTeInfModal400VO infModal = null;
        public CTeCobr400VO cobr = null;
        public CTeInfCteSub400VO infCteSub = null;
        public CTeInfGlobalizado400VO infGlobalizado = null;
        public CTeInfServVinc400VO infServVinc = null;
        /// <summary>
        /// Written after infServVinc as zero or more veicNovos siblings; an empty list writes
        /// nothing. Items must be CTeVeicNovos400VO, because XmlSerializer throws on item types not
        /// named in the attribute.
        /// </summary>
        [XmlElement(ElementName = "veicNovos", Type = typeof(CTeVeicNovos400VO))]
        public ArrayList veicNovos = new ArrayList();
    }

    /// <summary>
    /// vCarga, proPred and xOutCat default to empty strings, so unlike vCargaAverb they are not
    /// omitted as null.
    /// </summary>
    public class CTeInfCarga400VO : XmlDataBaseClass
    {
        public string vCarga = string.Empty;
        public string proPred = string.Empty;
        public string xOutCat = string.Empty;
        /// <summary>
        /// Quantity entries are repeated infQ elements placed after xOutCat.
        /// </summary>
        [XmlElement(ElementName = "infQ", Type = typeof(CTeInfQ400VO))]
        public ArrayList infQ = new ArrayList();
        /// <summary>
        /// Written last, after the infQ entries. Setting this to an empty string would make an
        /// empty element appear.
        /// </summary>
        public string vCargaAverb = null;
    }

    /// <summary>
    /// Each list item becomes one infQ element with cUnid, tpMed and qCarga children, in that
    /// order.
    /// </summary>
    public class CTeInfQ400VO : XmlDataBaseClass
    {
        public string cUnid = string.Empty;
        public string tpMed = string.Empty;
        public string qCarga = string.Empty;
    }

    /// <summary>
    /// XmlSerializer writes all infNF items, then all infNFe, then infOutros, then infDCe, so kinds
    /// never interleave. For example, an infNFe added before an infNF is still written after it.
    /// </summary>
    public class CTeInfNormInfDoc400VO : XmlDataBaseClass
    {
        [XmlElement(ElementName = "infNF", Type = typeof(CTeInfNF400VO))]
        public ArrayList infNF = new ArrayList();
        [XmlElement(ElementName = "infNFe", Type = typeof(CTeInfNFe400VO))]
        public ArrayList infNFe = new ArrayList();
        [XmlElement(ElementName = "infOutros", Type = typeof(CTeInfOutros400VO))]
        public ArrayList infOutros = new ArrayList();
        [XmlElement(ElementName = "infDCe", Type = typeof(CTeInfDCe400VO))]
        public ArrayList infDCe = new ArrayList();
    }

    /// <summary>
    /// After dPrev come its two nested lists: every infUnidCarga item, then every infUnidTransp
    /// item.
    /// </summary>
    public class CTeInfNFe400VO : XmlDataBaseClass
    {
        public string chave = string.Empty;
        public string PIN = string.Empty;
        public string dPrev = string.Empty;
        [XmlElement(ElementName = "infUnidCarga", Type = typeof(CTeInfUnidCarga400VO))]
        public ArrayList infUnidCarga = new ArrayList();
        [XmlElement(ElementName = "infUnidTransp", Type = typeof(CTeInfUnidTransp400VO))]
        public ArrayList infUnidTransp = new ArrayList();
    }

    /// <summary>
    /// Six strings, then the same trailing infUnidCarga and infUnidTransp lists used by
    /// CTeInfNFe400VO and CTeInfNF400VO.
    /// </summary>
    public class CTeInfOutros400VO : XmlDataBaseClass
    {
        public string tpDoc = string.Empty;
        public string descOutros = string.Empty;
        public string nDoc = string.Empty;
        public string dEmi = string.Empty;
        public string vDocFisc = string.Empty;
        public string dPrev = string.Empty;
        [XmlElement(ElementName = "infUnidCarga", Type = typeof(CTeInfUnidCarga400VO))]
        public ArrayList infUnidCarga = new ArrayList();
        [XmlElement(ElementName = "infUnidTransp", Type = typeof(CTeInfUnidTransp400VO))]
        public ArrayList infUnidTransp = new ArrayList();
    }

    /// <summary>
    /// Each infDCe item carries one chave string.
    /// </summary>
    public class CTeInfDCe400VO : XmlDataBaseClass
    {
        public string chave = string.Empty;
    }

    /// <summary>
    /// Sixteen string fields, none defaulting to null, precede the two unit lists.
    /// </summary>
    public class CTeInfNF400VO : XmlDataBaseClass
    {
        public string nRoma = string.Empty;
        public string nPed = string.Empty;
        public string mod = string.Empty;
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
        public string dPrev = string.Empty;
        [XmlElement(ElementName = "infUnidCarga", Type = typeof(CTeInfUnidCarga400VO))]
        public ArrayList infUnidCarga = new ArrayList();
        [XmlElement(ElementName = "infUnidTransp", Type = typeof(CTeInfUnidTransp400VO))]
        public ArrayList infUnidTransp = new ArrayList();
    }

    /// <summary>
    /// Written as tpUnidTransp, idUnidTransp, the lacUnidTransp items, the infUnidCarga items, then
    /// qtdRat, so qtdRat follows both lists.
    /// </summary>
    public class CTeInfUnidTransp400VO : XmlDataBaseClass
    {
        public string tpUnidTransp = string.Empty;
        public string idUnidTransp = string.Empty;
        [XmlElement(ElementName = "lacUnidTransp", Type = typeof(CTeLacUnidTransp400VO))]
        public ArrayList lacUnidTransp = new ArrayList();
        /// <summary>
        /// Uses CTeInfUnidCarga400VO, the same item type the document lists hold, so a transport
        /// unit can nest its own infUnidCarga entries.
        /// </summary>
        [XmlElement(ElementName = "infUnidCarga", Type = typeof(CTeInfUnidCarga400VO))]
        public ArrayList infUnidCarga = new ArrayList();
        public string qtdRat = string.Empty;
    }

    /// <summary>
    /// CTeLacUnidTransp400VO, CTeLacUnidCarga400VO and CTeLacre400VO each have a single nLacre
    /// field but are distinct types. Each list accepts only its own type.
    /// </summary>
    public class CTeLacUnidTransp400VO : XmlDataBaseClass
    {
        public string nLacre = string.Empty;
    }

    /// <summary>
    /// qtdRat is written after all lacUnidCarga items.
    /// </summary>
    public class CTeInfUnidCarga400VO : XmlDataBaseClass
    {
        public string tpUnidCarga = string.Empty;
        public string idUnidCarga = string.Empty;
        [XmlElement(ElementName = "lacUnidCarga", Type = typeof(CTeLacUnidCarga400VO))]
        public ArrayList lacUnidCarga = new ArrayList();
        public string qtdRat = string.Empty;
    }

    public class CTeLacUnidCarga400VO : XmlDataBaseClass
    {
        public string nLacre = string.Empty;
    }

    /// <summary>
    /// If docAnt is assigned but the list is empty, docAnt is written as an empty element.
    /// </summary>
    public class CTeDocAnt400VO : XmlDataBaseClass
    {
        [XmlElement(ElementName = "emiDocAnt", Type = typeof(CTeEmiDocAnt400VO))]
        public ArrayList emiDocAnt = new ArrayList();
    }

    /// <summary>
    /// The idDocAnt list is declared after xNome, so the five identity strings always precede the
    /// document references.
    /// </summary>
    public class CTeEmiDocAnt400VO : XmlDataBaseClass
    {
        public string CNPJ = string.Empty;
        public string CPF = string.Empty;
        public string IE = string.Empty;
        public string UF = string.Empty;
        public string xNome = string.Empty;
        [XmlElement(ElementName = "idDocAnt", Type = typeof(CTeIdDocAnt400VO))]
        public ArrayList idDocAnt = new ArrayList();
    }

    /// <summary>
    /// Every idDocAntPap item is written before any idDocAntEle item, whatever order they were
    /// added in.
    /// </summary>
    public class CTeIdDocAnt400VO : XmlDataBaseClass
    {
        [XmlElement(ElementName = "idDocAntPap", Type = typeof(CTeIdDocAntPap400VO))]
        public ArrayList idDocAntPap = new ArrayList();
        [XmlElement(ElementName = "idDocAntEle", Type = typeof(CTeIdDocAntEle400VO))]
        public ArrayList idDocAntEle = new ArrayList();
    }

    public class CTeIdDocAntPap400VO : XmlDataBaseClass
    {
        public string tpDoc = string.Empty;
        public string serie = string.Empty;
        public string subser = string.Empty;
        public string nDoc = string.Empty;
        public string dEmi = string.Empty;
    }

    public class CTeIdDocAntEle400VO : XmlDataBaseClass
    {
        public string chCTe = string.Empty;
    }

    /// <summary>
    /// versaoModal becomes an attribute on this element, not a child. The six modal members default
    /// to null; any that are assigned are written in the order rodo, aereo, aquav, ferrov, duto,
    /// multimodal.
    /// </summary>
    public class CTeInfModal400VO : XmlDataBaseClass
    {
        public CTeRodo400VO rodo = null;
        public CTeAereo400VO aereo = null;
        public CTeAquav400VO aquav = null;
        public CTeFerrov400VO ferrov = null;
        public CTeDuto400VO duto = null;
        public CTeMultimodal400VO multimodal = null;
        [XmlAttribute(AttributeName = "versaoModal")]
        public string versaoModal = string.Empty;
    }

    /// <summary>
    /// RNTRC is written first, then one occ element per list item.
    /// </summary>
    public class CTeRodo400VO : XmlDataBaseClass
    {
        public string RNTRC = string.Empty;
        [XmlElement(ElementName = "occ", Type = typeof(CTeOcc400VO))]
        public ArrayList occ = new ArrayList();
    }

    /// <summary>
    /// emiOcc is declared first, so when assigned it precedes serie, nOcc and dEmi.
    /// </summary>
    public class CTeOcc400VO : XmlDataBaseClass
    {
        public CTeEmiOcc400VO emiOcc = null;
        public string serie = string.Empty;
        public string nOcc = string.Empty;
        public string dEmi = string.Empty;
    }

    public class CTeEmiOcc400VO : XmlDataBaseClass
    {
        public string CNPJ = string.Empty;
        public string cInt = string.Empty;
        public string IE = string.Empty;
        public string UF = string.Empty;
        public string fone = string.Empty;
    }

    /// <summary>
    /// seg, when assigned, is written before COTM and indNegociavel.
    /// </summary>
    public class CTeMultimodal400VO : XmlDataBaseClass
    {
        public CTeSeg400VO seg = null;
        public string COTM = string.Empty;
        public string indNegociavel = string.Empty;
    }

    /// <summary>
    /// infSeg, when assigned, precedes nApol and nAver.
    /// </summary>
    public class CTeSeg400VO : XmlDataBaseClass
    {
        public CTeInfSeg400VO infSeg = null;
        public string nApol = string.Empty;
        public string nAver = string.Empty;
    }

    public class CTeInfSeg400VO : XmlDataBaseClass
    {
        public string xSeg = string.Empty;
        public string CNPJ = string.Empty;
    }

    /// <summary>
    /// Assigned natCarga and tarifa are written first, then nMinu, nOCA, dPrevAereo, and finally
    /// the peri items.
    /// </summary>
    public class CTeAereo400VO : XmlDataBaseClass
    {
        public CTeNatCarga400VO natCarga = null;
        public CTeTarifa400VO tarifa = null;
        public string nMinu = string.Empty;
        public string nOCA = string.Empty;
        public string dPrevAereo = string.Empty;
        [XmlElement(ElementName = "peri", Type = typeof(CTePeri400VO))]
        public ArrayList peri = new ArrayList();
    }

    public class CTeNatCarga400VO : XmlDataBaseClass
    {
        public string xDime = string.Empty;
        /// <summary>
        /// Items are plain strings: each string becomes one cInfManu element with that text. For
        /// example, two entries give two cInfManu siblings after xDime.
        /// </summary>
        [XmlElement(ElementName = "cInfManu", Type = typeof(string))]
        public ArrayList cInfManu = new ArrayList();
    }

    public class CTeTarifa400VO : XmlDataBaseClass
    {
        public string CL = string.Empty;
        public string cTar = string.Empty;
        public string vTar = string.Empty;
    }

    /// <summary>
    /// infTotAP, when assigned, precedes nONU and qTotEmb.
    /// </summary>
    public class CTePeri400VO : XmlDataBaseClass
    {
        public CTeInfTotAP400VO infTotAP = null;
        public string nONU = string.Empty;
        public string qTotEmb = string.Empty;
    }

    public class CTeInfTotAP400VO : XmlDataBaseClass
    {
        public string qTotProd = string.Empty;
        public string uniAP = string.Empty;
    }

    /// <summary>
    /// The balsa list sits between xNavio and nViag, and detCont comes last, so lists and strings
    /// interleave in exactly this declaration order.
    /// </summary>
    public class CTeAquav400VO : XmlDataBaseClass
    {
        public string vPrest = string.Empty;
        public string vAFRMM = string.Empty;
        public string xNavio = string.Empty;
        [XmlElement(ElementName = "balsa", Type = typeof(CTeBalsa400VO))]
        public ArrayList balsa = new ArrayList();
        public string nViag = string.Empty;
        public string direc = string.Empty;
        public string irin = string.Empty;
        public string tpNav = string.Empty;
        [XmlElement(ElementName = "detCont", Type = typeof(CTeDetCont400VO))]
        public ArrayList detCont = new ArrayList();
    }

    public class CTeBalsa400VO : XmlDataBaseClass
    {
        public string xBalsa = string.Empty;
    }

    /// <summary>
    /// Written as infDoc, nCont, then the lacre items. infDoc here is CTeInfDoc400VO, not the
    /// CTeInfNormInfDoc400VO used by CTeInfCTeNorm400VO.
    /// </summary>
    public class CTeDetCont400VO : XmlDataBaseClass
    {
        public CTeInfDoc400VO infDoc = null;
        public string nCont = string.Empty;
        [XmlElement(ElementName = "lacre", Type = typeof(CTeLacre400VO))]
        public ArrayList lacre = new ArrayList();
    }

    public class CTeLacre400VO : XmlDataBaseClass
    {
        public string nLacre = string.Empty;
    }

    /// <summary>
    /// Resembles CTeInfNormInfDoc400VO but has its own item types and no infOutros list; its infDCe
    /// items are CTeInfDCeNFe400VO.
    /// </summary>
    public class CTeInfDoc400VO : XmlDataBaseClass
    {
        [XmlElement(ElementName = "infNF", Type = typeof(CTeInfDocInfNF400VO))]
        public ArrayList infNF = new ArrayList();
        [XmlElement(ElementName = "infNFe", Type = typeof(CTeInfDocInfNFe400VO))]
        public ArrayList infNFe = new ArrayList();
        [XmlElement(ElementName = "infDCe", Type = typeof(CTeInfDCeNFe400VO))]
        public ArrayList infDCe = new ArrayList();
    }

    /// <summary>
    /// unidRat is written after serie and nDoc.
    /// </summary>
    public class CTeInfDocInfNF400VO : XmlDataBaseClass
    {
        public string serie = string.Empty;
        public string nDoc = string.Empty;
        public string unidRat = string.Empty;
    }

    public class CTeInfDocInfNFe400VO : XmlDataBaseClass
    {
        public string chave = string.Empty;
        public string unidRat = string.Empty;
    }

    public class CTeInfDCeNFe400VO : XmlDataBaseClass
    {
        public string chave = string.Empty;
    }

    /// <summary>
    /// trafMut, when assigned, precedes tpTraf and fluxo.
    /// </summary>
    public class CTeFerrov400VO : XmlDataBaseClass
    {
        public CTeTrafMut400VO trafMut = null;
        public string tpTraf = string.Empty;
        public string fluxo = string.Empty;
    }

    /// <summary>
    /// All ferroEnv items are written after chCTeFerroOrigem.
    /// </summary>
    public class CTeTrafMut400VO : XmlDataBaseClass
    {
        public string respFat = string.Empty;
        public string ferrEmi = string.Empty;
        public string vFrete = string.Empty;
        public string chCTeFerroOrigem = string.Empty;
        [XmlElement(ElementName = "ferroEnv", Type = typeof(CTeFerroEnv400VO))]
        public ArrayList ferroEnv = new ArrayList();
    }

    /// <summary>
    /// enderFerro is declared first, so when assigned it is written before CNPJ.
    /// </summary>
    public class CTeFerroEnv400VO : XmlDataBaseClass
    {
        public CTeEnderFerro400VO enderFerro = null;
        public string CNPJ = string.Empty;
        public string cInt = string.Empty;
        public string IE = string.Empty;
        public string xNome = string.Empty;
    }

    public class CTeEnderFerro400VO : XmlDataBaseClass
    {
        public string xLgr = string.Empty;
        public string nro = string.Empty;
        public string xCpl = string.Empty;
        public string xBairro = string.Empty;
        public string cMun = string.Empty;
        public string xMun = string.Empty;
        public string CEP = string.Empty;
        public string UF = string.Empty;
    }

    public class CTeDuto400VO : XmlDataBaseClass
    {
        public string vTar = string.Empty;
        public string dIni = string.Empty;
        public string dFim = string.Empty;
        public string classDuto = string.Empty;
        public string tpContratacao = string.Empty;
        public string codPontoEntrada = string.Empty;
        public string codPontoSaida = string.Empty;
        public string nContrato = string.Empty;
    }

    /// <summary>
    /// The item type for the veicNovos list on CTeInfCTeNorm400VO.
    /// </summary>
    public class CTeVeicNovos400VO : XmlDataBaseClass
    {
        public string chassi = string.Empty;
        public string cCor = string.Empty;
        public string xCor = string.Empty;
        public string cMod = string.Empty;
        public string vUnit = string.Empty;
        public string vFrete = string.Empty;
    }

    /// <summary>
    /// fat, when assigned, precedes the dup items; dup entries are written even when fat is null.
    /// </summary>
    public class CTeCobr400VO : XmlDataBaseClass
    {
        public CTeFat400VO fat = null;
        [XmlElement(ElementName = "dup", Type = typeof(CTeDup400VO))]
        public ArrayList dup = new ArrayList();
    }

    public class CTeFat400VO : XmlDataBaseClass
    {
        public string nFat = string.Empty;
        public string vOrig = string.Empty;
        public string vDesc = string.Empty;
        public string vLiq = string.Empty;
    }

    public class CTeDup400VO : XmlDataBaseClass
    {
        public string nDup = string.Empty;
        public string dVenc = string.Empty;
        public string vDup = string.Empty;
    }

    /// <summary>
    /// tomaICMS is written first when assigned, ahead of chCte, refCteAnu and indAlteraToma.
    /// </summary>
    public class CTeInfCteSub400VO : XmlDataBaseClass
    {
        public CTeTomaICMS400VO tomaICMS = null;
        public string chCte = string.Empty;
        public string refCteAnu = string.Empty;
        public string indAlteraToma = string.Empty;
    }

    /// <summary>
    /// refNF is a nested object that is omitted while null. refNFe and refCte are strings that
    /// default to empty, not null.
    /// </summary>
    public class CTeTomaICMS400VO : XmlDataBaseClass
    {
        public CTeRefNF400VO refNF = null;
        public string refNFe = string.Empty;
        public string refCte = string.Empty;
    }

    public class CTeRefNF400VO : XmlDataBaseClass
    {
        public string CNPJ = string.Empty;
        public string CPF = string.Empty;
        public string mod = string.Empty;
        public string serie = string.Empty;
        public string subserie = string.Empty;
        public string nro = string.Empty;
        public string valor = string.Empty;
        public string dEmi = string.Empty;
    }

    public class CTeInfGlobalizado400VO : XmlDataBaseClass
    {
        public string xObs = string.Empty;
    }

    /// <summary>
    /// Contains only the infCTeMultimodal list; each item adds one sibling element.
    /// </summary>
    public class CTeInfServVinc400VO : XmlDataBaseClass
    {
        [XmlElement(ElementName = "infCTeMultimodal", Type = typeof(CTeInfCTeMultimodal400VO))]
        public ArrayList infCTeMultimodal = new ArrayList();
    }

    public class CTeInfCTeMultimodal400VO : XmlDataBaseClass
    {
        public string chCTeMultimodal = string.Empty;
    }
}
