/*
 * Inserts a hyphen after the first two characters of values longer than three, e.g. ABC1234
 * becomes AB-C1234; shorter values pass through.
 */
namespace JalvaTec.eForms.DataServices.XmlData.Masks
{
    public class MaskPlate : IMask
    {
        public string Format(string value)
        {
            if (!string.IsNullOrEmpty(value) && value.Length > 3)
            {
                return value.Insert(2, "-");
            }
            return value;
        }
    }
}
