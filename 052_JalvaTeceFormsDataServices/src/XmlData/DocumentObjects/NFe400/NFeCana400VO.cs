/*
 * One cana block of string totals with two repeating child lists, forDia and deduc. Each list item
 * is written as a flat sibling element with no wrapper.
 */
using System.Collections;
using System.Xml.Serialization;


namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    public class NFeCana400VO : XmlDataBaseClass
    {
        public string safra = string.Empty;
        /// <summary>
        /// ref is a C# keyword, so the field is named REF and the attribute restores the ref
        /// element name; without it the element would be REF.
        /// </summary>
        [XmlElement(ElementName = "ref")]
        public string REF = string.Empty;
        [XmlElement(ElementName = "forDia", Type = typeof(NFeCanaForDia400VO))]
        public ArrayList forDia = new ArrayList();
        public string qTotMes = string.Empty;
        public string qTotAnt = string.Empty;
        public string qTotGer = string.Empty;
        [XmlElement(ElementName = "deduc", Type = typeof(NFeCanaDeduc400VO))]
        public ArrayList deduc = new ArrayList();
        public string vFor = string.Empty;
        public string vTotDed = string.Empty;
        public string vLiqFor = string.Empty;

    }

    public class NFeCanaForDia400VO : XmlDataBaseClass
    {
        /// <summary>
        /// Written as a dia attribute on each forDia element, while qtde becomes a child element.
        /// </summary>
        [XmlAttribute(AttributeName = "dia")]
        public string dia = string.Empty;
        public string qtde = string.Empty;
    }

    public class NFeCanaDeduc400VO : XmlDataBaseClass
    {
        public string xDed = string.Empty;
        public string vDed = string.Empty;
    }
}
