/*
 * Seven string fields written as same-named child elements. CNPJ and CPF both start empty, and
 * nothing here keeps only one of them filled.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    public class NFeTransporta400VO : XmlDataBaseClass
    {
        public string CNPJ = string.Empty;
        public string CPF = string.Empty;
        public string xNome = string.Empty;
        public string IE = string.Empty;
        public string xEnder = string.Empty;
        public string xMun = string.Empty;
        public string UF = string.Empty;
    }
}
