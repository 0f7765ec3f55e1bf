/*
 * Maps the cana group of NFeInfNFe200VO, mixing string values with two repeated lists.
 * XmlSerializer writes members in declaration order, so the forDia items come between ref and
 * qTotMes, and the deduc items come between qTotGer and vFor.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Collections;
    using System.Xml.Serialization;
   
    public class NFeCana200VO : XmlDataBaseClass
    {
        public string safra = String.Empty;
        /// <summary>
        /// ref is a C# keyword, so the field is named REF and this attribute restores the element
        /// name ref.
        /// </summary>
        [XmlElement(ElementName="ref")]
        public string REF = String.Empty;
        /// <summary>
        /// Each item is written as its own forDia element directly inside cana, with no wrapper
        /// element. Items must be NFeCanaForDia200VO, and an empty list writes nothing.
        /// </summary>
        [XmlElement(ElementName="forDia", Type=typeof(NFeCanaForDia200VO))]
        public ArrayList forDia = new ArrayList();
        public string qTotMes = String.Empty;
        public string qTotAnt = String.Empty;
        public string qTotGer = String.Empty;
        [XmlElement(ElementName="deduc", Type=typeof(NFeCanaDeduc200VO))]
        public ArrayList deduc = new ArrayList();
        public string vFor = String.Empty;
        public string vTotDed = String.Empty;
        public string vLiqFor = String.Empty;
    }
}
