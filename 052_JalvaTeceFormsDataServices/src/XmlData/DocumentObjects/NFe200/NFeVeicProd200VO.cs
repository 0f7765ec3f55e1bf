/*
 * Holds twenty-four string fields, each initialised to an empty string, with no logic, parsing or
 * validation, so values stay exactly as the caller supplies them.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
  public class NFeVeicProd200VO : XmlDataBaseClass
  {
    public string tpOp = string.Empty;
    public string chassi = string.Empty;
    public string cCor = string.Empty;
    public string xCor = string.Empty;
    public string pot = string.Empty;
    public string cilin = string.Empty;
    /// <summary>
    /// Weights, years and capacities such as pesoL, anoMod and lota are strings, so any number
    /// formatting is up to the caller.
    /// </summary>
    public string pesoL = string.Empty;
    public string pesoB = string.Empty;
    public string nSerie = string.Empty;
    public string tpComb = string.Empty;
    public string nMotor = string.Empty;
    public string CMT = string.Empty;
    public string dist = string.Empty;
    public string anoMod = string.Empty;
    public string anoFab = string.Empty;
    public string tpPint = string.Empty;
    public string tpVeic = string.Empty;
    public string espVeic = string.Empty;
    public string VIN = string.Empty;
    public string condVeic = string.Empty;
    public string cMod = string.Empty;
    /// <summary>
    /// cCorDENATRAN is a separate field from cCor, and setting one does not change the other.
    /// </summary>
    public string cCorDENATRAN = string.Empty;
    public string lota = string.Empty;
    public string tpRest = string.Empty;
  }
}
