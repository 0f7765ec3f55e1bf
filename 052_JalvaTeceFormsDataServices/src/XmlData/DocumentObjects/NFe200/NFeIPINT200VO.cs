/*
 * Single-field record holding CST, written as the IPINT child of NFeIPI200VO.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;

    public class NFeIPINT200VO : XmlDataBaseClass
    {
        public String CST = String.Empty;
    }
}
