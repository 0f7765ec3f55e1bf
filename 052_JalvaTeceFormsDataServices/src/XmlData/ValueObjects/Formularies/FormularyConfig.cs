/*
 * Holds the settings shared by a formulary: a name and a list of automatic fields, written as
 * AutomaticFields with TORRELIOAutomaticFieldsVO items. The constructor starts the list empty
 * rather than null.
 */
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies
{
    public class FormularyConfig
    {
        [XmlArray("AutomaticFields")]
        [XmlArrayItem("TORRELIOAutomaticFieldsVO")]
        public List<AutomaticField> AutomaticFields { get; set; }

        public string SettingsName { get; set; }

        public FormularyConfig()
        {
            AutomaticFields = new List<AutomaticField>();
        }
    }
}
