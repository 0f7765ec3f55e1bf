/*
 * Maps the additionaldataautomaticfields XML: a root holding one fields element with a total
 * attribute and a list of name/value field entries. Total is stored apart from the list, and
 * nothing here keeps the two equal.
 */
using System.Collections;
using System.Xml.Serialization;
namespace JalvaTec.eForms.New.Core.Business.Model.VO.Job
{
    [XmlRoot("additionaldataautomaticfields")]
    public class AdditionalDataVO
    {
        [XmlElement("fields")]
        public AdditionalDataFieldsVO Fields = new AdditionalDataFieldsVO();
    }

    public class AdditionalDataFieldsVO
    {
        [XmlAttribute("total")]
        public int TotalFields;

        /// <summary>
        /// Type fixes every field item to FieldVO, so the ArrayList must hold only FieldVO objects.
        /// </summary>
        [XmlElement(ElementName = "field", Type = typeof(FieldVO))] 
        public ArrayList Fields = new ArrayList();
    }

    public class FieldVO
    {
        [XmlElement("name")]
        public string Name = string.Empty;

        [XmlElement("value")]
        public string Value = string.Empty;

        public FieldVO()
        {

        }

        public FieldVO(string name, string value)
        {
            Name = name;
            Value = value;
        }
    }
}
