/*
 * Six-string record written as the refNF child of NFRef200VO. AAMM and the other fields are kept
 * as text, so no date or number format is checked here.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;
   
    public class RefNF200VO : XmlDataBaseClass
    {
        public string cUF = String.Empty;
        public string AAMM = String.Empty;
        public string CNPJ = String.Empty;
        public string mod = String.Empty;
        public string serie = String.Empty;
        public string nNF = String.Empty;
    }
}
