/*
 * Slices a string of at least 14 characters into 2.3.3/4-2 groups, e.g. 12345678000195 becomes
 * 12.345.678/0001-95; shorter input makes Substring throw.
 */
namespace JalvaTec.eForms.DataServices.XmlData.Masks
{
    public class MaskCnpj : IMask
    {
        public string Format(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            return $"{value.Substring(0, 2)}.{value.Substring(2, 3)}.{value.Substring(5, 3)}/{value.Substring(8, 4)}-{value.Substring(12, 2)}";
        }
    }
}
