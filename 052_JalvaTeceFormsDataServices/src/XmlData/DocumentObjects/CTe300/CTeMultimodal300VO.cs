/*
 * Many small data classes for the 300 layout that the XML serializer maps to nested elements. They
 * cover multimodal insurance, air, waterway, rail and pipeline blocks, new vehicles, billing,
 * substitution and linked-service references, and the supplementary QR element. Data flows only
 * through field nesting, for example CTeAquav300VO to CTeDetCont300VO to CTeInfDoc300VO to its two
 * note lists. Most strings start empty and are written as empty elements when unset. The fields of
 * CTeInfCteAutXml300VO, CTeInfCteInfRespTec300VO and CTeInfCTeSupl300VO start null and are
 * omitted.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe300
{
	public class CTeMultimodal300VO : XmlDataBaseClass
	{
		/// <summary>
		/// Null until assigned. Its nested infSeg is likewise omitted unless set.
		/// </summary>
		public CTeSeg300VO seg;
		public string COTM = string.Empty;
		public string indNegociavel = string.Empty;

	}

	public class CTeSeg300VO : XmlDataBaseClass
	{
		public CTeInfSeg300VO infSeg;
		public string nApol = string.Empty;
		public string nAver = string.Empty;

	}

	public class CTeInfSeg300VO : XmlDataBaseClass
	{
		public string xSeg = string.Empty;
		public string CNPJ = string.Empty;

	}

	public class CTeAereo300VO : XmlDataBaseClass
	{
		public CTeNatCarga300VO natCarga;
		public CTeTarifa300VO tarifa;
		public string nMinu = string.Empty;
		public string nOCA = string.Empty;
		public string dPrevAereo = string.Empty;

		/// <summary>
		/// Repeated peri elements, each a CTePeri300VO. This class is also the type held by
		/// CTeDangerousProductItem300VO.peri as a single reference.
		/// </summary>
		[XmlElement(ElementName="peri", Type=typeof(CTePeri300VO))]
		public System.Collections.ArrayList peri = new ArrayList();

	}

	public class CTeNatCarga300VO : XmlDataBaseClass
	{
		public string xDime = string.Empty;

		/// <summary>
		/// Declaring the item Type as string writes each entry as a plain text element, for example
		/// two entries give &lt;cInfManu&gt;a&lt;/cInfManu&gt;&lt;cInfManu&gt;b&lt;/cInfManu&gt;. A
		/// non-string item makes serialization fail.
		/// </summary>
		[XmlElement(ElementName="cInfManu", Type=typeof(string))]
		public System.Collections.ArrayList cInfManu = new ArrayList();

	}

	public class CTeTarifa300VO : XmlDataBaseClass
	{
		public string CL = string.Empty;
		public string cTar = string.Empty;
		public string vTar = string.Empty;

	}

	public class CTePeri300VO : XmlDataBaseClass
	{
		/// <summary>
		/// Starts null; qTotEmb and nONU are written even when empty.
		/// </summary>
		public CTeInfTotAP300VO infTotAP;
		public string nONU = string.Empty;
		public string qTotEmb = string.Empty;

	}

	public class CTeInfTotAP300VO : XmlDataBaseClass
	{
		public string qTotProd = string.Empty;
		public string uniAP = string.Empty;

	}

	public class CTeAquav300VO : XmlDataBaseClass
	{
		public string vPrest = string.Empty;
		public string vAFRMM = string.Empty;
		public string xNavio = string.Empty;

		/// <summary>
		/// Repeated balsa elements appear between xNavio and nViag, because element order follows
		/// field declaration order.
		/// </summary>
		[XmlElement(ElementName="balsa", Type=typeof(CTeBalsa300VO))]
		public System.Collections.ArrayList balsa = new ArrayList();
		public string nViag = string.Empty;
		public string direc = string.Empty;
		public string irin = string.Empty;
		public string tpNav = string.Empty;

		/// <summary>
		/// Repeated detCont elements, each with its own infDoc and lacre list.
		/// </summary>
		[XmlElement(ElementName="detCont", Type=typeof(CTeDetCont300VO))]
		public System.Collections.ArrayList detCont = new ArrayList();

	}

	public class CTeBalsa300VO : XmlDataBaseClass
	{
		public string xBalsa = string.Empty;

	}

	public class CTeDetCont300VO : XmlDataBaseClass
	{
		public CTeInfDoc300VO infDoc;
		public string nCont = string.Empty;

		/// <summary>
		/// Repeated lacre siblings. An empty list writes no lacre elements.
		/// </summary>
		[XmlElement(ElementName="lacre", Type=typeof(CTeLacre300VO))]
		public System.Collections.ArrayList lacre = new ArrayList();

	}

	public class CTeLacre300VO : XmlDataBaseClass
	{
		public string nLacre = string.Empty;

	}

	public class CTeInfDoc300VO : XmlDataBaseClass
	{

		/// <summary>
		/// Both lists are written in turn, infNF entries first and then infNFe. Either may be
		/// empty, and nothing here requires one of them to be present.
		/// </summary>
		[XmlElement(ElementName="infNF", Type=typeof(CTeInfDocInfNF300VO))]
		public System.Collections.ArrayList infNF = new ArrayList();

		[XmlElement(ElementName="infNFe", Type=typeof(CTeInfDocInfNFe300VO))]
		public System.Collections.ArrayList infNFe = new ArrayList();

	}

	public class CTeInfDocInfNF300VO : XmlDataBaseClass
	{
		public string serie = string.Empty;
		public string nDoc = string.Empty;
		public string unidRat = string.Empty;

	}

	public class CTeInfDocInfNFe300VO : XmlDataBaseClass
	{
		public string chave = string.Empty;
		public string unidRat = string.Empty;

	}

	public class CTeFerrov300VO : XmlDataBaseClass
	{
		/// <summary>
		/// trafMut starts null. The string named fluxo here is unrelated to the CTeFluxo200VO class
		/// in the 200 namespace.
		/// </summary>
		public CTeTrafMut300VO trafMut;
		public string tpTraf = string.Empty;
		public string fluxo = string.Empty;

	}

	public class CTeTrafMut300VO : XmlDataBaseClass
	{
		public string respFat = string.Empty;
		public string ferrEmi = string.Empty;
		public string vFrete = string.Empty;
		public string chCTeFerroOrigem = string.Empty;

		/// <summary>
		/// Repeated ferroEnv entries, each with an optional enderFerro address that is omitted
		/// while null.
		/// </summary>
		[XmlElement(ElementName="ferroEnv", Type=typeof(CTeFerroEnv300VO))]
		public System.Collections.ArrayList ferroEnv = new ArrayList();

	}

	public class CTeFerroEnv300VO : XmlDataBaseClass
	{
		public CTeEnderFerro300VO enderFerro;
		public string CNPJ = string.Empty;
		public string cInt = string.Empty;
		public string IE = string.Empty;
		public string xNome = string.Empty;

	}

	public class CTeEnderFerro300VO : XmlDataBaseClass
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

	public class CTeDuto300VO : XmlDataBaseClass
	{
		/// <summary>
		/// Dates and the tariff value are kept as text, so no range check such as dIni before dFim
		/// happens here.
		/// </summary>
		public string vTar = string.Empty;
		public string dIni = string.Empty;
		public string dFim = string.Empty;

	}

	public class CTeVeicNovos300VO : XmlDataBaseClass
	{
		public string chassi = string.Empty;
		public string cCor = string.Empty;
		public string xCor = string.Empty;
		public string cMod = string.Empty;
		public string vUnit = string.Empty;
		public string vFrete = string.Empty;

	}

	public class CTeCobr300VO : XmlDataBaseClass
	{
		/// <summary>
		/// fat starts null, while dup is an always-present list that writes nothing when empty.
		/// </summary>
		public CTeFat300VO fat;

		[XmlElement(ElementName="dup", Type=typeof(CTeDup300VO))]
		public System.Collections.ArrayList dup = new ArrayList();

	}

	public class CTeFat300VO : XmlDataBaseClass
	{
		public string nFat = string.Empty;
		public string vOrig = string.Empty;
		public string vDesc = string.Empty;
		public string vLiq = string.Empty;

	}

	public class CTeDup300VO : XmlDataBaseClass
	{
		public string nDup = string.Empty;
		public string dVenc = string.Empty;
		public string vDup = string.Empty;

	}

	public class CTeInfCteSub300VO : XmlDataBaseClass
	{
		/// <summary>
		/// tomaICMS starts null. The three strings are written as empty elements when unset.
		/// </summary>
		public CTeTomaICMS300VO tomaICMS;
		public string chCte = string.Empty;
		public string refCteAnu = string.Empty;
		public string indAlteraToma = string.Empty;

	}

	public class CTeTomaICMS300VO : XmlDataBaseClass
	{
		/// <summary>
		/// refNF starts null. refNFe and refCte are written even when empty, so assigning refNF
		/// still leaves the other two as empty elements.
		/// </summary>
		public CTeRefNF300VO refNF;
		public string refNFe = string.Empty;
		public string refCte = string.Empty;

	}

	public class CTeRefNF300VO : XmlDataBaseClass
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

	public class CTeInfGlobalizado300VO : XmlDataBaseClass
	{
		public string xObs = string.Empty;

	}

	public class CTeInfServVinc300VO : XmlDataBaseClass
	{

		/// <summary>
		/// Each entry is a separate infCTeMultimodal element holding one key string.
		/// </summary>
		[XmlElement(ElementName="infCTeMultimodal", Type=typeof(CTeInfCTeMultimodal300VO))]
		public System.Collections.ArrayList infCTeMultimodal = new ArrayList();

	}

	public class CTeInfCTeMultimodal300VO : XmlDataBaseClass
	{
		public string chCTeMultimodal = string.Empty;

	}

	public class CTeInfCTeComp300VO : XmlDataBaseClass
	{
		public string chCTe = string.Empty;

	}

	public class CTeInfCteAnu300VO : XmlDataBaseClass
	{
		public string chCte = string.Empty;
		public string dEmi = string.Empty;

	}

	/// <summary>
	/// Unlike most classes here, these fields have no initializer. They stay null and are omitted
	/// from the output until assigned, so setting only one of them writes just that element.
	/// </summary>
	public class CTeInfCteAutXml300VO : XmlDataBaseClass
	{
		public string CNPJ;
		public string CPF;

	}

	/// <summary>
	/// All six strings start null, so only the assigned ones are serialized; on input, any element
	/// that is missing stays null.
	/// </summary>
	public class CTeInfCteInfRespTec300VO : XmlDataBaseClass
	{
		public string CNPJ;
		public string xContato;
		public string email;
		public string fone;
		public string idCSRT;
		public string hashCSRT;

	}

	public class CTeInfCTeSupl300VO : XmlDataBaseClass
	{

		/// <summary>
		/// The ElementName matches the field name. Because the field starts null, infCTeSupl is
		/// written without a qrCodCTe child until one is set.
		/// </summary>
		[XmlElement(ElementName="qrCodCTe")]
		public string qrCodCTe;

	}
}
