using System.Xml.Serialization;
using static JalvaTec.eForms.DataServices.XmlData.XmlDocument;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    /// <summary>
    /// One seal number.
    /// </summary>
    public class NFeLacre400VO : XmlDataBaseClass
    {
        public string nLacre = string.Empty;
    }
}
