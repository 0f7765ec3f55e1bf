/*
 * Data shapes for the CTe200 XML, marked with System.Xml.Serialization attributes. They cover the
 * tree under CTeInfCTeNorm200VO, the CTeProcCTe200VO and CTeProcCancCTe200VO roots with their
 * nested parts, and flat records such as CTeTomador200VO. Every class holds only public fields,
 * and the way the types nest matches the way the XML elements nest. Data moves by building a tree
 * of these objects and handing the top one to an XmlSerializer, or by getting such a tree back
 * from it. String fields start as string.Empty, so a field left untouched is still written as an
 * empty element. Nested object fields start null and stay out of the output until they are
 * assigned.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe200
{
    /// <summary>
    /// CTeICMS00200VO, CTeICMS20200VO, CTeICMS45200VO, CTeICMS60200VO, CTeICMS90200VO and
    /// CTeICMSOutraUF200VO all carry CST, while CTeICMSSN200VO carries only indSN. Nothing in these
    /// classes links them, so the caller decides which one to fill.
    /// </summary>
    public class CTeICMS00200VO : XmlDataBaseClass
    {
        public string CST = string.Empty;
        public string vBC = string.Empty;
        public string pICMS = string.Empty;
        public string vICMS = string.Empty;       
    }

    public class CTeICMS20200VO : XmlDataBaseClass
    {
        public string CST = string.Empty;
        public string pRedBC = string.Empty;
        public string vBC = string.Empty;
        public string pICMS = string.Empty;
        public string vICMS = string.Empty;
    }

    /// <summary>
    /// Holds only CST, so its element always has a single CST child, empty if CST was never set.
    /// </summary>
    public class CTeICMS45200VO : XmlDataBaseClass
    {
        public string CST = string.Empty;
    }

    public class CTeICMS60200VO : XmlDataBaseClass
    {
        public string CST = string.Empty;
        public string vBCSTRet = string.Empty;
        public string vICMSSTRet = string.Empty;
        public string pICMSSTRet = string.Empty;
        public string vCred = string.Empty;
    }

    public class CTeICMS90200VO : XmlDataBaseClass
    {
        public string CST = string.Empty;
        public string pRedBC = string.Empty;
        public string vBC = string.Empty;
        public string pICMS = string.Empty;
        public string vICMS = string.Empty;
        public string vCred = string.Empty;
    }

    /// <summary>
    /// Has the same four value fields as CTeICMS20200VO, but each name ends in OutraUF. The element
    /// names therefore differ, and the two types cannot stand in for each other.
    /// </summary>
    public class CTeICMSOutraUF200VO : XmlDataBaseClass
    {
        public string CST = string.Empty;
        public string pRedBCOutraUF = string.Empty;
        public string vBCOutraUF = string.Empty;
        public string pICMSOutraUF = string.Empty;
        public string vICMSOutraUF = string.Empty;
    }

    public class CTeICMSSN200VO : XmlDataBaseClass
    {
        public string indSN = string.Empty;        
    }

    /// <summary>
    /// Unlike its neighbours, this class has no 200 in its name and no CST field. All eight members
    /// are plain strings.
    /// </summary>
    public class CTeICMSUFFimVO : XmlDataBaseClass
    {
        public string vBCUFFim = string.Empty;
        public string pICMSUFFim = string.Empty;
        public string pICMSInter = string.Empty;
        public string pICMSInterPart = string.Empty;
        public string vICMSUFFim = string.Empty;
        public string vICMSUFIni = string.Empty;
        public string pFCPUFFim = string.Empty;
        public string vFCPUFFim = string.Empty;
    }

    /// <summary>
    /// The six single children (infCarga, infDoc, docAnt, infModal, cobr, infCteSub) start null and
    /// are left out until assigned. The seg, peri and veicNovos lists start empty and produce no
    /// elements while they stay empty.
    /// </summary>
    public class CTeInfCTeNorm200VO : XmlDataBaseClass
    {
        public CTeInfCarga200VO infCarga;
        /// <summary>
        /// XmlElement with a Type writes each list item as a seg element placed directly inside
        /// this element, with no wrapping element. An item of any other type makes serialization
        /// throw.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "seg", Type = typeof(CTeSeg200VO))]
        public System.Collections.ArrayList seg = new System.Collections.ArrayList();
        /// <summary>
        /// This infDoc uses CTeInfNormInfDoc200VO, which is a different type from the
        /// CTeInfDoc200VO under CTeDetCont200VO. Both write infNF and infNFe elements, but the item
        /// classes differ.
        /// </summary>
        public CTeInfNormInfDoc200VO infDoc;
        public CTeDocAnt200VO docAnt;
        public CTeInfModal200VO infModal;
        [System.Xml.Serialization.XmlElement(ElementName = "peri", Type = typeof(CTePeri200VO))]
        public System.Collections.ArrayList peri = new System.Collections.ArrayList();
        [System.Xml.Serialization.XmlElement(ElementName = "veicNovos", Type = typeof(CTeVeicNovos200VO))]
        public System.Collections.ArrayList veicNovos = new System.Collections.ArrayList();
        public CTeCobr200VO cobr;
        public CTeInfCteSub200VO infCteSub;
    }

    public class CTeInfCarga200VO : XmlDataBaseClass
    {
        /// <summary>
        /// Stored as text, like every value in this file. Nothing here parses or checks it, so its
        /// format is whatever the caller puts in.
        /// </summary>
        public string vCarga = string.Empty;
        public string proPred = string.Empty;
        public string xOutCat = string.Empty;
        /// <summary>
        /// Each CTeInfQ200VO becomes one infQ element, written after the three scalar fields above
        /// it.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "infQ", Type = typeof(CTeInfQ200VO))]
        public System.Collections.ArrayList infQ = new System.Collections.ArrayList();

    }

    public class CTeInfQ200VO : XmlDataBaseClass
    {
        public string cUnid = string.Empty;
        public string tpMed = string.Empty;
        public string qCarga = string.Empty;
    }

    /// <summary>
    /// These are three independent lists. The class does not stop more than one of them from
    /// holding items, and when all three are empty the element is written with no children.
    /// </summary>
    public class CTeInfNormInfDoc200VO : XmlDataBaseClass
    {
        [System.Xml.Serialization.XmlElement(ElementName = "infNF", Type = typeof(CTeInfNF200VO))]
        public System.Collections.ArrayList infNF = new System.Collections.ArrayList();
        [System.Xml.Serialization.XmlElement(ElementName = "infNFe", Type = typeof(CTeInfNFe200VO))]
        public System.Collections.ArrayList infNFe = new System.Collections.ArrayList();
        [System.Xml.Serialization.XmlElement(ElementName = "infOutros", Type = typeof(CTeInfOutros200VO))]
        public System.Collections.ArrayList infOutros = new System.Collections.ArrayList();
    }

    /// <summary>
    /// CTeInfNFe200VO, CTeInfOutros200VO and CTeInfNF200VO each end with the same pair of lists,
    /// infUnidCarga then infUnidTransp, and use the same unit classes for them.
    /// </summary>
    public class CTeInfNFe200VO : XmlDataBaseClass
    {
        public string chave = string.Empty;
        public string PIN = string.Empty;
        public string dPrev = string.Empty;
        [System.Xml.Serialization.XmlElement(ElementName = "infUnidCarga", Type = typeof(CTeInfUnidCarga200VO))]
        public System.Collections.ArrayList infUnidCarga = new System.Collections.ArrayList();
        [System.Xml.Serialization.XmlElement(ElementName = "infUnidTransp", Type = typeof(CTeInfUnidTransp200VO))]
        public System.Collections.ArrayList infUnidTransp = new System.Collections.ArrayList();
    }

    public class CTeInfOutros200VO : XmlDataBaseClass
    {
        public string tpDoc = string.Empty;
        public string descOutros = string.Empty;
        public string nDoc = string.Empty;
        public string dEmi = string.Empty;
        public string vDocFisc = string.Empty;
        public string dPrev = string.Empty;
        [System.Xml.Serialization.XmlElement(ElementName = "infUnidCarga", Type = typeof(CTeInfUnidCarga200VO))]
        public System.Collections.ArrayList infUnidCarga = new System.Collections.ArrayList();
        [System.Xml.Serialization.XmlElement(ElementName = "infUnidTransp", Type = typeof(CTeInfUnidTransp200VO))]
        public System.Collections.ArrayList infUnidTransp = new System.Collections.ArrayList();
    }

    public class CTeInfNF200VO : XmlDataBaseClass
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
        [System.Xml.Serialization.XmlElement(ElementName = "infUnidCarga", Type = typeof(CTeInfUnidCarga200VO))]
        public System.Collections.ArrayList infUnidCarga = new System.Collections.ArrayList();
        [System.Xml.Serialization.XmlElement(ElementName = "infUnidTransp", Type = typeof(CTeInfUnidTransp200VO))]
        public System.Collections.ArrayList infUnidTransp = new System.Collections.ArrayList();
    }

    /// <summary>
    /// A CTeInfUnidTransp200VO can hold its own infUnidCarga items, so CTeInfUnidCarga200VO appears
    /// both next to it and inside it. qtdRat is declared after the lists and is written after them.
    /// </summary>
    public class CTeInfUnidTransp200VO : XmlDataBaseClass
    {
        public string tpUnidTransp = string.Empty;
        public string idUnidTransp = string.Empty;
        [System.Xml.Serialization.XmlElement(ElementName = "lacUnidTransp", Type = typeof(CTeLacUnidTransp200VO))]
        public System.Collections.ArrayList lacUnidTransp = new System.Collections.ArrayList();
        [System.Xml.Serialization.XmlElement(ElementName = "infUnidCarga", Type = typeof(CTeInfUnidCarga200VO))]
        public System.Collections.ArrayList infUnidCarga = new System.Collections.ArrayList();
        public string qtdRat = string.Empty;
    }

    /// <summary>
    /// CTeLacUnidTransp200VO, CTeLacUnidCarga200VO, CTeLacRodo200VO and CTeLacre200VO each hold one
    /// nLacre string. They are still separate types, so a list tagged for one of them rejects the
    /// others at serialization.
    /// </summary>
    public class CTeLacUnidTransp200VO : XmlDataBaseClass
    {
        public string nLacre = string.Empty;
    }

    public class CTeInfUnidCarga200VO : XmlDataBaseClass
    {
        public string tpUnidCarga = string.Empty;
        public string idUnidCarga = string.Empty;
        [System.Xml.Serialization.XmlElement(ElementName = "lacUnidCarga", Type = typeof(CTeLacUnidCarga200VO))]
        public System.Collections.ArrayList lacUnidCarga = new System.Collections.ArrayList();
        public string qtdRat = string.Empty;
    }

    public class CTeLacUnidCarga200VO : XmlDataBaseClass
    {
        public string nLacre = string.Empty;
    }

    /// <summary>
    /// Repetition nests three levels deep here: emiDocAnt items each hold an idDocAnt list, and
    /// each CTeIdDocAnt200VO holds idDocAntPap and idDocAntEle lists.
    /// </summary>
    public class CTeDocAnt200VO : XmlDataBaseClass
    {

        [System.Xml.Serialization.XmlElement(ElementName = "emiDocAnt", Type = typeof(CTeEmiDocAnt200VO))]
        public System.Collections.ArrayList emiDocAnt = new System.Collections.ArrayList();
    }

    /// <summary>
    /// CNPJ and CPF both default to string.Empty, so both elements are written even when only one
    /// is filled. The same holds in the other classes that carry both fields with initializers.
    /// </summary>
    public class CTeEmiDocAnt200VO : XmlDataBaseClass
    {
        public string CNPJ = string.Empty;
        public string CPF = string.Empty;
        public string IE = string.Empty;
        public string UF = string.Empty;
        public string xNome = string.Empty;
        [System.Xml.Serialization.XmlElement(ElementName = "idDocAnt", Type = typeof(CTeIdDocAnt200VO))]
        public System.Collections.ArrayList idDocAnt = new System.Collections.ArrayList();
    }

    /// <summary>
    /// When both lists are empty, an idDocAnt element is still written for each item in the parent
    /// list, with nothing inside it.
    /// </summary>
    public class CTeIdDocAnt200VO : XmlDataBaseClass
    {
        [System.Xml.Serialization.XmlElement(ElementName = "idDocAntPap", Type = typeof(CTeIdDocAntPap200VO))]
        public System.Collections.ArrayList idDocAntPap = new System.Collections.ArrayList();
        [System.Xml.Serialization.XmlElement(ElementName = "idDocAntEle", Type = typeof(CTeIdDocAntEle200VO))]
        public System.Collections.ArrayList idDocAntEle = new System.Collections.ArrayList();
    }

    public class CTeIdDocAntPap200VO : XmlDataBaseClass
    {
        public string tpDoc = string.Empty;
        public string serie = string.Empty;
        public string subser = string.Empty;
        public string nDoc = string.Empty;
        public string dEmi = string.Empty;
    }

    public class CTeIdDocAntEle200VO : XmlDataBaseClass
    {
        public string chave = string.Empty;
    }

    /// <summary>
    /// This vCarga shares its name with the field in CTeInfCarga200VO, but the two are separate
    /// fields and nothing keeps them in step.
    /// </summary>
    public class CTeSeg200VO : XmlDataBaseClass
    {
        public string respSeg = string.Empty;
        public string xSeg = string.Empty;
        public string nApol = string.Empty;
        public string nAver = string.Empty;
        public string vCarga = string.Empty;
    }

    /// <summary>
    /// The six modal references start null, and each is written only once it is set. Nothing in the
    /// class limits how many of them are set at the same time.
    /// </summary>
    public class CTeInfModal200VO : XmlDataBaseClass
    {
        /// <summary>
        /// Written as an attribute on the infModal element, not as a child element. When it is left
        /// empty the attribute is written with no value.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute(AttributeName = "versaoModal")]
        public string versaoModal = string.Empty;
        public CTeRodo200VO rodo;
        public CTeAereo200VO aereo;
        public CTeAquav200VO aquav;
        public CTeFerrov200VO ferrov; 
        public CTeDuto200VO duto;
        public CTeMultimodal200VO multimodal;
    }

    /// <summary>
    /// The serializer writes fields in the order they are declared. So the four scalars come first,
    /// followed by all occ, valePed, veic, lacRodo and moto elements in that group order.
    /// </summary>
    public class CTeRodo200VO : XmlDataBaseClass
    {
        public string RNTRC = string.Empty;
        public string dPrev = string.Empty;
        public string lota = string.Empty;
        public string CIOT = string.Empty;
        [System.Xml.Serialization.XmlElement(ElementName = "occ", Type = typeof(CTeOcc200VO))]
        public System.Collections.ArrayList occ = new System.Collections.ArrayList();
        [System.Xml.Serialization.XmlElement(ElementName = "valePed", Type = typeof(CTeValePed200VO))]
        public System.Collections.ArrayList valePed = new System.Collections.ArrayList();
        [System.Xml.Serialization.XmlElement(ElementName = "veic", Type = typeof(CTeVeic200VO))]
        public System.Collections.ArrayList veic = new System.Collections.ArrayList();        
        [System.Xml.Serialization.XmlElement(ElementName = "lacRodo", Type = typeof(CTeLacRodo200VO))]
        public System.Collections.ArrayList lacRodo = new System.Collections.ArrayList();
        [System.Xml.Serialization.XmlElement(ElementName = "moto", Type = typeof(CTeMoto200VO))]
        public System.Collections.ArrayList moto = new System.Collections.ArrayList();
    }

    /// <summary>
    /// emiOcc starts null, so an occ element has no emiOcc child until one is assigned. serie, nOcc
    /// and dEmi are written either way.
    /// </summary>
    public class CTeOcc200VO : XmlDataBaseClass
    {
        public CTeEmiOcc200VO emiOcc;
        public string serie = string.Empty;
        public string nOcc = string.Empty;
        public string dEmi = string.Empty;
    }

    public class CTeEmiOcc200VO : XmlDataBaseClass
    {
        public string CNPJ = string.Empty;
        public string cInt = string.Empty;
        public string IE = string.Empty;
        public string UF = string.Empty;
        public string fone = string.Empty;
    }

    public class CTeValePed200VO : XmlDataBaseClass
    {
        public string CNPJForn = string.Empty;
        public string nCompra = string.Empty;
        public string CNPJPg = string.Empty;
        public string vValePed = string.Empty;
    }

    /// <summary>
    /// prop is declared first and starts null. tpProp exists both here and in CTeProp200VO as two
    /// separate fields.
    /// </summary>
    public class CTeVeic200VO : XmlDataBaseClass
    {
        public CTeProp200VO prop;
        public string cInt = string.Empty;
        public string RENAVAM = string.Empty;
        public string placa = string.Empty;
        public string tara = string.Empty;
        public string capKG = string.Empty;
        public string capM3 = string.Empty;
        public string tpProp = string.Empty;
        public string tpVeic = string.Empty;
        public string tpRod = string.Empty;
        public string tpCar = string.Empty;
        public string UF = string.Empty;
    }

    public class CTeProp200VO : XmlDataBaseClass
    {
        public string CPF = string.Empty;
        public string CNPJ = string.Empty;
        public string RNTRC = string.Empty;
        public string xNome = string.Empty;
        public string IE = string.Empty;
        public string UF = string.Empty;
        public string tpProp = string.Empty;
    }

    public class CTeLacRodo200VO : XmlDataBaseClass
    {
        public string nLacre = string.Empty;
    }

    public class CTeMoto200VO : XmlDataBaseClass
    {
        public string xNome = string.Empty;
        public string CPF = string.Empty;
    }
    
    public class CTeMultimodal200VO : XmlDataBaseClass
    {
        public string COTM = string.Empty;
        public string indNegociavel = string.Empty;
    }

    /// <summary>
    /// tarifa and natCarga start null and are left out until set. The five scalars after them are
    /// written whether they are empty or not.
    /// </summary>
    public class CTeAereo200VO : XmlDataBaseClass
    {
        public CTeTarifa200VO tarifa;
        public CTeNatCarga200VO natCarga;
        public string nMinu = string.Empty;
        public string nOCA = string.Empty;
        public string dPrevAereo = string.Empty;
        public string xLAgEmi = string.Empty;
        public string IdT = string.Empty;
    }

    public class CTeTarifa200VO : XmlDataBaseClass
    {
        public string CL = string.Empty;
        public string cTar = string.Empty;
        public string vTar = string.Empty;
    }

    public class CTeNatCarga200VO : XmlDataBaseClass
    {
        public string xDime = string.Empty;
        /// <summary>
        /// Type typeof(string) turns each item into the text of its own cInfManu element. A
        /// non-string item makes serialization throw, and cIMP below behaves the same way.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "cInfManu", Type = typeof(string))]
        public System.Collections.ArrayList cInfManu = new System.Collections.ArrayList();
        [System.Xml.Serialization.XmlElement(ElementName = "cIMP", Type = typeof(string))]
        public System.Collections.ArrayList cIMP = new System.Collections.ArrayList();
    }

    /// <summary>
    /// balsa is declared between xNavio and nViag, so its elements appear in the middle of the
    /// scalar fields rather than at the end.
    /// </summary>
    public class CTeAquav200VO : XmlDataBaseClass
    {
        public string vPrest = string.Empty;
        public string vAFRMM = string.Empty;
        public string nBooking = string.Empty;
        public string nCtrl = string.Empty;
        public string xNavio = string.Empty;
        [System.Xml.Serialization.XmlElement(ElementName = "balsa", Type = typeof(CTeBalsa200VO))]
        public System.Collections.ArrayList balsa = new System.Collections.ArrayList();        
        public string nViag = string.Empty;
        public string direc = string.Empty;
        public string prtEmb = string.Empty;
        public string prtTrans = string.Empty;
        public string prtDest = string.Empty;
        public string tpNav = string.Empty;
        public string irin = string.Empty;
        [System.Xml.Serialization.XmlElement(ElementName = "detCont", Type = typeof(CTeDetCont200VO))]
        public System.Collections.ArrayList detCont = new System.Collections.ArrayList();
    }

    public class CTeBalsa200VO : XmlDataBaseClass
    {
        public string xBalsa = string.Empty;        
    }

    /// <summary>
    /// infDoc is the CTeInfDoc200VO shape, whose items carry unidRat. It is not the infDoc type
    /// used by CTeInfCTeNorm200VO.
    /// </summary>
    public class CTeDetCont200VO : XmlDataBaseClass
    {
        public CTeInfDoc200VO infDoc;
        public string nCont = string.Empty;
        [System.Xml.Serialization.XmlElement(ElementName = "lacre", Type = typeof(CTeLacre200VO))]
        public System.Collections.ArrayList lacre = new System.Collections.ArrayList();
    }

    public class CTeLacre200VO : XmlDataBaseClass
    {
        public string nLacre = string.Empty;
    }

    public class CTeInfDoc200VO : XmlDataBaseClass
    {
        [System.Xml.Serialization.XmlElement(ElementName = "infNF", Type = typeof(CTeInfDocInfNF200VO))]
        public System.Collections.ArrayList infNF = new System.Collections.ArrayList();
        [System.Xml.Serialization.XmlElement(ElementName = "infNFe", Type = typeof(CTeInfDocInfNFe200VO))]
        public System.Collections.ArrayList infNFe = new System.Collections.ArrayList();
    }

    public class CTeInfDocInfNF200VO : XmlDataBaseClass
    {
        public string serie = string.Empty;
        public string nDoc = string.Empty;
        public string unidRat = string.Empty;
    }

    public class CTeInfDocInfNFe200VO : XmlDataBaseClass
    {
        public string chave = string.Empty;
        public string unidRat = string.Empty;
    }
        
    /// <summary>
    /// trafMut sits between tpTraf and fluxo, and ferroEnv between vFrete and detVag. Their
    /// repeated elements are written at those positions.
    /// </summary>
    public class CTeFerrov200VO : XmlDataBaseClass
    {
        public string tpTraf = string.Empty;
        [System.Xml.Serialization.XmlElement(ElementName = "trafMut", Type = typeof(CTeTrafMut200VO))]
        public System.Collections.ArrayList trafMut = new System.Collections.ArrayList();
        public string fluxo = string.Empty;
        public string idTrem = string.Empty;
        public string vFrete = string.Empty;
        [System.Xml.Serialization.XmlElement(ElementName = "ferroEnv", Type = typeof(CTeFerroEnv200VO))]
        public System.Collections.ArrayList ferroEnv = new System.Collections.ArrayList();
        [System.Xml.Serialization.XmlElement(ElementName = "detVag", Type = typeof(CTeDetVag200VO))]
        public System.Collections.ArrayList detVag = new System.Collections.ArrayList();
    }

    public class CTeTrafMut200VO : XmlDataBaseClass
    {
        public string respFat = string.Empty;
        public string ferrEmi = string.Empty;
    }

    /// <summary>
    /// enderFerro is declared last and starts null, so it comes after xNome and only once it is
    /// assigned.
    /// </summary>
    public class CTeFerroEnv200VO : XmlDataBaseClass
    {
        public string CNPJ = string.Empty;
        public string cInt = string.Empty;
        public string IE = string.Empty;
        public string xNome = string.Empty;
        public CTeEnderFerro200VO enderFerro;
    }

    public class CTeEnderFerro200VO : XmlDataBaseClass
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
    
    public class CTeDetVag200VO : XmlDataBaseClass
    {
        public string nVag = string.Empty;
        public string cap = string.Empty;
        public string tpVag = string.Empty;
        public string pesoR = string.Empty;
        public string pesoBC = string.Empty;
    }

    public class CTeDuto200VO : XmlDataBaseClass
    {
        public string vTar = string.Empty;
        public string dIni = string.Empty;
        public string dFim = string.Empty;
    }

    /// <summary>
    /// The same type serves the peri list in CTeInfCTeNorm200VO and the single peri field in
    /// CTeDangerousProductItem200VO.
    /// </summary>
    public class CTePeri200VO : XmlDataBaseClass
    {
        public string nONU = string.Empty;
        public string xNomeAE = string.Empty;
        public string xClaRisco = string.Empty;
        public string grEmb = string.Empty;
        public string qTotProd = string.Empty;
        public string qVolTipo = string.Empty;
        public string pontoFulgor = string.Empty;
    }

    public class CTeVeicNovos200VO : XmlDataBaseClass
    {
        public string chassi = string.Empty;
        public string cCor = string.Empty;
        public string xCor = string.Empty;
        public string cMod = string.Empty;
        public string vUnit = string.Empty;
        public string vFrete = string.Empty;
    }

    /// <summary>
    /// fat starts null and is written before any dup elements. With fat unset and dup empty, cobr
    /// has no children.
    /// </summary>
    public class CTeCobr200VO : XmlDataBaseClass
    {
        public CTeFat200VO fat;
        [System.Xml.Serialization.XmlElement(ElementName = "dup", Type = typeof(CTeDup200VO))]
        public System.Collections.ArrayList dup = new System.Collections.ArrayList();
    }

    /// <summary>
    /// vOrig, vDesc and vLiq are independent strings, and nothing here computes one of them from
    /// the others.
    /// </summary>
    public class CTeFat200VO : XmlDataBaseClass
    {
        public string nFat = string.Empty;
        public string vOrig = string.Empty;
        public string vDesc = string.Empty;
        public string vLiq = string.Empty;
    }

    public class CTeDup200VO : XmlDataBaseClass
    {
        public string nDup = string.Empty;
        public string dVenc = string.Empty;
        public string vDup = string.Empty;
    }

    /// <summary>
    /// tomaICMS and tomaNaoICMS both start null, and no rule here allows only one of them.
    /// Whichever are assigned are written after chCTe.
    /// </summary>
    public class CTeInfCteSub200VO : XmlDataBaseClass
    {
        public string chCte = string.Empty;
        public CTeTomaICMS200VO tomaICMS;
        public CTeTomaNaoICMS200VO tomaNaoICMS;
    }

    /// <summary>
    /// refNF is an object and is left out until assigned, while refNFe and refCte are strings that
    /// always produce elements.
    /// </summary>
    public class CTeTomaICMS200VO : XmlDataBaseClass
    {
        public CTeRefNF200VO refNF;
        public string refNFe = string.Empty;
        public string refCte = string.Empty;
    }

    public class CTeTomaNaoICMS200VO : XmlDataBaseClass
    {
        public string refCteAnu = string.Empty;
    }

    public class CTeRefNF200VO : XmlDataBaseClass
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

    public class CTeInfCTeComp200VO : XmlDataBaseClass
    {
        public string chave = string.Empty;
    }

    public class CTeInfCteAnu200VO : XmlDataBaseClass
    {
        public string chCte = string.Empty;
        public string dEmi = string.Empty;
    }

    /// <summary>
    /// Unlike the other classes, CNPJ and CPF have no initializer and start null. The serializer
    /// leaves out null strings, so only the member that was set appears.
    /// </summary>
    public class CTeInfCteAutXml200VO : XmlDataBaseClass
    {
        public string CNPJ;
        public string CPF;
    }

    public class CTeOriginalDocument200VO : XmlDataBaseClass
    {
        public string CNPJ = string.Empty;
        public string CPF = string.Empty;
        public string IE = string.Empty;
        public string UF = string.Empty;
        public string xNome = string.Empty;
        /// <summary>
        /// This list has no XmlElement attribute, unlike the tagged lists elsewhere. The serializer
        /// therefore writes it as one wrapping idDocAnt element with the items nested inside.
        /// infNF, infNFe and infOutros below reuse the list item types as single fields.
        /// </summary>
        public System.Collections.ArrayList idDocAnt = new System.Collections.ArrayList();
        public CTeInfNF200VO infNF;
        public CTeInfNFe200VO infNFe;
        public CTeInfOutros200VO infOutros;
    }

    /// <summary>
    /// This class and the three item wrappers after it each hold one reference, starting null, to a
    /// type that appears in a list elsewhere in this file.
    /// </summary>
    public class CTeRailRoadItem200VO : XmlDataBaseClass
    {
        public CTeDetVag200VO detVag;
    }

    public class CTeRoadItem200VO : XmlDataBaseClass
    {
        public CTeVeicNovos200VO veicNovos;
    }

    public class CTeDangerousProductItem200VO : XmlDataBaseClass
    {
        public CTePeri200VO peri;
    }

    public class CTeWayWaterItem200VO : XmlDataBaseClass
    {
        public CTeDetCont200VO detCont;
    }

    /// <summary>
    /// XmlRoot sets the element name only when this type is the top object given to the serializer.
    /// When the type is nested inside another class, the setting has no effect.
    /// </summary>
    [System.Xml.Serialization.XmlRoot(ElementName = "procCancCTe200")]
    public class CTeProcCancCTe200VO : XmlDataBaseClass
    {

        [System.Xml.Serialization.XmlElement(ElementName = "cancCTe")]
        public CTeCancCTe200VO cancCTe;

        [System.Xml.Serialization.XmlElement(ElementName = "retCancCTe")]
        public CTeRetCancCTe200VO retCancCTe;

        /// <summary>
        /// An attribute of the root element. Since it defaults to string.Empty, it is written with
        /// an empty value if never set.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute(AttributeName = "versao")]
        public string versao = string.Empty;
    }

    public class CTeCancCTe200VO : XmlDataBaseClass
    {

        /// <summary>
        /// The CTeRetCancCTe200VO element also names its child infCanc, but uses CTeInfRetCanc200VO
        /// there. So the same element name maps to two different shapes.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "infCanc")]
        public CTeInfCanc200VO infCanc;

        [System.Xml.Serialization.XmlAttribute(AttributeName = "versao")]
        public string versao = string.Empty;
    }

    public class CTeInfCanc200VO : XmlDataBaseClass
    {
        /// <summary>
        /// Id is written as an attribute on infCanc, and the five fields below it become child
        /// elements.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute(AttributeName = "Id")]
        public string Id = string.Empty;
        public string tpAmb = string.Empty;
        public string xServ = string.Empty;
        public string chCTe = string.Empty;
        public string nProt = string.Empty;
        public string xJust = string.Empty;
    }

    public class CTeRetCancCTe200VO : XmlDataBaseClass
    {

        [System.Xml.Serialization.XmlElement(ElementName = "infCanc")]
        public CTeInfRetCanc200VO infCanc;

        [System.Xml.Serialization.XmlAttribute(AttributeName = "versao")]
        public string versao = string.Empty;
    }

    /// <summary>
    /// Here cStat and xMotivo come before chCTe, while in CTeInfProt200VO they come last.
    /// Declaration order sets the element order.
    /// </summary>
    public class CTeInfRetCanc200VO : XmlDataBaseClass
    {
        [System.Xml.Serialization.XmlAttribute(AttributeName = "Id")]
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
    /// The same XmlRoot rule applies as for CTeProcCancCTe200VO. CTe and protCTe start null and are
    /// left out until set.
    /// </summary>
    [System.Xml.Serialization.XmlRoot(ElementName = "cteProc200")]
    public class CTeProcCTe200VO : XmlDataBaseClass
    {
        [System.Xml.Serialization.XmlElement(ElementName = "CTe")]
        public CTeCTe200VO CTe;
        [System.Xml.Serialization.XmlElement(ElementName = "protCTe")]
        public CTeProtCTe200VO protCTe;
        [System.Xml.Serialization.XmlAttribute(AttributeName = "versao")]
        public string versao = string.Empty;
    }

    /// <summary>
    /// Adds one nesting level, so the CTe element holds at most one infCte child, and only once it
    /// is assigned.
    /// </summary>
    public class CTeCTe200VO : XmlDataBaseClass
    {
        [System.Xml.Serialization.XmlElement(ElementName = "infCte")]
        public CTeInfCTe200VO infCte;
    }

    public class CTeProtCTe200VO : XmlDataBaseClass
    {
        [System.Xml.Serialization.XmlElement(ElementName = "infProt")]
        public CTeInfProt200VO infProt;
        [System.Xml.Serialization.XmlAttribute(AttributeName = "versao")]
        public string versao = string.Empty;
    }

    public class CTeInfProt200VO : XmlDataBaseClass
    {
        [System.Xml.Serialization.XmlAttribute(AttributeName = "Id")]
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
    /// A flat record with no XML attributes. CNPJ_COLD and CPF_COLD sit beside CNPJ and CPF as
    /// separate strings, and endereco and enderecoLogradouro are not built from the other fields
    /// here.
    /// </summary>
    public class CTeTomador200VO : XmlDataBaseClass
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
    /// titulo is a plain field with no attribute, so it is written as an ordinary first element.
    /// Nothing here ties cMun to xMun or cPais to xPais.
    /// </summary>
    public class CTeLocRetExpedOrLocEntReceb200VO : XmlDataBaseClass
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
