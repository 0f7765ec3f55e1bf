/*
 * Six string fields serialized as the card child of NFePagamento400VO, all starting empty rather
 * than null.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    public class NFeCard400VO : XmlDataBaseClass
    {
        public string tpIntegra = string.Empty;
        public string CNPJ = string.Empty;
        public string tBand = string.Empty;
        public string cAut = string.Empty;
        public string CNPJReceb = string.Empty;
        public string idTermPag = string.Empty;
    }
}
