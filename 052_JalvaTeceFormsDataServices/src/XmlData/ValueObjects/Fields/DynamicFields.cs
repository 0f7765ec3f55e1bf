/*
 * A named list of FieldBase entries, written as a Fields array of FieldVO items. Subtypes
 * registered through XmlInclude on FieldBase serialise with a type marker, and both the list and
 * the name start non-null.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields
{
    public class DynamicFields
    {
        public DynamicFields()
        {
            this.Name = string.Empty;
            this.Fields = new List<FieldBase>();
        }

        public int ID { get; set; }
        public string Name { get; set; }

        [XmlArray("Fields")]
        [XmlArrayItem("FieldVO")]
        public List<FieldBase> Fields { get; set; }
    }
}
