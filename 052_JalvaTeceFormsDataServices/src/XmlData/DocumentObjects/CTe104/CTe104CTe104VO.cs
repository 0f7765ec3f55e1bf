/*
 * Data classes for the 1.04 layout. cteProc104 pairs a CTe element, whose infCte is a
 * CTeInfCTe104VO, with a protCTe holding infProt. procCancCTe104 pairs cancCTe with retCancCTe,
 * and each of those has its own infCanc child and versao attribute. Other classes mirror the 1.03
 * ones or add groups such as cobr, with fat and a dup list, and infCteSub. CTeTomador104VO and
 * CTeLocRetExpedOrLocEntReceb104VO flatten party and address fields into one object.
 */
using System;
using System.Xml.Serialization;
using JalvaTec.eForms.DataServices.XmlData;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe104
{
    public class CTeRatNFe104VO : XmlDataBaseClass
    {
        public string chave = string.Empty;
        public string pesoRat = string.Empty;
    }

    public class CTeDuto104VO : XmlDataBaseClass
    {
        public string vTar = string.Empty;
        public string dIni = string.Empty;
        public string dFim = string.Empty;
    }

    public class CTePeri104VO : XmlDataBaseClass
    {
        public string nONU = string.Empty;
        public string xNomeAE = string.Empty;
        public string xClaRisco = string.Empty;
        public string grEmb = string.Empty;
        public string qTotProd = string.Empty;
        public string qVolTipo = string.Empty;
        public string pontoFulgor = string.Empty;
    }

    public class CTeVeicNovos104VO : XmlDataBaseClass
    {
        public string chassi = string.Empty;
        public string cCor = string.Empty;
        public string xCor = string.Empty;
        public string cMod = string.Empty;
        public string vUnit = string.Empty;
        public string vFrete = string.Empty;
    }

    /// <summary>
    /// fat is a single optional child omitted while null. Each CTeDup104VO in dup becomes a dup
    /// sibling element.
    /// </summary>
    public class CTeCobr104VO : XmlDataBaseClass
    {
        public CTeFat104VO fat = null;

        [XmlElement(ElementName = "dup", Type = typeof(CTeDup104VO))]
        public System.Collections.ArrayList dup = new System.Collections.ArrayList();
    }

    public class CTeFat104VO : XmlDataBaseClass
    {
        public string nFat = string.Empty;
        public string vOrig = string.Empty;
        public string vDesc = string.Empty;
        public string vLiq = string.Empty;
    }

    public class CTeDup104VO : XmlDataBaseClass
    {
        public string nDup = string.Empty;
        public string dVenc = string.Empty;
        public string vDup = string.Empty;
    }

    /// <summary>
    /// tomaICMS and tomaNaoICMS are alternative children, each written only while non-null.
    /// </summary>
    public class CTeInfCteSub104VO : XmlDataBaseClass
    {
        public CTeTomaICMS104VO tomaICMS = null;
        public CTeTomaNaoICMS104VO tomaNaoICMS = null;
        public string chCte = string.Empty;
    }

    /// <summary>
    /// refNF is a nested group, while refNFe and refCte are plain strings that start empty, so
    /// those two are written as empty elements even when only refNF is filled.
    /// </summary>
    public class CTeTomaICMS104VO : XmlDataBaseClass
    {
        public CTeRefNF104VO refNF = null;
        public string refNFe = string.Empty;
        public string refCte = string.Empty;
    }

    public class CTeTomaNaoICMS104VO : XmlDataBaseClass
    {
        public string refCteAnu = string.Empty;
    }

    public class CTeRefNF104VO : XmlDataBaseClass
    {
        public string CNPJ = string.Empty;
        public string mod = string.Empty;
        public string serie = string.Empty;
        public string subserie = string.Empty;
        public string nro = string.Empty;
        public string valor = string.Empty;
        public string dEmi = string.Empty;
    }

    /// <summary>
    /// Same members as CTeInfCTeComp103VO but without XmlElement attributes. The element names
    /// still match, because they default to the field names.
    /// </summary>
    public class CTeInfCTeComp104VO : XmlDataBaseClass
    {
        public CTeVPresComp104VO vPresComp = null;
        public CTeImpComp104VO impComp = null;
        public string chave = string.Empty;
    }

    public class CTeVPresComp104VO : XmlDataBaseClass
    {
        public string vTPrest = string.Empty;

        [XmlElement(ElementName = "compComp", Type = typeof(CTeCompComp104VO))]
        public System.Collections.ArrayList compComp = new System.Collections.ArrayList();
    }

    public class CTeCompComp104VO : XmlDataBaseClass
    {
        public string xNome = string.Empty;
        public string vComp = string.Empty;
    }

    public class CTeImpComp104VO : XmlDataBaseClass
    {
        public CTeICMSComp104VO ICMSComp = null;
        public string vTotTrib = string.Empty;
        public string infAdFisco = string.Empty;
    }

    public class CTeICMSComp104VO : XmlDataBaseClass
    {
        public CTeICMS00Comp104VO ICMS00 = null;
        public CTeICMS20Comp104VO ICMS20 = null;
        public CTeICMS45Comp104VO ICMS45 = null;
        public CTeICMS60Comp104VO ICMS60 = null;
        public CTeICMS90Comp104VO ICMS90 = null;
        public CTeICMSOutraUFComp104VO ICMSOutraUF = null;
        public CTeICMSSNComp104VO ICMSSN = null;
    }

    public class CTeICMS00Comp104VO : XmlDataBaseClass
    {
        public string CST = string.Empty;
        public string vBC = string.Empty;
        public string pICMS = string.Empty;
        public string vICMS = string.Empty;
    }

    public class CTeICMS20Comp104VO : XmlDataBaseClass
    {
        public string CST = string.Empty;
        public string pRedBC = string.Empty;
        public string vBC = string.Empty;
        public string pICMS = string.Empty;
        public string vICMS = string.Empty;
    }

    public class CTeICMS45Comp104VO : XmlDataBaseClass
    {
        public string CST = string.Empty;
    }

    public class CTeICMS60Comp104VO : XmlDataBaseClass
    {
        public string CST = string.Empty;
        public string vBCSTRet = string.Empty;
        public string vICMSSTRet = string.Empty;
        public string pICMSSTRet = string.Empty;
        public string vCred = string.Empty;
    }

    public class CTeICMS90Comp104VO : XmlDataBaseClass
    {
        public string CST = string.Empty;
        public string pRedBC = string.Empty;
        public string vBC = string.Empty;
        public string pICMS = string.Empty;
        public string vICMS = string.Empty;
        public string vCred = string.Empty;
    }

    public class CTeICMSOutraUFComp104VO : XmlDataBaseClass
    {
        public string CST = string.Empty;
        public string pRedBCOutraUF = string.Empty;
        public string vBCOutraUF = string.Empty;
        public string pICMSOutraUF = string.Empty;
        public string vICMSOutraUF = string.Empty;
    }

    public class CTeICMSSNComp104VO : XmlDataBaseClass
    {
        public string indSN = string.Empty;
    }

    public class CTeInfCteAnu104VO : XmlDataBaseClass
    {
        public string chCte = string.Empty;
        public string dEmi = string.Empty;
    }

    public class CTeOriginalDocument104VO : XmlDataBaseClass
    {
        public CTeInfNF104VO infNF = null;
        public CTeInfNFe104VO infNFe = null;
        public CTeInfOutros104VO infOutros = null;

        public string CNPJ = string.Empty;
        public string CPF = string.Empty;
        public string IE = string.Empty;
        public string UF = string.Empty;
        public string xNome = string.Empty;

        /// <summary>
        /// This list has no XmlElement attribute, unlike the 1.03 class, so XmlSerializer writes
        /// its items under one idDocAnt wrapper element instead of as idDocAnt siblings.
        /// </summary>
        public System.Collections.ArrayList idDocAnt = new System.Collections.ArrayList();
    }

    public class CTeRailRoadItem104VO : XmlDataBaseClass
    {
        public CTeDetVag104VO detVag = null;
    }

    public class CTeRoadItem104VO : XmlDataBaseClass
    {
        public CTeVeicNovos104VO veicNovos = null;
    }

    public class CTeDangerousProductItem104VO : XmlDataBaseClass
    {
        public CTePeri104VO peri = null;
    }

    public class CTeDocumentSupplementedItem104VO : XmlDataBaseClass
    {
        public CTeInfCTeComp104VO infCteComp = null;
    }

    /// <summary>
    /// This field is named compComp here but comp in the 1.03 class, so the child element name
    /// differs between the two layouts.
    /// </summary>
    public class CTePrestSupplementedItem104VO : XmlDataBaseClass
    {
        public CTeCompComp104VO compComp = null;
    }

    public class CTeWayWaterItem104VO : XmlDataBaseClass
    {
        public CTeDetCont104VO detCont = null;
    }

    /// <summary>
    /// When this type is the root, XmlSerializer names the element procCancCTe104, with versao as
    /// its attribute and cancCTe and retCancCTe as children.
    /// </summary>
    [XmlRoot(ElementName = "procCancCTe104")]
    public class CTeProcCancCTe104VO : XmlDataBaseClass
    {
        [XmlElement(ElementName = "cancCTe")]
        public CTeCancCTe104VO cancCTe = null;
        [XmlElement(ElementName = "retCancCTe")]
        public CTeRetCancCTe104VO retCancCTe = null;
        [XmlAttribute(AttributeName = "versao")]
        public string versao = string.Empty;
    }

    public class CTeCancCTe104VO : XmlDataBaseClass
    {
        [XmlElement(ElementName = "infCanc")]
        public CTeInfCanc104VO infCanc = null;
        [XmlAttribute(AttributeName = "versao")]
        public string versao = string.Empty;
    }

    /// <summary>
    /// Id is an attribute of infCanc. tpAmb, xServ, chCTe, nProt and xJust are text child elements.
    /// </summary>
    public class CTeInfCanc104VO : XmlDataBaseClass
    {
        [XmlAttribute(AttributeName = "Id")]
        public string Id = string.Empty;
        public string tpAmb = string.Empty;
        public string xServ = string.Empty;
        public string chCTe = string.Empty;
        public string nProt = string.Empty;
        public string xJust = string.Empty;
    }

    public class CTeRetCancCTe104VO : XmlDataBaseClass
    {
        /// <summary>
        /// This child is also named infCanc, but its type CTeInfRetCanc104VO adds cUF, verAplic,
        /// cStat, xMotivo and dhRecbto and drops xServ and xJust.
        /// </summary>
        [XmlElement(ElementName = "infCanc")]
        public CTeInfRetCanc104VO infCanc = null;
        [XmlAttribute(AttributeName = "versao")]
        public string versao = string.Empty;
    }

    public class CTeInfRetCanc104VO : XmlDataBaseClass
    {
        [XmlAttribute(AttributeName = "Id")]
        public string Id = string.Empty;
        public string tpAmb = string.Empty;
        public string cUF = string.Empty;
        public string verAplic = string.Empty;
        public string cStat = string.Empty;
        public string xMotivo = string.Empty;
        public string chCTe = string.Empty;
        public string dhRecbto = string.Empty;
        public string nProt = string.Empty;

    }

    /// <summary>
    /// Root element cteProc104. Unlike procCancCTe104, it has no versao attribute, and an unset CTe
    /// or protCTe child is omitted.
    /// </summary>
    [XmlRoot(ElementName = "cteProc104")]
    public class CTeProcCTe104VO : XmlDataBaseClass
    {
        [XmlElement(ElementName = "CTe")]
        public CTeCTe104VO CTe = null;
        [XmlElement(ElementName = "protCTe")]
        public CTeProtCTe104VO protCTe = null;
    }

    public class CTeCTe104VO : XmlDataBaseClass
    {
        [XmlElement(ElementName = "infCte")]
        public CTeInfCTe104VO infCte = null;
    }

    public class CTeProtCTe104VO : XmlDataBaseClass
    {
        [XmlElement(ElementName = "infProt")]
        public CTeInfProt104VO infProt = null;
    }

    /// <summary>
    /// Same fields as CTeInfProt130VO. Id is an attribute and the rest are text child elements.
    /// </summary>
    public class CTeInfProt104VO : XmlDataBaseClass
    {
        [XmlAttribute(AttributeName = "Id")]
        public string Id = string.Empty;
        public string tpAmb = string.Empty;
        public string verAplic = string.Empty;
        public string chCTe = string.Empty;
        public string dhRecbto = string.Empty;
        public string nProt = string.Empty;
        public string digVal = string.Empty;
        public string cStat = string.Empty;
        public string xMotivo = string.Empty;
    }

    /// <summary>
    /// Holds identity and address as one flat set of strings with no nested address object,
    /// including both endereco and enderecoLogradouro.
    /// </summary>
    public class CTeTomador104VO : XmlDataBaseClass
    {
        public string xNome = string.Empty;
        public string CNPJ = string.Empty;
        public string CPF = string.Empty;
        public string CNPJ_COLD = string.Empty;
        public string CPF_COLD = string.Empty;
        public string IE = string.Empty;
        public string xFant = string.Empty;
        public string fone = string.Empty;
        public string endereco = string.Empty;
        public string enderecoLogradouro = string.Empty;
        public string xMun = string.Empty;
        public string UF = string.Empty;
        public string CEP = string.Empty;
        public string xPais = string.Empty;
    }

    /// <summary>
    /// Like CTeTomador104VO, but adds titulo and the split address fields xLgr, nro, xCpl, xBairro,
    /// cMun and cPais, and lacks CNPJ_COLD, CPF_COLD and xFant.
    /// </summary>
    public class CTeLocRetExpedOrLocEntReceb104VO : XmlDataBaseClass
    {
        public string titulo = string.Empty;
        public string CNPJ = string.Empty;
        public string CPF = string.Empty;
        public string IE = string.Empty;
        public string xNome = string.Empty;
        public string fone = string.Empty;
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
        public string enderecoLogradouro = string.Empty;
    }
}
