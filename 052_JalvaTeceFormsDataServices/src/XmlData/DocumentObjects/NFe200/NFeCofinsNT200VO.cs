/*
 * Holds only a CST code, written as the COFINSNT child of NFeCofins200VO.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;
   
    public class NFeCofinsNT200VO : XmlDataBaseClass
    {
        public string CST = String.Empty;
    }
}
