/*
 * Holds nLote, qLote, dFab, dVal and vPMC as text; each starts empty, and nothing is parsed or
 * checked.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
  public class NFeMed200VO : XmlDataBaseClass
  {
    public string nLote = string.Empty;
    public string qLote = string.Empty;
    public string dFab = string.Empty;
    public string dVal = string.Empty;
    public string vPMC = string.Empty;
  }
}
