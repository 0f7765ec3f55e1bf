/*
 * One item of NFeInfAdic200VO's procRef list, with nProc and indProc as child elements.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;
   
    public class NFeProcRef200VO : XmlDataBaseClass
    {
        public string nProc = String.Empty;
        public string indProc = String.Empty;
    }
}
