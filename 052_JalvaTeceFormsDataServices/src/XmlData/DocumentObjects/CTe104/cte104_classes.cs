/*
 * Models a transport document as a tree of plain data objects that XmlSerializer reads and writes.
 * CTeInfCTe104VO sits at the top with one object per section, and each class below fills one
 * branch. Every class derives from XmlDataBaseClass and has a public parameterless constructor,
 * which the serializer uses to build each node while reading. Scalar values are all strings set to
 * string.Empty, so an element missing from the input leaves an empty string, and an unfilled value
 * is still written as an empty element. Child objects other than the two wrapper items start null
 * and are left out of the output until assigned, while repeating children sit in ArrayList fields
 * whose XmlElement Type names the item type each list may hold.
 */
using System;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe104
{
	/// <summary>
	/// Wrapper whose one field is created eagerly, so PrestSupplementedItem is never null right
	/// after construction; lacking an XmlElement attribute, it is written as an element named
	/// PrestSupplementedItem.
	/// </summary>
	public class CTeFullPrestSupplementedItem104VO : XmlDataBaseClass
	{
		public CTePrestSupplementedItem104VO PrestSupplementedItem = new CTePrestSupplementedItem104VO();

		public CTeFullPrestSupplementedItem104VO()
		{
		}


	}

	/// <summary>
	/// Same wrapper pattern for WayWaterItem: the item exists from construction, so callers can set
	/// its fields without creating it first.
	/// </summary>
	public class CTeFullWayWaterItem104VO : XmlDataBaseClass
	{
		public CTeWayWaterItem104VO WayWaterItem = new CTeWayWaterItem104VO();

		public CTeFullWayWaterItem104VO()
		{
		}


	}


	/// <summary>
	/// Fields are written in declaration order, so sections come out as ide, compl, emit, rem,
	/// exped, receb, dest, vPrest, imp, infCTeNorm, infCteAnu and then every infCteComp item;
	/// unassigned sections are skipped.
	/// </summary>
	public class CTeInfCTe104VO : XmlDataBaseClass
	{
		[XmlElement(ElementName = "ide")]
		public CTeIDE104VO ide;

		[XmlElement(ElementName = "compl")]
		public CTeCompl104VO compl;

		[XmlElement(ElementName = "emit")]
		public CTeEmit104VO emit;

		[XmlElement(ElementName = "rem")]
		public CTeRem104VO rem;

		[XmlElement(ElementName = "exped")]
		public CTeExped104VO exped;

		[XmlElement(ElementName = "receb")]
		public CTeReceb104VO receb;

		[XmlElement(ElementName = "dest")]
		public CTeDest104VO dest;

		[XmlElement(ElementName = "vPrest")]
		public CTeVPrest104VO vPrest;

		[XmlElement(ElementName = "imp")]
		public CTeImp104VO imp;

		/// <summary>
		/// ElementName must match the XML exactly, case included: infCTeNorm here and infCteAnu
		/// below differ in the case of Te, and editing either string leaves the field null when
		/// existing documents are read.
		/// </summary>
		[XmlElement(ElementName = "infCTeNorm")]
		public CTeInfCTeNorm104VO infCTeNorm;

		[XmlElement(ElementName = "infCteAnu")]
		public CTeInfCteAnu104VO infCteAnu;

		/// <summary>
		/// Attributes of this element itself; because they start as string.Empty rather than null,
		/// both are written even when unset, as empty attribute values.
		/// </summary>
		[XmlAttribute(AttributeName = "versao")]
		public string versao = string.Empty;

		[XmlAttribute(AttributeName = "Id")]
		public string Id = string.Empty;

		/// <summary>
		/// Each item becomes its own infCteComp element directly under this node, with no wrapper
		/// around the list, and reading adds one CTeInfCTeComp104VO per such element in document
		/// order. With IsNullable=false a null entry produces no element, and an item of any other
		/// type makes serialization throw.
		/// </summary>
		[XmlElement(ElementName = "infCteComp", Type = typeof(CTeInfCTeComp104VO), IsNullable=false)]
		public ArrayList infCteComp = new ArrayList();

		public CTeInfCTe104VO()
		{
		}


	}

	/// <summary>
	/// Shared address shape used for enderToma, enderReme, enderExped, enderReceb and enderDest, so
	/// adding, removing or reordering a field here changes all five outputs; with no attributes,
	/// each element takes its field's name.
	/// </summary>
	public class CTeEndereco104VO : XmlDataBaseClass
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
		public string enderecoLogradouro = string.Empty;

		public CTeEndereco104VO()
		{
		}


	}

	public class CTeIDE104VO : XmlDataBaseClass
	{
		/// <summary>
		/// Neither is created here. Whichever the caller assigns is written as toma03 or toma4,
		/// ahead of the strings because these two are declared first, and a null one produces no
		/// element.
		/// </summary>
		public CTeToma03104VO toma03;
		public CTeToma4104VO toma4;
		/// <summary>
		/// Each string below is written on every serialization unless set to null, as an empty
		/// element when unset, so the output lists all of them in this order.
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
		public string cMunEnv = string.Empty;
		public string xMunEnv = string.Empty;
		public string UFEnv = string.Empty;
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
		public string dhCont = string.Empty;
		public string xJust = string.Empty;
		public string nProt = string.Empty;
		public string nProtCold = string.Empty;
		public string msgRePrint = string.Empty;

		public CTeIDE104VO()
		{
		}


	}

	/// <summary>
	/// Single-field form holding only toma, with no party data or address.
	/// </summary>
	public class CTeToma03104VO : XmlDataBaseClass
	{
		public string toma = string.Empty;

		public CTeToma03104VO()
		{
		}


	}

	/// <summary>
	/// enderToma is declared first, so its address comes before toma and the identifiers in the
	/// output. CNPJ and CPF both start empty and both are written, so whichever identifier is not
	/// filled still appears as an empty element.
	/// </summary>
	public class CTeToma4104VO : XmlDataBaseClass
	{
		[XmlElement(ElementName = "enderToma")]
		public CTeEndereco104VO enderToma;
		public string toma = string.Empty;
		public string CNPJ = string.Empty;
		public string CPF = string.Empty;
		public string IE = string.Empty;
		public string xNome = string.Empty;
		public string xFant = string.Empty;
		public string fone = string.Empty;
		public string email = string.Empty;

		public CTeToma4104VO()
		{
		}


	}

	/// <summary>
	/// fluxo and Entrega start null and appear only if assigned. ObsCont and ObsFisco items come
	/// after xObs as repeated elements without a wrapper, with every ObsCont entry before any
	/// ObsFisco entry.
	/// </summary>
	public class CTeCompl104VO : XmlDataBaseClass
	{
		[XmlElement(ElementName = "fluxo")]
		public CTeFluxo104VO fluxo;
		[XmlElement(ElementName = "Entrega")]
		public CTeEntrega104VO Entrega;
		public string xCaracAd = string.Empty;
		public string xCaracSer = string.Empty;
		public string xEmi = string.Empty;
		public string origCalc = string.Empty;
		public string destCalc = string.Empty;
		public string xObs = string.Empty;
		[XmlElement(ElementName = "ObsCont", Type = typeof(CTeObsCont104VO))]
		public ArrayList ObsCont = new ArrayList();
		[XmlElement(ElementName = "ObsFisco", Type = typeof(CTeObsFisco104VO))]
		public ArrayList ObsFisco = new ArrayList();

		public CTeCompl104VO()
		{
		}


	}

	/// <summary>
	/// The pass list is declared between xOrig and xDest, so each CTePass104VO item is written
	/// after xOrig and before xDest; moving the field moves those elements.
	/// </summary>
	public class CTeFluxo104VO : XmlDataBaseClass
	{
		public string xOrig = string.Empty;
		[XmlElement(ElementName = "pass", Type = typeof(CTePass104VO))]
		public ArrayList pass = new ArrayList();
		public string xDest = string.Empty;
		public string xRota = string.Empty;

		public CTeFluxo104VO()
		{
		}


	}

	public class CTePass104VO : XmlDataBaseClass
	{
		public string xPass = string.Empty;

		public CTePass104VO()
		{
		}


	}

	/// <summary>
	/// Six optional delivery forms, none created by the constructor. Each one the caller assigns is
	/// written, in this order, and the class keeps no rule about how many are set.
	/// </summary>
	public class CTeEntrega104VO : XmlDataBaseClass
	{
		[XmlElement(ElementName = "semData")]
		public CTeSemData104VO semData;
		[XmlElement(ElementName = "comData")]
		public CTeComData104VO comData;
		[XmlElement(ElementName = "noPeriodo")]
		public CTeNoPeriodo104VO noPeriodo;
		[XmlElement(ElementName = "semHora")]
		public CTeSemHora104VO semHora;
		[XmlElement(ElementName = "comHora")]
		public CTeComHora104VO comHora;
		[XmlElement(ElementName = "noInter")]
		public CTeNoInter104VO noInter;

		public CTeEntrega104VO()
		{
		}


	}

	/// <summary>
	/// Date forms all carry tpPer and add only what they need: nothing here, dProg for
	/// CTeComData104VO, dIni and dFim for CTeNoPeriodo104VO.
	/// </summary>
	public class CTeSemData104VO : XmlDataBaseClass
	{
		public string tpPer = string.Empty;

		public CTeSemData104VO()
		{
		}


	}

	public class CTeComData104VO : XmlDataBaseClass
	{
		public string tpPer = string.Empty;
		public string dProg = string.Empty;

		public CTeComData104VO()
		{
		}


	}

	public class CTeNoPeriodo104VO : XmlDataBaseClass
	{
		public string tpPer = string.Empty;
		public string dIni = string.Empty;
		public string dFim = string.Empty;

		public CTeNoPeriodo104VO()
		{
		}


	}

	/// <summary>
	/// Time forms mirror the date forms with tpHor: nothing more here, hProg for CTeComHora104VO,
	/// hIni and hFim for CTeNoInter104VO.
	/// </summary>
	public class CTeSemHora104VO : XmlDataBaseClass
	{
		public string tpHor = string.Empty;

		public CTeSemHora104VO()
		{
		}


	}

	public class CTeComHora104VO : XmlDataBaseClass
	{
		public string tpHor = string.Empty;
		public string hProg = string.Empty;

		public CTeComHora104VO()
		{
		}


	}

	public class CTeNoInter104VO : XmlDataBaseClass
	{
		public string tpHor = string.Empty;
		public string hIni = string.Empty;
		public string hFim = string.Empty;

		public CTeNoInter104VO()
		{
		}


	}

	/// <summary>
	/// xCampo is written as an attribute and xTexto as a child element. For example, xCampo A with
	/// xTexto B gives an ObsCont element carrying xCampo="A" and holding an xTexto child with text
	/// B.
	/// </summary>
	public class CTeObsCont104VO : XmlDataBaseClass
	{
		[XmlAttribute(AttributeName = "xCampo")]
		public string xCampo = string.Empty;
		public string xTexto = string.Empty;

		public CTeObsCont104VO()
		{
		}


	}

	/// <summary>
	/// Same shape as CTeObsCont104VO but a separate type, because the ObsFisco list in
	/// CTeCompl104VO names this type as its item type and would reject the other.
	/// </summary>
	public class CTeObsFisco104VO : XmlDataBaseClass
	{
		[XmlAttribute(AttributeName = "xCampo")]
		public string xCampo = string.Empty;
		public string xTexto = string.Empty;

		public CTeObsFisco104VO()
		{
		}


	}

	/// <summary>
	/// Uses CTeEnderEmit104VO instead of the shared CTeEndereco104VO, so the issuer address has its
	/// own field set.
	/// </summary>
	public class CTeEmit104VO : XmlDataBaseClass
	{
		[XmlElement(ElementName = "enderEmit")]
		public CTeEnderEmit104VO enderEmit;
		public string CNPJ = string.Empty;
		public string IE = string.Empty;
		public string xNome = string.Empty;
		public string xFant = string.Empty;

		public CTeEmit104VO()
		{
		}


	}

	/// <summary>
	/// Compared with CTeEndereco104VO it has no cPais or xPais and adds fone between UF and
	/// endereco.
	/// </summary>
	public class CTeEnderEmit104VO : XmlDataBaseClass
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
		public string endereco = string.Empty;
		public string enderecoLogradouro = string.Empty;

		public CTeEnderEmit104VO()
		{
		}


	}

	/// <summary>
	/// Each document list is written whole before the next one. Output therefore holds every infNF
	/// item, then every infNFe, then every infOutros, whatever order the caller added them in
	/// across the lists.
	/// </summary>
	public class CTeRem104VO : XmlDataBaseClass
	{
		[XmlElement(ElementName = "enderReme")]
		public CTeEndereco104VO enderReme;
		public string CNPJ_COLD = string.Empty;
		public string CPF_COLD = string.Empty;
		public string CNPJ = string.Empty;
		public string CPF = string.Empty;
		public string IE = string.Empty;
		public string xNome = string.Empty;
		public string xFant = string.Empty;
		public string fone = string.Empty;
		public string email = string.Empty;
		[XmlElement(ElementName = "infNF", Type = typeof(CTeInfNF104VO))]
		public ArrayList infNF = new ArrayList();
		[XmlElement(ElementName = "infNFe", Type = typeof(CTeInfNFe104VO))]
		public ArrayList infNFe = new ArrayList();
		[XmlElement(ElementName = "infOutros", Type = typeof(CTeInfOutros104VO))]
		public ArrayList infOutros = new ArrayList();

		public CTeRem104VO()
		{
		}


	}

	/// <summary>
	/// Amounts, dates and weights are plain strings, so no number or date formatting happens here:
	/// the text assigned is the text written. locRet has no attribute and is written as a locRet
	/// element when assigned.
	/// </summary>
	public class CTeInfNF104VO : XmlDataBaseClass
	{
		public CTeEndReEnt104VO locRet;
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

		public string tpDoc = string.Empty;

		public CTeInfNF104VO()
		{
		}


	}

	/// <summary>
	/// Flat address with name and identifiers, used for locRet in CTeInfNF104VO and locEnt in
	/// CTeDest104VO; unlike CTeEndereco104VO it has no CEP or country fields.
	/// </summary>
	public class CTeEndReEnt104VO : XmlDataBaseClass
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

		public CTeEndReEnt104VO()
		{
		}


	}

	/// <summary>
	/// Identified by chave rather than by the mod, serie and nDoc fields that CTeInfNF104VO
	/// carries.
	/// </summary>
	public class CTeInfNFe104VO : XmlDataBaseClass
	{
		public string chave = string.Empty;
		public string PIN = string.Empty;

		public string tpDoc = string.Empty;

		public CTeInfNFe104VO()
		{
		}


	}

	public class CTeInfOutros104VO : XmlDataBaseClass
	{
		public string tpDoc = string.Empty;
		public string descOutros = string.Empty;
		public string nDoc = string.Empty;
		public string dEmi = string.Empty;
		public string vDocFisc = string.Empty;

		public CTeInfOutros104VO()
		{
		}


	}

	/// <summary>
	/// CTeExped104VO and CTeReceb104VO carry the same fields in the same order and differ only in
	/// the address element name; unlike CTeRem104VO they have no xFant and no document lists.
	/// </summary>
	public class CTeExped104VO : XmlDataBaseClass
	{
		[XmlElement(ElementName = "enderExped")]
		public CTeEndereco104VO enderExped;
		public string CNPJ_COLD = string.Empty;
		public string CPF_COLD = string.Empty;
		public string CNPJ = string.Empty;
		public string CPF = string.Empty;
		public string IE = string.Empty;
		public string xNome = string.Empty;
		public string fone = string.Empty;
		public string email = string.Empty;

		public CTeExped104VO()
		{
		}


	}

	public class CTeReceb104VO : XmlDataBaseClass
	{
		[XmlElement(ElementName = "enderReceb")]
		public CTeEndereco104VO enderReceb;
		public string CNPJ_COLD = string.Empty;
		public string CPF_COLD = string.Empty;
		public string CNPJ = string.Empty;
		public string CPF = string.Empty;
		public string IE = string.Empty;
		public string xNome = string.Empty;
		public string fone = string.Empty;
		public string email = string.Empty;

		public CTeReceb104VO()
		{
		}


	}

	/// <summary>
	/// enderDest and locEnt are independent optional children: either, both or neither may be
	/// assigned, and only assigned ones are written.
	/// </summary>
	public class CTeDest104VO : XmlDataBaseClass
	{
		[XmlElement(ElementName = "enderDest")]
		public CTeEndereco104VO enderDest;
		[XmlElement(ElementName = "locEnt")]
		public CTeEndReEnt104VO locEnt;
		public string CNPJ_COLD = string.Empty;
		public string CPF_COLD = string.Empty;
		public string CNPJ = string.Empty;
		public string CPF = string.Empty;
		public string IE = string.Empty;
		public string xNome = string.Empty;
		public string fone = string.Empty;
		public string ISUF = string.Empty;
		public string email = string.Empty;

		public CTeDest104VO()
		{
		}


	}

	/// <summary>
	/// Comp items are written after vTPrest and vRec, one Comp element per CTeComp104VO; vTPrest is
	/// not computed from the components here.
	/// </summary>
	public class CTeVPrest104VO : XmlDataBaseClass
	{
		public string vTPrest = string.Empty;
		public string vRec = string.Empty;
		[XmlElement(ElementName = "Comp", Type = typeof(CTeComp104VO))]
		public ArrayList Comp = new ArrayList();

		public CTeVPrest104VO()
		{
		}


	}

	public class CTeComp104VO : XmlDataBaseClass
	{
		public string xNome = string.Empty;
		public string vComp = string.Empty;

		public CTeComp104VO()
		{
		}


	}

	/// <summary>
	/// ICMS starts null, so the tax group is absent from the output until a CTeICMS104VO is
	/// assigned, while vTotTrib and infAdFisco are written even when empty.
	/// </summary>
	public class CTeImp104VO : XmlDataBaseClass
	{
		[XmlElement(ElementName = "ICMS")]
		public CTeICMS104VO ICMS;
		public string vTotTrib = string.Empty;
		public string infAdFisco = string.Empty;

		public CTeImp104VO()
		{
		}


	}

	/// <summary>
	/// Seven optional tax forms. Each assigned one is written inside ICMS in the order below, under
	/// its ElementName, and nothing here limits how many are set.
	/// </summary>
	public class CTeICMS104VO : XmlDataBaseClass
	{
		[XmlElement(ElementName = "ICMS00")]
		public CTeICMS00104VO ICMS00;

		[XmlElement(ElementName = "ICMS20")]
		public CTeICMS20104VO ICMS20;

		[XmlElement(ElementName = "ICMS45")]
		public CTeICMS45104VO ICMS45;

		[XmlElement(ElementName = "ICMS60")]
		public CTeICMS60104VO ICMS60;

		[XmlElement(ElementName = "ICMS90")]
		public CTeICMS90104VO ICMS90;

		[XmlElement(ElementName = "ICMSOutraUF")]
		public CTeICMSOutraUF104VO ICMSOutraUF;

		[XmlElement(ElementName = "ICMSSN")]
		public CTeICMSSN104VO ICMSSN;

		public CTeICMS104VO()
		{
		}


	}

	public class CTeICMS00104VO : XmlDataBaseClass
	{
		public string CST = string.Empty;
		public string vBC = string.Empty;
		public string pICMS = string.Empty;
		public string vICMS = string.Empty;

		public CTeICMS00104VO()
		{
		}


	}

	/// <summary>
	/// Adds pRedBC to the CTeICMS00104VO fields, placed right after CST.
	/// </summary>
	public class CTeICMS20104VO : XmlDataBaseClass
	{
		public string CST = string.Empty;
		public string pRedBC = string.Empty;
		public string vBC = string.Empty;
		public string pICMS = string.Empty;
		public string vICMS = string.Empty;

		public CTeICMS20104VO()
		{
		}


	}

	public class CTeICMS45104VO : XmlDataBaseClass
	{
		public string CST = string.Empty;

		public CTeICMS45104VO()
		{
		}


	}

	public class CTeICMS60104VO : XmlDataBaseClass
	{
		public string CST = string.Empty;
		public string vBCSTRet = string.Empty;
		public string vICMSSTRet = string.Empty;
		public string pICMSSTRet = string.Empty;
		public string vCred = string.Empty;

		public CTeICMS60104VO()
		{
		}


	}

	/// <summary>
	/// Carries the CTeICMS20104VO fields in the same order, plus vCred at the end.
	/// </summary>
	public class CTeICMS90104VO : XmlDataBaseClass
	{
		public string CST = string.Empty;
		public string pRedBC = string.Empty;
		public string vBC = string.Empty;
		public string pICMS = string.Empty;
		public string vICMS = string.Empty;
		public string vCred = string.Empty;

		public CTeICMS90104VO()
		{
		}


	}

	/// <summary>
	/// Fields carry an OutraUF suffix, and since none has an attribute, the suffixed names are the
	/// element names written.
	/// </summary>
	public class CTeICMSOutraUF104VO : XmlDataBaseClass
	{
		public string CST = string.Empty;
		public string pRedBCOutraUF = string.Empty;
		public string vBCOutraUF = string.Empty;
		public string pICMSOutraUF = string.Empty;
		public string vICMSOutraUF = string.Empty;

		public CTeICMSOutraUF104VO()
		{
		}


	}

	public class CTeICMSSN104VO : XmlDataBaseClass
	{
		public string indSN = string.Empty;

		public CTeICMSSN104VO()
		{
		}


	}

	/// <summary>
	/// The four lists come after the single-object sections. Every contQt, seg, peri and veicNovos
	/// item is therefore written after infCteSub, grouped by list in that order.
	/// </summary>
	public class CTeInfCTeNorm104VO : XmlDataBaseClass
	{
		[XmlElement(ElementName = "infCarga")]
		public CTeInfCarga104VO infCarga;

		[XmlElement(ElementName = "docAnt")]
		public CTeDocAnt104VO docAnt;

		[XmlElement(ElementName = "infModal")]
		public CTeInfModal104VO infModal;

		[XmlElement(ElementName = "cobr")]
		public CTeCobr104VO cobr;

		[XmlElement(ElementName = "infCteSub")]
		public CTeInfCteSub104VO infCteSub;

		[XmlElement(ElementName = "contQt", Type = typeof(CTeContQt104VO))]
		public ArrayList contQt = new ArrayList();

		[XmlElement(ElementName = "seg", Type = typeof(CTeSeg104VO))]
		public ArrayList seg = new ArrayList();

		[XmlElement(ElementName = "peri", Type = typeof(CTePeri104VO))]
		public ArrayList peri = new ArrayList();

		[XmlElement(ElementName = "veicNovos", Type = typeof(CTeVeicNovos104VO))]
		public ArrayList veicNovos = new ArrayList();

		public CTeInfCTeNorm104VO()
		{
		}


	}

	/// <summary>
	/// infQ items follow xOutCat, one element per CTeInfQ104VO.
	/// </summary>
	public class CTeInfCarga104VO : XmlDataBaseClass
	{
		public string vCarga = string.Empty;
		public string proPred = string.Empty;
		public string xOutCat = string.Empty;
		[XmlElement(ElementName = "infQ", Type = typeof(CTeInfQ104VO))]
		public ArrayList infQ = new ArrayList();

		public CTeInfCarga104VO()
		{
		}


	}

	public class CTeInfQ104VO : XmlDataBaseClass
	{
		public string cUnid = string.Empty;
		public string tpMed = string.Empty;
		public string qCarga = string.Empty;

		public CTeInfQ104VO()
		{
		}


	}

	/// <summary>
	/// lacContQt is declared between nCont and dPrev, so seal elements appear inside each contQt
	/// after nCont and before dPrev.
	/// </summary>
	public class CTeContQt104VO : XmlDataBaseClass
	{
		public string nCont = string.Empty;
		[XmlElement(ElementName = "lacContQt", Type = typeof(CTeLacContQt104VO))]
		public ArrayList lacContQt = new ArrayList();
		public string dPrev = string.Empty;

		public CTeContQt104VO()
		{
		}


	}

	public class CTeLacContQt104VO : XmlDataBaseClass
	{
		public string nLacre = string.Empty;

		public CTeLacContQt104VO()
		{
		}


	}

	/// <summary>
	/// Earlier documents nest three list levels: emiDocAnt entries, each with idDocAnt entries,
	/// each holding a paper list and an electronic list.
	/// </summary>
	public class CTeDocAnt104VO : XmlDataBaseClass
	{
		[XmlElement(ElementName = "emiDocAnt", Type = typeof(CTeEmiDocAnt104VO))]
		public ArrayList emiDocAnt = new ArrayList();

		public CTeDocAnt104VO()
		{
		}


	}

	public class CTeEmiDocAnt104VO : XmlDataBaseClass
	{
		public string CNPJ = string.Empty;
		public string CPF = string.Empty;
		public string IE = string.Empty;
		public string UF = string.Empty;
		public string xNome = string.Empty;
		[XmlElement(ElementName = "idDocAnt", Type = typeof(CTeIdDocAnt104VO))]
		public ArrayList idDocAnt = new ArrayList();

		public CTeEmiDocAnt104VO()
		{
		}


	}

	/// <summary>
	/// Within one idDocAnt, every idDocAntPap item is written before any idDocAntEle item.
	/// </summary>
	public class CTeIdDocAnt104VO : XmlDataBaseClass
	{
		[XmlElement(ElementName = "idDocAntPap", Type = typeof(CTeIdDocAntPap104VO))]
		public ArrayList idDocAntPap = new ArrayList();
		[XmlElement(ElementName = "idDocAntEle", Type = typeof(CTeIdDocAntEle104VO))]
		public ArrayList idDocAntEle = new ArrayList();

		public CTeIdDocAnt104VO()
		{
		}


	}

	public class CTeIdDocAntPap104VO : XmlDataBaseClass
	{
		public string tpDoc = string.Empty;
		public string serie = string.Empty;
		public string subser = string.Empty;
		public string nDoc = string.Empty;
		public string dEmi = string.Empty;

		public CTeIdDocAntPap104VO()
		{
		}


	}

	public class CTeIdDocAntEle104VO : XmlDataBaseClass
	{
		public string chave = string.Empty;

		public string tpDoc = string.Empty;

		public CTeIdDocAntEle104VO()
		{
		}


	}

	public class CTeSeg104VO : XmlDataBaseClass
	{
		public string respSeg = string.Empty;
		public string xSeg = string.Empty;
		public string nApol = string.Empty;
		public string nAver = string.Empty;
		public string vCarga = string.Empty;

		public CTeSeg104VO()
		{
		}


	}

	/// <summary>
	/// versaoModal is an attribute of infModal and is written even when empty. The five modal
	/// branches start null, and only assigned ones are written.
	/// </summary>
	public class CTeInfModal104VO : XmlDataBaseClass
	{
		[XmlElement(ElementName = "rodo")]
		public CTeRodo104VO rodo;
		[XmlElement(ElementName = "aereo")]
		public CTeAereo104VO aereo;
		[XmlElement(ElementName = "aquav")]
		public CTeAquav104VO aquav;
		[XmlElement(ElementName = "ferrov")]
		public CTeFerrov104VO ferrov;
		[XmlElement(ElementName = "duto")]
		public CTeDuto104VO duto;

		[XmlAttribute(AttributeName = "versaoModal")]
		public string versaoModal = string.Empty;

		public CTeInfModal104VO()
		{
		}


	}

	/// <summary>
	/// The scalars come first, then the five lists, each written whole in the order occ, valePed,
	/// veic, lacRodo, moto.
	/// </summary>
	public class CTeRodo104VO : XmlDataBaseClass
	{
		public string RNTRC = string.Empty;
		public string dPrev = string.Empty;
		public string lota = string.Empty;
		public string CIOT = string.Empty;
		[XmlElement(ElementName = "occ", Type = typeof(CTeOcc104VO))]
		public ArrayList occ = new ArrayList();
		[XmlElement(ElementName = "valePed", Type = typeof(CTeValePed104VO))]
		public ArrayList valePed = new ArrayList();
		[XmlElement(ElementName = "veic", Type = typeof(CTeVeic104VO))]
		public ArrayList veic = new ArrayList();

		[XmlElement(ElementName = "lacRodo", Type = typeof(CTeLacRodo104VO))]
		public ArrayList lacRodo = new ArrayList();

		[XmlElement(ElementName = "moto", Type = typeof(CTeMoto104VO))]
		public ArrayList moto = new ArrayList();

		public CTeRodo104VO()
		{
		}


	}

	public class CTeOcc104VO : XmlDataBaseClass
	{
		[XmlElement(ElementName = "emiOcc")]
		public CTeEmiOcc104VO emiOcc;
		public string serie = string.Empty;
		public string nOcc = string.Empty;
		public string dEmi = string.Empty;

		public CTeOcc104VO()
		{
		}


	}

	public class CTeEmiOcc104VO : XmlDataBaseClass
	{
		public string CNPJ = string.Empty;
		public string cInt = string.Empty;
		public string IE = string.Empty;
		public string UF = string.Empty;
		public string fone = string.Empty;

		public CTeEmiOcc104VO()
		{
		}


	}

	public class CTeValePed104VO : XmlDataBaseClass
	{
		public string CNPJForn = string.Empty;
		public string nCompra = string.Empty;
		public string CNPJPg = string.Empty;

		public CTeValePed104VO()
		{
		}


	}

	/// <summary>
	/// prop starts null and is written first when assigned. tpProp exists both here and in
	/// CTeProp104VO as separate values that this class does not keep in step.
	/// </summary>
	public class CTeVeic104VO : XmlDataBaseClass
	{
		[XmlElement(ElementName = "prop")]
		public CTeProp104VO prop;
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

		public CTeVeic104VO()
		{
		}


	}

	public class CTeProp104VO : XmlDataBaseClass
	{
		public string CPF = string.Empty;
		public string CNPJ = string.Empty;
		public string RNTRC = string.Empty;
		public string xNome = string.Empty;
		public string IE = string.Empty;
		public string UF = string.Empty;
		public string tpProp = string.Empty;

		public CTeProp104VO()
		{
		}


	}

	public class CTeLacRodo104VO : XmlDataBaseClass
	{
		public string nLacre = string.Empty;

		public CTeLacRodo104VO()
		{
		}


	}

	public class CTeMoto104VO : XmlDataBaseClass
	{
		public string xNome = string.Empty;
		public string CPF = string.Empty;

		public CTeMoto104VO()
		{
		}


	}

	/// <summary>
	/// tarifa and natCarga are declared first, so when assigned they are written before nMinu and
	/// the other strings.
	/// </summary>
	public class CTeAereo104VO : XmlDataBaseClass
	{
		[XmlElement(ElementName = "tarifa")]
		public CTeTarifa104VO tarifa;
		[XmlElement(ElementName = "natCarga")]
		public CTeNatCarga104VO natCarga;
		public string nMinu = string.Empty;
		public string nOCA = string.Empty;
		public string dPrev = string.Empty;
		public string xLAgEmi = string.Empty;
		public string IdT = string.Empty;

		public CTeAereo104VO()
		{
		}


	}
}
