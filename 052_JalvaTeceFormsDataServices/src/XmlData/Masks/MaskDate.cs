/*
 * Converts a date or date-time string to dd/MM/yyyy, returning the input untouched when it is
 * empty or cannot be parsed.
 */
using System;
using System.Text.RegularExpressions;

namespace JalvaTec.eForms.DataServices.XmlData.Masks
{
    public class MaskDate : IMask
    {
        public string Format(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            string convertedValue;
            try
            {
                // Only a negative offset such as -03:00 is stripped before parsing, so
                // 2023-01-15T10:30:00-03:00 becomes 15/01/2023.
                convertedValue = Convert.ToDateTime(Regex.Replace(value, @"-[0-9]{2}:[0-9]{2}", "")).ToString(@"dd/MM/yyyy");
            }
            catch (Exception)
            {
                convertedValue = value;
            }

            return convertedValue;
        }
    }
}
