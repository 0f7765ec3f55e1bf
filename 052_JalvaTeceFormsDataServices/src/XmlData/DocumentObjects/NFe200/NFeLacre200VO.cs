/*
 * One item of NFeVolume200VO's lacres list, holding nLacre as a child element.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;
   
    public class NFeLacre200VO : XmlDataBaseClass
    {
        public string nLacre = String.Empty;
    }
}
