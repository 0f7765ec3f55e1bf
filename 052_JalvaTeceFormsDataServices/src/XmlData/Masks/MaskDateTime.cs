/*
 * Converts a timestamp to day/month/year and hours:minutes:seconds after stripping a +HH:MM or
 * -HH:MM offset; unlike MaskDate, unparsable input throws.
 */
using System;
using System.Text.RegularExpressions;

namespace JalvaTec.eForms.DataServices.XmlData.Masks
{
    public class MaskDateTime : IMask
    {
        public string Format(string value)
        {
#pragma warning disable S1854 
            // The offset is removed, not applied: 2023-01-15T10:30:00+03:00 prints as 15/01/2023
            // 10:30:00 with the clock time unchanged.
            if (!string.IsNullOrEmpty(value))
            {
                //Tira o timeZone da string pra poder montar a data.
                return Convert.ToDateTime(Regex.Replace(value, @"(\-|\+)[0-9]{2}:[0-9]{2}", "")).ToString("dd/MM/yyy HH:mm:ss");
            }
#pragma warning restore S1854 
            
            return value;
        }
    }
}
