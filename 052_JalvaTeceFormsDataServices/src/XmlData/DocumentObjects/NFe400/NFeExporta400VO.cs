/*
 * Three string fields, each serialized as a child element named after the field, starting empty.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    public class NFeExporta400VO : XmlDataBaseClass
    {
        public string UFSaidaPais = string.Empty;
        public string xLocExporta = string.Empty;
        public string xLocDespacho = string.Empty;
    }
}
