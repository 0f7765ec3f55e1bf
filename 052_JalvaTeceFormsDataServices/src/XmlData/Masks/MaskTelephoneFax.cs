/*
 * Prints a numeric value as (00)0000-0000, so 1133334444 becomes (11)3333-4444, while an extra
 * leading digit widens the first group: 11933334444 becomes (119)3333-4444.
 */
using System;

namespace JalvaTec.eForms.DataServices.XmlData.Masks
{
    public class MaskTelephoneFax : IMask
    {
        public string Format(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                return Convert.ToDouble(value).ToString(@"\(00\)0000\-0000");
            }
            return value;
        }
    }
}
