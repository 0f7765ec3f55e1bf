/*
 * Maps the EntryDocumentsConfig XML root to an object whose fields element the constructor
 * creates, so Fields starts non-null.
 */
using System.Xml.Serialization;
namespace JalvaTec.eForms.New.Core.Business.Model.VO.Job
{
    [XmlRoot("EntryDocumentsConfig")]
    public class EntryConfigXmlVO
    {
        public EntryConfigXmlVO()
        {
            Fields = new FieldsEntryConfigXml();
        }

        [XmlElement(ElementName = "fields")]
        public FieldsEntryConfigXml Fields { get; set; }
    }
}
