/*
 * Two-string record written as the exporta element of NFeInfNFe200VO whenever that field is set.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;
   
    public class NFeExporta200VO : XmlDataBaseClass
    {
        public string UFEmbarq = String.Empty;
        public string xLocEmbarq = String.Empty;
    }
}
