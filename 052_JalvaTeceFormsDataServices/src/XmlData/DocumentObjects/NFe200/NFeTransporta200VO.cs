/*
 * Seven-string record written as the transporta child of NFeTransp200VO. CNPJ and CPF both start
 * empty, so both elements are written unless the unused one is set to null.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;
   
    public class NFeTransporta200VO : XmlDataBaseClass
    {
        public string CNPJ = String.Empty;
        public string CPF = String.Empty;
        public string xNome = String.Empty;
        public string IE = String.Empty;
        public string xEnder = String.Empty;
        public string xMun = String.Empty;
        public string UF = String.Empty;
    }
}
