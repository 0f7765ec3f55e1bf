/*
 * Flat string record that NFeInfNFe200VO writes as its avulsa element, and only while that field
 * is non-null. Every field here starts as String.Empty, so each one is still written, as an empty
 * element, unless a caller sets it to null.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;
   
    public class NFeAvulsa200VO : XmlDataBaseClass
    {
        public string CNPJ = String.Empty;
        public string xOrgao = String.Empty;
        public string matr = String.Empty;
        public string xAgente = String.Empty;
        public string fone = String.Empty;
        public string UF = String.Empty;
        public string nDAR = String.Empty;
        public string dEmi = String.Empty;
        public string vDAR = String.Empty;
        public string repEmi = String.Empty;
        public string dPag = String.Empty;
    }
}
