/*
 * Six-string record written as the retTransp child of NFeTransp200VO when that field is set. The
 * fields are text, so no value is derived from the others.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;
   
    public class NFeRetTransp200VO : XmlDataBaseClass
    {
        public string vServ = String.Empty;
        public string vBCRet = String.Empty;
        public string pICMSRet = String.Empty;
        public string vICMSRet = String.Empty;
        public string CFOP = String.Empty;
        public string cMunFG = String.Empty;
    }
}
