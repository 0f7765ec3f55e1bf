/*
 * Formats an invariant-culture number by a FormatField: FormatType -1 passes the text through, 0
 * truncates to an integer, and a positive value sets the number of decimals.
 */
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using System.Globalization;

namespace JalvaTec.eForms.DataServices.XmlData.Masks
{
    public class MaskNumericDecimalFormat : IMask
    {
        private FormatField _formatField;

        public MaskNumericDecimalFormat(FormatField formatField)
        {
            _formatField = formatField;
        }

        public string Format(string value)
        {
            if (_formatField.FormatType == -1)
            {
                return value;
            }

            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            var doubleValue = double.Parse(value, CultureInfo.InvariantCulture);
            if (_formatField.FormatType == 0)
            {
                // The int cast truncates toward zero, so 3.9 gives 3 and -3.9 gives -3.
                return ((int)doubleValue).ToString();
            }

            // Builds a composite format: FormatType 2 with separators gives {0:#,0.00}, so 1234.5
            // prints as 1.234,50 under pt-BR or 1,234.50 under en-US.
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
            return string.Format(_formatField.UseComma ? MaskManager.pt_BR : MaskManager.en_US, appendedFormat, doubleValue);
        }
    }
}
