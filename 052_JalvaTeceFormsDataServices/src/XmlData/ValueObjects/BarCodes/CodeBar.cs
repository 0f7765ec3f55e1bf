/*
 * Pairs a barcode value with its formatted text as two public fields that start null.
 */
namespace JalvaTec.eForms.DataServices.XmlData.ValueObjects.BarCodes
{
    public class CodeBar
    {
        public string Code;
        public string Formatted;
    }
}
