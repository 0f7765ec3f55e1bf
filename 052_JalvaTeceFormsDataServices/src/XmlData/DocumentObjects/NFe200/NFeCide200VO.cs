/*
 * Holds qBCProd, vAliqProd and vCide as strings that start empty; nothing is parsed here.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
  public class NFeCide200VO : XmlDataBaseClass
  {
    public string qBCProd = string.Empty;
    public string vAliqProd = string.Empty;
    public string vCide = string.Empty;
  }
}
