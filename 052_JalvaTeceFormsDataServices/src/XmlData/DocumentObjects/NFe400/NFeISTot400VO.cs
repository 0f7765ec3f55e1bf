/*
 * Holds one string, vIS, written as the only child element.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    public class NFeISTot400VO : XmlDataBaseClass
    {
        public string vIS = string.Empty;
    }
}
