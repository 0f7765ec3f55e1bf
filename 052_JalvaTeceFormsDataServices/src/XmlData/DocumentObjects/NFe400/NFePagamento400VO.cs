/*
 * One detPag item: an optional card group, null until assigned, and seven string fields. vPag and
 * dPag are text, so formatting falls to the caller.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    public class NFePagamento400VO : XmlDataBaseClass
    {
        public NFeCard400VO card;
        public string tPag = string.Empty;
        public string vPag = string.Empty;
        public string indPag = string.Empty;
        public string xPag = string.Empty;
        public string dPag = string.Empty;
        public string CNPJPag = string.Empty;
        public string UFPag = string.Empty;
    }
}
