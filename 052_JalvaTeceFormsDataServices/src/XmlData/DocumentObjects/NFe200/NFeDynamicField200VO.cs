/*
 * A name/value pair of strings, both starting empty.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
  public class NFeDynamicField200VO : XmlDataBaseClass
  {
    public string name = string.Empty;
    public string value = string.Empty;
  }
}
