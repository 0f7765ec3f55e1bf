/*
 * Maps the cobr group: an optional fat child, followed by one dup element for each
 * NFeDuplicata200VO in the dup list, with no wrapper around them.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Collections;
    using System.Xml.Serialization;
   
    public class NFeCobranca200VO : XmlDataBaseClass
    {
        public NFeFaturamento200VO fat;
        [XmlElement(ElementName="dup", Type=typeof(NFeDuplicata200VO))]
        public ArrayList dup = new ArrayList();
    }
}
