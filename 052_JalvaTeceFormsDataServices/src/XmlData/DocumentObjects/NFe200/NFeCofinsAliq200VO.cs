/*
 * String-only record written as the COFINSAliq child of NFeCofins200VO. The values are kept as
 * text, so any number formatting is up to the caller.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;
   
    public class NFeCofinsAliq200VO : XmlDataBaseClass
    {
        public string CST = String.Empty;
        public string vBC = String.Empty;
        public string pCOFINS = String.Empty;
        public string vCOFINS = String.Empty;
    }
}
