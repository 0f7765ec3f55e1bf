/*
 * Splits a key of at least 44 characters into sixteen fixed-width groups joined by dots, one slash
 * and hyphens; characters past index 43 are dropped, and a shorter key makes Substring throw.
 */
namespace JalvaTec.eForms.DataServices.XmlData.Masks
{
    public class MaskKeyNFe : IMask
    {
        public string Format(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            // Group widths are 2,4,2,3,3,4,2,2,3,3,3,3,3,3,3,1, which sum to 44, so the result is
            // 59 characters long.
            return value.Substring(0, 2) + 
                   "." + value.Substring(2, 4) +
                   "." + value.Substring(6, 2) +
                   "." + value.Substring(8, 3) +
                   "." + value.Substring(11, 3) +
                   "/" + value.Substring(14, 4) +
                   "-" + value.Substring(18, 2) +
                   "-" + value.Substring(20, 2) +
                   "-" + value.Substring(22, 3) + 
                   "-" + value.Substring(25, 3) +
                   "." + value.Substring(28, 3) +
                   "." + value.Substring(31, 3) +
                   "-" + value.Substring(34, 3) +
                   "." + value.Substring(37, 3) +
                   "." + value.Substring(40, 3) +
                   "-" + value.Substring(43, 1);
        }
    }
}
