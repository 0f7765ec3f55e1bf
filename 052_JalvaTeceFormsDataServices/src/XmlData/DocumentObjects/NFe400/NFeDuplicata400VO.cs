/*
 * Four string fields; dVenc and vDup are plain text, formatted by whoever fills them.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    public class NFeDuplicata400VO : XmlDataBaseClass
    {
        public string nDup = string.Empty;
        public string dVenc = string.Empty;
        public string vDup = string.Empty;
        public string TPPag = string.Empty;
    }
}
