/*
 * Holds only CST, written as the PISNT child of NFePis200VO.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;
   
    public class NFePisNT200VO : XmlDataBaseClass
    {
        public string CST = String.Empty;
    }
}
