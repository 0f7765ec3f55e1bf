/*
 * Three-string record written as the refECF child of NFRef200VO whenever that field is set.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;
   
    public class RefECF200VO : XmlDataBaseClass
    {
        public string mod = String.Empty;
        public string nECF = String.Empty;
        public string nCOO = String.Empty;
    }
}
