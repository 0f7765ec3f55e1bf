// Stand-in for IDAutomation.NetAssembly.UniversalFontEncoder (IDAutomation barcode font encoder, not served).
// The symbol is encoded by ZXing.Net's writers (start/stop, code sets, check characters); the result
// carries the symbol's modules as text, one character per module: '1' a bar, '0' a space.
using System.Collections.Generic;
using System.Linq;
using ZXing;
using ZXing.OneD;

namespace IDAutomation.NetAssembly
{
    public class UniversalFontEncoder
    {
        /// <summary>Code 128 with the code sets chosen automatically. applyTilde (tilde escapes) is not handled; the callers pass false.</summary>
        public string IDAutomation_Uni_C128(string dataToEncode, bool applyTilde)
        {
            return ToText(new Code128Writer().encode(dataToEncode));
        }

        public string IDAutomation_Uni_C128a(string dataToEncode)
        {
            return Code128(dataToEncode, Code128EncodingOptions.Codesets.A);
        }

        public string IDAutomation_Uni_C128b(string dataToEncode)
        {
            return Code128(dataToEncode, Code128EncodingOptions.Codesets.B);
        }

        public string IDAutomation_Uni_C128c(string dataToEncode)
        {
            return Code128(dataToEncode, Code128EncodingOptions.Codesets.C);
        }

        /// <summary>Interleaved 2 of 5 of an even count of digits, bar widths as ZXing draws them; includeCheckDigit is not handled (the callers pass false).</summary>
        public string IDAutomation_Uni_I2of5(string dataToEncode, int nDimension, bool includeCheckDigit)
        {
            return ToText(new ITFWriter().encode(dataToEncode));
        }

        /// <summary>Code 39, bar widths as ZXing draws them; includeCheckDigit is not handled (the callers pass false).</summary>
        public string IDAutomation_Uni_C39(string dataToEncode, int nDimension, bool includeCheckDigit)
        {
            return ToText(new Code39Writer().encode(dataToEncode));
        }

        private static string Code128(string dataToEncode, Code128EncodingOptions.Codesets codeset)
        {
            var options = new Code128EncodingOptions { ForceCodeset = codeset };
            return ToText(new Code128Writer().encode(dataToEncode, options.Hints));
        }

        private static string ToText(IEnumerable<bool> modules)
        {
            return new string(modules.Select(bar => bar ? '1' : '0').ToArray());
        }
    }
}
