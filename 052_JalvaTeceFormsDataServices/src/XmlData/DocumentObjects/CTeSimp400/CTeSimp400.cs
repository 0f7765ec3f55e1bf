/*
 * Plain data classes that XmlSerializer maps to and from CT-e 4.00 XML: each one derives from
 * XmlDataBaseClass and holds only public fields and an empty constructor. Each field becomes a
 * child element named after the field, or after its XmlElement name, written in declaration order,
 * while XmlAttribute fields become attributes of the parent element. Object-typed fields start
 * null and are left out until assigned, and strings set to String.Empty are written as empty
 * elements. An ArrayList tagged with XmlElement and a Type writes each entry as a repeated sibling
 * element with no wrapper. Two classes carry XmlRoot names: one wraps a CT-e with its status
 * protocol, and the other wraps a cancellation request with its reply.
 */
using System;
using System.Runtime.CompilerServices;
using System.Xml.Schema;
using System.Xml;
using System.Xml.Serialization;
using System.Collections;
using JalvaTec.eForms.DataServices.XmlData;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTeSimp400
{
	/// <summary>
	/// Service-taker group: the nested address object comes first, followed by flat strings that
	/// are always written because none of them starts null.
	/// </summary>
	public class CTeToma400VO : XmlDataBaseClass
    {
        /// <summary>
        /// Starts null, so no address element is written until one is assigned; because it is
        /// declared first, its element precedes toma in the output.
        /// </summary>
        public CTeEnderecoToma400VO enderToma;
        public string toma = String.Empty;
        public string indIEToma = String.Empty;
        /// <summary>
        /// CNPJ and CPF both default to empty, so each appears as an empty element when unset;
        /// nothing in this class keeps only one of them.
        /// </summary>
        public string CNPJ = String.Empty;
        public string CPF = String.Empty;
        public string IE = String.Empty;
        public string xNome = String.Empty;
        public string ISUF = String.Empty;
        public string fone = String.Empty;
        public string email = String.Empty;
        
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to rebuild objects on read; this
        /// one adds nothing beyond the field initializers, and the other classes here follow the
        /// same pattern.
        /// </summary>
        public CTeToma400VO()
		{
			
		}
	}
    
	/// <summary>
	/// Cargo summary whose output order is three leading strings, then one infQ element per list
	/// entry, then vCargaAverb.
	/// </summary>
	public class CTeInfCarga400VO : XmlDataBaseClass
    {
        public string vCarga = String.Empty;
        public string proPred = String.Empty;
        public string xOutCat = String.Empty;
        /// <summary>
        /// Because this is XmlElement rather than XmlArray, each CTeInfQ400VO entry becomes a
        /// sibling infQ element with no wrapper, and an empty list writes nothing; an entry of
        /// another type makes serialization fail.
        /// </summary>
        [XmlElement(ElementName = "infQ", Type = typeof(CTeInfQ400VO))]
        public ArrayList infQ = new ArrayList();
		/// <summary>
		/// Written last, after the infQ entries. Unlike its siblings this field starts as null, so
		/// the serializer leaves it out of the output until a value is set.
		/// </summary>
		public string vCargaAverb;
        
        public CTeInfCarga400VO()
		{
			
		}
	}
    
	/// <summary>
	/// One quantity line of the cargo, written as an infQ element with cUnid, tpMed and qCarga
	/// children in that order.
	/// </summary>
	public class CTeInfQ400VO : XmlDataBaseClass
    {
        public string cUnid = String.Empty;
        public string tpMed = String.Empty;
        /// <summary>
        /// A string, so the quantity text is written exactly as assigned; for example "1.5000"
        /// stays "1.5000", with no numeric parsing or rounding here.
        /// </summary>
        public string qCarga = String.Empty;
        
        public CTeInfQ400VO()
		{
			
		}
	}
    
	/// <summary>
	/// Detail group: route codes and names and two values come first, then the Comp, infNFe and
	/// infDocAnt lists in that order, each flattened into repeated elements.
	/// </summary>
	public class CTeDet400VO : XmlDataBaseClass
    {
        public string cMunIni = String.Empty;
        public string xMunIni = String.Empty;
        public string cMunFim = String.Empty;
        public string xMunFim = String.Empty;
        /// <summary>
        /// Amounts are kept as text, so nothing here checks that vPrest or vRec is numeric or that
        /// the values agree with each other.
        /// </summary>
        public string vPrest = String.Empty;
        public string vRec = String.Empty;
        /// <summary>
        /// Each CTeComp400VO entry is written as its own Comp element holding xNome and vComp.
        /// </summary>
        [XmlElement(ElementName = "Comp", Type = typeof(CTeComp400VO))]
        public ArrayList Comp = new ArrayList();
        /// <summary>
        /// The entry type is CTeinfNFe400VO, whose own nested unit lists are written inside each
        /// infNFe element.
        /// </summary>
        [XmlElement(ElementName = "infNFe", Type = typeof(CTeinfNFe400VO))]
        public ArrayList infNFe = new ArrayList();
        /// <summary>
        /// Entries are written after every infNFe element, because this field is declared after
        /// that list.
        /// </summary>
        [XmlElement(ElementName = "infDocAnt", Type = typeof(CTeinfDocAnt400VO))]
        public ArrayList infDocAnt = new ArrayList();
        
        public CTeDet400VO()
		{
			
		}
	}
    
	public class CTeComp400VO : XmlDataBaseClass
    {
        public string xNome = String.Empty;
        public string vComp = String.Empty;
        
        public CTeComp400VO()
		{
			
		}
	}
    
	/// <summary>
	/// One referenced key and its extras, followed by the cargo-unit entries and then the
	/// transport-unit entries.
	/// </summary>
	public class CTeinfNFe400VO : XmlDataBaseClass
    {
        public string chNFe = String.Empty;
        public string PIN = String.Empty;
        public string dPrev = String.Empty;
        /// <summary>
        /// Uses the same CTeinfUnidCarga400VO type that CTeinfUnidTransp400VO nests, so any change
        /// to that class alters both places in the output.
        /// </summary>
        [XmlElement(ElementName = "infUnidCarga", Type = typeof(CTeinfUnidCarga400VO))]
        public ArrayList infUnidCarga = new ArrayList();
        [XmlElement(ElementName = "infUnidTransp", Type = typeof(CTeinfUnidTransp400VO))]
        public ArrayList infUnidTransp = new ArrayList();
        
        public CTeinfNFe400VO()
		{
			
		}
	}
    
	/// <summary>
	/// A cargo unit, where the type and id come first, then the seals, then qtdRat.
	/// </summary>
	public class CTeinfUnidCarga400VO : XmlDataBaseClass
    {
        public string tpUnidCarga = String.Empty;
        public string idUnidCarga = String.Empty;
        [XmlElement(ElementName = "lacUnidCarga", Type = typeof(CTelacUnidCarga400VO))]
        public ArrayList lacUnidCarga = new ArrayList();
        /// <summary>
        /// Declared after the seal list, so qtdRat is written after all lacUnidCarga elements;
        /// moving the field would change the element order.
        /// </summary>
        public string qtdRat = String.Empty;
        
        public CTeinfUnidCarga400VO()
		{
			
		}
	}
    
	/// <summary>
	/// Single-field holder, so each seal is written as its own lacUnidCarga element with an nLacre
	/// child.
	/// </summary>
	public class CTelacUnidCarga400VO : XmlDataBaseClass
    {
        public string nLacre = String.Empty;
        
        public CTelacUnidCarga400VO()
		{
			
		}
	}
    
	/// <summary>
	/// A transport unit, which can hold its own seals and nested cargo units before qtdRat.
	/// </summary>
	public class CTeinfUnidTransp400VO : XmlDataBaseClass
    {
        public string tpUnidTransp = String.Empty;
        public string idUnidTransp = String.Empty;
        [XmlElement(ElementName = "lacUnidTransp", Type = typeof(CTelacUnidTransp400VO))]
        public ArrayList lacUnidTransp = new ArrayList();
        /// <summary>
        /// Cargo units nested here are written inside each infUnidTransp element, separate from the
        /// top-level infUnidCarga list in CTeinfNFe400VO.
        /// </summary>
        [XmlElement(ElementName = "infUnidCarga", Type = typeof(CTeinfUnidCarga400VO))]
        public ArrayList infUnidCarga = new ArrayList();
        public string qtdRat = String.Empty;
        
        public CTeinfUnidTransp400VO()
		{
			
		}
	}
    
	/// <summary>
	/// Same shape as CTelacUnidCarga400VO but a separate type, so the two seal lists can change
	/// independently.
	/// </summary>
	public class CTelacUnidTransp400VO : XmlDataBaseClass
    {
        public string nLacre = String.Empty;
        
        public CTelacUnidTransp400VO()
		{
			
		}
	}
    
	/// <summary>
	/// Prior-document entry: a key and tpPrest, followed by the partial-transport references.
	/// </summary>
	public class CTeinfDocAnt400VO : XmlDataBaseClass
    {
        public string chCTe = String.Empty;
        public string tpPrest = String.Empty;
        [XmlElement(ElementName = "infNFeTranspParcial", Type = typeof(CTeinfNFeTranspParcial400VO))]
        public ArrayList infNFeTranspParcial = new ArrayList();
        
        public CTeinfDocAnt400VO()
		{
			
		}
	}
    
	public class CTeinfNFeTranspParcial400VO : XmlDataBaseClass
    {
        public string chNFe = String.Empty;
        
        public CTeinfNFeTranspParcial400VO()
		{
			
		}
	}
    
	/// <summary>
	/// Modal container in which rodo, aereo and aquav all start null, so only the ones assigned are
	/// written; nothing here stops more than one from being set.
	/// </summary>
	public class CTeInfModal400VO : XmlDataBaseClass
    {
		public CTeRodo400VO rodo;
		public CTeAereo400VO aereo;
		public CTeAquav400VO aquav;
        /// <summary>
        /// Written as an attribute of this element rather than as a child; its String.Empty default
        /// is not null, so the attribute is still emitted when left blank.
        /// </summary>
        [XmlAttribute(AttributeName = "versaoModal")]
        public string versaoModal = String.Empty;
        
        public CTeInfModal400VO()
		{
			
		}
	}
    
	public class CTeRodo400VO : XmlDataBaseClass
    {
        public string RNTRC = String.Empty;
        /// <summary>
        /// Each CTeOcc400VO becomes a repeated occ element after RNTRC, and an empty list leaves no
        /// occ elements at all.
        /// </summary>
        [XmlElement(ElementName = "occ", Type = typeof(CTeOcc400VO))]
        public ArrayList occ = new ArrayList();
        
        public CTeRodo400VO()
		{
			
		}
	}
    
	public class CTeOcc400VO : XmlDataBaseClass
    {
        /// <summary>
        /// Starts null and is declared first, so once assigned the emitter element precedes serie,
        /// nOcc and dEmi.
        /// </summary>
        public CTeEmiOcc400VO emiOcc;
        public string serie = String.Empty;
        public string nOcc = String.Empty;
        public string dEmi = String.Empty;
        
        public CTeOcc400VO()
		{
			
		}
	}
    
	public class CTeEmiOcc400VO : XmlDataBaseClass
    {
        public string CNPJ = String.Empty;
        public string cInt = String.Empty;
        public string IE = String.Empty;
        public string UF = String.Empty;
        public string fone = String.Empty;
        
        public CTeEmiOcc400VO()
		{
			
		}
	}
    
	/// <summary>
	/// Air group: natCarga and tarifa start null and are omitted until assigned, and the four
	/// strings and the peri list follow in declaration order.
	/// </summary>
	public class CTeAereo400VO : XmlDataBaseClass
    {
        public CTeNatCarga400VO natCarga;
        public CTeTarifa400VO tarifa;
        public string nMinu = String.Empty;
        public string nOCA = String.Empty;
        public string dPrevAereo = String.Empty;
        [XmlElement(ElementName = "peri", Type = typeof(CTePeri400VO))]
        public ArrayList peri = new ArrayList();
        
        public CTeAereo400VO()
		{
			
		}
	}
    
	public class CTeNatCarga400VO : XmlDataBaseClass
    {
        public string xDime = String.Empty;
        /// <summary>
        /// Type is string, so each entry is written as a cInfManu element containing its text; for
        /// example, entries "A" and "B" yield two sibling cInfManu elements.
        /// </summary>
        [XmlElement(ElementName = "cInfManu", Type = typeof(string))]
        public ArrayList cInfManu = new ArrayList();
        
        public CTeNatCarga400VO()
		{
			
		}
	}
    
	public class CTeTarifa400VO : XmlDataBaseClass
    {
        public string CL = String.Empty;
        public string cTar = String.Empty;
        public string vTar = String.Empty;
        
        public CTeTarifa400VO()
		{
			
		}
	}
    
	/// <summary>
	/// infTotAP starts null, so a peri element written without it contains only nONU and qTotEmb.
	/// </summary>
	public class CTePeri400VO : XmlDataBaseClass
    {
        public CTeInfTotAP400VO infTotAP;
        public string nONU = String.Empty;
        public string qTotEmb = String.Empty;
        
        public CTePeri400VO()
		{
			
		}
	}
    
	public class CTeInfTotAP400VO : XmlDataBaseClass
    {
        public string qTotProd = String.Empty;
        public string uniAP = String.Empty;
        
        public CTeInfTotAP400VO()
		{
			
		}
	}
    
	/// <summary>
	/// Waterway group, with the barge list placed between the vessel name and nViag and the
	/// container list at the end.
	/// </summary>
	public class CTeAquav400VO : XmlDataBaseClass
    {
        public string vPrest = String.Empty;
        public string vAFRMM = String.Empty;
        public string xNavio = String.Empty;
        /// <summary>
        /// Sits between xNavio and nViag, so the repeated balsa elements are written at that spot
        /// in the sequence.
        /// </summary>
        [XmlElement(ElementName = "balsa", Type = typeof(CTeBalsa400VO))]
        public ArrayList balsa = new ArrayList();
        public string nViag = String.Empty;
        public string direc = String.Empty;
        public string irin = String.Empty;
        public string tpNav = String.Empty;
        [XmlElement(ElementName = "detCont", Type = typeof(CTeDetCont400VO))]
        public ArrayList detCont = new ArrayList();
        
        public CTeAquav400VO()
		{
			
		}
	}
    
	public class CTeBalsa400VO : XmlDataBaseClass
    {
        public string xBalsa = String.Empty;
        
        public CTeBalsa400VO()
		{
			
		}
	}
    
	/// <summary>
	/// infDoc starts null and is declared first, so when set it is written before nCont and the
	/// lacre entries.
	/// </summary>
	public class CTeDetCont400VO : XmlDataBaseClass
    {
        public CTeInfDoc400VO infDoc;
        public string nCont = String.Empty;
        [XmlElement(ElementName = "lacre", Type = typeof(CTeLacre400VO))]
        public ArrayList lacre = new ArrayList();
        
        public CTeDetCont400VO()
		{
			
		}
	}
    
	public class CTeLacre400VO : XmlDataBaseClass
    {
        public string nLacre = String.Empty;
        
        public CTeLacre400VO()
		{
			
		}
	}
    
	public class CTeInfDoc400VO : XmlDataBaseClass
    {
        /// <summary>
        /// infNF entries are all written before any infNFe entry, whatever order they were added
        /// in, because each list is serialized as a block.
        /// </summary>
        [XmlElement(ElementName = "infNF", Type = typeof(CTeInfDocInfNF400VO))]
        public ArrayList infNF = new ArrayList();
        [XmlElement(ElementName = "infNFe", Type = typeof(CTeInfDocInfNFe400VO))]
        public ArrayList infNFe = new ArrayList();
        
        public CTeInfDoc400VO()
		{
			
		}
	}
    
	public class CTeInfDocInfNF400VO : XmlDataBaseClass
    {
        public string serie = String.Empty;
        public string nDoc = String.Empty;
        public string unidRat = String.Empty;
        
        public CTeInfDocInfNF400VO()
		{
			
		}
	}
    
	public class CTeInfDocInfNFe400VO : XmlDataBaseClass
    {
        public string chave = String.Empty;
        public string unidRat = String.Empty;
        
        public CTeInfDocInfNFe400VO()
		{
			
		}
	}
    
	/// <summary>
	/// Billing group: fat starts null and comes first, followed by one dup element per list entry.
	/// </summary>
	public class CTeCobr400VO : XmlDataBaseClass
    {
		public CTeFat400VO fat;
        [XmlElement(ElementName = "dup", Type = typeof(CTeDup400VO))]
        public ArrayList dup = new ArrayList();
        
        public CTeCobr400VO()
		{
			
		}
	}
    
	public class CTeFat400VO : XmlDataBaseClass
    {
        public string nFat = String.Empty;
        public string vOrig = String.Empty;
        public string vDesc = String.Empty;
        public string vLiq = String.Empty;
        
        public CTeFat400VO()
		{
			
		}
	}
    
	public class CTeDup400VO : XmlDataBaseClass
    {
        public string nDup = String.Empty;
        public string dVenc = String.Empty;
        public string vDup = String.Empty;
        
        public CTeDup400VO()
		{
			
		}
	}
    
	public class CTeInfCteSub400VO : XmlDataBaseClass
    {
        public string chCte = String.Empty;
        public string indAlteraToma = String.Empty;
        
        public CTeInfCteSub400VO()
		{
			
		}
	}
    
	/// <summary>
	/// Tax group: the three nested groups start null and are written only if assigned, ahead of
	/// vTotTrib and infAdFisco.
	/// </summary>
	public class CTeImp400VO : XmlDataBaseClass
    {
		public CTeICMS400VO ICMS;
		public CTeICMSUFFim400VO ICMSUFFim;
		public CTeIBSCBS400VO IBSCBS;
        public string vTotTrib = String.Empty;
        public string infAdFisco = String.Empty;
        
        public CTeImp400VO()
		{
			
		}
	}
    
	/// <summary>
	/// Holds seven alternative ICMS groups, all null by default; the caller picks one by assigning
	/// it, and any that are assigned are written in declaration order.
	/// </summary>
	public class CTeICMS400VO : XmlDataBaseClass
    {
		public CTeICMS00400VO ICMS00;
		public CTeICMS20400VO ICMS20;
		public CTeICMS45400VO ICMS45;
		public CTeICMS60400VO ICMS60;
		public CTeICMS90400VO ICMS90;
		public CTeICMSOutraUF400VO ICMSOutraUF;
		public CTeICMSSN400VO ICMSSN;
        
        public CTeICMS400VO()
		{
			
		}
	}
    
	/// <summary>
	/// Setting a variant writes every field it declares, so an ICMS00 with only CST filled still
	/// emits empty vBC, pICMS and vICMS elements.
	/// </summary>
	public class CTeICMS00400VO : XmlDataBaseClass
    {
        public string CST = String.Empty;
        public string vBC = String.Empty;
        public string pICMS = String.Empty;
        public string vICMS = String.Empty;
        
        public CTeICMS00400VO()
		{
			
		}
	}
    
	/// <summary>
	/// Adds pRedBC before vBC, followed by the relief fields vICMSDeson and cBenef at the end.
	/// </summary>
	public class CTeICMS20400VO : XmlDataBaseClass
    {
        public string CST = String.Empty;
        public string pRedBC = String.Empty;
        public string vBC = String.Empty;
        public string pICMS = String.Empty;
        public string vICMS = String.Empty;
        public string vICMSDeson = String.Empty;
        public string cBenef = String.Empty;
        
        public CTeICMS20400VO()
		{
			
		}
	}
    
	public class CTeICMS45400VO : XmlDataBaseClass
    {
        public string CST = String.Empty;
        public string vICMSDeson = String.Empty;
        public string cBenef = String.Empty;
        
        public CTeICMS45400VO()
		{
			
		}
	}
    
	/// <summary>
	/// Carries retained-tax fields; like the other variants, CST is the first child written.
	/// </summary>
	public class CTeICMS60400VO : XmlDataBaseClass
    {
        public string CST = String.Empty;
        public string vBCSTRet = String.Empty;
        public string vICMSSTRet = String.Empty;
        public string pICMSSTRet = String.Empty;
        public string vCred = String.Empty;
        public string vICMSDeson = String.Empty;
        public string cBenef = String.Empty;
        public CTeICMS60400VO()
		{
			
		}
	}
    
	public class CTeICMS90400VO : XmlDataBaseClass
    {
        public string CST = String.Empty;
        public string pRedBC = String.Empty;
        public string vBC = String.Empty;
        public string pICMS = String.Empty;
        public string vICMS = String.Empty;
        public string vCred = String.Empty;
        public string vICMSDeson = String.Empty;
        public string cBenef = String.Empty;
        
       public CTeICMS90400VO()
		{
			
		}
	}
    
	/// <summary>
	/// Uses OutraUF-suffixed element names, so its values do not land in the vBC or pICMS elements
	/// used by the other variants.
	/// </summary>
	public class CTeICMSOutraUF400VO : XmlDataBaseClass
    {
        public string CST = String.Empty;
        public string pRedBCOutraUF = String.Empty;
        public string vBCOutraUF = String.Empty;
        public string pICMSOutraUF = String.Empty;
        public string vICMSOutraUF = String.Empty;
        public string vICMSDeson = String.Empty;
        public string cBenef = String.Empty;
            
         public CTeICMSOutraUF400VO()
		{
			
		}
	}
    
	/// <summary>
	/// The smallest variant, with only CST and indSN.
	/// </summary>
	public class CTeICMSSN400VO : XmlDataBaseClass
    {
        public string CST = String.Empty;
        public string indSN = String.Empty;
        
        public CTeICMSSN400VO()
		{
			
		}
	}
    
	/// <summary>
	/// A flat group of seven strings written in the order shown, with no nested objects.
	/// </summary>
	public class CTeICMSUFFim400VO : XmlDataBaseClass
    {
        public string vBCUFFim = String.Empty;
        public string pFCPUFFim = String.Empty;
        public string pICMSUFFim = String.Empty;
        public string pICMSInter = String.Empty;
        public string vFCPUFFim = String.Empty;
        public string vICMSUFFim = String.Empty;
        public string vICMSUFIni = String.Empty;
        
         public CTeICMSUFFim400VO()
		{
			
		}
	}
    
	/// <summary>
	/// gIBSCBS and gEstornoCred are declared before CST, so when set they are written ahead of CST,
	/// cClassTrib and indDoacao.
	/// </summary>
	public class CTeIBSCBS400VO : XmlDataBaseClass
    {
		public CTegIBSCBS400VO gIBSCBS;
		public CTegEstornoCred400VO gEstornoCred;
        public string CST = String.Empty;
        public string cClassTrib = String.Empty;
        public string indDoacao = String.Empty;
        
         public CTeIBSCBS400VO()
		{
			
		}
	}
    
	public class CTegEstornoCred400VO : XmlDataBaseClass
    {
        public string vIBSEstCred = String.Empty;
        public string vCBSEstCred = String.Empty;
        
     public CTegEstornoCred400VO()
		{
			
		}
	}
    
	/// <summary>
	/// The five nested groups start null and are written first when assigned; vBC and vIBS always
	/// follow them.
	/// </summary>
	public class CTegIBSCBS400VO : XmlDataBaseClass
    {
		public CTegIBSUF400VO gIBSUF;
		public CTegIBSMun400VO gIBSMun;
		public CTegCBS400VO gCBS;
		public CTegTribRegular400VO gTribRegular;
		public CTegTribCompraGov400VO gTribCompraGov;
        public string vBC = String.Empty;
        public string vIBS = String.Empty;
        
    public CTegIBSCBS400VO()
		{
			
		}
	}
    
	/// <summary>
	/// Shares CTegDevTrib400VO and CTegRed400VO with the municipal and CBS groups, while its gDif
	/// has a type of its own.
	/// </summary>
	public class CTegIBSUF400VO : XmlDataBaseClass
    {
		public CTegIBSUFgDif400VO gDif;
		public CTegDevTrib400VO gDevTrib;
		public CTegRed400VO gRed;
        public string pIBSUF = String.Empty;
        public string vIBSUF = String.Empty;
        
    public CTegIBSUF400VO()
		{
			
		}
	}
    
	/// <summary>
	/// Its fields match CTegIBSMungDif400VO and CTegCBSgDif400VO, but the three are distinct types
	/// and cannot be swapped in assignments.
	/// </summary>
	public class CTegIBSUFgDif400VO : XmlDataBaseClass
    {
        public string pDif = String.Empty;
        public string vDif = String.Empty;
        
     public CTegIBSUFgDif400VO()
		{
			
		}
	}
    
	/// <summary>
	/// Reused in three parents, so an edit here changes the gDevTrib output of IBSUF, IBSMun and
	/// CBS at the same time.
	/// </summary>
	public class CTegDevTrib400VO : XmlDataBaseClass
    {
        public string vDevTrib = String.Empty;
        public string pDevTrib = String.Empty;
        
    public CTegDevTrib400VO()
		{
			
		}
	}
    
	/// <summary>
	/// Also shared by the same three parents as their gRed element.
	/// </summary>
	public class CTegRed400VO : XmlDataBaseClass
    {
        public string pRedAliq = String.Empty;
        public string pAliqEfet = String.Empty;
        
   public CTegRed400VO()
		{
			
		}
	}
    
	public class CTegIBSMun400VO : XmlDataBaseClass
    {
		public CTegIBSMungDif400VO gDif;
		public CTegDevTrib400VO gDevTrib;
		public CTegRed400VO gRed;
        public string pIBSMun = String.Empty;
        public string vIBSMun = String.Empty;
        
   public CTegIBSMun400VO()
		{
			
		}
	}
    
	public class CTegIBSMungDif400VO : XmlDataBaseClass
    {
        public string pDif = String.Empty;
        public string vDif = String.Empty;
        
    public CTegIBSMungDif400VO()
		{
			
		}
	}
    
	/// <summary>
	/// Like the UF and municipal groups, with one extra nested group, gALCZFMCBS, before the rate
	/// and amount strings.
	/// </summary>
	public class CTegCBS400VO : XmlDataBaseClass
    {
		public CTegCBSgDif400VO gDif;
		public CTegDevTrib400VO gDevTrib;
		public CTegRed400VO gRed;
		public CTegCBSgALCZFMCBS400VO gALCZFMCBS;
        public string pCBS = String.Empty;
        public string vCBS = String.Empty;
        
    public CTegCBS400VO()
		{
			
		}
	}
    
	public class CTegCBSgALCZFMCBS400VO : XmlDataBaseClass
    {
        public string pAliqEfetRegCBS = String.Empty;
        public string vTribRegCBS = String.Empty;
        
    public CTegCBSgALCZFMCBS400VO()
		{
			
		}
	}
    
	public class CTegCBSgDif400VO : XmlDataBaseClass
    {
        public string pDif = String.Empty;
        public string vDif = String.Empty;
        
     public CTegCBSgDif400VO()
		{
			
		}
	}
    
	/// <summary>
	/// Eight flat strings; the suffixes UF, Mun and CBS keep the three rate and amount pairs in
	/// separate elements.
	/// </summary>
	public class CTegTribRegular400VO : XmlDataBaseClass
    {
        public string CSTReg = String.Empty;
        public string cClassTribReg = String.Empty;
        public string pAliqEfetRegIBSUF = String.Empty;
        public string vTribRegIBSUF = String.Empty;
        public string pAliqEfetRegIBSMun = String.Empty;
        public string vTribRegIBSMun = String.Empty;
        public string pAliqEfetRegCBS = String.Empty;
        public string vTribRegCBS = String.Empty;
        
    public CTegTribRegular400VO()
		{
			
		}
	}
    
	/// <summary>
	/// Same three-way split as CTegTribRegular400VO, but without the CST and class-code fields.
	/// </summary>
	public class CTegTribCompraGov400VO : XmlDataBaseClass
    {
        public string pAliqIBSUF = String.Empty;
        public string vTribIBSUF = String.Empty;
        public string pAliqIBSMun = String.Empty;
        public string vTribIBSMun = String.Empty;
        public string pAliqCBS = String.Empty;
        public string vTribCBS = String.Empty;
        public CTegTribCompraGov400VO()
		{
			
		}
	}
    
	public class CTePgtoVinc400VO : XmlDataBaseClass
    {
        /// <summary>
        /// Each CTePgtoVincPgto400VO entry is written as a repeated pgto element directly under
        /// this group.
        /// </summary>
        [XmlElement(ElementName = "pgto", Type = typeof(CTePgtoVincPgto400VO))]
        public ArrayList pgto = new ArrayList();
        
        public CTePgtoVinc400VO()
		{
			
		}
	}
    
    public class CTePgtoVincPgto400VO : XmlDataBaseClass
    {
        /// <summary>
        /// nPag and idTransacao are attributes of each pgto element, while the other three fields
        /// are child elements.
        /// </summary>
        [XmlAttribute(AttributeName = "nPag")]
        public string nPag = String.Empty;
        [XmlAttribute(AttributeName = "idTransacao")]
        public string idTransacao = String.Empty;
        public string tpMeioPgto = String.Empty;
        public string CNPJReceb = String.Empty;
        public string CNPJBasePSP = String.Empty;
        
        public CTePgtoVincPgto400VO()
		{
			
		}
	}
    
    /// <summary>
    /// Three totals kept as strings; nothing here sums the detail values to fill them.
    /// </summary>
    public class CTeTotal400VO : XmlDataBaseClass
    {
        public string vTPrest = String.Empty;
        public string vTRec = String.Empty;
        public string vTotDFe = String.Empty;
        
        public CTeTotal400VO()
		{
			
		}
	}
    
	public class CTeInfCteAutXml400VO : XmlDataBaseClass
    {
        /// <summary>
        /// These start null rather than empty, so only the one assigned appears in the output; if
        /// both are set, both are written.
        /// </summary>
        public string CNPJ;
        public string CPF;
        
        public CTeInfCteAutXml400VO()
		{
			
		}
	}
    
	public class CTeInfCteInfRespTec400VO : XmlDataBaseClass
    {
        /// <summary>
        /// All six start null, so each element appears only once a value has been assigned.
        /// </summary>
        public string CNPJ;
        public string xContato;
        public string email;
        public string fone;
        public string idCSRT;
        public string hashCSRT;
        
        public CTeInfCteInfRespTec400VO()
		{
			
		}
	}
    
	public class CTeSimpInfCTeSupl400VO : XmlDataBaseClass
    {
        [XmlElement(ElementName = "qrCodCTe")]
        public string qrCodCTe;
        
        public CTeSimpInfCTeSupl400VO()
		{
			
		}
	}
    
    public class CTeSimpOriginalDocument400VO : XmlDataBaseClass
    {
    /// <summary>
    /// Party fields with empty defaults, followed by a list that the serializer treats differently
    /// from the tagged lists above.
    /// </summary>
    public string CNPJ = String.Empty;
        public string CPF = String.Empty;
        public string IE = String.Empty;
        public string UF = String.Empty;
        public string xNome = String.Empty;
        /// <summary>
        /// Without an XmlElement attribute this list is not flattened; the serializer writes it
        /// under an idDocAnt wrapper element.
        /// </summary>
        public ArrayList idDocAnt = new ArrayList();
        
        public CTeSimpOriginalDocument400VO()
        {

        }
    }
    
    /// <summary>
    /// Has no fields of its own, so an instance serializes as an empty element.
    /// </summary>
    public class CTeRoadItem400VO : XmlDataBaseClass
    {           

        public CTeRoadItem400VO()
        {

        }
    }
    
    public class CTeDangerousProductItem400VO : XmlDataBaseClass
    {
        /// <summary>
        /// Starts null, unlike the wrapper in CTeFullDangerousProductItem400VO, which creates this
        /// holder in its field initializer.
        /// </summary>
        public CTePeri400VO peri;

        public CTeDangerousProductItem400VO()
        {

        }
    }
    
    public class CTeWayWaterItem400VO : XmlDataBaseClass
    {
        public CTeDetCont400VO detCont;

        public CTeWayWaterItem400VO()
        {

        }
    }
    
    /// <summary>
    /// Applies to the class below despite the blank line, setting the root element name when that
    /// type is serialized as a top-level document.
    /// </summary>
    [XmlRoot(ElementName = "procCancCTe400")]

	public class CTeSimpProcCancCTe400VO : XmlDataBaseClass
    {
        /// <summary>
        /// <cancCTe>type="TCanc"
        /// </summary>
        [XmlElement(ElementName = "cancCTe")]
        public CTeCancCTe400VO cancCTe;
        /// <summary>
        /// <retCancCTe>type="TRetCancCTe"
        /// </summary>
        [XmlElement(ElementName = "retCancCTe")]
        public CTeRetCancCTe400VO retCancCTe;
        /// <summary>
        /// Written as an attribute of the root element.
        /// </summary>
        [XmlAttribute(AttributeName = "versao")]
        public string versao = String.Empty;

        public CTeSimpProcCancCTe400VO()
        {
            
        }
    }
    /// <summary>
    /// Tipo Pedido de Cancelamento de CT-e
    /// </summary>
    public class CTeCancCTe400VO : XmlDataBaseClass
    {
        /// <summary>
        /// Informações de Cancelamento da CT-e
        /// </summary>
        [XmlElement(ElementName = "infCanc")]
        public CTeInfCanc400VO infCanc;
        [XmlAttribute(AttributeName = "versao")]
        public string versao = String.Empty;

        public CTeCancCTe400VO()
        {
            
        }
    }
    /// <summary>
    /// Tipo Pedido de Cancelamento de CT-e
    /// </summary>
    public class CTeInfCanc400VO : XmlDataBaseClass
    { 
        /// <summary>
        /// The Id attribute goes on infCanc, while tpAmb and the rest are written as its child
        /// elements.
        /// </summary>
        [XmlAttribute(AttributeName = "Id")]
        public string Id = String.Empty;
        /// <summary>
        /// Identificação do Ambiente
        /// 1 - Produção 2 - Homologação
        /// </summary>
        public string tpAmb = String.Empty;
        /// <summary>
        /// No summary is given for xServ; it is written between tpAmb and chCTe.
        /// </summary>
        public string xServ = String.Empty;
        /// <summary>
        /// Informar a chave de acesso da CT-e
        /// </summary>
        public string chCTe = String.Empty;
        /// <summary>
        /// Informar o número do Protocolo de CT-e
        /// </summary>
        public string nProt = String.Empty;
        /// <summary>
        /// Informar a justificativa do cancelamento
        /// </summary>
        public string xJust = String.Empty;

        public CTeInfCanc400VO()
        {
            
        }
    }
    /// <summary>
    /// Tipo Resultado do Cancelamento de CT-e
    /// </summary>
    public class CTeRetCancCTe400VO : XmlDataBaseClass
    {        
        /// <summary>
        /// Informações do resultado do cancelamento de CT-e
        /// </summary>
        [XmlElement(ElementName = "infCanc")]
        public CTeInfRetCanc400VO infCanc;
        [XmlAttribute(AttributeName = "versao")]
        public string versao = String.Empty;

        public CTeRetCancCTe400VO()
        {
           
        }
    }
    /// <summary>
    /// Tipo Dados do Cancelamento de CT-e
    /// </summary>
    public class CTeInfRetCanc400VO : XmlDataBaseClass
    {        
        /// <summary>
        /// Written as an attribute of the result's infCanc element.
        /// </summary>
        [XmlAttribute(AttributeName = "Id")]
        public string Id = String.Empty;
        /// <summary>
        /// Identificação do Ambiente
        /// 1 - Produção 2 - Homologação
        /// </summary>
        public string tpAmb = String.Empty;
        /// <summary>
        /// Código da UF que atendeu a solicitação
        /// </summary>
        public string cUF = String.Empty;
        /// <summary>
        /// Versão do Aplicativo
        /// </summary>
        public string verAplic = String.Empty;
        /// <summary>
        /// Código do Status
        /// </summary>
        public string cStat = String.Empty;
        /// <summary>
        /// Descrição do Status
        /// </summary>
        public string xMotivo = String.Empty;
        /// <summary>
        /// Chave de acesso da CT-e
        /// </summary>
        public string chCTe = String.Empty;
        /// <summary>
        /// Data e Hora do Evento no formato AAAA-MM-DDTHH:MM:SSTZD (UTC)
        /// </summary>
        public string dhRecbto = String.Empty;
        /// <summary>
        /// Número do Protocolo de Status
        /// </summary>
        public string nProt = String.Empty;

        public CTeInfRetCanc400VO()
        {
            
        }
    }
    
    /// <summary>
    /// Sets the root element name for this type; the CTe field is written as CTeSimp, so the field
    /// name and the element name differ.
    /// </summary>
    [XmlRoot(ElementName = "cteSimpProc")]
    
	public class CTeSimpProcCTe400VO : XmlDataBaseClass
    {
    	/// <summary>
        /// TCte Leiaute do CT-e
        /// </summary>
        [XmlElement(ElementName = "CTeSimp")]
		public CTeCTe400VO CTe;
		/// <summary>
        /// TProtCTe Leiaute do Protocolo de status do CT-e
        /// </summary>
        [XmlElement(ElementName = "protCTe")]
		public CTeProtCTe400VO protCTe;
        
        public CTeSimpProcCTe400VO()
        {


        }

    }

    public class CTeCTe400VO : XmlDataBaseClass
    {
    	/// <summary>
        /// Informações do CT-e
        /// </summary>
        [XmlElement(ElementName = "infCte")]
		public CTeSimpInfCTe400VO infCte;
		/// <summary>
        /// Informações suplementares do CT-e
        /// </summary>
        [XmlElement(ElementName = "infCTeSupl")]
		public CTeSimpInfCTeSupl400VO infCTeSupl;
        
        public CTeCTe400VO()
        {
            
        }
    }

    public class CTeProtCTe400VO : XmlDataBaseClass
    {        
        /// <summary>
        /// infProt is declared before infFisco, so the protocol data comes first; infFisco starts
        /// null and is omitted unless assigned.
        /// </summary>
        [XmlElement(ElementName = "infProt")]
        public CTeInfProt400VO infProt;
        [XmlElement(ElementName = "infFisco")]
        public CTeInfFisco400VO infFisco;
        
        /// <summary>
        /// The versao attribute is written on the protCTe element itself.
        /// </summary>
        [XmlAttribute(AttributeName = "versao")]
        public string versao = String.Empty;

        public CTeProtCTe400VO()
        {
           
        }
    }

    public class CTeInfFisco400VO : XmlDataBaseClass
    {           
		/// <summary>
		/// Both fields default to empty, so an assigned infFisco always writes both cMsg and xMsg.
		/// </summary>
		public string cMsg = String.Empty;
		public string xMsg = String.Empty;
        
        public CTeInfFisco400VO()
        {
           
        }
    }
    
    /// <summary>
    /// Tipo Dados do protocolo de status
    /// </summary>
    public class CTeInfProt400VO : XmlDataBaseClass
    {  
        /// <summary>
        /// The Id attribute goes on infProt, and the nine fields below it are child elements.
        /// </summary>
        [XmlAttribute(AttributeName = "Id")]
        public string Id = String.Empty;
        /// <summary>
        /// Identificação do Ambiente
        /// </summary>
        public string tpAmb = String.Empty;
        /// <summary>
        /// Versão do Aplicativo que processou a CTe
        /// </summary>
        public string verAplic = String.Empty;
        /// <summary>
        /// Chave de acesso da CTe, compostos por: UF do emitente,AAMM da emissão da CTe, CNPJ do emitente, modelo, série, número e código numérico
        /// </summary>
        public string chCTe = String.Empty;
        /// <summary>
        /// Data e hora de processamento no formato AAAA-MM-DDTHH:MM:SS TZD (UTC)
        /// </summary>
        public string dhRecbto = String.Empty;
        /// <summary>
        /// Número do protocolo de status da CTe.
        /// </summary>
        public string nProt = String.Empty;
        /// <summary>
        /// Digest Value da CTe processada.
        /// Utilizado para conferir a integridade da CTe original
        /// </summary>
        public string digVal = String.Empty;
        /// <summary>
        /// Código do status do retorno
        /// </summary>
        public string cStat = String.Empty;
        /// <summary>
        /// Descrição literal do status do serviço solicitado.
        /// </summary>
        public string xMotivo = String.Empty;

        public CTeInfProt400VO()
        {
           
        }
    }

    public class CTeSimpFullOriginalDocument400VO : XmlDataBaseClass
    {        
        /// <summary>
        /// Created in the initializer, so a new wrapper never has a null OriginalDocument unless it
        /// is reassigned.
        /// </summary>
        public CTeSimpOriginalDocument400VO OriginalDocument = new CTeSimpOriginalDocument400VO();
        /// <summary>
        /// Untyped and without an XmlElement attribute, so nothing here limits what the list holds;
        /// when serialized, it is written inside an Additionals wrapper element.
        /// </summary>
        public ArrayList Additionals = new ArrayList();
            

        public CTeSimpFullOriginalDocument400VO()
        {

        }
    }

    public class CTeFullRoadItem400VO : XmlDataBaseClass
    {        
        /// <summary>
        /// Created eagerly like OriginalDocument, so callers can use RoadItem straight away without
        /// a null check.
        /// </summary>
        public CTeRoadItem400VO RoadItem = new CTeRoadItem400VO();
        public ArrayList Additionals = new ArrayList();


        public CTeFullRoadItem400VO()
        {

        }
    }

    public class CTeFullDangerousProductItem400VO : XmlDataBaseClass
    {        
        /// <summary>
        /// Eagerly created, although the peri field inside it still starts null.
        /// </summary>
        public CTeDangerousProductItem400VO DangerousProductItem = new CTeDangerousProductItem400VO();


        public CTeFullDangerousProductItem400VO()
        {

        }
    }

    public class CTeFullWayWaterItem400VO : XmlDataBaseClass
    {        
        /// <summary>
        /// Eagerly created, although the detCont field inside it still starts null.
        /// </summary>
        public CTeWayWaterItem400VO WayWaterItem = new CTeWayWaterItem400VO();


        public CTeFullWayWaterItem400VO()
        {

        }
    }

    /// <summary>
    /// Flat taker record that keeps the address fields inline instead of in a nested object; it has
    /// no XmlElement attributes, so element names match the field names, underscores included.
    /// </summary>
    public class CTeSimpTomador400VO : XmlDataBaseClass
    {
        public string toma = String.Empty;
        public string xNome = String.Empty;
        public string CNPJ = String.Empty;
        public string CPF = String.Empty;
        /// <summary>
        /// A separate pair from CNPJ and CPF; both pairs default to empty, and nothing in this
        /// class links them.
        /// </summary>
        public string CNPJ_COLD = String.Empty;
        public string CPF_COLD = String.Empty;
        public string IE = String.Empty;
        public string xFant = String.Empty;
        public string fone = String.Empty;
        public string email = String.Empty;
        /// <summary>
        /// endereco and enderecoLogradouro are stored separately from xLgr, nro and xBairro below;
        /// nothing here builds one from the others.
        /// </summary>
        public string endereco = String.Empty;
        public string enderecoLogradouro = String.Empty;
        public string xCpl = String.Empty;
        public string cMun = String.Empty;
        public string xMun = String.Empty;
        public string UF = String.Empty;
        public string cPais = String.Empty;
        public string CEP = String.Empty;
        public string xPais = String.Empty;
        /// <summary>
        /// string.Empty here is the same value as String.Empty used elsewhere.
        /// </summary>
        public string xBairro = string.Empty;
        public string nro = string.Empty;
        public string xLgr = string.Empty;

        public CTeSimpTomador400VO()
        {

        }
    }
}
