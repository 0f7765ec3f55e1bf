/*
 * String fields plus one nested enderDest address that starts null and is omitted until assigned.
 * CNPJ, CPF and idEstrangeiro all start empty, so the caller decides which one to fill.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    public class NFeDest400VO : XmlDataBaseClass
    {
        public NFeEndereco400VO enderDest;
        public string CNPJ = string.Empty;
        public string CPF = string.Empty;
        public string idEstrangeiro = string.Empty;
        public string xNome = string.Empty;
        public string indIEDest = string.Empty;
        public string IE = string.Empty;
        public string ISUF = string.Empty;
        public string IM = string.Empty;
        public string email = string.Empty;
    }
}
