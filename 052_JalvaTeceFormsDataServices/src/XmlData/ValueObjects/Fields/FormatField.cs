/*
 * Describes formatting options for a named field, and FormatFields groups several of them.
 * XmlSerializer reads and writes only ListFormatField, while FormatFieldsCollection is an
 * XML-ignored dictionary view over that list, keyed by each entry's Name.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields
{
    public class FormatField
    {
        public string Name;
        public string Description;
        public int FormatType;

        public bool UseComma;
        public bool UseThousandsSeparator;

        public FormatField()
        {
        }

        public FormatField(string name, string descr, int formatType, bool comma, bool separator)
        {
            Name = name;
            Description = descr;
            FormatType = formatType;
            UseComma = comma;
            UseThousandsSeparator = separator;
        }
    }

    public class FormatFields
    {
        public FormatFields()
        {
            ListFormatField = new System.Collections.Generic.List<FormatField>();
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums.FormatFieldsTypeEnum Type { get; set; }

        [XmlIgnore]
        public System.Collections.Generic.IDictionary<string, FormatField> FormatFieldsCollection
        {
            // Builds a new dictionary on every read, so changes to the returned dictionary never
            // reach the list. Duplicate names keep the later entry: two entries named x leave only
            // the second. A null Name makes the dictionary indexer throw.
            get
            {
                var dictionary = new System.Collections.Generic.Dictionary<string, FormatField>();
                foreach (FormatField f in ListFormatField)
                {
                    dictionary[f.Name] = f;
                }
                return dictionary;
            }
            // Appends the values without clearing the list first, so assigning twice keeps both
            // sets. The dictionary's keys are ignored, and only each value's own Name counts on
            // the next read.
            set
            {
                foreach (FormatField f in value.Values)
                {
                    ListFormatField.Add(f);
                }
            }
        }

        [XmlArray("FormatFieldsList")]
        [XmlArrayItem("FormatFieldVO")]
        public System.Collections.Generic.List<FormatField> ListFormatField { get; set; }
    }
}
