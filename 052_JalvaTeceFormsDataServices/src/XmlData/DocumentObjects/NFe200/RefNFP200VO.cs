/*
 * Like RefNF200VO, but with CPF and IE added after CNPJ. It is written as the refNFP child of
 * NFRef200VO, with all eight fields as child elements in declaration order.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;
   
    public class RefNFP200VO : XmlDataBaseClass
    {
        public string cUF = String.Empty;
        public string AAMM = String.Empty;
        public string CNPJ = String.Empty;
        public string CPF = String.Empty;
        public string IE = String.Empty;
        public string mod = String.Empty;
        public string serie = String.Empty;
        public string nNF = String.Empty;
    }
}
