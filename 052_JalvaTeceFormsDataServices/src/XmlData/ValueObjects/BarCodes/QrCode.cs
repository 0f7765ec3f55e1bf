/*
 * Wraps a single QR code string in a public field that starts null.
 */
namespace JalvaTec.eForms.DataServices.XmlData.ValueObjects.BarCodes
{
    public class QrCode
    {
        public string Code;
    }
}
