/*
 * Record for the fat child of NFeCobranca200VO. The values stay strings, and nothing here derives
 * vLiq from vOrig and vDesc, so the caller sets each one.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;
   
    public class NFeFaturamento200VO : XmlDataBaseClass
    {
        public string nFat = String.Empty;
        public string vOrig = String.Empty;
        public string vDesc = String.Empty;
        public string vLiq = String.Empty;
    }
}
