/*
 * Describes an XML document tree as plain serializable classes that XmlSerializer can read and
 * write. The tree runs from the nfceProc and procCancNFCe roots down through NFeNFe310VO,
 * NFeInfNFe310VO and their nested parts. XmlElement, XmlAttribute and XmlRoot attributes fix
 * element and attribute names; a field without one of them uses its own field name. Repeated
 * children are ArrayList fields whose XmlElement Type tells the serializer the item class, and
 * they are written as sibling elements with no wrapper. Scalar values are strings that start as
 * string.Empty, while child objects start null: a null child is left out on writing, and an absent
 * one stays null on reading.
 */
using System;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe310
{
	/// <remarks/>
	[Serializable()]
	public class NFeInfNFe310VO : XmlDataBaseClass
	{
		/// <remarks/>
		[XmlElement(ElementName = "ide")]
		public NFeIDE310VO ide;

		/// <remarks/>
		[XmlElement(ElementName = "emit")]
		public NFeEmit310VO emit;
		
		/// <remarks/>
		[XmlElement(ElementName = "avulsa")]
		public NFeAvulsa310VO avulsa;

		/// <remarks/>
		[XmlElement(ElementName = "dest")]
		public NFeDest310VO dest;

		/// <remarks/>
		[XmlElement(ElementName = "retirada")]
		public NFeRetirada310VO retirada;

		/// <remarks/>
		[XmlElement(ElementName = "entrega")]
		public NFeEntrega310VO entrega;

		/// <remarks/>
		[XmlElement(ElementName = "total")]
		public NFeTotal310VO total;

		/// <remarks/>
		[XmlElement(ElementName = "transp")]
		public NFeTransp310VO transp;

		/// <remarks/>
		[XmlElement(ElementName = "cobr")]
		public NFeCobranca310VO cobr;

		/// <remarks/>
		[XmlElement(ElementName = "infAdic")]
		public NFeInfAdic310VO infAdic;

		/// <remarks/>
		[XmlElement(ElementName = "exporta")]
		public NFeExporta310VO exporta;

		/// <remarks/>
		[XmlElement(ElementName = "compra")]
		public NFeCompra310VO compra;

		/// <remarks/>
		[XmlElement(ElementName = "cana")]
		public NFeCana310VO cana;

		/// <remarks/>
		[XmlAttribute(AttributeName = "versao")]
		public string versao = string.Empty;

		/// <remarks/>
		[XmlAttribute(AttributeName = "Id")]
		public string Id = string.Empty;

		/// <remarks/>
		[XmlElement(ElementName = "autXML", Type = typeof(NFeAutXML310VO))]
		public ArrayList autXML = new ArrayList();

		/// <remarks/>
		[XmlElement(ElementName = "det", Type = typeof(NFeDet310VO))]
		public ArrayList det = new ArrayList();

		/// <remarks/>
		[XmlElement(ElementName = "pag", Type = typeof(NFePagamento310VO))]
		public ArrayList pag = new ArrayList();
	}

	/// <remarks/>
	[Serializable()]
	public class NFeEndereco310VO : XmlDataBaseClass
	{
		/// <remarks/>
		public string xLgr = string.Empty;

		/// <remarks/>
		public string nro = string.Empty;

		/// <remarks/>
		public string xCpl = string.Empty;

		/// <remarks/>
		public string xBairro = string.Empty;

		/// <remarks/>
		public string cMun = string.Empty;

		/// <remarks/>
		public string xMun= string.Empty;

		/// <remarks/>
		public string UF = string.Empty;

		/// <remarks/>
		public string CEP = string.Empty;

		/// <remarks/>
		public string cPais = string.Empty;

		/// <remarks/>
		public string xPais = string.Empty;

		/// <remarks/>
		public string fone = string.Empty;
	}

	/// <remarks/>
	[Serializable()]
	public class NFeIDE310VO : XmlDataBaseClass
	{
		/// <remarks/>
		public string cUF = string.Empty;

		/// <remarks/>
		public string cNF = string.Empty;

		/// <remarks/>
		public string natOp = string.Empty;
		
		/// <remarks/>
		public string indPag = string.Empty;
		
		/// <remarks/>
		public string mod = string.Empty;

		/// <remarks/>
		public string serie = string.Empty;

		/// <remarks/>
		public string nNF = string.Empty;

		/// <remarks/>
		public string dhEmi = string.Empty;

		/// <remarks/>
		public string dEmi = string.Empty;

		/// <remarks/>
		public string dhSaiEnt = string.Empty;

		/// <remarks/>
		public string dSaiEnt = string.Empty;

		/// <remarks/>
		public string hSaiEnt = string.Empty;

		/// <remarks/>
		public string tpNF = string.Empty;

		/// <remarks/>
		public string idDest = string.Empty;

		/// <remarks/>
		public string cMunFG = string.Empty;
		
		/// <remarks/>
		public string tpImp = string.Empty;
		
		/// <remarks/>
		public string tpEmis = string.Empty;
		
		/// <remarks/>
		public string cDV = string.Empty;

		/// <remarks/>
		public string tpAmb = string.Empty;

		/// <remarks/>
		public string finNFe = string.Empty;
		
		/// <remarks/>
		public string indFinal = string.Empty;
		
		/// <remarks/>
		public string indPres = string.Empty;

		/// <remarks/>
		public string procEmi = string.Empty; 
		
		/// <remarks/>
		public string verProc = string.Empty;

		/// <remarks/>
		[XmlElement(ElementName = "NFref", Type = typeof(NFRef310VO))]
		public ArrayList NFref = new ArrayList();
		
		/// <remarks/>
		public string dhCont = string.Empty; 
		
		/// <remarks/>
		public string xJust = string.Empty;
	}

	/// <remarks/>
	[Serializable()]
	public class NFRef310VO : XmlDataBaseClass
	{
		/// <remarks/>
		public RefNF310VO refNF;
		
		/// <remarks/>
		public RefNFP310VO refNFP;
		
		/// <remarks/>
		public RefECF310VO refECF;
		
		/// <remarks/>
		public string refNFe = string.Empty;
		
		/// <remarks/>
		public string refCTe = string.Empty;
	}

	/// <remarks/>
	[Serializable()]
	public class RefNF310VO : XmlDataBaseClass
	{
		/// <remarks/>
		public string cUF = string.Empty;

		/// <remarks/>
		public string AAMM = string.Empty;

		/// <remarks/>
		public string CNPJ = string.Empty;

		/// <remarks/>
		public string mod = string.Empty;

		/// <remarks/>
		public string serie = string.Empty;

		/// <remarks/>
		public string nNF = string.Empty;
	}

	/// <remarks/>
	[Serializable()]
	public class RefNFP310VO : XmlDataBaseClass
	{
		/// <remarks/>
		public string cUF = string.Empty;
		
		/// <remarks/>
		public string AAMM = string.Empty;
		
		/// <remarks/>
		public string CNPJ = string.Empty;
		
		/// <remarks/>
		public string CPF = string.Empty;
		
		/// <remarks/>
		public string IE = string.Empty;
		
		/// <remarks/>
		public string mod = string.Empty;
		
		/// <remarks/>
		public string serie = string.Empty;

		/// <remarks/>
		public string nNF = string.Empty;
	}

	/// <remarks/>
	[Serializable()]
	public class RefECF310VO : XmlDataBaseClass
	{
		/// <remarks/>
		public string mod = string.Empty;
		
		/// <remarks/>
		public string nECF = string.Empty;

		/// <remarks/>
		public string nCOO = string.Empty;
	}

	/// <remarks/>
	[Serializable()]
	public class NFeEmit310VO : XmlDataBaseClass
	{
		/// <remarks/>
		public NFeEndereco310VO enderEmit;
		
		/// <remarks/>
		public string CNPJ = string.Empty;
		
		/// <remarks/>
		public string CPF = string.Empty;

		/// <remarks/>
		public string xNome = string.Empty;

		/// <remarks/>
		public string xFant = string.Empty;

		/// <remarks/>
		public string IE = string.Empty;

		/// <remarks/>
		public string IEST = string.Empty;

		/// <remarks/>
		public string IM = string.Empty;
        
		/// <remarks/>
		public string CNAE = string.Empty;
        
		/// <remarks/>
		public string CRT = string.Empty;
	}

	/// <remarks/>
	[Serializable()]
	public class NFeAvulsa310VO : XmlDataBaseClass
	{
		/// <remarks/>
		public string CNPJ = string.Empty;
		
		/// <remarks/>
		public string xOrgao = string.Empty;
		
		/// <remarks/>
		public string matr = string.Empty;
		
		/// <remarks/>
		public string xAgente = string.Empty;
		
		/// <remarks/>
		public string fone = string.Empty;
		
		/// <remarks/>
		public string UF = string.Empty;
		
		/// <remarks/>
		public string nDAR = string.Empty;
		
		/// <remarks/>
		public string dEmi = string.Empty;

		/// <remarks/>
		public string vDAR = string.Empty;
		
		/// <remarks/>
		public string repEmi = string.Empty;
		
		/// <remarks/>
		public string dPag = string.Empty;
	}
	
	/// <remarks/>
	[Serializable()]
	public class NFeDest310VO : XmlDataBaseClass
	{
		/// <remarks/>
		public NFeEndereco310VO enderDest;
		
		/// <remarks/>
		public string CNPJ = string.Empty;
		
		/// <remarks/>
		public string CPF = string.Empty;
		
		/// <remarks/>
		public string idEstrangeiro = string.Empty;
		
		/// <remarks/>
		public string xNome = string.Empty;
        
		/// <remarks/>
		public string indIEDest = string.Empty;
        
		/// <remarks/>
		public string IE = string.Empty;
		
		/// <remarks/>
		public string ISUF = string.Empty;
		
		/// <remarks/>
		public string IM = string.Empty;

		/// <remarks/>
		public string email = string.Empty;
	}

	/// <remarks/>
	[Serializable()]
	public class NFeTLocal310VO : XmlDataBaseClass
	{
		/// <remarks/>
		public string CNPJ = string.Empty;

		/// <remarks/>
		public string CPF = string.Empty;
		
		/// <remarks/>
		public string xLgr = string.Empty;

		/// <remarks/>
		public string nro = string.Empty;
		
		/// <remarks/>
		public string xCpl = string.Empty;
		
		/// <remarks/>
		public string xBairro = string.Empty;

		/// <remarks/>
		public string cMun = string.Empty;
		
		/// <remarks/>
		public string xMun = string.Empty;

		/// <remarks/>
		public string UF = string.Empty;
	}

	/// <remarks/>
	[Serializable()]
	public class NFeRetirada310VO : NFeTLocal310VO
	{}

	/// <remarks/>
	[Serializable()]
	public class NFeEntrega310VO : NFeTLocal310VO
	{}

	/// <remarks/>
	[Serializable()]
	public class NFeAutXML310VO : XmlDataBaseClass
	{
		/// <remarks/>
		public string CNPJ = string.Empty;
		
		/// <remarks/>
		public string CPF = string.Empty;
	}

	/// <remarks/>
	[Serializable()]
	public class NFeTotal310VO : XmlDataBaseClass
	{
		/// <remarks/>
		public NFeICMSTotal310VO ICMSTot;
		
		/// <remarks/>
		public NFeISSQNTotal310VO ISSQNtot;
		
		/// <remarks/>
		public NFeRetTribTotal310VO retTrib;
	}

	/// <remarks/>
	[Serializable()]
	public class NFeICMSTotal310VO : XmlDataBaseClass
	{
		/// <remarks/>
		public string vBC = string.Empty;

		/// <remarks/>
		public string vICMS = string.Empty;
		
		/// <remarks/>
		public string vICMSDeson = string.Empty;
		
		/// <remarks/>
		public string vFCPUFDest = string.Empty;
		
		/// <remarks/>
		public string vICMSUFDest = string.Empty;
		
		/// <remarks/>
		public string vICMSUFRemet = string.Empty;
		
		/// <remarks/>
		public string vBCST = string.Empty;
		
		/// <remarks/>
		public string vST = string.Empty;
		
		/// <remarks/>
		public string vProd = string.Empty;
		
		/// <remarks/>
		public string vFrete = string.Empty;
		
		/// <remarks/>
		public string vSeg = string.Empty;

		/// <remarks/>
		public string vDesc = string.Empty;

		/// <remarks/>
		public string vII = string.Empty;

		/// <remarks/>
		public string vIPI = string.Empty;

		/// <remarks/>
		public string vPIS = string.Empty;

		/// <remarks/>
		public string vCOFINS = string.Empty;
		
		/// <remarks/>
		public string vOutro = string.Empty;

		/// <remarks/>
		public string vNF = string.Empty;

		/// <remarks/>
		public string vTotTrib = string.Empty;
	}

	/// <remarks/>
	[Serializable()]
	public class NFeISSQNTotal310VO : XmlDataBaseClass
	{
		/// <remarks/>
		public string vServ = string.Empty;
		
		/// <remarks/>
		public string vBC = string.Empty;		

		/// <remarks/>
		public string vISS = string.Empty;
		
		/// <remarks/>
		public string vPIS = string.Empty;
		
		/// <remarks/>
		public string vCOFINS = string.Empty;
		
		/// <remarks/>
		public string dCompet = string.Empty;
		
		/// <remarks/>
		public string vDeducao = string.Empty;
		
		/// <remarks/>
		public string vOutro = string.Empty;
		
		/// <remarks/>
		public string vDescIncond = string.Empty;
		
		/// <remarks/>
		public string vDescCond = string.Empty;
		
		/// <remarks/>
		public string vISSRet = string.Empty;
		
		/// <remarks/>
		public string cRegTrib = string.Empty;
	}

	/// <remarks/>
	[Serializable()]
	public class NFeRetTribTotal310VO : XmlDataBaseClass
	{
		/// <remarks/>
		public string vRetPIS = string.Empty;
		
		/// <remarks/>
		public string vRetCOFINS = string.Empty;
		
		/// <remarks/>
		public string vRetCSLL = string.Empty;
		
		/// <remarks/>
		public string vBCIRRF = string.Empty;
		
		/// <remarks/>
		public string vIRRF = string.Empty;
		
		/// <remarks/>
		public string vBCRetPrev = string.Empty;
		
		/// <remarks/>
		public string vRetPrev = string.Empty;
	}

	/// <remarks/>
	[Serializable()]
	public class NFeTransp310VO : XmlDataBaseClass
	{
		/// <remarks/>
		public string modFrete = string.Empty; 
		
		/// <remarks/>
		public NFeTransporta310VO transporta;
		
		/// <remarks/>
		public NFeRetTransp310VO retTransp;
		
		/// <remarks/>
		public NFeVeicTransp310VO veicTransp;

		/// <remarks/>
		[XmlElement(ElementName = "reboque", Type = typeof(NFeReboque310VO))]
		public ArrayList reboque = new ArrayList();

		/// <remarks/>
		public string vagao = string.Empty;

		/// <remarks/>
		public string balsa = string.Empty;

		/// <remarks/>
		[XmlElement(ElementName = "vol", Type = typeof(NFeVolume310VO))]
		public ArrayList vol = new ArrayList();
	}

	/// <remarks/>
	[Serializable()]
	public class NFeTransporta310VO : XmlDataBaseClass
	{
		/// <remarks/>
		public string CNPJ = string.Empty;

		/// <remarks/>
		public string CPF = string.Empty;

		/// <remarks/>
		public string xNome = string.Empty;

		/// <remarks/>
		public string IE = string.Empty;

		/// <remarks/>
		public string xEnder = string.Empty;

		/// <remarks/>
		public string xMun = string.Empty;

		/// <remarks/>
		public string UF = string.Empty;
	}

	/// <remarks/>
	[Serializable()]
	public class NFeRetTransp310VO : XmlDataBaseClass
	{
		/// <remarks/>
		public string vServ = string.Empty;

		/// <remarks/>
		public string vBCRet = string.Empty;

		/// <remarks/>
		public string pICMSRet = string.Empty;

		/// <remarks/>
		public string vICMSRet = string.Empty;

		/// <remarks/>
		public string CFOP = string.Empty;

		/// <remarks/>
		public string cMunFG = string.Empty;
	}

	/// <remarks/>
	[Serializable()]
	public class NFeTVeiculo310VO : XmlDataBaseClass
	{
		/// <remarks/>
		public string placa = string.Empty;

		/// <remarks/>
		public string UF = string.Empty;

		/// <remarks/>
		public string RNTC = string.Empty;
	}

	/// <remarks/>
	[Serializable()]
	public class NFeVeicTransp310VO : NFeTVeiculo310VO
	{}

	/// <remarks/>
	[Serializable()]
	public class NFeReboque310VO : NFeTVeiculo310VO
	{}

	/// <remarks/>
	[Serializable()]
	public class NFeVolume310VO : XmlDataBaseClass
	{
		/// <remarks/>
		public string qVol = string.Empty;
		
		/// <remarks/>
		public string esp = string.Empty;
		
		/// <remarks/>
		public string marca = string.Empty;
		
		/// <remarks/>
		public string nVol = string.Empty;
		
		/// <remarks/>
		public string pesoL = string.Empty;
		
		/// <remarks/>
		public string pesoB = string.Empty;

		/// <remarks/>
		[XmlElement(ElementName = "lacres", Type = typeof(NFeLacre310VO))]
		public ArrayList lacres = new ArrayList();
	}

	/// <remarks/>
	[Serializable()]
	public class NFeLacre310VO : XmlDataBaseClass
	{
		/// <remarks/>
		public string nLacre = string.Empty;
	}

	/// <remarks/>
	[Serializable()]
	public class NFeCobranca310VO : XmlDataBaseClass
	{
		/// <remarks/>
		public NFeFaturamento310VO fat;

		/// <remarks/>
		[XmlElement(ElementName = "dup", Type = typeof(NFeDuplicata310VO))]
		public ArrayList dup = new ArrayList();
	}

	/// <remarks/>
	[Serializable()]
	public class NFeFaturamento310VO : XmlDataBaseClass
	{
		/// <remarks/>
		public string nFat = string.Empty;

		/// <remarks/>
		public string vOrig = string.Empty;

		/// <remarks/>
		public string vDesc = string.Empty;

		/// <remarks/>
		public string vLiq= string.Empty;
	}

	/// <remarks/>
	[Serializable()]
	public class NFeDuplicata310VO : XmlDataBaseClass
	{
		/// <remarks/>
		public string nDup = string.Empty;

		/// <remarks/>
		public string dVenc = string.Empty;

		/// <remarks/>
		public string vDup = string.Empty;
		
		/// <remarks/>
		public string TPPag = string.Empty;
	}

	/// <remarks/>
	[Serializable()]
	public class NFePagamento310VO : XmlDataBaseClass
	{
		/// <remarks/>
		public NFeCard310VO card;
		
		/// <remarks/>
		public string tPag = string.Empty;

		/// <remarks/>
		public string vPag = string.Empty;
	}
	
	/// <remarks/>
	[Serializable()]
	public class NFeCard310VO : XmlDataBaseClass
	{
		/// <remarks/>
		public string tpIntegra = string.Empty;
	
		/// <remarks/>
		public string CNPJ = string.Empty;
		
		/// <remarks/>
		public string tBand = string.Empty;
		
		/// <remarks/>
		public string cAut = string.Empty;
	}

	/// <remarks/>
	[Serializable()]
	public class NFeInfAdic310VO : XmlDataBaseClass
	{
		/// <remarks/>
		public string infAdFisco = string.Empty;

		/// <remarks/>
		public string infCpl = string.Empty;

		/// <remarks/>
		[XmlElement(ElementName = "obsCont", Type = typeof(NFeObsCont310VO))]
		public ArrayList obsCont = new ArrayList();

		/// <remarks/>
		[XmlElement(ElementName = "obsFisco", Type = typeof(NFeObsFisco310VO))]
		public ArrayList obsFisco = new ArrayList();

		/// <remarks/>
		[XmlElement(ElementName = "procRef", Type = typeof(NFeProcRef310VO))]
		public ArrayList procRef = new ArrayList();
	}

	/// <remarks/>
	[Serializable()]
	public class NFeProcRef310VO : XmlDataBaseClass
	{
		/// <remarks/>
		public string nProc = string.Empty;

		/// <remarks/>
		public string indProc = string.Empty;
	}

	/// <remarks/>
	[Serializable()]
	public class NFeObsCont310VO : XmlDataBaseClass
	{
		/// <remarks/>
		[XmlAttribute(AttributeName = "xCampo")]
		public string xCampo = string.Empty;

		/// <remarks/>
		public string xTexto = string.Empty;
	}

	/// <remarks/>
	[Serializable()]
	public class NFeObsFisco310VO : XmlDataBaseClass
	{
		/// <remarks/>
		[XmlAttribute(AttributeName = "xCampo")]
		public string xCampo = string.Empty;

		/// <remarks/>
		public string xTexto = string.Empty;
	}
 
	/// <remarks/>
	[Serializable()] 
	public class NFeExporta310VO : XmlDataBaseClass
	{
		/// <remarks/>
		public string UFSaidaPais = string.Empty;
		
		/// <remarks/>
		public string xLocExporta = string.Empty;

		/// <remarks/>
		public string xLocDespacho = string.Empty;
	}

	/// <remarks/>
	[Serializable()] 
	public class NFeCompra310VO : XmlDataBaseClass
	{
		/// <remarks/>
		public string xNEmp = string.Empty;
		
		/// <remarks/>
		public string xPed = string.Empty;
		
		/// <remarks/>
		public string xCont = string.Empty;
	}

	/// <remarks/>
	[Serializable()]
	public class NFeCana310VO : XmlDataBaseClass
	{
		/// <remarks/>
		public string safra = string.Empty;
		
		/// <remarks/>
		[XmlElement(ElementName = "ref")]
		public string REF = string.Empty;
		
		/// <remarks/>
		[XmlElement(ElementName = "forDia", Type = typeof(NFeCanaForDia310VO))]
		public ArrayList forDia = new ArrayList();
		
		/// <remarks/>
		public string qTotMes = string.Empty;
		
		/// <remarks/>
		public string qTotAnt = string.Empty;
		
		/// <remarks/>
		public string qTotGer = string.Empty;
		
		/// <remarks/>
		[XmlElement(ElementName = "deduc", Type = typeof(NFeCanaDeduc310VO))]
		public ArrayList deduc = new ArrayList();
		
		/// <remarks/>
		public string vFor = string.Empty;

		/// <remarks/>
		public string vTotDed = string.Empty;

		/// <remarks/>
		public string vLiqFor = string.Empty;
	}

	/// <remarks/>
	[Serializable()]
	public class NFeCanaForDia310VO : XmlDataBaseClass
	{
		/// <remarks/>
		[XmlAttribute(AttributeName = "dia")]
		public string dia = string.Empty;

		/// <remarks/>
		public string qtde = string.Empty;
	}
	
	/// <remarks/>
	[Serializable()]
	public class NFeCanaDeduc310VO : XmlDataBaseClass
	{
		/// <remarks/>
		public string xDed = string.Empty;

		/// <remarks/>
		public string vDed = string.Empty;
	}

	/// <remarks/>
	[XmlRoot(ElementName = "procCancNFCe")]
	[Serializable()]
	public class NFeProcCancNFe310VO : XmlDataBaseClass
	{
		/// <remarks/>
		[XmlElement(ElementName = "cancNFe")]
		public NFeCancNFe310VO cancNFe;

		/// <remarks/>
		[XmlElement(ElementName = "retCancNFe")]
		public NFeRetCancNFe310VO retCancNFe;

		/// <remarks/>
		[XmlAttribute(AttributeName = "versao")]
		public string versao = string.Empty;
	}

	/// <remarks/>
	[Serializable()]
	public class NFeCancNFe310VO : XmlDataBaseClass
	{
		/// <remarks/>
		[XmlElement(ElementName = "infCanc")]
		public NFeInfCanc310VO infCanc;

		/// <remarks/>
		[XmlAttribute(AttributeName = "versao")]
		public string versao = string.Empty;
	}

	/// <remarks/>
	[Serializable()]
	public class NFeInfCanc310VO : XmlDataBaseClass
	{
		/// <remarks/>
		[XmlAttribute(AttributeName = "Id")]
		public string Id = string.Empty;

		/// <remarks/>
		public string tpAmb = string.Empty;

		/// <remarks/>
		public string xServ = string.Empty;

		/// <remarks/>
		public string chNFe = string.Empty;

		/// <remarks/>
		public string nProt = string.Empty;

		/// <remarks/>
		public string xJust = string.Empty;
	}

	/// <remarks/>
	[Serializable()]
	public class NFeRetCancNFe310VO : XmlDataBaseClass
	{
		/// <remarks/>
		[XmlElement(ElementName = "infCanc")]
		public NFeInfRetCanc310VO infCanc;

		/// <remarks/>
		[XmlAttribute(AttributeName = "versao")]
		public string versao = string.Empty;
	}

	/// <remarks/>
	[Serializable()]
	public class NFeInfRetCanc310VO : XmlDataBaseClass
	{
		/// <remarks/>
		[XmlAttribute(AttributeName = "Id")]
		public string Id = string.Empty;

		/// <remarks/>
		public string tpAmb = string.Empty;

		/// <remarks/>
		public string verAplic = string.Empty;

		/// <remarks/>
		public string cStat = string.Empty;

		/// <remarks/>
		public string xMotivo = string.Empty;

		/// <remarks/>
		public string cUF = string.Empty;

		/// <remarks/>
		public string chNFe = string.Empty;

		/// <remarks/>
		public string dhRecbto = string.Empty;

		/// <remarks/>
		public string nProt = string.Empty;
	}

	/// <remarks/>
	[XmlRoot(ElementName = "nfceProc")]
	[Serializable()]
	public class NFeProcNFe310VO : XmlDataBaseClass
	{
		/// <remarks/>
		[XmlElement(ElementName = "NFe")]
		public NFeNFe310VO NFe;

		/// <remarks/>
		[XmlElement(ElementName = "protNFe")]
		public NFeProtNFe310VO protNFe;

		/// <remarks/>
		[XmlAttribute(AttributeName = "versao")]
		public string versao = string.Empty;
	}
	
	/// <remarks/>
	[Serializable()]
	public class NFeNFe310VO : XmlDataBaseClass
	{
		/// <remarks/>
		[XmlElement(ElementName = "infNFe")]
		public NFeInfNFe310VO infNFe;
	}

	/// <remarks/>
	[Serializable()]
	public class NFeProtNFe310VO : XmlDataBaseClass
	{
		/// <remarks/>
		[XmlElement(ElementName = "infProt")]
		public NFeInfProt310VO infProt;

		/// <remarks/>
		[XmlAttribute(AttributeName = "versao")]
		public string versao = string.Empty;
	}

	/// <remarks/>
	[Serializable()]
	public class NFeInfProt310VO : XmlDataBaseClass
	{
		/// <remarks/>
		[XmlAttribute(AttributeName = "Id")]
		public string Id = string.Empty;

		/// <remarks/>
		public string tpAmb = string.Empty;

		/// <remarks/>
		public string verAplic = string.Empty;

		/// <remarks/>
		public string chNFe = string.Empty;

		/// <remarks/>
		public string dhRecbto = string.Empty;

		/// <remarks/>
		public string nProt = string.Empty;

		/// <remarks/>
		public string digVal = string.Empty;

		/// <remarks/>
		public string cStat = string.Empty;

		/// <remarks/>
		public string xMotivo = string.Empty;
	}

	/// <remarks/>
	[Serializable()]
	public class NFeProduct310VO : XmlDataBaseClass
	{
		/// <remarks/>
		public string cProd = string.Empty;
		
		/// <remarks/>
		public string cEAN = string.Empty;
		
		/// <remarks/>
		public string xProd = string.Empty;
		
		/// <remarks/>
		public string NCM = string.Empty;
		
		/// <remarks/>
		[XmlElement(ElementName = "NVE", Type = typeof(string))]
		public ArrayList NVE = new ArrayList();
		
		/// <remarks/>
		public string CEST = string.Empty;
		
		/// <remarks/>
		public string EXTIPI = string.Empty;
		
		/// <remarks/>
		public string CFOP = string.Empty;
		
		/// <remarks/>
		public string uCom = string.Empty;
		
		/// <remarks/>
		public string qCom = string.Empty;
		
		/// <remarks/>
		public string vUnCom = string.Empty;
		
		/// <remarks/>
		public string vProd = string.Empty;
		
		/// <remarks/>
		public string cEANTrib = string.Empty;
		
		/// <remarks/>
		public string uTrib = string.Empty;
		
		/// <remarks/>
		public string qTrib = string.Empty;
		
		/// <remarks/>
		public string vUnTrib = string.Empty;
		
		/// <remarks/>
		public string vFrete = string.Empty;
		
		/// <remarks/>
		public string vSeg = string.Empty;
		
		/// <remarks/>
		public string vDesc = string.Empty;
		
		/// <remarks/>
		public string vOutro = string.Empty;
		
		/// <remarks/>
		public string indTot = string.Empty;
		
		/// <remarks/>
		[XmlElement(ElementName = "DI", Type = typeof(NFeDI310VO))]
		public ArrayList DI = new ArrayList();

		/// <remarks/>
		[XmlElement(ElementName = "detExport", Type = typeof(NFeDetExport310VO))]
		public ArrayList detExport = new ArrayList();

		/// <remarks/>
		public string xPed = string.Empty;
		
		/// <remarks/>
		public string nItemPed = string.Empty;
		
		/// <remarks/>
		public string nFCI = string.Empty;
        
		/// <remarks/>
		public NFeVeicProd310VO veicProd;
		
		/// <remarks/>
		[XmlElement(ElementName = "med", Type = typeof(NFeMed310VO))]
		public ArrayList med = new ArrayList();

		/// <remarks/>
		[XmlElement(ElementName = "arma", Type = typeof(NFeArma310VO))]
		public ArrayList arma = new ArrayList();
		
		/// <remarks/>
		public NFeComb310VO comb;
		
		/// <remarks/>
		public string nRECOPI = string.Empty;

		/// <remarks/>
		[XmlArrayItem(Type = typeof(NFeDynamicField310VO))]
		public ArrayList dynamicField = new ArrayList();
	}

	/// <remarks/>
	[Serializable()]
	public class NFeDI310VO : XmlDataBaseClass
	{
		/// <remarks/>
		public string nDI = string.Empty;
		
		/// <remarks/>
		public string dDI = string.Empty;
		
		/// <remarks/>
		public string xLocDesemb = string.Empty;
		
		/// <remarks/>
		public string UFDesemb = string.Empty;
		
		/// <remarks/>
		public string dDesemb = string.Empty;
		
		/// <remarks/>
		public string tpViaTransp = string.Empty;
		
		/// <remarks/>
		public string vAFRMM = string.Empty;
		
		/// <remarks/>
		public string tpIntermedio = string.Empty;
		
		/// <remarks/>
		public string CNPJ = string.Empty;
		
		/// <remarks/>
		public string UFTerceiro = string.Empty;
		
		/// <remarks/>
		public string cExportador = string.Empty;
		
		/// <remarks/>
		[XmlElement(ElementName = "adi", Type = typeof(NFeAdi310VO))]
		public ArrayList adi = new ArrayList();
	}

	/// <remarks/>
	[Serializable()]
	public class NFeAdi310VO : XmlDataBaseClass
	{
		/// <remarks/>
		public string nAdicao = string.Empty;
		
		/// <remarks/>
		public string nSeqAdic = string.Empty;
		
		/// <remarks/>
		public string cFabricante = string.Empty;
		
		/// <remarks/>
		public string vDescDI = string.Empty;
		
		/// <remarks/>
		public string nDraw = string.Empty;
	}

	/// <remarks/>
	[Serializable()]
	public class NFeDetExport310VO : XmlDataBaseClass
	{
		/// <remarks/>
		public NFeExportInd310VO exportInd;
		
		/// <remarks/>
		public string nDraw = string.Empty;
	}
	
	/// <remarks/>
	[Serializable()]
	public class NFeExportInd310VO : XmlDataBaseClass
	{
		/// <remarks/>
		public string nRE = string.Empty;
		
		/// <remarks/>
		public string chNFe = string.Empty;
		
		/// <remarks/>
		public string qExport = string.Empty;
	}

	/// <remarks/>
	[Serializable()]
	public class NFeVeicProd310VO : XmlDataBaseClass
	{
		/// <remarks/>
		public string tpOp = string.Empty;
		
		/// <remarks/>
		public string chassi = string.Empty;
		
		/// <remarks/>
		public string cCor = string.Empty;
		
		/// <remarks/>
		public string xCor = string.Empty;
		
		/// <remarks/>
		public string pot = string.Empty;
		
		/// <remarks/>
		public string cilin = string.Empty;
		
		/// <remarks/>
		public string pesoL = string.Empty;
		
		/// <remarks/>
		public string pesoB = string.Empty;

		/// <remarks/>
		public string nSerie = string.Empty;

		/// <remarks/>
		public string tpComb = string.Empty;

		/// <remarks/>
		public string nMotor = string.Empty;

		/// <remarks/>
		public string CMT = string.Empty;

		/// <remarks/>
		public string dist = string.Empty;

		/// <remarks/>
		public string anoMod = string.Empty;

		/// <remarks/>
		public string anoFab = string.Empty;

		/// <remarks/>
		public string tpPint = string.Empty;

		/// <remarks/>
		public string tpVeic = string.Empty;

		/// <remarks/>
		public string espVeic = string.Empty;

		/// <remarks/>
		public string VIN = string.Empty;

		/// <remarks/>
		public string condVeic = string.Empty;

		/// <remarks/>
		public string cMod = string.Empty;

		/// <remarks/>
		public string cCorDENATRAN = string.Empty;

		/// <remarks/>
		public string lota = string.Empty;
		
		/// <remarks/>
		public string tpRest = string.Empty;
	}

	/// <remarks/>
	[Serializable()]
	public class NFeMed310VO : XmlDataBaseClass
	{
		/// <remarks/>
		public string nLote = string.Empty;
		
		/// <remarks/>
		public string qLote = string.Empty;
		
		/// <remarks/>
		public string dFab = string.Empty;
		
		/// <remarks/>
		public string dVal = string.Empty;
		
		/// <remarks/>
		public string vPMC = string.Empty;
	}

	/// <remarks/>
	[Serializable()]
	public class NFeArma310VO : XmlDataBaseClass
	{
		/// <remarks/>
		public string tpArma = string.Empty;
		
		/// <remarks/>
		public string nSerie = string.Empty;
		
		/// <remarks/>
		public string nCano = string.Empty;
		
		/// <remarks/>
		public string descr = string.Empty;
	}
	
	/// <remarks/>
	[Serializable()]
	public class NFeComb310VO : XmlDataBaseClass
	{
		/// <summary>
		/// With no XmlElement attribute, this child is written as an element named CIDE, taken
		/// straight from the field name, so renaming the field changes the XML. It starts null, and
		/// XmlSerializer leaves out a null child entirely, so code that reads it must check for
		/// null before touching its fields. XmlSerializer emits fields in declaration order, so
		/// this element comes before encerrante and before the string fields below; moving a
		/// declaration reorders the output.
		/// </summary>
		public NFeCide310VO CIDE;
		/// <summary>
		/// Follows the same pattern as CIDE: it is null by default, its element name is the
		/// lower-case field name, and it is written after CIDE and before cProdANP. If the element
		/// is missing when reading, the field stays null rather than holding an empty
		/// NFeEncerrante310VO. The ArrayList fields elsewhere in this file behave differently: they
		/// are created up front, so they end up empty rather than null.
		/// </summary>
		public NFeEncerrante310VO encerrante;
		
		/// <summary>
		/// Unlike the two object fields above, the string fields start as string.Empty. An instance
		/// built in code and written without setting them therefore produces empty elements, such
		/// as an empty cProdANP element, instead of leaving them out. When reading, a missing
		/// element leaves string.Empty in place, so this value alone cannot tell an absent element
		/// from an empty one.
		/// </summary>
		public string cProdANP = string.Empty;
		/// <summary>
		/// Held as raw text: the serializer does no number parsing here, so the source XML's
		/// decimal separator and precision are stored and written back unchanged. Any arithmetic on
		/// this value needs the caller to parse it first and format the result again.
		/// </summary>
		public string pMixGN = string.Empty;
		/// <summary>
		/// The element name matches the field's capitals exactly. XML names are case-sensitive, so
		/// an incoming element spelled with different casing would not bind here, and the field
		/// would keep string.Empty without any error.
		/// </summary>
		public string CODIF = string.Empty;
		/// <summary>
		/// Like every string in this class, this value has no format or range check here. Whatever
		/// text is assigned in code or read from XML is kept as it is, so any checking of it
		/// happens outside this class.
		/// </summary>
		public string qTemp = string.Empty;
		/// <summary>
		/// As the last field declared, this is the last child element written inside the comb
		/// element. A field added below it would follow it in the output, and a field added above
		/// it would shift it later.
		/// </summary>
		public string UFCons = string.Empty;
	}
	
	/// <remarks/>
	[Serializable()]
	public class NFeCide310VO : XmlDataBaseClass
	{
		/// <summary>
		/// NFeCide310VO holds three strings and, within this file, is reached only through
		/// NFeComb310VO.CIDE. It has no collections, so an instance written with its defaults
		/// yields three empty elements in declaration order: qBCProd, vAliqProd, vCIDE.
		/// </summary>
		public string qBCProd = string.Empty;
		/// <summary>
		/// Stored as text like its neighbours, with nothing in the class linking the three values.
		/// A caller that derives one from the others must parse the strings and format the result
		/// itself.
		/// </summary>
		public string vAliqProd = string.Empty;
		/// <summary>
		/// Nothing here recomputes this value or checks it against the two fields above; the string
		/// that is assigned or read is exactly what gets written.
		/// </summary>
		public string vCIDE = string.Empty;
	}
	
	/// <remarks/>
	[Serializable()]
	public class NFeEncerrante310VO : XmlDataBaseClass
	{
		/// <summary>
		/// NFeEncerrante310VO is reached through NFeComb310VO.encerrante. Its five strings default
		/// to string.Empty and are written in declaration order: nBico, nBomba, nTanque, vEncIni,
		/// vEncFin.
		/// </summary>
		public string nBico = string.Empty;
		/// <summary>
		/// Because this is a string, leading zeros and any other formatting in the source text
		/// survive a read and write round trip. That would stop being true if the field were
		/// changed to a numeric type.
		/// </summary>
		public string nBomba = string.Empty;
		/// <summary>
		/// Keeping this a string also lets an empty element deserialize without error. With a
		/// numeric field type, XmlSerializer would fail on empty element text.
		/// </summary>
		public string nTanque = string.Empty;
		/// <summary>
		/// This field and vEncFin below are independent strings. The class does not compare them,
		/// and it does not require one to be set when the other is.
		/// </summary>
		public string vEncIni = string.Empty;
		/// <summary>
		/// This is the final child of the encerrante element. When the encerrante object exists,
		/// its empty default is written as an empty element; the element is left out only when the
		/// whole encerrante field is null.
		/// </summary>
		public string vEncFin = string.Empty;
	}

    /// <remarks/>
    [Serializable()]
    public class NFeDynamicField310VO : XmlDataBaseClass
    {
        /// <summary>
        /// NFeDynamicField310VO is the item type named in the XmlArrayItem attribute on
        /// NFeProduct310VO.dynamicField. Because that field uses XmlArrayItem rather than
        /// XmlElement, the items sit inside a wrapper element named dynamicField. Since no
        /// ElementName is given, each item element takes the type name NFeDynamicField310VO. This
        /// field is written as a child element called name.
        /// </summary>
        public string name = string.Empty;
        /// <summary>
        /// Pairs with name to form a key and value. Both start empty, so a new item added without
        /// setting them writes empty name and value elements, and nothing in this class prevents
        /// two items in the list from having the same name.
        /// </summary>
        public string value = string.Empty;
    }	
}
