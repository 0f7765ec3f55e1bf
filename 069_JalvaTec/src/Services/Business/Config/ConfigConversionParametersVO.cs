/*
 * Holds text-conversion options, all off by default, plus a separator character that goes to XML
 * as a one-character string through SeparatorString.
 */
using System;
using System.Xml.Serialization;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.Services.Business.Config
{
    public class ConfigConversionParametersVO
    {
        public ConfigConversionParametersVO()
        {
            // The default separator comes from the transform engine's shared Separator value, so
            // both start out alike.
            Separator = AbstractTransformToXml.Separator;
            InsertAutomaticFields = false;
            RemoveSpecialCharEnabled = false;
            DigitVerifierEnabled = false;
            RemoveEmptySpacesEnabled = false;
            RemoveSpecialAndAccentedCharEnabled = false;
            DigitVerifierXMLEnabled = false;
        }

        public bool RemoveSpecialAndAccentedCharEnabled { get; set; }
        public bool RemoveEmptySpacesEnabled { get; set; }

        public bool DigitVerifierEnabled { get; set; }
        public bool RemoveSpecialCharEnabled { get; set; }
        public bool InsertAutomaticFields { get; set; }
        public bool DigitVerifierXMLEnabled { get; set; }

        [XmlIgnore]
        public char Separator { get; set; }

        [XmlElement("Separator")]
        public String SeparatorString
        {
            get
            {
                return Separator.ToString();
            }
            // Convert.ToChar throws for null or for any string whose length is not exactly one, so
            // a bad Separator element fails deserialization.
            set
            {
                Separator = Convert.ToChar(value);
            }
        }
    }
}
