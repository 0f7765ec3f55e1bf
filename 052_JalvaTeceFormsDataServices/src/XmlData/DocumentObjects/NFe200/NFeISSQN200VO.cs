/*
 * Six-string record with no nested alternatives, unlike NFeIPI200VO or NFePis200VO, so every field
 * is written as a child element in declaration order.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;
   
    public class NFeISSQN200VO : XmlDataBaseClass
    {
        public string vBC = String.Empty;
        public string vAliq = String.Empty;
        public string vISSQN = String.Empty;
        public string cMunFG = String.Empty;
        public string cListServ = String.Empty;
        public string cSitTrib = String.Empty;
    }
}
