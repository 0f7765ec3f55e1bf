/*
 * Flat record written as the ISSQNtot child of NFeTotal200VO. That element name, with its
 * lowercase tot, comes from the holding field, not from this class name.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;
   
    public class NFeISSQNTotal200VO : XmlDataBaseClass
    {
        public string vServ = String.Empty;
        public string vBC = String.Empty;
        public string vISS = String.Empty;
        public string vPIS = String.Empty;
        public string vCOFINS = String.Empty;
    }
}
