/*
 * Six text fields written as child elements. Because each string starts empty, an unassigned field
 * is still written as an empty element.
 */
using JalvaTec.eForms.DataServices.XmlData;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTeOS300
{
    public class CTeOS_300_infCTe_infRespTec_VO : XmlDataBaseClass
    {
        public string CNPJ = string.Empty;
        public string xContato = string.Empty;
        public string email = string.Empty;
        public string fone = string.Empty;
        public string idCSRT = string.Empty;
        public string hashCSRT = string.Empty;
    }
}
