/*
 * String fields plus an enderEmit address that starts null. Its type, NFeEndereco400VO, is shared
 * with NFeDest400VO, so a change to that class alters both addresses.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    public class NFeEmit400VO : XmlDataBaseClass
    {
        public NFeEndereco400VO enderEmit;
        public string CNPJ = string.Empty;
        public string CPF = string.Empty;
        public string xNome = string.Empty;
        public string xFant = string.Empty;
        public string IE = string.Empty;
        public string IEST = string.Empty;
        public string IM = string.Empty;
        public string CNAE = string.Empty;
        public string CRT = string.Empty;
        public string ISUFEmit = string.Empty;
        public string tpRegimeIBSCBS = string.Empty;
    }
}
