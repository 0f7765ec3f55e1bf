/*
 * Holds an optional fat child, null until set, and a list whose NFeDuplicata400VO items each
 * serialize as a dup element.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    public class NFeCobranca400VO : XmlDataBaseClass
    {
        public NFeFaturamento400VO fat;
        [XmlElement(ElementName = "dup", Type = typeof(NFeDuplicata400VO))]
        public ArrayList dup = new ArrayList();
    }
}
