/*
 * Four string fields without initializers, so any that are unset stay null rather than empty.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    public class NFeGuiaTransito400VO : XmlDataBaseClass
    {
        public string tpGuia;

        public string UFGuia;

        public string serieGuia;

        public string nGuia;
    }
}
