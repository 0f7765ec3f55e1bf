/*
 * Two string fields with no initializer, so both start null, not empty.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    public class NFeDefensivo400VO : XmlDataBaseClass
    {
        public string nReceituario;

        public string CPFRespTec;
    }
}
