/*
 * Parses the value as a double and prints it with 000.000.000-00, whose zero placeholders restore
 * dropped leading zeros: 01234567890 becomes 012.345.678-90.
 */
using System;

namespace JalvaTec.eForms.DataServices.XmlData.Masks
{
    public class MaskCpf : IMask
    {
        public string Format(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                return Convert.ToDouble(value).ToString(@"000\.000\.000\-00");
            }
            return value;
        }
    }
}
