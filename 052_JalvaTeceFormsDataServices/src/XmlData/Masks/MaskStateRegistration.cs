using System;

namespace JalvaTec.eForms.DataServices.XmlData.Masks
{
    public class MaskStateRegistration : IMask
    {
        public string Format(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                // Parsed as a number, so the mask fills leading zeros: "123456789" gives
                // "12.345.678-9".
                return Convert.ToDouble(value).ToString(@"00\.000\.000\-0");
            }
            return value;
        }
    }
}
