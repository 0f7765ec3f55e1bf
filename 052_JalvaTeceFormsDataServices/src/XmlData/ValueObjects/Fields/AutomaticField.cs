/*
 * A name/value pair that XmlSerializer writes as lower-case name and value elements. XmlSerializer
 * needs the parameterless constructor to create instances on read.
 */
using System;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields
{
    public class AutomaticField
    {
        [XmlElement(ElementName = "name")]
        public String Name = String.Empty;

        [XmlElement(ElementName = "value")]
        public String Value = String.Empty;

        public AutomaticField()
        {
        }

        /// <summary>
        /// Stores both arguments exactly as given, nulls included.
        /// </summary>
        public AutomaticField(String name, String value)
        {
            this.Name = name;
            this.Value = value;
        }
    }
}
