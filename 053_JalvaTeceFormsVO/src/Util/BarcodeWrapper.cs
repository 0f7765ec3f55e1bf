/*
 * Static helpers that turn a code string into the character string the IDAutomation universal
 * barcode fonts render as a barcode, one helper per symbology. Each call builds its own
 * UniversalFontEncoder, so calls share no state.
 */
using IDAutomation.NetAssembly;

namespace JalvaTec.eForms.VO.Util
{
    /// <summary>
    /// Wrapper para IDAutomation
    /// </summary>
    public class BarcodeWrapper
    {
        public static string Code128(string code)
        {
            var barcodeObj = new UniversalFontEncoder();
            // Unlike the other helpers, the encoder's result here goes through ToString before it
            // is returned.
            string result = barcodeObj.IDAutomation_Uni_C128(code, false).ToString();
            barcodeObj = null;
            return result;
        }

        public static string Code128C(string code)
        {
            var barcodeObj = new UniversalFontEncoder();
            // Code128C, Code128B and Code128A each call the encoder function named for that Code
            // 128 code set.
            string result = barcodeObj.IDAutomation_Uni_C128c(code);
            barcodeObj = null;
            return result;
        }

        public static string Code128B(string code)
        {
            var barcodeObj = new UniversalFontEncoder();
            string result = barcodeObj.IDAutomation_Uni_C128b(code);
            barcodeObj = null;
            return result;
        }

        public static string Code128A(string code)
        {
            var barcodeObj = new UniversalFontEncoder();
            string result = barcodeObj.IDAutomation_Uni_C128a(code);
            barcodeObj = null;
            return result;
        }

        public static string Code25(string code)
        {
            var barcodeObj = new UniversalFontEncoder();
            // Code25 maps to the encoder's I2of5 function and Code39 to its C39 function, both
            // given the same extra arguments.
            string result = barcodeObj.IDAutomation_Uni_I2of5(code, 2, false);
            barcodeObj = null;
            return result;
        }

        public static string Code39(string code)
        {
            var barcodeObj = new UniversalFontEncoder();
            string result = barcodeObj.IDAutomation_Uni_C39(code, 2, false);
            barcodeObj = null;
            return result;
        }
    }
}
