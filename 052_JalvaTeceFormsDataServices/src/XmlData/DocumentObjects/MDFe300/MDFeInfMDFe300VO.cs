/*
 * Maps a processed document onto public fields that XmlSerializer reads and writes: its infMDFe
 * payload and the protMDFe receipt. MDFeProcMDFe300VO is the root. It holds MDFeMDFe300VO, which
 * carries the infMDFe tree (ide, emit, infModal, infDoc and the rest) plus infMDFeSupl, and it
 * holds MDFeProtMDFe300VO with its infProt. Fields marked as attributes become attributes, and
 * every other public field becomes a child element named after it, in declared order. Null child
 * objects are omitted and string.Empty values are written as empty elements. Repeating elements
 * live in flattened ArrayLists whose XmlElement Type names each item and fixes its type.
 */
using System.Collections;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.MDFe300
{

    public class MDFeInfMDFe300VO : XmlDataBaseClass
    {
        /// <summary>
        /// versao and Id are written as attributes on the infMDFe element itself, not as children,
        /// and because both start as string.Empty an unset value is still written as an empty
        /// attribute.
        /// </summary>
        [XmlAttribute(AttributeName = "versao")]
        public string versao = string.Empty;

        [XmlAttribute(AttributeName = "Id")]
        public string Id = string.Empty;
        [XmlElement(ElementName = "ide")]
        public MDFeIDE300VO ide;
        [XmlElement(ElementName = "emit")]
        public MDFeEmit300VO emit;
        [XmlElement(ElementName = "infModal")]
        public MDFeInfModal300VO infModal;
        [XmlElement(ElementName = "infDoc")]
        public MDFeInfDoc300VO infDoc;
        /// <summary>
        /// seg, lacres and autXML are flattened lists: each item becomes a sibling element under
        /// infMDFe with the given name. Two MDFeSeg300VO items produce two consecutive seg
        /// elements, and an empty list produces none.
        /// </summary>
        [XmlElement(ElementName = "seg", Type = typeof(MDFeSeg300VO))]
        public ArrayList seg = new ArrayList();
        /// <summary>
        /// prodPred is written after the seg items and before tot because declared order decides
        /// element order, so moving fields in this class reorders the output.
        /// </summary>
        [XmlElement(ElementName = "prodPred")]
        public MDFeProdPred300VO prodPred;
        [XmlElement(ElementName = "tot")]
        public MDFeTot300VO tot;
        [XmlElement(ElementName = "lacres", Type = typeof(MDFeLacres300VO))]
        public ArrayList lacres = new ArrayList();
        [XmlElement(ElementName = "autXML", Type = typeof(MDFeAutXML300VO))]
        public ArrayList autXML = new ArrayList();
        [XmlElement(ElementName = "infAdic")]
        public MDFeInfAdic300VO infAdic;
        /// <summary>
        /// infRespTec stays null unless assigned, so by default the element is left out entirely.
        /// </summary>
        [XmlElement(ElementName = "infRespTec")]
        public MDFeInfRespTec300VO infRespTec;

    }
    /// <summary>
    /// Every ide field is a string that starts empty, so any field left unset still produces an
    /// empty element. Values such as nMDF or dhEmi are carried as text and are not checked or
    /// formatted here.
    /// </summary>
    public class MDFeIDE300VO : XmlDataBaseClass
    {
        public string cUF = string.Empty;
        public string tpAmb = string.Empty;
        public string tpEmit = string.Empty;
        public string tpTransp = string.Empty;
        public string mod = string.Empty;
        public string serie = string.Empty;
        public string nMDF = string.Empty;
        public string cMDF = string.Empty;
        public string cDV = string.Empty;
        public string modal = string.Empty;
        public string dhEmi = string.Empty;
        public string tpEmis = string.Empty;
        public string procEmi = string.Empty;
        public string verProc = string.Empty;
        public string UFIni = string.Empty;
        public string UFFim = string.Empty;
        /// <summary>
        /// Each infMunCarrega or infPercurso item becomes its own element between UFFim and
        /// dhIniViagem, and an item of another type in either list makes serialization throw.
        /// </summary>
        [XmlElement(ElementName = "infMunCarrega", Type = typeof(MDFeInfMunCarrega300VO))]
        public ArrayList infMunCarrega = new ArrayList();
        [XmlElement(ElementName = "infPercurso", Type = typeof(MDFeInfPercurso300VO))]
        public ArrayList infPercurso = new ArrayList();
        public string dhIniViagem = string.Empty;
        /// <summary>
        /// indCanalVerde and indCarregaPosterior come after dhIniViagem and are written even when
        /// empty, because they are initialized to string.Empty rather than null.
        /// </summary>
        public string indCanalVerde = string.Empty;
        public string indCarregaPosterior = string.Empty;
    }

    public class MDFeInfMunCarrega300VO : XmlDataBaseClass
    {
        public string cMunCarrega = string.Empty;
        public string xMunCarrega = string.Empty;
    }
    public class MDFeInfPercurso300VO : XmlDataBaseClass
    {
        public string UFPer = string.Empty;
    }
    /// <summary>
    /// enderEmit is declared last, so it is written after CNPJ and the other issuer fields; the
    /// declared order is the order in the XML.
    /// </summary>
    public class MDFeEmit300VO : XmlDataBaseClass
    {
        public string CNPJ = string.Empty;
        /// <summary>
        /// CNPJ and CPF both start as string.Empty, so both are always written, and the one not
        /// filled appears as an empty element.
        /// </summary>
        public string CPF = string.Empty;
        public string IE = string.Empty;
        public string xNome = string.Empty;
        public string xFant = string.Empty;
        public MDFeEnderEmit300VO enderEmit;
    }
    public class MDFeEnderEmit300VO : XmlDataBaseClass
    {
        public string xLgr = string.Empty;
        public string nro = string.Empty;
        public string xCpl = string.Empty;
        public string xBairro = string.Empty;
        public string cMun = string.Empty;
        public string xMun = string.Empty;
        public string CEP = string.Empty;
        public string UF = string.Empty;
        public string fone = string.Empty;

        public string email = string.Empty;
        public string endereco = string.Empty;
    }
    public class MDFeInfModal300VO : XmlDataBaseClass
    {
        /// <summary>
        /// versaoModal is an attribute of infModal. The four modal objects below are null by
        /// default, and only those assigned are written, in the order rodo, aereo, aquav, ferrov.
        /// </summary>
        [XmlAttribute(AttributeName = "versaoModal")]
        public string versaoModal = string.Empty;

        public MDFeRodo300VO rodo;
        public MDFeAereo300VO aereo;
        public MDFeAquav300VO aquav;
        public MDFeFerrov300VO ferrov;
    }
    public class MDFeRodo300VO : XmlDataBaseClass
    {
        /// <summary>
        /// infANTT and veicTracao are null until assigned. When set, they are written ahead of the
        /// flattened veicReboque items, codAgPorto and the lacRodo items.
        /// </summary>
        public MDFeInfANTT300VO infANTT;
        public MDFeVeicTracao300VO veicTracao;
        [XmlElement(ElementName = "veicReboque", Type = typeof(MDFeVeicReboque300VO))]
        public ArrayList veicReboque = new ArrayList();
        public string codAgPorto = string.Empty;
        [XmlElement(ElementName = "lacRodo", Type = typeof(MDFeLacRodo300VO))]
        public ArrayList lacRodo = new ArrayList();
    }
    public class MDFeInfANTT300VO : XmlDataBaseClass
    {
        /// <summary>
        /// valePed, when set, is written first inside infANTT, ahead of RNTRC. The infCIOT,
        /// infContratante and infPag items then follow as groups of repeated sibling elements.
        /// </summary>
        public MDFeValePed300VO valePed;
        public string RNTRC = string.Empty;
        [XmlElement(ElementName = "infCIOT", Type = typeof(MDFeInfCIOT300VO))]
        public ArrayList infCIOT = new ArrayList();
        [XmlElement(ElementName = "infContratante", Type = typeof(MDFeInfContratante300VO))]
        public ArrayList infContratante = new ArrayList();
        [XmlElement(ElementName = "infPag", Type = typeof(MDFeInfPag300VO))]
        public ArrayList infPag = new ArrayList();
    }
    public class MDFeInfCIOT300VO : XmlDataBaseClass
    {
        public string CIOT = string.Empty;
        public string CPF = string.Empty;
        public string CNPJ = string.Empty;
    }
    public class MDFeValePed300VO : XmlDataBaseClass
    {
        /// <summary>
        /// Every MDFeDisp300VO added to disp becomes a disp element placed before categCombVeic.
        /// </summary>
        [XmlElement(ElementName = "disp", Type = typeof(MDFeDisp300VO))]
        public ArrayList disp = new ArrayList();
        public string categCombVeic = string.Empty;
    }
    public class MDFeDisp300VO : XmlDataBaseClass
    {
        public string CNPJForn = string.Empty;
        public string CNPJPg = string.Empty;
        public string CPFPg = string.Empty;
        public string nCompra = string.Empty;
        /// <summary>
        /// vValePed is kept as text, so its number format is whatever string the caller stores.
        /// </summary>
        public string vValePed = string.Empty;
        public string tpValePed = string.Empty;
    }
    public class MDFeInfContrato300VO : XmlDataBaseClass
    {
        public string NroContrato = string.Empty;
        public string vContratoGlobal = string.Empty;
    }
    public class MDFeInfContratante300VO : XmlDataBaseClass
    {
        /// <summary>
        /// infContrato, when set, is written before the party identifiers. CPF, CNPJ, idEstrangeiro
        /// and xNome are each written even when empty.
        /// </summary>
        public MDFeInfContrato300VO infContrato;
        public string CPF = string.Empty;
        public string CNPJ = string.Empty;
        public string idEstrangeiro = string.Empty;
        public string xNome = string.Empty;
    }
    public class MDFeInfPag300VO : XmlDataBaseClass
    {
        public string xNome = string.Empty;
        public string CPF = string.Empty;
        public string CNPJ = string.Empty;
        public string idEstrangeiro = string.Empty;
        /// <summary>
        /// Comp items are placed between the identifier fields and vContrato. With one Comp and two
        /// infPrazo entries the output order is xNome, CPF, CNPJ, idEstrangeiro, Comp, vContrato,
        /// indPag, indAltoDesemp, vAdiant, indAntecipaAdiant, infPrazo, infPrazo, tpAntecip, then
        /// any infBanc items.
        /// </summary>
        [XmlElement(ElementName = "Comp", Type = typeof(MDFeComp300VO))]
        public ArrayList Comp = new ArrayList();
        public string vContrato = string.Empty;
        public string indPag = string.Empty;
        public string indAltoDesemp = string.Empty;
        public string vAdiant = string.Empty;
        public string indAntecipaAdiant = string.Empty;
        [XmlElement(ElementName = "infPrazo", Type = typeof(MDFeInfPrazo300VO))]
        public ArrayList infPrazo = new ArrayList();
        public string tpAntecip = string.Empty;
        [XmlElement(ElementName = "infBanc", Type = typeof(MDFeInfBanc300VO))]
        public ArrayList infBanc = new ArrayList();
    }
    public class MDFeComp300VO : XmlDataBaseClass
    {
        public string tpComp = string.Empty;
        public string vComp = string.Empty;
        public string xComp = string.Empty;
    }
    public class MDFeInfPrazo300VO : XmlDataBaseClass
    {
        /// <summary>
        /// nParcela, dVenc and vParcela are plain strings, and any numbering or ordering of the
        /// entries is left to whoever fills the infPrazo list.
        /// </summary>
        public string nParcela = string.Empty;
        public string dVenc = string.Empty;
        public string vParcela = string.Empty;
    }
    public class MDFeInfBanc300VO : XmlDataBaseClass
    {
        /// <summary>
        /// All four values start empty and are always written, so each infBanc element carries
        /// codBanco, codAgencia, CNPJIPEF and PIX children whether filled or not.
        /// </summary>
        public string codBanco = string.Empty;
        public string codAgencia = string.Empty;
        public string CNPJIPEF = string.Empty;
        public string PIX = string.Empty;
    }
    public class MDFeVeicTracao300VO : XmlDataBaseClass
    {
        /// <summary>
        /// prop is written first when set. The condutor items are flattened between capM3 and
        /// tpRod.
        /// </summary>
        public MDFeProp300VO prop;
        public string cInt = string.Empty;
        public string placa = string.Empty;
        public string RENAVAM = string.Empty;
        public string tara = string.Empty;
        public string capKG = string.Empty;
        public string capM3 = string.Empty;
        [XmlElement(ElementName = "condutor", Type = typeof(MDFeCondutor300VO))]
        public ArrayList condutor = new ArrayList();
        public string tpRod = string.Empty;
        public string tpCar = string.Empty;
        public string UF = string.Empty;
    }
    public class MDFeProp300VO : XmlDataBaseClass
    {

        public string CPF = string.Empty;
        public string CNPJ = string.Empty;
        public string RNTRC = string.Empty;
        public string xNome = string.Empty;
        public string IE = string.Empty;
        public string UF = string.Empty;
        public string tpProp = string.Empty;
    }
    public class MDFeCondutor300VO : XmlDataBaseClass
    {
        public string xNome = string.Empty;
        public string CPF = string.Empty;
    }
    public class MDFeVeicReboque300VO : XmlDataBaseClass
    {
        /// <summary>
        /// Same layout as MDFeVeicTracao300VO but without the condutor list and tpRod, so each
        /// veicReboque element holds prop (if set), then cInt, placa, RENAVAM, tara, capKG, capM3,
        /// tpCar, UF.
        /// </summary>
        public MDFeProp300VO prop;
        public string cInt = string.Empty;
        public string placa = string.Empty;
        public string RENAVAM = string.Empty;
        public string tara = string.Empty;
        public string capKG = string.Empty;
        public string capM3 = string.Empty;
        public string tpCar = string.Empty;
        public string UF = string.Empty;
    }
    public class MDFeLacRodo300VO : XmlDataBaseClass
    {
        /// <summary>
        /// MDFeLacRodo300VO, MDFeLacUnidTransp300VO, MDFeLacUnidCarga300VO and MDFeLacres300VO each
        /// hold a single nLacre. The XmlElement Type on each list still requires its own matching
        /// class, so their instances cannot be swapped between lists.
        /// </summary>
        public string nLacre = string.Empty;
    }
    public class MDFeAereo300VO : XmlDataBaseClass
    {
        /// <summary>
        /// All six values, including dVoo, are strings written in this order whenever aereo is set.
        /// </summary>
        public string nac = string.Empty;
        public string matr = string.Empty;
        public string nVoo = string.Empty;
        public string cAerEmb = string.Empty;
        public string cAerDes = string.Empty;
        public string dVoo = string.Empty;
    }
    public class MDFeAquav300VO : XmlDataBaseClass
    {
        public string irin = string.Empty;
        public string tpEmb = string.Empty;
        public string cEmbar = string.Empty;
        public string xEmbar = string.Empty;
        public string nViag = string.Empty;
        public string cPrtEmb = string.Empty;
        public string cPrtDest = string.Empty;
        public string prtTrans = string.Empty;
        public string tpNav = string.Empty;
        /// <summary>
        /// The five lists are flattened between tpNav and MMSI, with each item becoming its own
        /// element, so MMSI is always the last child of aquav.
        /// </summary>
        [XmlElement(ElementName = "infTermCarreg", Type = typeof(MDFeInfTermCarreg300VO))]
        public ArrayList infTermCarreg = new ArrayList();
        [XmlElement(ElementName = "infTermDescarreg", Type = typeof(MDFeInfTermDescarreg300VO))]
        public ArrayList infTermDescarreg = new ArrayList();
        [XmlElement(ElementName = "infEmbComb", Type = typeof(MDFeInfEmbComb300VO))]
        public ArrayList infEmbComb = new ArrayList();
        [XmlElement(ElementName = "infUnidCargaVazia", Type = typeof(MDFeInfUnidCargaVazia300VO))]
        public ArrayList infUnidCargaVazia = new ArrayList();
        [XmlElement(ElementName = "infUnidTranspVazia", Type = typeof(MDFeInfUnidTranspVazia300VO))]
        public ArrayList infUnidTranspVazia = new ArrayList();
        public string MMSI = string.Empty;
    }
    public class MDFeInfTermCarreg300VO : XmlDataBaseClass
    {
        public string cTermCarreg = string.Empty;
        public string xTermCarreg = string.Empty;
    }
    public class MDFeInfTermDescarreg300VO : XmlDataBaseClass
    {
        public string cTermDescarreg = string.Empty;
        public string xTermDescarreg = string.Empty;
    }
    public class MDFeInfEmbComb300VO : XmlDataBaseClass
    {
        public string cEmbComb = string.Empty;
        public string xBalsa = string.Empty;
    }
    public class MDFeInfUnidCargaVazia300VO : XmlDataBaseClass
    {
        public string idUnidCargaVazia = string.Empty;
        public string tpUnidCargaVazia = string.Empty;
    }
    public class MDFeInfUnidTranspVazia300VO : XmlDataBaseClass
    {
        public string idUnidTranspVazia = string.Empty;
        public string tpUnidTranspVazia = string.Empty;
    }
    public class MDFeFerrov300VO : XmlDataBaseClass
    {
        /// <summary>
        /// trem comes first when set, followed by one vag element for each MDFeVag300VO in the
        /// list.
        /// </summary>
        public MDFeTrem300VO trem;
        [XmlElement(ElementName = "vag", Type = typeof(MDFeVag300VO))]
        public ArrayList vag = new ArrayList();
    }
    public class MDFeTrem300VO : XmlDataBaseClass
    {
        public string xPref = string.Empty;
        public string dhTrem = string.Empty;
        public string xOri = string.Empty;
        public string xDest = string.Empty;
        /// <summary>
        /// qVag is stored as text and is not compared with the number of items in the vag list.
        /// </summary>
        public string qVag = string.Empty;
    }
    public class MDFeVag300VO : XmlDataBaseClass
    {
        public string pesoBC = string.Empty;
        public string pesoR = string.Empty;
        public string tpVag = string.Empty;
        public string serie = string.Empty;
        public string nVag = string.Empty;
        public string nSeq = string.Empty;
        public string TU = string.Empty;
    }
    public class MDFeInfDoc300VO : XmlDataBaseClass
    {
        /// <summary>
        /// infDoc has no other content than this list, so an infDoc object with an empty list is
        /// written as an empty infDoc element.
        /// </summary>
        [XmlElement(ElementName = "infMunDescarga", Type = typeof(MDFeInfMunDescarga300VO))]
        public ArrayList infMunDescarga = new ArrayList();
    }

    public class MDFeInfMunDescarga300VO : XmlDataBaseClass
    {
        public string cMunDescarga = string.Empty;
        public string xMunDescarga = string.Empty;
        /// <summary>
        /// Within one infMunDescarga, all infCTe items come before all infNFe items, which come
        /// before all infMDFeTransp items, whatever order they were added in.
        /// </summary>
        [XmlElement(ElementName = "infCTe", Type = typeof(MDFeInfCTe300VO))]
        public ArrayList infCTe = new ArrayList();

        [XmlElement(ElementName = "infNFe", Type = typeof(MDFeInfNFe300VO))]
        public ArrayList infNFe = new ArrayList();

        [XmlElement(ElementName = "infMDFeTransp", Type = typeof(MDFeInfMDFeTransp300VO))]
        public ArrayList infMDFeTransp = new ArrayList();
    }
    public class MDFeInfCTe300VO : XmlDataBaseClass
    {
        /// <summary>
        /// infEntregaParcial, when set, comes before chCTe. The infUnidTransp, peri and
        /// infNFePrestParcial items follow as sibling groups in that order.
        /// </summary>
        public MDFeInfEntregaParcial300VO infEntregaParcial;
        public string chCTe = string.Empty;
        public string SegCodBarra = string.Empty;
        public string indReentrega = string.Empty;
        public string indPrestacaoParcial = string.Empty;
        [XmlElement(ElementName = "infUnidTransp", Type = typeof(MDFeInfUnidTransp300VO))]
        public ArrayList infUnidTransp = new ArrayList();
        [XmlElement(ElementName = "peri", Type = typeof(MDFePeri300VO))]
        public ArrayList peri = new ArrayList();
        [XmlElement(ElementName = "infNFePrestParcial", Type = typeof(MDFeInfNFePrestParcial300VO))]
        public ArrayList infNFePrestParcial = new ArrayList();
    }
    public class MDFeInfEntregaParcial300VO : XmlDataBaseClass
    {
        public string qtdTotal = string.Empty;
        public string qtdParcial = string.Empty;
    }
    public class MDFeInfNFePrestParcial300VO : XmlDataBaseClass
    {
        public string chNFe = string.Empty;
    }
    public class MDFeInfNFe300VO : XmlDataBaseClass
    {
        public string chNFe = string.Empty;
        public string SegCodBarra = string.Empty;
        public string indReentrega = string.Empty;
        /// <summary>
        /// The same MDFeInfUnidTransp300VO and MDFePeri300VO types are used under infCTe, infNFe
        /// and infMDFeTransp, so a change to either class changes all three outputs.
        /// </summary>
        [XmlElement(ElementName = "infUnidTransp", Type = typeof(MDFeInfUnidTransp300VO))]
        public ArrayList infUnidTransp = new ArrayList();
        [XmlElement(ElementName = "peri", Type = typeof(MDFePeri300VO))]
        public ArrayList peri = new ArrayList();
    }
    public class MDFeInfMDFeTransp300VO : XmlDataBaseClass
    {
        public string chMDFe = string.Empty;
        public string indReentrega = string.Empty;
        [XmlElement(ElementName = "infUnidTransp", Type = typeof(MDFeInfUnidTransp300VO))]
        public ArrayList infUnidTransp = new ArrayList();
        [XmlElement(ElementName = "peri", Type = typeof(MDFePeri300VO))]
        public ArrayList peri = new ArrayList();
    }
    public class MDFeInfUnidTransp300VO : XmlDataBaseClass
    {
        public string tpUnidTransp = string.Empty;
        public string idUnidTransp = string.Empty;
        /// <summary>
        /// Each transport unit writes its lacUnidTransp items, then its infUnidCarga items, and
        /// ends with qtdRat. Each nested infUnidCarga follows the same pattern with its
        /// lacUnidCarga items.
        /// </summary>
        [XmlElement(ElementName = "lacUnidTransp", Type = typeof(MDFeLacUnidTransp300VO))]
        public ArrayList lacUnidTransp = new ArrayList();
        [XmlElement(ElementName = "infUnidCarga", Type = typeof(MDFeInfUnidCarga300VO))]
        public ArrayList infUnidCarga = new ArrayList();
        public string qtdRat = string.Empty;
    }
    public class MDFeLacUnidTransp300VO : XmlDataBaseClass
    {
        public string nLacre = string.Empty;
    }
    public class MDFeInfUnidCarga300VO : XmlDataBaseClass
    {
        public string tpUnidCarga = string.Empty;
        public string idUnidCarga = string.Empty;
        [XmlElement(ElementName = "lacUnidCarga", Type = typeof(MDFeLacUnidCarga300VO))]
        public ArrayList lacUnidCarga = new ArrayList();
        public string qtdRat = string.Empty;
    }
    public class MDFeLacUnidCarga300VO : XmlDataBaseClass
    {
        public string nLacre = string.Empty;
    }
    public class MDFePeri300VO : XmlDataBaseClass
    {
        /// <summary>
        /// All six values are strings written even when empty, so each peri element always has six
        /// children.
        /// </summary>
        public string nONU = string.Empty;
        public string xNomeAE = string.Empty;
        public string xClaRisco = string.Empty;
        public string grEmb = string.Empty;
        public string qTotProd = string.Empty;
        public string qVolTipo = string.Empty;
    }
    public class MDFeSeg300VO : XmlDataBaseClass
    {
        /// <summary>
        /// infResp and infSeg are null by default and are written before nApol only when assigned.
        /// </summary>
        public MDFeInfResp300VO infResp;
        public MDFeInfSeg300VO infSeg;
        public string nApol = string.Empty;
        /// <summary>
        /// Type typeof(string) makes each string in nAver its own nAver element after nApol, so a
        /// list of two strings writes two nAver elements, and a non-string item makes serialization
        /// throw.
        /// </summary>
        [XmlElement(ElementName = "nAver", Type = typeof(string))]
        public ArrayList nAver = new ArrayList();
    }
    public class MDFeInfResp300VO : XmlDataBaseClass
    {
        public string respSeg = string.Empty;
        public string CNPJ = string.Empty;
        public string CPF = string.Empty;
    }
    public class MDFeInfSeg300VO : XmlDataBaseClass
    {
        public string xSeg = string.Empty;
        public string CNPJ = string.Empty;
    }
    public class MDFeProdPred300VO : XmlDataBaseClass
    {
        /// <summary>
        /// infLotacao, when set, comes before tpCarga and the other product fields. It in turn
        /// holds infLocalCarrega and infLocalDescarrega, each written only when assigned.
        /// </summary>
        public MDFeInfLotacao300VO infLotacao;
        public string tpCarga = string.Empty;
        public string xProd = string.Empty;
        public string cEAN = string.Empty;
        public string NCM = string.Empty;
    }
    public class MDFeInfLotacao300VO : XmlDataBaseClass
    {
        public MDFeInfLocalCarrega300VO infLocalCarrega;
        public MDFeInfLocalDescarrega300VO infLocalDescarrega;
    }
    public class MDFeInfLocalCarrega300VO : XmlDataBaseClass
    {
        public string CEP = string.Empty;
        /// <summary>
        /// latitude and longitude are text, so their precision and decimal separator are whatever
        /// the caller stores.
        /// </summary>
        public string latitude = string.Empty;
        public string longitude = string.Empty;
    }
    public class MDFeInfLocalDescarrega300VO : XmlDataBaseClass
    {
        public string CEP = string.Empty;
        public string latitude = string.Empty;
        public string longitude = string.Empty;
    }
    public class MDFeTot300VO : XmlDataBaseClass
    {
        /// <summary>
        /// qCTe, qNFe and qMDFe are not computed from the infDoc lists. They are written exactly as
        /// set, or as empty elements when left unset.
        /// </summary>
        public string qCTe = string.Empty;
        public string qNFe = string.Empty;
        public string qMDFe = string.Empty;
        public string vCarga = string.Empty;
        public string cUnid = string.Empty;
        public string qCarga = string.Empty;
    }

    public class MDFeLacres300VO : XmlDataBaseClass
    {
        public string nLacre = string.Empty;
    }
    public class MDFeAutXML300VO : XmlDataBaseClass
    {
        public string CNPJ = string.Empty;
        public string CPF = string.Empty;
    }
    public class MDFeInfAdic300VO : XmlDataBaseClass
    {
        public string infAdFisco = string.Empty;
        public string infCpl = string.Empty;
    }
    public class MDFeInfRespTec300VO : XmlDataBaseClass
    {
        /// <summary>
        /// These fields have no initializer, so any one left null is omitted from infRespTec rather
        /// than written as an empty element.
        /// </summary>
        public string CNPJ;
        public string xContato;
        public string email;
        public string fone;
        public string idCSRT;
        public string hashCSRT;
    }
    public class MDFeInfMDFeSupl300VO : XmlDataBaseClass
    {
        /// <summary>
        /// qrCodMDFe is written as a child element of infMDFeSupl and is omitted while null.
        /// </summary>
        [XmlElement(ElementName = "qrCodMDFe")]
        public string qrCodMDFe;
    }
    public class MDFeOriginalDocument300VO : XmlDataBaseClass
    {
        public string chNFe = string.Empty;
        public string CNPJ = string.Empty;
        public string nNF = string.Empty;
        public string chCTe = string.Empty;
        public string nCT = string.Empty;
        public string serie = string.Empty;
        public string tpDoc = string.Empty;
        public string chMDFe = string.Empty;
    }
    /// <summary>
    /// When this class is serialized as the root, XmlRoot names the element mdfeProc300. MDFe is
    /// written before protMDFe, and either one is omitted while null.
    /// </summary>
    [XmlRoot(ElementName = "mdfeProc300")]
    public class MDFeProcMDFe300VO : XmlDataBaseClass
    {
        [XmlElement(ElementName = "MDFe")]
        public MDFeMDFe300VO MDFe;

        [XmlElement(ElementName = "protMDFe")]
        public MDFeProtMDFe300VO protMDFe;
    }
    public class MDFeMDFe300VO : XmlDataBaseClass
    {
        /// <summary>
        /// infMDFe comes before infMDFeSupl inside the MDFe element, and both are null until
        /// assigned.
        /// </summary>
        [XmlElement(ElementName = "infMDFe")]
        public MDFeInfMDFe300VO infMDFe;

        [XmlElement(ElementName = "infMDFeSupl")]
        public MDFeInfMDFeSupl300VO infMDFeSupl;
    }

    public class MDFeProtMDFe300VO : XmlDataBaseClass
    {
        [XmlElement(ElementName = "infProt")]
        public MDFeInfProt300VO infProt;

        /// <summary>
        /// versao is an attribute of protMDFe, while infProt is written as a child element.
        /// </summary>
        [XmlAttribute(AttributeName = "versao")]
        public string versao = string.Empty;
    }

    public class MDFeInfProt300VO : XmlDataBaseClass
    {
        /// <summary>
        /// Id is written as an attribute on infProt. The remaining fields, including cStat and
        /// xMotivo, are child elements written even when empty.
        /// </summary>
        [XmlAttribute(AttributeName = "Id")]
        public string Id = string.Empty;

        public string tpAmb = string.Empty;
        public string verAplic = string.Empty;
        public string chMDFe = string.Empty;
        public string dhRecbto = string.Empty;
        public string nProt = string.Empty;
        public string digVal = string.Empty;
        public string cStat = string.Empty;
        public string xMotivo = string.Empty;
    }

    public class MDFeFullSegItem300VO : XmlDataBaseClass
    {
        /// <summary>
        /// As a public read-write property, SegItem is serialized like the fields, as an element
        /// named SegItem.
        /// </summary>
        public MDFeSegItem300VO SegItem { get; set; }

        /// <summary>
        /// Building SegItem here, together with the constructor of MDFeSegItem300VO, means a new
        /// instance already has a non-null SegItem.seg ready to fill without null checks.
        /// </summary>
        public MDFeFullSegItem300VO()
        {
            SegItem = new MDFeSegItem300VO();
        }
    }
    public class MDFeSegItem300VO : XmlDataBaseClass
    {
        public MDFeSeg300VO seg;

        /// <summary>
        /// Because seg is created here, an unfilled item still serializes a seg element. Its
        /// infResp and infSeg are null and nAver is empty, so that element contains only an empty
        /// nApol child.
        /// </summary>
        public MDFeSegItem300VO()
        {
            seg = new MDFeSeg300VO();
        }
    }
}
