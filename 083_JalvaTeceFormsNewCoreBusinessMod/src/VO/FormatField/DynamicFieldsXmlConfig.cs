/*
 * Defines the XML shape of a dynamic-field definition: a dynamicFieldDefinition root with one
 * fields element that holds a total attribute and a mixed list of field items. Each item is one of
 * three Field subclasses, and the XmlInclude attributes let the serializer write and rebuild the
 * concrete subclass of each entry.
 */
using System.Collections;
using System.Xml.Serialization;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.FormatField
{
    /// <summary>
    /// Classe de campo dinamico
    /// </summary>
    [XmlRoot(ElementName = "dynamicFieldDefinition")]
    public class DynamicFieldsXmlConfig
    {
        /// <summary>
        /// campos 
        /// </summary>
        [XmlElement(ElementName = "fields")]
        public Fields Fields { get; set; }
    }

    /// <summary>
    /// Total de campos dinamicos
    /// </summary>
    [XmlInclude(typeof(Field))]
    public class Fields
    {
        /// <summary>
        /// Total is written as given, and nothing here keeps it equal to the number of items in
        /// Field.
        /// </summary>
        [XmlAttribute(AttributeName = "total")]
        public int Total { get; set; }

        /// <summary>
        /// The ArrayList is untyped, so items should be instances of the Field subclasses named by
        /// the XmlInclude attributes, because those are the types the serializer knows.
        /// </summary>
        [XmlElement("field")]
        public ArrayList Field = new ArrayList();
    }

    [XmlInclude(typeof(DynamicField))]
    [XmlInclude(typeof(ReplicateField))]
    [XmlInclude(typeof(BreakField))]
    public abstract class Field
    {
        [XmlElement(ElementName = "type")]
        public string Type { get; set; }

        [XmlElement(ElementName = "fieldPDF")]
        public string FieldPDF { get; set; }

        /// <summary>
        /// Método construtor da classe Field
        /// </summary>
        protected Field()
        {

        }
    }

    public class DynamicField : Field
    {
        [XmlElement(ElementName = "fieldName")]
        public string FieldName { get; set; }

        [XmlElement(ElementName = "beginInLine")]
        public bool BeginInLine { get; set; }

        [XmlElement(ElementName = "characterAmount")]
        public int CharacterAmount { get; set; }

        [XmlElement(ElementName = "multiplesLines")]
        public bool MultiplesLines { get; set; }
    }

    public class ReplicateField : Field
    {

    }

    /// <summary>
    /// Uses the same characterAmount element name as DynamicField; the item's type, not the element
    /// name, decides which class is built.
    /// </summary>
    public class BreakField : Field
    {
        [XmlElement(ElementName = "characterAmount")]
        public int CharacterAmount { get; set; }
    }
}
