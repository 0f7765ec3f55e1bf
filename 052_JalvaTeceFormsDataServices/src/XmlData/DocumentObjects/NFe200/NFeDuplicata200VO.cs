/*
 * One item of NFeCobranca200VO's dup list, carrying nDup, dVenc and vDup as text elements.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;
   
    public class NFeDuplicata200VO : XmlDataBaseClass
    {
        public string nDup = String.Empty;
        public string dVenc = String.Empty;
        public string vDup = String.Empty;
    }
}
