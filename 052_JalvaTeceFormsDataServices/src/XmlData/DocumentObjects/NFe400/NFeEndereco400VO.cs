/*
 * Address of eleven string fields used for both enderEmit and enderDest. Each starts empty, and
 * codes such as cMun, cPais and CEP are text, so leading zeros survive.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    public class NFeEndereco400VO : XmlDataBaseClass
    {
        public string xLgr = string.Empty;
        public string nro = string.Empty;
        public string xCpl = string.Empty;
        public string xBairro = string.Empty;
        public string cMun = string.Empty;
        public string xMun = string.Empty;
        public string UF = string.Empty;
        public string CEP = string.Empty;
        public string cPais = string.Empty;
        public string xPais = string.Empty;
        public string fone = string.Empty;
    }
}
