/*
 * Three-string record written as the compra element of NFeInfNFe200VO whenever that field is
 * non-null.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;
   
    public class NFeCompra200VO : XmlDataBaseClass
    {
        public string xNEmp = String.Empty;
        public string xPed = String.Empty;
        public string xCont = String.Empty;
    }
}
