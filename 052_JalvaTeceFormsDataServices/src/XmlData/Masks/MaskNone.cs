/*
 * Identity mask that returns its input unchanged, including null and empty strings.
 */
namespace JalvaTec.eForms.DataServices.XmlData.Masks
{
    public class MaskNone : IMask
    {
        public string Format(string value)
        {
            return value;
        }
    }
}
