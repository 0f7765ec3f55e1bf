/*
 * Two strings, QrCode and CopiaCola, both starting as empty strings.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    public class NFePixVO : XmlDataBaseClass
    {
        public string QrCode = string.Empty;

        public string CopiaCola = string.Empty;
    }
}
