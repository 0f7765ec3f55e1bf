/*
 * Maps the infAdic group: two strings followed by three repeated lists. Each list writes its items
 * as sibling elements named obsCont, obsFisco and procRef, in that order and with no wrapper, and
 * an empty list writes nothing. An item of any type other than the one named in its attribute
 * makes XmlSerializer fail.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Collections;
    using System.Xml.Serialization;
   
    public class NFeInfAdic200VO : XmlDataBaseClass
    {
        public string infAdFisco = String.Empty;
        public string infCpl = String.Empty;
        [XmlElement(ElementName="obsCont", Type=typeof(NFeObsCont200VO))]
        public ArrayList obsCont = new ArrayList();
        [XmlElement(ElementName="obsFisco", Type=typeof(NFeObsFisco200VO))]
        public ArrayList obsFisco = new ArrayList();
        [XmlElement(ElementName="procRef", Type=typeof(NFeProcRef200VO))]
        public ArrayList procRef = new ArrayList();
    }
}
