/*
 * Holds address and phone fields as public strings that XmlSerializer writes as same-named child
 * elements, in order from xLgr to enderecoLogradouro.
 */
using JalvaTec.eForms.DataServices.XmlData;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe400
{
    public class CTeEnderEmit400VO : XmlDataBaseClass
    {
        public string xLgr = string.Empty;
        public string nro = string.Empty;
        public string xCpl = string.Empty;
        public string xBairro = string.Empty;
        public string cMun = string.Empty;
        public string xMun = string.Empty;
        public string CEP = string.Empty;
        public string UF = string.Empty;
        public string fone = string.Empty;
        /// <summary>
        /// Both trailing fields default to empty strings, not null, so they come after fone.
        /// </summary>
        public string endereco = string.Empty;
        public string enderecoLogradouro = string.Empty;
    }
}
