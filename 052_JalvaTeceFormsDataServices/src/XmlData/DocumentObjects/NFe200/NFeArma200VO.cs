/*
 * Holds tpArma, nSerie, nCano and descr as text, each starting empty, on an XmlDataBaseClass base.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
  public class NFeArma200VO : XmlDataBaseClass
  {
    public string tpArma = string.Empty;
    public string nSerie = string.Empty;
    public string nCano = string.Empty;
    public string descr = string.Empty;
  }
}
