/*
 * Describes the NFe110 document body and its processed and cancellation envelopes as classes
 * mapped for XmlSerializer. NFeProcNFe110VO, with root nfeProc110, holds NFe, whose infNFe is an
 * NFeInfNFe110VO, next to protNFe; NFeProcCancNFe110VO, with root procCancNFe110, pairs cancNFe
 * with retCancNFe. Reference sub-objects start null and are left out until assigned, while strings
 * start empty and are written as empty elements. Each ArrayList tagged with XmlElement and a Type
 * is written as repeated sibling elements with no wrapper. Element order follows field declaration
 * order, and every value is stored as text with no conversion.
 */
using System;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe110
{
  /// <summary>
  /// Id is written as an attribute even when empty, while versao starts null and is omitted until
  /// set; every child group except det starts null.
  /// </summary>
  public class NFeInfNFe110VO
  {
    [XmlAttribute(AttributeName = "Id")]
    public string Id = string.Empty;

    [XmlAttribute(AttributeName = "versao")]
    public string versao = null;

    [XmlElement(ElementName = "ide")]
    public NFeIDE110VO ide = null;

    [XmlElement(ElementName = "emit")]
    public NFeEmit110VO emit = null;

    [XmlElement(ElementName = "avulsa")]
    public NFeAvulsa110VO avulsa = null;

    [XmlElement(ElementName = "dest")]
    public NFeDest110VO dest = null;

    [XmlElement(ElementName = "retirada")]
    public NFeRetirada110VO retirada = null;

    [XmlElement(ElementName = "entrega")]
    public NFeEntrega110VO entrega = null;

    /// <summary>
    /// Each NFeDet110VO added becomes its own det element directly under infNFe, and an empty list
    /// writes none; an entry of any other type makes serialization fail.
    /// </summary>
    [XmlElement(ElementName = "det", Type = typeof(NFeDet110VO))]
    public System.Collections.ArrayList det = new System.Collections.ArrayList();

    [XmlElement(ElementName = "total")]
    public NFeTotal110VO total = null;

    [XmlElement(ElementName = "transp")]
    public NFeTransp110VO transp = null;

    [XmlElement(ElementName = "cobr")]
    public NFeCobranca110VO cobr = null;

    [XmlElement(ElementName = "infAdic")]
    public NFeInfAdic110VO infAdic = null;

    [XmlElement(ElementName = "exporta")]
    public NFeExporta110VO exporta = null;

    [XmlElement(ElementName = "compra")]
    public NFeCompra110VO compra = null;
  }

  /// <summary>
  /// Shared address shape used by both enderEmit and enderDest, so a change here alters both
  /// outputs.
  /// </summary>
  public class NFeEndereco110VO
  {
    public string xLgr = string.Empty;
    public string nro = string.Empty;
    public string xCpl = string.Empty;
    public string xBairro = string.Empty;
    public string cMun = string.Empty;
    public string xMun = string.Empty;
    public string UF = string.Empty;
    public string CEP = string.Empty;
    public string cPais = string.Empty;
    public string xPais = string.Empty;
    public string fone = string.Empty;
  }

  /// <summary>
  /// dEmi and dSaiEnt are plain strings, so no date format is applied or checked here.
  /// </summary>
  public class NFeIDE110VO
  {
    public string cUF = string.Empty;
    public string cNF = string.Empty;
    public string natOp = string.Empty;
    public string indPag = string.Empty;
    public string mod = string.Empty;
    public string serie = string.Empty;
    public string nNF = string.Empty;
    public string dEmi = string.Empty;
    public string dSaiEnt = string.Empty;
    public string tpNF = string.Empty;
    public string cMunFG = string.Empty;

    /// <summary>
    /// Declared between cMunFG and tpImp, so NFref elements appear at that point in the output;
    /// each entry must be an NFRef110VO.
    /// </summary>
    [XmlElement(ElementName = "NFref", Type = typeof(NFRef110VO))]
    public System.Collections.ArrayList NFref = new System.Collections.ArrayList();

    public string tpImp = string.Empty;
    public string tpEmis = string.Empty;
    public string cDV = string.Empty;
    public string tpAmb = string.Empty;
    public string finNFe = string.Empty;
    public string procEmi = string.Empty;
    public string verProc = string.Empty;
    public string nProt = string.Empty;    
  }

  /// <summary>
  /// refNF starts null and is skipped until assigned, while refNFe starts empty and is always
  /// written.
  /// </summary>
  public class NFRef110VO
  {
    public RefNF110VO refNF = null;
    public string refNFe = string.Empty;
  }
  
  public class RefNF110VO
  {
    public string cUF = string.Empty;
    public string AAMM = string.Empty;
    public string CNPJ = string.Empty;
    public string mod = string.Empty;
    public string serie = string.Empty;
    public string nNF = string.Empty;
  }

  /// <summary>
  /// CNPJ and CPF both start empty, so both elements are written unless one is set to null;
  /// enderEmit is omitted until assigned.
  /// </summary>
  public class NFeEmit110VO
  {
    public string CNPJ = string.Empty;
    public string CPF = string.Empty;
    public string xNome = string.Empty;
    public string xFant = string.Empty;
    public NFeEndereco110VO enderEmit = null;
    public string IE = string.Empty;
    public string IEST = string.Empty;
    public string IM = string.Empty;
    public string CNAE = string.Empty;
  }

  /// <summary>
  /// All eleven fields start as empty strings, including amounts and dates such as vDAR, dEmi and
  /// dPag.
  /// </summary>
  public class NFeAvulsa110VO
  {
    public string CNPJ = string.Empty;
    public string xOrgao = string.Empty;
    public string matr = string.Empty;
    public string xAgente = string.Empty;
    public string fone = string.Empty;
    public string UF = string.Empty;
    public string nDAR = string.Empty;
    public string dEmi = string.Empty;
    public string vDAR = string.Empty;
    public string repEmi = string.Empty;
    public string dPag = string.Empty;
  }

  /// <summary>
  /// Follows the same CNPJ/CPF pattern as NFeEmit110VO, and enderDest reuses NFeEndereco110VO.
  /// </summary>
  public class NFeDest110VO
  {
    public string CNPJ = string.Empty;
    public string CPF = string.Empty;
    public string xNome = string.Empty;
    public NFeEndereco110VO enderDest = null;
    public string IE = string.Empty;
    public string ISUF = string.Empty;
  }

  #region Locais de entrega e retirada

  /// <summary>
  /// Common field set inherited by NFeRetirada110VO and NFeEntrega110VO, which add nothing;
  /// XmlSerializer writes these fields under whichever element name the owning field declares.
  /// </summary>
  public class NFeTLocal110VO
  {
    public string CNPJ = string.Empty;
    public string xLgr = string.Empty;
    public string nro = string.Empty;
    public string xCpl = string.Empty;
    public string xBairro = string.Empty;
    public string cMun = string.Empty;
    public string xMun = string.Empty;
    public string UF = string.Empty;
  }

  public class NFeRetirada110VO : NFeTLocal110VO
  {
  }

  public class NFeEntrega110VO : NFeTLocal110VO
  {
  }

  #endregion

  #region Totais da nota
  
  /// <summary>
  /// Three independent total groups, each null and omitted until assigned.
  /// </summary>
  public class NFeTotal110VO
  {
    public NFeICMSTotal110VO ICMSTot = null;
    public NFeISSQNTotal110VO ISSQNtot = null;
    public NFeRetTribTotal110VO retTrib = null;
  }

  /// <summary>
  /// Fourteen totals held as text; nothing here sums the det items, so keeping these figures
  /// consistent with the items is up to the caller.
  /// </summary>
  public class NFeICMSTotal110VO
  {
    public string vBC = string.Empty;
    public string vICMS = string.Empty;
    public string vBCST = string.Empty;
    public string vST = string.Empty;
    public string vProd = string.Empty;
    public string vFrete = string.Empty;
    public string vSeg = string.Empty;
    public string vDesc = string.Empty;
    public string vII = string.Empty;
    public string vIPI = string.Empty;
    public string vPIS = string.Empty;
    public string vCOFINS = string.Empty;
    public string vOutro = string.Empty;
    public string vNF = string.Empty;
  }

  public class NFeISSQNTotal110VO
  {
    public string vServ = string.Empty;
    public string vBC = string.Empty;
    public string vISS = string.Empty;
    public string vPIS = string.Empty;
    public string vCOFINS = string.Empty;
  }

  public class NFeRetTribTotal110VO
  {
    public string vRetPIS = string.Empty;
    public string vRetCOFINS = string.Empty;
    public string vRetCSLL = string.Empty;
    public string vBCIRRF = string.Empty;
    public string vIRRF = string.Empty;
    public string vBCRetPrev = string.Empty;
    public string vRetPrev = string.Empty;
  }

  #endregion

  #region Transportadora

  /// <summary>
  /// transporta, retTransp and veicTransp start null. modFrete falls between transporta and
  /// retTransp in element order, and the repeated reboque and vol elements follow veicTransp.
  /// </summary>
  public class NFeTransp110VO
  {
    public NFeTransporta110VO transporta = null;
    public string modFrete = string.Empty;
    public NFeRetTransp110VO retTransp = null;
    public NFeVeicTransp110VO veicTransp = null;
    
    /// <summary>
    /// Each NFeReboque110VO entry becomes one reboque element; the list starts empty, so none are
    /// written by default.
    /// </summary>
    [XmlElement(ElementName = "reboque", Type = typeof(NFeReboque110VO))]
    public System.Collections.ArrayList reboque = new System.Collections.ArrayList();

    [XmlElement(ElementName = "vol", Type = typeof(NFeVolume110VO))]
    public System.Collections.ArrayList vol = new System.Collections.ArrayList();
  }

  public class NFeTransporta110VO
  {
    public string CNPJ = string.Empty;
    public string CPF = string.Empty;
    public string xNome = string.Empty;
    public string IE = string.Empty;
    public string xEnder = string.Empty;
    public string xMun = string.Empty;
    public string UF = string.Empty;
  }

  public class NFeRetTransp110VO
  {
    public string vServ = string.Empty;
    public string vBCRet = string.Empty;
    public string pICMSRet = string.Empty;
    public string vICMSRet = string.Empty;
    public string CFOP = string.Empty;
    public string cMunFG = string.Empty;
  }

  #region Tipos de veiculo

  /// <summary>
  /// Base for veicTransp and reboque entries, giving both the same placa, UF and RNTC fields.
  /// </summary>
  public class NFeTVeiculo110VO
  {
    public string placa = string.Empty;
    public string UF = string.Empty;
    public string RNTC = string.Empty;
  }

  public class NFeVeicTransp110VO : NFeTVeiculo110VO
  {
  }

  public class NFeReboque110VO : NFeTVeiculo110VO
  {
  }

  #endregion

  /// <summary>
  /// Counts and weights such as qVol, pesoL and pesoB are strings, written exactly as supplied.
  /// </summary>
  public class NFeVolume110VO
  {
    public string qVol = string.Empty;
    public string esp = string.Empty;
    public string marca = string.Empty;
    public string nVol = string.Empty;
    public string pesoL = string.Empty;
    public string pesoB = string.Empty;

    /// <summary>
    /// Each NFeLacre110VO becomes a separate lacres element holding one nLacre, since the list has
    /// no wrapping element.
    /// </summary>
    [XmlElement(ElementName = "lacres", Type = typeof(NFeLacre110VO))]
    public System.Collections.ArrayList lacres = new System.Collections.ArrayList();
  }

  public class NFeLacre110VO
  {
    public string nLacre = string.Empty;
  }

  #endregion

  #region Cobrança

  /// <summary>
  /// fat starts null; each NFeDuplicata110VO in dup becomes a sibling dup element after fat.
  /// </summary>
  public class NFeCobranca110VO
  {
    public NFeFaturamento110VO fat = null;

    [XmlElement(ElementName = "dup", Type = typeof(NFeDuplicata110VO))]
    public System.Collections.ArrayList dup = new System.Collections.ArrayList();
  }

  public class NFeFaturamento110VO
  {
    public string nFat = string.Empty;
    public string vOrig = string.Empty;
    public string vDesc = string.Empty;
    public string vLiq = string.Empty;
  }

  public class NFeDuplicata110VO
  {
    public string nDup = string.Empty;
    public string dVenc = string.Empty;
    public string vDup = string.Empty;
  }

  #endregion

  /// <summary>
  /// Two free-text strings followed by three repeated lists, written in the order obsCont,
  /// obsFisco, procRef.
  /// </summary>
  public class NFeInfAdic110VO
  {
    public string infAdFisco = string.Empty;
    public string infCpl = string.Empty;

    [XmlElement(ElementName = "obsCont", Type = typeof(NFeObsCont110VO))]
    public System.Collections.ArrayList obsCont = new System.Collections.ArrayList();

    [XmlElement(ElementName = "obsFisco", Type = typeof(NFeObsFisco110VO))]
    public System.Collections.ArrayList obsFisco = new System.Collections.ArrayList();

    [XmlElement(ElementName = "procRef", Type = typeof(NFeProcRef110VO))]
    public System.Collections.ArrayList procRef = new System.Collections.ArrayList();
  }

  public class NFeProcRef110VO
  {
    public string nProc = string.Empty;
    public string indProc = string.Empty;
  }

  /// <summary>
  /// xCampo is written as an attribute of the obsCont element and xTexto as its child; an empty
  /// xCampo still writes the attribute.
  /// </summary>
  public class NFeObsCont110VO
  {
    [XmlAttribute(AttributeName = "xCampo")]
    public string xCampo = string.Empty;

    public string xTexto = string.Empty;
  }

  /// <summary>
  /// Same shape as NFeObsCont110VO, written under obsFisco elements.
  /// </summary>
  public class NFeObsFisco110VO
  {
    [XmlAttribute(AttributeName = "xCampo")]
    public string xCampo = string.Empty;

    public string xTexto = string.Empty;
  }

  public class NFeExporta110VO
  {
    public string UFEmbarq = string.Empty;
    public string xLocEmbarq = string.Empty;
  }

  public class NFeCompra110VO
  {
    public string xNEmp = string.Empty;
    public string xPed = string.Empty;
    public string xCont = string.Empty;
  }

  #region NFe

  /// <summary>
  /// The root name procCancNFe110 applies only when this class is serialized as the document root.
  /// </summary>
  [XmlRoot(ElementName = "procCancNFe110")]
  public class NFeProcCancNFe110VO
  {
    [XmlAttribute(AttributeName = "versao")]
    public string versao = string.Empty;

    [XmlElement(ElementName = "cancNFe")]
    public NFeCancNFe110VO cancNFe = null;

    [XmlElement(ElementName = "retCancNFe")]
    public NFeRetCancNFe110VO retCancNFe = null;
  }

  public class NFeCancNFe110VO
  {
    [XmlAttribute(AttributeName = "versao")]
    public string versao = string.Empty;

    [XmlElement(ElementName = "infCanc")]
    public NFeInfCanc110VO infCanc = null;
  }

  /// <summary>
  /// Id goes to an attribute, and the five remaining fields follow as child elements in this order.
  /// </summary>
  public class NFeInfCanc110VO
  {
    [XmlAttribute(AttributeName = "Id")]
    public string Id = string.Empty;

    public string tpAmb = string.Empty;
    public string xServ = string.Empty;
    public string chNFe = string.Empty;
    public string nProt = string.Empty;
    public string xJust = string.Empty;
  }

  /// <summary>
  /// Uses the element name infCanc, as the request does, but with type NFeInfRetCanc110VO; the
  /// parent element tells the two apart.
  /// </summary>
  public class NFeRetCancNFe110VO
  {
    [XmlAttribute(AttributeName = "versao")]
    public string versao = string.Empty;

    [XmlElement(ElementName = "infCanc")]
    public NFeInfRetCanc110VO infCanc = null;
  }

  public class NFeInfRetCanc110VO
  {
    [XmlAttribute(AttributeName = "Id")]
    public string Id = string.Empty;

    public string tpAmb = string.Empty;
    public string verAplic = string.Empty;
    public string cStat = string.Empty;
    public string xMotivo = string.Empty;
    public string cUF = string.Empty;
    public string chNFe = string.Empty;
    public string dhRecbto = string.Empty;
    public string nProt = string.Empty;
  }

  /// <summary>
  /// Root for a processed note: NFe holds the body and protNFe the protocol, and both are null
  /// until assigned.
  /// </summary>
  [XmlRoot(ElementName = "nfeProc110")]
  public class NFeProcNFe110VO
  {
    [XmlAttribute(AttributeName = "versao")]
    public string versao = string.Empty;

    [XmlElement(ElementName = "NFe")]
    public NFeNFe110VO NFe = null;

    [XmlElement(ElementName = "protNFe")]
    public NFeProtNFe110VO protNFe = null;
  }

  /// <summary>
  /// Extra wrapper level so the body appears as NFe/infNFe beneath nfeProc110.
  /// </summary>
  public class NFeNFe110VO
  {
    [XmlElement(ElementName = "infNFe")]
    public NFeInfNFe110VO infNFe = null;
  }

  public class NFeProtNFe110VO
  {
    [XmlAttribute(AttributeName = "versao")]
    public string versao = string.Empty;

    [XmlElement(ElementName = "infProt")]
    public NFeInfProt110VO infProt = null;
  }

  /// <summary>
  /// Protocol fields kept as text, so dhRecbto is not parsed as a date.
  /// </summary>
  public class NFeInfProt110VO
  {
    [XmlAttribute(AttributeName = "Id")]
    public string Id = string.Empty;

    public string tpAmb = string.Empty;
    public string verAplic = string.Empty;
    public string chNFe = string.Empty;
    public string dhRecbto = string.Empty;
    public string nProt = string.Empty;
    public string digVal = string.Empty;
    public string cStat = string.Empty;
    public string xMotivo = string.Empty;
  }

  #endregion

  #region Produtos
  
  /// <summary>
  /// The DI, med and arma lists are interleaved with veicProd and comb, and output follows this
  /// declaration order. Lists start empty and sub-objects start null.
  /// </summary>
  public class NFeProduct110VO
  {
    public string cProd = string.Empty;
    public string cEAN = string.Empty;
    public string xProd = string.Empty;
    public string NCM = string.Empty;
    public string EXTIPI = string.Empty;
    public string genero = string.Empty;
    public string CFOP = string.Empty;
    public string uCom = string.Empty;
    public string qCom = string.Empty;
    public string vUnCom = string.Empty;
    public string vProd = string.Empty;
    public string cEANTrib = string.Empty;
    public string uTrib = string.Empty;
    public string qTrib = string.Empty;
    public string vUnTrib = string.Empty;
    public string vFrete = string.Empty;
    public string vSeg = string.Empty;
    public string vDesc = string.Empty;

    [XmlElement(ElementName = "DI", Type = typeof(NFeDI110VO))]
    public System.Collections.ArrayList DI = new System.Collections.ArrayList();
    
    public NFeVeicProd110VO veicProd = null;

    [XmlElement(ElementName = "med", Type = typeof(NFeMed110VO))]
    public System.Collections.ArrayList med = new System.Collections.ArrayList();

    [XmlElement(ElementName = "arma", Type = typeof(NFeArma110VO))]
    public System.Collections.ArrayList arma = new System.Collections.ArrayList();

    public NFeComb110VO comb = null;
  }

  /// <summary>
  /// Each NFeAdi110VO in adi becomes a repeated adi element after cExportador.
  /// </summary>
  public class NFeDI110VO
  {
    public string nDI = string.Empty;
    public string dDI = string.Empty;
    public string xLocDesemb = string.Empty;
    public string UFDesemb = string.Empty;
    public string dDesemb = string.Empty;
    public string cExportador = string.Empty;

    [XmlElement(ElementName = "adi", Type = typeof(NFeAdi110VO))]
    public System.Collections.ArrayList adi = new System.Collections.ArrayList();
  }

  public class NFeAdi110VO
  {
    public string nAdicao = string.Empty;
    public string nSeqAdic = string.Empty;
    public string cFabricante = string.Empty;
    public string vDescDI = string.Empty;
  }

  public class NFeVeicProd110VO
  {
    public string tpOp = string.Empty;
    public string chassi = string.Empty;
    public string cCor = string.Empty;
    public string xCor = string.Empty;
    public string pot = string.Empty;
    public string CM3 = string.Empty;
    public string pesoL = string.Empty;
    public string pesoB = string.Empty;
    public string nSerie = string.Empty;
    public string tpComb = string.Empty;
    public string nMotor = string.Empty;
    public string CMKG = string.Empty;
    public string dist = string.Empty;
    public string RENAVAM = string.Empty;
    public string anoMod = string.Empty;
    public string anoFab = string.Empty;
    public string tpPint = string.Empty;
    public string tpVeic = string.Empty;
    public string espVeic = string.Empty;
    public string VIN = string.Empty;
    public string condVeic = string.Empty;
    public string cMod = string.Empty;
  }

  public class NFeMed110VO
  {
    public string nLote = string.Empty;
    public string qLote = string.Empty;
    public string dFab = string.Empty;
    public string dVal = string.Empty;
    public string vPMC = string.Empty;
  }

  public class NFeArma110VO
  {
    public string tpArma = string.Empty;
    public string nSerie = string.Empty;
    public string nCano = string.Empty;
    public string descr = string.Empty;
  }

  /// <summary>
  /// The four nested groups start null and are written after qTemp only when assigned.
  /// </summary>
  public class NFeComb110VO
  {
    public string cProdANP = string.Empty;
    public string CODIF = string.Empty;
    public string qTemp = string.Empty;
    public NFeCide110VO CIDE = null;
    public NFeICMSComb110VO ICMSComb = null;
    public NFeICMSInter110VO ICMSInter = null;
    public NFeICMSCons110VO ICMSCons = null;
  }

  public class NFeCide110VO
  {
    public string qBCProd = string.Empty;
    public string vAliqProd = string.Empty;
    public string vCide = string.Empty;
  }

  public class NFeICMSComb110VO
  {
    public string vBCICMS = string.Empty;
    public string vICMS = string.Empty;
    public string vBCICMSST = string.Empty;
    public string vICMSST = string.Empty;
  }

  public class NFeICMSInter110VO
  {
    public string vBCICMSSTDest = string.Empty;
    public string vICMSSTDest = string.Empty;
  }

  public class NFeICMSCons110VO
  {
    public string vBCICMSSTCons = string.Empty;
    public string vICMSSTCons = string.Empty;
    public string UFCons = string.Empty;
  }

  #endregion
}
