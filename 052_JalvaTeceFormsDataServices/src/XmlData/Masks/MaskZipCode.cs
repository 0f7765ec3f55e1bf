/*
 * Prints a numeric value as 00000-000, restoring leading zeros that the double drops: 01310100
 * becomes 01310-100.
 */
using System;

namespace JalvaTec.eForms.DataServices.XmlData.Masks
{
    public class MaskZipCode : IMask
    {
        public string Format(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                return Convert.ToDouble(value).ToString(@"00000-000");
            }

            return value;
        }
    }
}
