/*
 * A FieldBase subtype adding a field name, a line-start flag, a character count, break characters
 * and a multi-line flag. The constructor makes both strings empty, while the numbers and flags
 * start at 0 and false.
 */
using System;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields
{
    [Serializable, XmlRoot("DynamicFieldVO")]
    public class DynamicField : FieldBase
    {
        public DynamicField()
        {
            this.FieldName = String.Empty;
            this.BreakCharacters = String.Empty;
        }

        public string FieldName { get; set; }
        public bool BeginInLine { get; set; }
        public int CharacterAmount { get; set; }
        public string BreakCharacters { get; set; }
        public bool MultipleLines { get; set; }
    }
}
