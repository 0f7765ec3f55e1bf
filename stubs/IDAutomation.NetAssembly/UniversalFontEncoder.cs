// Stand-in for IDAutomation.NetAssembly.UniversalFontEncoder (IDAutomation barcode font encoder, not served).
// Turns data into the text a Code 128 / Interleaved 2 of 5 / Code 39 barcode font draws: start and stop
// characters and the check digit are computed here. Code 128 symbol values 0..94 map to characters
// 32..126 (0 to 194), values 95..106 to 195..206; 2 of 5 digit pairs 0..93 to 33..126, 94..99 to 195..200,
// start 201, stop 202.
using System;
using System.Text;

namespace IDAutomation.NetAssembly
{
    public class UniversalFontEncoder
    {
        private const int StartA = 103, StartB = 104, StartC = 105, Stop = 106, CodeC = 99, CodeB = 100;

        /// <summary>Code 128 with automatic code set: C for even runs of digits, else B.</summary>
        public string IDAutomation_Uni_C128(string data, bool applyTilde)
        {
            data = data ?? string.Empty;
            var values = new System.Collections.Generic.List<int>();
            int i = 0;
            bool inC = IsDigitRun(data, 0, 4) || (data.Length == 2 && IsDigitRun(data, 0, 2));
            values.Add(inC ? StartC : StartB);
            while (i < data.Length)
            {
                if (inC)
                {
                    if (IsDigitRun(data, i, 2)) { values.Add(int.Parse(data.Substring(i, 2))); i += 2; continue; }
                    values.Add(CodeB); inC = false;
                }
                else
                {
                    if (IsDigitRun(data, i, 4) && (data.Length - i) % 2 == 0) { values.Add(CodeC); inC = true; continue; }
                    values.Add(ValueB(data[i])); i++;
                }
            }
            return Finish128(values);
        }

        public string IDAutomation_Uni_C128a(string data)
        {
            var values = new System.Collections.Generic.List<int> { StartA };
            foreach (char c in data ?? string.Empty)
                values.Add(c < 32 ? c + 64 : (c >= 32 && c <= 95 ? c - 32 : throw new ArgumentException("Character outside code set A: " + c)));
            return Finish128(values);
        }

        public string IDAutomation_Uni_C128b(string data)
        {
            var values = new System.Collections.Generic.List<int> { StartB };
            foreach (char c in data ?? string.Empty)
                values.Add(ValueB(c));
            return Finish128(values);
        }

        public string IDAutomation_Uni_C128c(string data)
        {
            string digits = OnlyDigits(data);
            if (digits.Length % 2 != 0) digits = "0" + digits;
            var values = new System.Collections.Generic.List<int> { StartC };
            for (int i = 0; i < digits.Length; i += 2)
                values.Add(int.Parse(digits.Substring(i, 2)));
            return Finish128(values);
        }

        /// <summary>Interleaved 2 of 5; with includeCheckDigit a mod 10 check digit is appended.</summary>
        public string IDAutomation_Uni_I2of5(string data, int nDimension, bool includeCheckDigit)
        {
            string digits = OnlyDigits(data);
            if (includeCheckDigit)
            {
                int sum = 0;
                for (int i = 0; i < digits.Length; i++)
                    sum += (digits[digits.Length - 1 - i] - '0') * (i % 2 == 0 ? 3 : 1);
                digits += ((10 - sum % 10) % 10).ToString();
            }
            if (digits.Length % 2 != 0) digits = "0" + digits;
            var sb = new StringBuilder();
            sb.Append((char)201);
            for (int i = 0; i < digits.Length; i += 2)
            {
                int pair = int.Parse(digits.Substring(i, 2));
                sb.Append(pair <= 93 ? (char)(pair + 33) : (char)(pair + 101));
            }
            sb.Append((char)202);
            return sb.ToString();
        }

        /// <summary>Code 39 between '*' start/stop characters; with includeCheckDigit a mod 43 check character is appended.</summary>
        public string IDAutomation_Uni_C39(string data, int nDimension, bool includeCheckDigit)
        {
            const string set = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%";
            string text = (data ?? string.Empty).ToUpperInvariant();
            var sb = new StringBuilder("*");
            int sum = 0;
            foreach (char c in text)
            {
                int v = set.IndexOf(c);
                if (v < 0) continue;
                sum += v;
                sb.Append(c);
            }
            if (includeCheckDigit) sb.Append(set[sum % 43]);
            return sb.Append('*').ToString();
        }

        private static int ValueB(char c)
        {
            if (c < 32 || c > 127) throw new ArgumentException("Character outside code set B: " + c);
            return c - 32;
        }

        private static bool IsDigitRun(string s, int start, int count)
        {
            if (start + count > s.Length) return false;
            for (int i = start; i < start + count; i++)
                if (!char.IsDigit(s[i])) return false;
            return true;
        }

        private static string OnlyDigits(string s)
        {
            var sb = new StringBuilder();
            foreach (char c in s ?? string.Empty) if (char.IsDigit(c)) sb.Append(c);
            return sb.ToString();
        }

        private static string Finish128(System.Collections.Generic.List<int> values)
        {
            int check = values[0];
            for (int i = 1; i < values.Count; i++) check += values[i] * i;
            values.Add(check % 103);
            values.Add(Stop);
            var sb = new StringBuilder();
            foreach (int v in values)
                sb.Append(v == 0 ? (char)194 : v <= 94 ? (char)(v + 32) : (char)(v + 100));
            return sb.ToString();
        }
    }
}
