/*
 * Holds one party's identity, contact and address data as public fields that XmlSerializer writes
 * as child elements in declaration order.
 */
using JalvaTec.eForms.DataServices.XmlData;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe400
{
    public class CTeRem400VO : XmlDataBaseClass
    {
        public CTeEndereco400VO enderReme = null;
        public string CNPJ_COLD = string.Empty;
        public string CPF_COLD = string.Empty;
        public string CNPJ = string.Empty;
        public string CPF = string.Empty;
        public string IE = string.Empty;
        public string xNome = string.Empty;
        /// <summary>
        /// Unlike CTeDest400VO, CTeExped400VO and CTeReceb400VO, this class has xFant, written
        /// between xNome and fone.
        /// </summary>
        public string xFant = string.Empty;
        public string fone = string.Empty;
        public string email = string.Empty;
    }
}
