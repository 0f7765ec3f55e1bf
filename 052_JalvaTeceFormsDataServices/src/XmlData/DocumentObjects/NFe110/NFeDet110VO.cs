/*
 * Defines the line-item part of the NFe110 object graph. NFeDet110VO pairs a product with an
 * NFeImposto110VO, and each tax group there has one field per variant class. None of these classes
 * carry XML attributes, so when NFeInfNFe110VO.det is written by XmlSerializer, each public field
 * name becomes the element name and fields appear in declaration order. Null sub-objects are
 * skipped and empty strings become empty elements. Amounts, rates and codes are all kept as
 * strings, so nothing here parses, rounds or validates them.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe110
{
  /// <summary>
  /// Item type of NFeInfNFe110VO.det; each instance is written as one det element.
  /// </summary>
  public class NFeDet110VO
  {
    /// <summary>
    /// prod and imposto are created up front so callers can fill their fields without null checks,
    /// and both are written unless set back to null.
    /// </summary>
    public NFeProduct110VO prod = new NFeProduct110VO();
    public NFeImposto110VO imposto = new NFeImposto110VO();
    /// <summary>
    /// Starts empty rather than null, so an infAdProd element is written even when no text is set.
    /// </summary>
    public string infAdProd = string.Empty;
  }

  /// <summary>
  /// Every tax group starts null and only the groups a caller creates are serialized, so a fresh
  /// instance with nothing assigned yields an empty imposto element.
  /// </summary>
  public class NFeImposto110VO
  {
    public NFeICMS110VO ICMS;
    public NFeIPI110VO IPI;
    public NFeII110VO II;
    public NFePis110VO PIS;
    public NFePISST110VO PISST;
    public NFeCofins110VO COFINS;
    public NFeCofinsST110VO COFINSST;
    public NFeISSQN110VO ISSQN;
  }

  #region Impostos

  #region ICMS

  /// <summary>
  /// One field per ICMS variant, all null by default; any that are set are written in this field
  /// order, so assigning two gives two sibling elements.
  /// </summary>
  public class NFeICMS110VO
  {
    public NFeICMS00110VO ICMS00;
    public NFeICMS10110VO ICMS10;
    public NFeICMS20110VO ICMS20;
    public NFeICMS30110VO ICMS30;
    public NFeICMS40110VO ICMS40;
    public NFeICMS51110VO ICMS51;
    public NFeICMS60110VO ICMS60;
    public NFeICMS70110VO ICMS70;
    public NFeICMS90110VO ICMS90;
  }

  public class NFeICMS00110VO
  {
    public string orig = string.Empty;
    public string CST = string.Empty;
    public string modBC = string.Empty;
    public string vBC = string.Empty;
    public string pICMS = string.Empty;
    public string vICMS = string.Empty;
  }

  /// <summary>
  /// Has the ICMS00 fields followed by the six ST fields, and XmlSerializer keeps this order in the
  /// output.
  /// </summary>
  public class NFeICMS10110VO
  {
    public string orig = string.Empty;
    public string CST = string.Empty;
    public string modBC = string.Empty;
    public string vBC = string.Empty;
    public string pICMS = string.Empty;
    public string vICMS = string.Empty;
    public string modBCST = string.Empty;
    public string pMVAST = string.Empty;
    public string pRedBCST = string.Empty;
    public string vBCST = string.Empty;
    public string pICMSST = string.Empty;
    public string vICMSST = string.Empty;
  }

  /// <summary>
  /// Adds pRedBC between modBC and vBC; NFeICMS51110VO declares the same seven fields in the same
  /// order.
  /// </summary>
  public class NFeICMS20110VO
  {
    public string orig = string.Empty;
    public string CST = string.Empty;
    public string modBC = string.Empty;
    public string pRedBC = string.Empty;
    public string vBC = string.Empty;
    public string pICMS = string.Empty;
    public string vICMS = string.Empty;
  }

  /// <summary>
  /// Carries only the ST fields after orig and CST, with none of the base ICMS fields.
  /// </summary>
  public class NFeICMS30110VO
  {
    public string orig = string.Empty;
    public string CST = string.Empty;
    public string modBCST = string.Empty;
    public string pMVAST = string.Empty;
    public string pRedBCST = string.Empty;
    public string vBCST = string.Empty;
    public string pICMSST = string.Empty;
    public string vICMSST = string.Empty;
  }

  /// <summary>
  /// Only orig and CST, so this variant writes just two child elements.
  /// </summary>
  public class NFeICMS40110VO
  {
    public string orig = string.Empty;
    public string CST = string.Empty;
  }

  public class NFeICMS51110VO
  {
    public string orig = string.Empty;
    public string CST = string.Empty;
    public string modBC = string.Empty;
    public string pRedBC = string.Empty;
    public string vBC = string.Empty;
    public string pICMS = string.Empty;
    public string vICMS = string.Empty;
  }

  /// <summary>
  /// Holds the amounts vBCSTRet and vICMSSTRet in place of any mode, base or rate field.
  /// </summary>
  public class NFeICMS60110VO
  {
    public string orig = string.Empty;
    public string CST = string.Empty;
    public string vBCSTRet = string.Empty;
    public string vICMSSTRet = string.Empty;
  }

  /// <summary>
  /// The NFeICMS20110VO field set followed by the six ST fields, in that order.
  /// </summary>
  public class NFeICMS70110VO
  {
    public string orig = string.Empty;
    public string CST = string.Empty;
    public string modBC = string.Empty;
    public string pRedBC = string.Empty;
    public string vBC = string.Empty;
    public string pICMS = string.Empty;
    public string vICMS = string.Empty;
    public string modBCST = string.Empty;
    public string pMVAST = string.Empty;
    public string pRedBCST = string.Empty;
    public string vBCST = string.Empty;
    public string pICMSST = string.Empty;
    public string vICMSST = string.Empty;
  }

  /// <summary>
  /// Declares vBC before pRedBC, the reverse of NFeICMS20110VO, NFeICMS51110VO and NFeICMS70110VO,
  /// so the serialized element order differs between these variants.
  /// </summary>
  public class NFeICMS90110VO
  {
    public string orig = string.Empty;
    public string CST = string.Empty;
    public string modBC = string.Empty;
    public string vBC = string.Empty;
    public string pRedBC = string.Empty;
    public string pICMS = string.Empty;
    public string vICMS = string.Empty;
    public string modBCST = string.Empty;
    public string pMVAST = string.Empty;
    public string pRedBCST = string.Empty;
    public string vBCST = string.Empty;
    public string pICMSST = string.Empty;
    public string vICMSST = string.Empty;
  }

  #endregion

  #region IPI

  /// <summary>
  /// IPITrib and IPINT start null and are written only when assigned. The five strings that follow
  /// are written even when empty and come after the sub-objects in element order.
  /// </summary>
  public class NFeIPI110VO
  {
    public NFeIPITrib110VO IPITrib;
    public NFeIPINT110VO IPINT  ;
    public string clEnq = string.Empty;
    public string CNPJProd = string.Empty;
    public string cSelo = string.Empty;
    public string qSelo = string.Empty;
    public string cEnq = string.Empty;
  }

  /// <summary>
  /// Holds the vBC/pIPI pair and the qUnid/vUnid pair side by side; because all four start empty,
  /// all are written unless a caller sets the unused ones to null.
  /// </summary>
  public class NFeIPITrib110VO
  {
    public string CST = string.Empty;
    public string vBC = string.Empty;
    public string pIPI = string.Empty;
    public string qUnid = string.Empty;
    public string vUnid = string.Empty;
    public string vIPI = string.Empty;
  }

  public class NFeIPINT110VO
  {
    public string CST = string.Empty;
  }

  #endregion

  #region II

  /// <summary>
  /// Four amounts and no CST, unlike the other tax groups in this file.
  /// </summary>
  public class NFeII110VO
  {
    public string vBC = string.Empty;
    public string vDespAdu = string.Empty;
    public string vII = string.Empty;
    public string vIOF = string.Empty;
  }

  #endregion

  #region PIS

  /// <summary>
  /// Four PIS variants as null fields, the same layout that NFeCofins110VO uses for COFINS.
  /// </summary>
  public class NFePis110VO
  {
    public NFePisAliq110VO PISAliq;
    public NFePisQtde110VO PISQtde;
    public NFePisNT110VO PISNT;
    public NFePisOutr110VO PISOutr;
  }

  public class NFePisAliq110VO
  {
    public string CST = string.Empty;
    public string vBC = string.Empty;
    public string pPIS = string.Empty;
    public string vPIS = string.Empty;
  }

  public class NFePisQtde110VO
  {
    public string CST = string.Empty;
    public string qBCProd = string.Empty;
    public string vAliqProd = string.Empty;
    public string vPIS = string.Empty;
  }

  public class NFePisNT110VO
  {
    public string CST = string.Empty;
  }

  /// <summary>
  /// Combines the vBC/pPIS pair of PISAliq with the qBCProd/vAliqProd pair of PISQtde.
  /// </summary>
  public class NFePisOutr110VO
  {
    public string CST = string.Empty;
    public string vBC = string.Empty;
    public string pPIS = string.Empty;
    public string qBCProd = string.Empty;
    public string vAliqProd = string.Empty;
    public string vPIS = string.Empty;
  }

  /// <summary>
  /// Sits directly under NFeImposto110VO rather than inside NFePis110VO, and has no CST field.
  /// </summary>
  public class NFePISST110VO
  {
    public string vBC = string.Empty;
    public string pPIS = string.Empty;
    public string qBCProd = string.Empty;
    public string vAliqProd = string.Empty;
    public string vPIS = string.Empty;
  }

  #endregion

  #region Cofins

  public class NFeCofins110VO
  {
    public NFeCofinsAliq110VO COFINSAliq;
    public NFeCofinsQtde110VO COFINSQtde;
    public NFeCofinsNT110VO COFINSNT;
    public NFeCofinsOutr110VO COFINSOutr;
  }

  public class NFeCofinsAliq110VO
  {
    public string CST = string.Empty;
    public string vBC = string.Empty;
    public string pCOFINS = string.Empty;
    public string vCOFINS = string.Empty;
  }

  public class NFeCofinsQtde110VO
  {
    public string CST = string.Empty;
    public string qBCProd = string.Empty;
    public string vAliqProd = string.Empty;
    public string vCOFINS = string.Empty;
  }

  public class NFeCofinsNT110VO
  {
    public string CST = string.Empty;
  }

  public class NFeCofinsOutr110VO
  {
    public string CST = string.Empty;
    public string vBC = string.Empty;
    public string pCOFINS = string.Empty;
    public string qBCProd = string.Empty;
    public string vAliqProd = string.Empty;
    public string vCOFINS = string.Empty;
  }

  /// <summary>
  /// Like NFePISST110VO, this has no CST and sits next to COFINS in NFeImposto110VO.
  /// </summary>
  public class NFeCofinsST110VO
  {
    public string vBC = string.Empty;
    public string pCOFINS = string.Empty;
    public string qBCProd = string.Empty;
    public string vAliqProd = string.Empty;
    public string vCOFINS = string.Empty;
  }

  #endregion

  #region ISSQN

  /// <summary>
  /// Codes such as cMunFG and cListServ are kept as text like every other field, so their
  /// characters, including leading zeros, are preserved exactly.
  /// </summary>
  public class NFeISSQN110VO
  {
    public string vBC = string.Empty;
    public string vAliq = string.Empty;
    public string vISSQN = string.Empty;
    public string cMunFG = string.Empty;
    public string cListServ = string.Empty;
  }

  #endregion

  #endregion
}
