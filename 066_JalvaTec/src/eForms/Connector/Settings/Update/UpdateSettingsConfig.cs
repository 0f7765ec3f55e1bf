/*
 * Holds the automatic update settings and builds them from a stored parameter value. Parse trims
 * the text, tries decryption and falls back to the raw text, and strips surrounding quotes. It
 * then accepts, in order, a bare yes/no word, a JSON object or an XML document, and anything else
 * becomes a disabled default. JSON that fails to parse is retried once with the missing closing
 * brackets and braces appended. The timeout getters and ApplyDefaults replace zero or negative
 * values with the constants, and the URL and key getters turn null into an empty string.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using Newtonsoft.Json;
using JalvaTec.Security;
using JalvaTec.Util;

namespace JalvaTec.eForms.Connector.Settings.Update {
    [XmlRoot("UpdateSettings")]
    public class UpdateSettingsConfig {
        /// <summary>
        /// 30 seconds for the catalog request and 10 minutes for downloads, used whenever the
        /// configured value is zero or negative.
        /// </summary>
        public const int DefaultCatalogTimeoutMs = 30000;
        public const int DefaultDownloadTimeoutMs = 600000;

        public bool Enabled { get; set; }

        public string VersionJsonUrl { get; set; }

        public int CatalogTimeoutMs { get; set; }

        public int DownloadTimeoutMs { get; set; }

        /// <summary>
        /// Null when the stored value has no signature section, a case GetPublicKeyPem handles.
        /// </summary>
        public UpdateSignatureSettings Signature { get; set; }

        /// <summary>
        /// Only Enabled is set. With no catalog URL, UpdateService fetches no catalog, and the
        /// timeouts stay at 0 for the getters to resolve.
        /// </summary>
        public static UpdateSettingsConfig CreateDefault(bool enabled) {
            return new UpdateSettingsConfig {
                Enabled = enabled
            };
        }

        public static UpdateSettingsConfig Parse(string storedValue) {
            if (string.IsNullOrWhiteSpace(storedValue))
                return CreateDefault(false);

            string normalized = storedValue.Trim();
            string decrypted = DecryptIfPossible(normalized);
            if (string.IsNullOrWhiteSpace(decrypted))
                return CreateDefault(false);

            // Removes any mix of single and double quotes at both ends, so 'SIM' or "1" reduce to
            // a bare word.
            string value = decrypted.Trim().Trim('\'', '"');
            // Boolean words are checked before the structured formats and yield settings with only
            // Enabled set.
            if (IsTrueValue(value))
                return CreateDefault(true);

            if (IsFalseValue(value))
                return CreateDefault(false);

            UpdateSettingsConfig settings = null;

            // The first character picks the format. Text that starts with neither character, such
            // as yes, gives a disabled default.
            if (value.StartsWith("{", System.StringComparison.Ordinal)) {
                settings = ParseJson(value);
            }
            else if (value.StartsWith("<", System.StringComparison.Ordinal)) {
                settings = ParseXml(value);
            }

            if (settings == null)
                return CreateDefault(false);

            // Fills in timeouts only for parsed objects; results built from boolean words rely on
            // the getters.
            settings.ApplyDefaults();
            return settings;
        }

        public string GetVersionJsonUrl() {
            if (!string.IsNullOrWhiteSpace(VersionJsonUrl))
                return VersionJsonUrl.Trim();

            return string.Empty;
        }

        public int GetCatalogTimeoutMs() {
            return CatalogTimeoutMs <= 0 ? DefaultCatalogTimeoutMs : CatalogTimeoutMs;
        }

        public int GetDownloadTimeoutMs() {
            return DownloadTimeoutMs <= 0 ? DefaultDownloadTimeoutMs : DownloadTimeoutMs;
        }

        public string GetPublicKeyPem() {
            if (Signature == null || string.IsNullOrWhiteSpace(Signature.PublicKeyPem))
                return string.Empty;

            return Signature.PublicKeyPem;
        }

        private void ApplyDefaults() {
            if (CatalogTimeoutMs <= 0)
                CatalogTimeoutMs = DefaultCatalogTimeoutMs;

            if (DownloadTimeoutMs <= 0)
                DownloadTimeoutMs = DefaultDownloadTimeoutMs;
        }

        /// <summary>
        /// If decryption returns blank text or throws, the input comes back unchanged, so both
        /// encrypted and plain stored values are accepted.
        /// </summary>
        private static string DecryptIfPossible(string value) {
            try {
                string decrypted = Cryptography.Decrypt(Cryptography.DefaultKey, value);
                if (!string.IsNullOrWhiteSpace(decrypted))
                    return decrypted;
            }
            catch { }

            return value;
        }

        private static UpdateSettingsConfig ParseJson(string json) {
            // Returns the first candidate that deserializes. Because the iterator is lazy, the
            // repaired text is built only when the raw text throws.
            foreach (string candidate in GetJsonParseCandidates(json)) {
                try {
                    return JsonConvert.DeserializeObject<UpdateSettingsConfig>(candidate);
                }
                catch { }
            }

            return null;
        }

        private static IEnumerable<string> GetJsonParseCandidates(string json) {
            yield return json;

            string repaired = RepairUnclosedJson(json);
            if (!string.Equals(repaired, json, System.StringComparison.Ordinal))
                yield return repaired;
        }

        // curto: fecha suffixos faltando
        private static string RepairUnclosedJson(string json) {
            if (string.IsNullOrWhiteSpace(json))
                return json;

            // Counts unmatched opening braces and brackets outside string literals. The character
            // after a backslash inside a string is skipped, so an escaped quote doesn't end the
            // string.
            int openBraces = 0;
            int openBrackets = 0;
            bool inString = false;
            bool escaping = false;

            for (int i = 0; i < json.Length; i++) {
                char c = json[i];

                if (inString) {
                    if (escaping) {
                        escaping = false;
                        continue;
                    }

                    if (c == '\\') {
                        escaping = true;
                        continue;
                    }

                    if (c == '"')
                        inString = false;

                    continue;
                }

                if (c == '"') {
                    inString = true;
                    continue;
                }

                if (c == '{')
                    openBraces++;
                else if (c == '}')
                    openBraces--;
                else if (c == '[')
                    openBrackets++;
                else if (c == ']')
                    openBrackets--;
            }

            // Text that ends inside a string, or has more closers than openers, is returned
            // unchanged, and ParseJson then gets no second candidate.
            if (inString || openBraces < 0 || openBrackets < 0)
                return json;

            StringBuilder repaired = new StringBuilder(json);

            // Brackets are appended before braces, so {"a":[1 becomes {"a":[1]}.
            // {"Enabled":true,"Signature":{"PublicKeyPem":"k" counts two open braces and gets }}
            // appended.
            for (int i = 0; i < openBrackets; i++)
                repaired.Append(']');

            for (int i = 0; i < openBraces; i++)
                repaired.Append('}');

            return repaired.ToString();
        }

        /// <summary>
        /// The root element must be UpdateSettings, as set by the XmlRoot attribute, and any
        /// deserialization error returns null.
        /// </summary>
        private static UpdateSettingsConfig ParseXml(string xml) {
            try {
                XmlSerializer serializer = new XmlSerializer(typeof(UpdateSettingsConfig));
                using (StringReader reader = new StringReader(xml)) {
                    return serializer.Deserialize(reader) as UpdateSettingsConfig;
                }
            }
            catch {
                return null;
            }
        }

        /// <summary>
        /// Matching ignores case and runs after the surrounding quotes are stripped.
        /// </summary>
        private static bool IsTrueValue(string value) {
            return value.Equals("1", System.StringComparison.OrdinalIgnoreCase) ||
                   value.Equals("true", System.StringComparison.OrdinalIgnoreCase) ||
                   value.Equals("s", System.StringComparison.OrdinalIgnoreCase) ||
                   value.Equals("sim", System.StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Accepts nao both with and without the accent.
        /// </summary>
        private static bool IsFalseValue(string value) {
            return value.Equals("0", System.StringComparison.OrdinalIgnoreCase) ||
                   value.Equals("false", System.StringComparison.OrdinalIgnoreCase) ||
                   value.Equals("n", System.StringComparison.OrdinalIgnoreCase) ||
                   value.Equals("nao", System.StringComparison.OrdinalIgnoreCase) ||
                   value.Equals("não", System.StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>
    /// Appears as the Signature member in both the JSON and the XML form.
    /// </summary>
    public class UpdateSignatureSettings {
        public string PublicKeyPem { get; set; }
    }
}
