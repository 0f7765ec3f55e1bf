/*
 * Turns a code into a barcode string for the IDAutomation universal barcode font, one method per
 * symbology: Code 128 with automatic set, Code 128 sets C, B and A, Interleaved 2 of 5, and Code
 * 39. Each call creates its own encoder, so no state is shared between calls. The methods are
 * virtual so callers can substitute them.
 */
using System;

namespace JalvaTec.eForms.EPrint.Core.Utils
{
    public class BarcodeWrapper
    {
        /// <summary>
        /// Uses the encoder's automatic Code 128 routine. Its result is converted to a string.
        /// </summary>
        public virtual string FormatCode128(string code)
        {
            IDAutomation.NetAssembly.UniversalFontEncoder encoder = new IDAutomation.NetAssembly.UniversalFontEncoder();

            String encodedString = encoder.IDAutomation_Uni_C128(code, false).ToString();

            encoder = null;

            return encodedString;
        }

        /// <summary>
        /// Code 128 set C encodes digits in pairs, so it suits numeric codes.
        /// </summary>
        public virtual string FormatCode128C(string code)
        {
            IDAutomation.NetAssembly.UniversalFontEncoder encoder = new IDAutomation.NetAssembly.UniversalFontEncoder();

            String encodedString = encoder.IDAutomation_Uni_C128c(code);

            encoder = null;

            return encodedString;
        }

        /// <summary>
        /// Code 128 set B covers printable ASCII, including lowercase letters.
        /// </summary>
        public virtual string FormatCode128B(string code)
        {
            IDAutomation.NetAssembly.UniversalFontEncoder encoder = new IDAutomation.NetAssembly.UniversalFontEncoder();

            String encodedString = encoder.IDAutomation_Uni_C128b(code);

            encoder = null;

            return encodedString;
        }

        /// <summary>
        /// Code 128 set A covers uppercase letters, digits and control characters.
        /// </summary>
        public virtual string FormatCode128A(string code)
        {
            IDAutomation.NetAssembly.UniversalFontEncoder encoder = new IDAutomation.NetAssembly.UniversalFontEncoder();

            String encodedString = encoder.IDAutomation_Uni_C128a(code);

            encoder = null;

            return encodedString;
        }

        /// <summary>
        /// Interleaved 2 of 5 encodes digits only.
        /// </summary>
        public virtual string FormatCode25(string code)
        {
            IDAutomation.NetAssembly.UniversalFontEncoder encoder = new IDAutomation.NetAssembly.UniversalFontEncoder();

            String encodedString = encoder.IDAutomation_Uni_I2of5(code, 2, false);

            encoder = null;

            return encodedString;
        }

        /// <summary>
        /// Code 39 covers uppercase letters, digits and a few symbols.
        /// </summary>
        public virtual string FormatCode39(string code)
        {
            IDAutomation.NetAssembly.UniversalFontEncoder encoder = new IDAutomation.NetAssembly.UniversalFontEncoder();

            String encodedString = encoder.IDAutomation_Uni_C39(code, 2, false);

            encoder = null;

            return encodedString;
        }
    }
}
