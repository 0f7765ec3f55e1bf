/*
 * Seven-string record written as the retTrib child of NFeTotal200VO. Each field is a child element
 * in declaration order, and an unset value appears as an empty element rather than being skipped.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;
   
    public class NFeRetTribTotal200VO : XmlDataBaseClass
    {
        public string vRetPIS = String.Empty;
        public string vRetCOFINS = String.Empty;
        public string vRetCSLL = String.Empty;
        public string vBCIRRF = String.Empty;
        public string vIRRF = String.Empty;
        public string vBCRetPrev = String.Empty;
        public string vRetPrev = String.Empty;
    }
}
