/*
 * Unlike its siblings, these six strings start null, so under default XmlSerializer rules unset
 * ones are omitted rather than written empty.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    public class NFeInfRespTec400VO : XmlDataBaseClass
    {
        public string CNPJ;
        public string xContato;
        public string email;
        public string fone;
        public string idCSRT;
        public string hashCSRT;
    }
}
