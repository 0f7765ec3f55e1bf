/*
 * A FieldBase subtype adding a character count and break characters. The XmlInclude on FieldBase
 * lets FieldBase lists carry it.
 */
using System;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields
{
    [Serializable, XmlRoot("BreakFieldVO")]
    public class BreakField : FieldBase
    {
        public int CharacterAmount { get; set; }
        public string BreakCharacters { get; set; }

        public BreakField()
        {
            // BreakCharacters starts empty rather than null, while CharacterAmount stays 0.
            this.BreakCharacters = String.Empty;
        }
    }
}
