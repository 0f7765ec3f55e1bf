/*
 * Same formatting as MaskNumericDecimalFormat, driven by the same FormatField settings, except
 * that it has no empty-input check.
 */
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using System.Globalization;

namespace JalvaTec.eForms.DataServices.XmlData.Masks
{
    public class MaskNumericDecimalFormat200 : IMask
    {
        private FormatField _formatField;

        public MaskNumericDecimalFormat200(FormatField formatField)
        {
            _formatField = formatField;
        }
            
        public string Format(string value)
        {
            if (_formatField.FormatType == -1)
            {
                return value;
            }

            // When FormatType is not -1, a null value throws ArgumentNullException and an empty
            // one FormatException here, since double.Parse runs without a guard.
            var doubleValue = double.Parse(value, CultureInfo.InvariantCulture);
            if (_formatField.FormatType == 0)
            {
                return ((int)doubleValue).ToString();
            }

            var appendedFormat = "{0:#";
            if (_formatField.UseThousandsSeparator)
            {
                appendedFormat += ",";
            }
            appendedFormat += "0.";
            for (int i = 0; i < _formatField.FormatType; i++)
            {
                appendedFormat += "0";
            }
            appendedFormat += "}";
            // UseComma picks pt-BR, giving comma decimals and dot grouping; otherwise en-US is
            // used.
            return string.Format(_formatField.UseComma ? MaskManager.pt_BR : MaskManager.en_US, appendedFormat, doubleValue);
        }
    }
}
