/*
 * Base for NFeEntrega400VO and NFeRetirada400VO, so any field added, removed or renamed here
 * changes both the entrega and retirada elements. All sixteen fields are strings that start empty,
 * and each takes its element name from the field name.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    public class NFeTLocal400VO : XmlDataBaseClass
    {
        public string CNPJ = string.Empty;
        public string CPF = string.Empty;
        public string xLgr = string.Empty;
        public string nro = string.Empty;
        public string xCpl = string.Empty;
        public string xBairro = string.Empty;
        public string cMun = string.Empty;
        public string xMun = string.Empty;
        public string UF = string.Empty;
        public string xNome = string.Empty;
        public string CEP = string.Empty;
        public string cPais = string.Empty;
        public string xPais = string.Empty;
        public string fone = string.Empty;
        public string email = string.Empty;
        public string IE = string.Empty;
    }
}
