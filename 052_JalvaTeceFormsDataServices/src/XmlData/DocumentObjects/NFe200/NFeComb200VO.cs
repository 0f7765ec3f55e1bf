/*
 * Holds fuel-related text fields that start empty, next to a nested CIDE object.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
  public class NFeComb200VO : XmlDataBaseClass
  {
    /// <summary>
    /// CIDE starts null, so a caller must create an NFeCide200VO before writing into it.
    /// </summary>
    public NFeCide200VO CIDE;
    public string cProdANP = string.Empty;
    public string CODIF = string.Empty;
    public string qTemp = string.Empty;
    public string UFCons = string.Empty;

  }
}
