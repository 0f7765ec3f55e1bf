/*
 * Holds one party's identity, contact and address data as public fields that XmlSerializer writes
 * as same-named child elements, in declaration order.
 */
using JalvaTec.eForms.DataServices.XmlData;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe400
{
    public class CTeDest400VO : XmlDataBaseClass
    {
        /// <summary>
        /// Declared first, so when assigned its element is written before CNPJ; left null, it is
        /// omitted.
        /// </summary>
        public CTeEndereco400VO enderDest = null;
        public string CNPJ_COLD = string.Empty;
        public string CPF_COLD = string.Empty;
        public string CNPJ = string.Empty;
        public string CPF = string.Empty;
        public string IE = string.Empty;
        public string xNome = string.Empty;
        public string fone = string.Empty;
        public string ISUF = string.Empty;
        public string email = string.Empty;
    }
}
