using System;
using System.Xml.Serialization;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Parameters
{
    [XmlRoot("ConfigConversionParametersVO")]
    public class ParametersConversionXmlConfigVO
    {
        #region - Propriedades da classe -

        public bool RemoveSpecialAndAccentedCharEnabled { get; set; }

        public bool RemoveEmptySpacesEnabled { get; set; }

        public bool DigitVerifierEnabled { get; set; }

        public bool RemoveSpecialCharEnabled { get; set; }
        
        public bool InsertAutomaticFields { get; set; }

        public bool DigitVerifierXMLEnabled { get; set; }


        /// <summary>
        /// The char is not serialized directly; it goes through SeparatorString.
        /// </summary>
        [XmlIgnore]
        public Char Separator { get; set; }

        [XmlElement(ElementName = "Separator")]
        public string SeparatorString
        {
            // The default char is '\0', which XML cannot hold, so the element is left out.
            get { return this.Separator == '\0' ? null : this.Separator.ToString(); }
            // An empty value gives the default char. Otherwise Convert.ToChar needs exactly one
            // character: a longer value throws FormatException, and a null value also throws.
            set { this.Separator = value == string.Empty ? '\0' : Convert.ToChar(value); }
        }
        #endregion

        #region - Construtores -

        public ParametersConversionXmlConfigVO() 
        {
            this.InsertAutomaticFields = false;
            this.RemoveSpecialCharEnabled = false;
            this.DigitVerifierEnabled = false;
            this.RemoveEmptySpacesEnabled = false;
            this.RemoveSpecialAndAccentedCharEnabled = false;
            this.DigitVerifierXMLEnabled = false;
        }
        #endregion
    }
}
