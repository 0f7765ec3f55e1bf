/*
 * Maps the XMLDataFile root element, which holds one Groups element created up front so it is not
 * null on a new instance.
 */
using System.Xml.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace JalvaTec.eForms.EPrint.Core.DTO
{
    [ExcludeFromCodeCoverage]
    [XmlRoot(ElementName = "XMLDataFile")]
    public class XmlDataFileDTO
    {
        [XmlElement(ElementName = "Groups")]
        public XmlDataGroupDTO Groups = new XmlDataGroupDTO();
    }
}
