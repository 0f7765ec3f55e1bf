/*
 * Parses a date or time string and keeps only hours and minutes, e.g. 2023-01-15T10:30:00 becomes
 * 10:30; unparsable input throws.
 */
using System;

namespace JalvaTec.eForms.DataServices.XmlData.Masks
{
    public class MaskTime : IMask
    {
        public string Format(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                return Convert.ToDateTime(value).ToString("HH:mm");
            }

            return value;
        }
    }
}
