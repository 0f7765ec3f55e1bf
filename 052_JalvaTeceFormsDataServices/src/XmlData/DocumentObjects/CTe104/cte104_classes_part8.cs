/*
 * Holds the classes for the air tariff and cargo-nature branches, the waterway branch with its
 * barges, containers, seals and document allocations, and the rail branch with traffic, railway,
 * wagon and allocation details. Every member carries an explicit XmlElement attribute whose
 * ElementName equals the field name, so the output matches the default naming, but renaming a
 * field in code leaves its XML name unchanged. Strings start as string.Empty and are written even
 * when unset, child objects start null and are written only when assigned, and each ArrayList
 * accepts only the item type its attribute names.
 */
using System;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe104
{
	/// <summary>
	/// Three tariff strings, each written even when empty.
	/// </summary>
	public class CTeTarifa104VO : XmlDataBaseClass
	{
		[XmlElement(ElementName = "CL")]
		public string CL = string.Empty;

		[XmlElement(ElementName = "cTar")]
		public string cTar = string.Empty;

		[XmlElement(ElementName = "vTar")]
		public string vTar = string.Empty;

		public CTeTarifa104VO()
		{
		}


	}

	/// <summary>
	/// cInfManu and cIMP hold plain strings, each written as its own text element; adding 01 and 02
	/// to cInfManu yields two cInfManu elements after xDime. A null entry produces no element, and
	/// a non-string item makes serialization throw.
	/// </summary>
	public class CTeNatCarga104VO : XmlDataBaseClass
	{
		[XmlElement(ElementName = "xDime")]
		public string xDime = string.Empty;

		[XmlElement(ElementName = "cInfManu", Type = typeof(string), IsNullable = false)]
		public ArrayList cInfManu = new ArrayList();

		[XmlElement(ElementName = "cIMP", Type = typeof(string), IsNullable = false)]
		public ArrayList cIMP = new ArrayList();

		public CTeNatCarga104VO()
		{
		}



	}

	/// <summary>
	/// Wraps one string as a child cInfManu element, so an instance is written as a nested element
	/// rather than as the flat text items produced by the cInfManu list in CTeNatCarga104VO.
	/// </summary>
	public class CTecInfManu104VO : XmlDataBaseClass
	{
		[XmlElement(ElementName = "cInfManu")]
		public string cInfManu = string.Empty;

		public CTecInfManu104VO()
		{
		}


	}

	/// <summary>
	/// Same single-string wrapper shape, for cIMP.
	/// </summary>
	public class CTecIMP104VO : XmlDataBaseClass
	{
		[XmlElement(ElementName = "cIMP")]
		public string cIMP = string.Empty;

		public CTecIMP104VO()
		{
		}


	}

	/// <summary>
	/// balsa is declared between xNavio and nViag, so barge elements are written there, while
	/// detCont items come last.
	/// </summary>
	public class CTeAquav104VO : XmlDataBaseClass
	{
		[XmlElement(ElementName = "vPrest")]
		public string vPrest = string.Empty;

		[XmlElement(ElementName = "vAFRMM")]
		public string vAFRMM = string.Empty;

		[XmlElement(ElementName = "nBooking")]
		public string nBooking = string.Empty;

		[XmlElement(ElementName = "nCtrl")]
		public string nCtrl = string.Empty;

		[XmlElement(ElementName = "xNavio")]
		public string xNavio = string.Empty;

		[XmlElement(ElementName = "balsa", Type = typeof(CTeBalsa104VO))]
		public ArrayList balsa = new ArrayList();

		[XmlElement(ElementName = "nViag")]
		public string nViag = string.Empty;

		[XmlElement(ElementName = "direc")]
		public string direc = string.Empty;

		[XmlElement(ElementName = "prtEmb")]
		public string prtEmb = string.Empty;

		[XmlElement(ElementName = "prtTrans")]
		public string prtTrans = string.Empty;

		[XmlElement(ElementName = "prtDest")]
		public string prtDest = string.Empty;

		[XmlElement(ElementName = "tpNav")]
		public string tpNav = string.Empty;

		[XmlElement(ElementName = "irin")]
		public string irin = string.Empty;

		[XmlElement(ElementName = "detCont", Type = typeof(CTeDetCont104VO))]
		public ArrayList detCont = new ArrayList();

		public CTeAquav104VO()
		{
		}


	}

	public class CTeBalsa104VO : XmlDataBaseClass
	{
		[XmlElement(ElementName = "xBalsa")]
		public string xBalsa = string.Empty;

		public CTeBalsa104VO()
		{
		}


	}

	/// <summary>
	/// infDoc is written first when assigned, then nCont, then every lacre item.
	/// </summary>
	public class CTeDetCont104VO : XmlDataBaseClass
	{
		[XmlElement(ElementName = "infDoc")]
		public CTeInfDoc104VO infDoc;

		[XmlElement(ElementName = "nCont")]
		public string nCont = string.Empty;

		[XmlElement(ElementName = "lacre", Type = typeof(CTeLacre104VO))]
		public ArrayList lacre = new ArrayList();

		public CTeDetCont104VO()
		{
		}


	}

	public class CTeLacre104VO : XmlDataBaseClass
	{
		[XmlElement(ElementName = "nLacre")]
		public string nLacre = string.Empty;

		public CTeLacre104VO()
		{
		}


	}

	/// <summary>
	/// infNF and infNFe here use CTeInfDocInfNF104VO and CTeInfDocInfNFe104VO rather than the
	/// sender's document types, so the same element names carry a different field set under this
	/// parent. All infNF items come before the infNFe items.
	/// </summary>
	public class CTeInfDoc104VO : XmlDataBaseClass
	{
		[XmlElement(ElementName = "infNF", Type = typeof(CTeInfDocInfNF104VO))]
		public ArrayList infNF = new ArrayList();

		[XmlElement(ElementName = "infNFe", Type = typeof(CTeInfDocInfNFe104VO))]
		public ArrayList infNFe = new ArrayList();

		public CTeInfDoc104VO()
		{
		}


	}

	public class CTeInfDocInfNF104VO : XmlDataBaseClass
	{
		[XmlElement(ElementName = "serie")]
		public string serie = string.Empty;

		[XmlElement(ElementName = "nDoc")]
		public string nDoc = string.Empty;

		[XmlElement(ElementName = "unidRat")]
		public string unidRat = string.Empty;

		public CTeInfDocInfNF104VO()
		{
		}


	}

	public class CTeInfDocInfNFe104VO : XmlDataBaseClass
	{
		[XmlElement(ElementName = "chave")]
		public string chave = string.Empty;

		[XmlElement(ElementName = "unidRat")]
		public string unidRat = string.Empty;

		public CTeInfDocInfNFe104VO()
		{
		}


	}

	/// <summary>
	/// fluxo here is a plain string, while CTeCompl104VO maps an element of the same name to an
	/// object, so the shape of fluxo depends on its parent. trafMut items follow tpTraf, and the
	/// ferroEnv items and then the detVag items come last.
	/// </summary>
	public class CTeFerrov104VO : XmlDataBaseClass
	{
		[XmlElement(ElementName = "tpTraf")]
		public string tpTraf = string.Empty;

		[XmlElement(ElementName = "trafMut", Type = typeof(CTeTrafMut104VO))]
		public ArrayList trafMut = new ArrayList();

		[XmlElement(ElementName = "fluxo")]
		public string fluxo = string.Empty;

		[XmlElement(ElementName = "idTrem")]
		public string idTrem = string.Empty;

		[XmlElement(ElementName = "vFrete")]
		public string vFrete = string.Empty;

		[XmlElement(ElementName = "ferroEnv", Type = typeof(CTeFerroEnv104VO))]
		public ArrayList ferroEnv = new ArrayList();

		[XmlElement(ElementName = "detVag", Type = typeof(CTeDetVag104VO))]
		public ArrayList detVag = new ArrayList();

		public CTeFerrov104VO()
		{
		}


	}

	/// <summary>
	/// respFat and ferrEmi are the only fields, written in that order.
	/// </summary>
	public class CTeTrafMut104VO : XmlDataBaseClass
	{
		[XmlElement(ElementName = "respFat")]
		public string respFat = string.Empty;

		[XmlElement(ElementName = "ferrEmi")]
		public string ferrEmi = string.Empty;

		public CTeTrafMut104VO()
		{
		}


	}

	/// <summary>
	/// enderFerro starts null and, when assigned, comes before the identifier strings.
	/// </summary>
	public class CTeFerroEnv104VO : XmlDataBaseClass
	{
		[XmlElement(ElementName = "enderFerro")]
		public CTeEnderFerro104VO enderFerro;

		[XmlElement(ElementName = "CNPJ")]
		public string CNPJ = string.Empty;

		[XmlElement(ElementName = "cInt")]
		public string cInt = string.Empty;

		[XmlElement(ElementName = "IE")]
		public string IE = string.Empty;

		[XmlElement(ElementName = "xNome")]
		public string xNome = string.Empty;

		public CTeFerroEnv104VO()
		{
		}


	}

	/// <summary>
	/// Rail address with no country or phone fields, a separate type from CTeEndereco104VO.
	/// </summary>
	public class CTeEnderFerro104VO : XmlDataBaseClass
	{
		[XmlElement(ElementName = "xLgr")]
		public string xLgr = string.Empty;

		[XmlElement(ElementName = "nro")]
		public string nro = string.Empty;

		[XmlElement(ElementName = "xCpl")]
		public string xCpl = string.Empty;

		[XmlElement(ElementName = "xBairro")]
		public string xBairro = string.Empty;

		[XmlElement(ElementName = "cMun")]
		public string cMun = string.Empty;

		[XmlElement(ElementName = "xMun")]
		public string xMun = string.Empty;

		[XmlElement(ElementName = "CEP")]
		public string CEP = string.Empty;

		[XmlElement(ElementName = "UF")]
		public string UF = string.Empty;

		public CTeEnderFerro104VO()
		{
		}


	}

	/// <summary>
	/// The Type of ratVag equals its declared type, so it is written as a single ratVag element,
	/// first, when assigned. The lacDetVag items and then the contVag items follow pesoBC.
	/// </summary>
	public class CTeDetVag104VO : XmlDataBaseClass
	{
		[XmlElement(ElementName = "ratVag", Type = typeof(CTeRatVag104VO))]
		public CTeRatVag104VO ratVag;

		[XmlElement(ElementName = "nVag")]
		public string nVag = string.Empty;

		[XmlElement(ElementName = "cap")]
		public string cap = string.Empty;

		[XmlElement(ElementName = "tpVag")]
		public string tpVag = string.Empty;

		[XmlElement(ElementName = "pesoR")]
		public string pesoR = string.Empty;

		[XmlElement(ElementName = "pesoBC")]
		public string pesoBC = string.Empty;

		[XmlElement(ElementName = "lacDetVag", Type = typeof(CTeLacDetVag104VO))]
		public ArrayList lacDetVag = new ArrayList();

		[XmlElement(ElementName = "contVag", Type = typeof(CTeContVag104VO))]
		public ArrayList contVag = new ArrayList();

		public CTeDetVag104VO()
		{
		}


	}

	public class CTeLacDetVag104VO : XmlDataBaseClass
	{
		[XmlElement(ElementName = "nLacre")]
		public string nLacre = string.Empty;

		public CTeLacDetVag104VO()
		{
		}


	}

	public class CTeContVag104VO : XmlDataBaseClass
	{
		[XmlElement(ElementName = "nCont")]
		public string nCont = string.Empty;

		[XmlElement(ElementName = "dPrev")]
		public string dPrev = string.Empty;

		public CTeContVag104VO()
		{
		}


	}

	/// <summary>
	/// Every ratNF item is written before any ratNFe item.
	/// </summary>
	public class CTeRatVag104VO : XmlDataBaseClass
	{
		[XmlElement(ElementName = "ratNF", Type = typeof(CTeRatNF104VO))]
		public ArrayList ratNF = new ArrayList();

		[XmlElement(ElementName = "ratNFe", Type = typeof(CTeRatNFe104VO))]
		public ArrayList ratNFe = new ArrayList();

		public CTeRatVag104VO()
		{
		}


	}

	/// <summary>
	/// serie and nDoc identify the paper document, and pesoRat is kept as text, so no weight
	/// arithmetic or formatting happens here.
	/// </summary>
	public class CTeRatNF104VO : XmlDataBaseClass
	{
		[XmlElement(ElementName = "serie")]
		public string serie = string.Empty;

		[XmlElement(ElementName = "nDoc")]
		public string nDoc = string.Empty;

		[XmlElement(ElementName = "pesoRat")]
		public string pesoRat = string.Empty;

		public CTeRatNF104VO()
		{
		}


	}
}
