/*
 * One vol item of NFeTransp200VO: six strings followed by one lacres element per NFeLacre200VO in
 * the list. There is no wrapper element, and nothing is written when the list is empty.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Collections;
    using System.Xml.Serialization;
   
    public class NFeVolume200VO : XmlDataBaseClass
    {
        public string qVol = String.Empty;
        public string esp = String.Empty;
        public string marca = String.Empty;
        public string nVol = String.Empty;
        public string pesoL = String.Empty;
        public string pesoB = String.Empty;
        [XmlElement(ElementName="lacres", Type=typeof(NFeLacre200VO))]
        public ArrayList lacres = new ArrayList();
    }
}
