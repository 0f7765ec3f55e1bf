/*
 * Verifies catalog entries against an RSA public key given as PEM text and checks a downloaded
 * file's SHA-256. EnsureEntrySigned picks the Informix or the general url, hash and signature,
 * builds the signed text and verifies it. IsEntrySigned turns any failure into false.
 * ReadPublicKey strips the PEM armor and walks the DER structure with the small DerReader cursor
 * to get the modulus and exponent.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace JalvaTec.eForms.Connector.Settings.Update {
    /// <summary>
    /// Checks that a catalog entry was signed with the publisher's key (RSA, SHA-256, PKCS#1 v1.5
    /// over "version|url|sha256" of the provider's package) and that a downloaded file has the
    /// SHA-256 the entry names. Without a public key nothing counts as signed.
    /// </summary>
    public static class UpdatePackageSignature {
        /// <summary>
        /// Every exception from the check, including a malformed key or a signature that is not
        /// Base64, yields false.
        /// </summary>
        public static bool IsEntrySigned(UpdateInfo update, bool informix, string publicKeyPem) {
            try {
                EnsureEntrySigned(update, informix, publicKeyPem);
                return true;
            }
            catch (Exception) {
                return false;
            }
        }

        public static void EnsureEntrySigned(UpdateInfo update, bool informix, string publicKeyPem) {
            if (update == null)
                throw new InvalidOperationException("Atualização não informada.");
            if (string.IsNullOrWhiteSpace(publicKeyPem))
                throw new InvalidOperationException("Chave pública de assinatura das atualizações não configurada.");

            string url = informix ? update.UrlInformix : update.Url;
            string sha256 = informix ? update.Sha256Informix : update.Sha256;
            string signature = informix ? update.SignatureInformix : update.Signature;
            // All three values of the chosen provider must be present, so an entry carrying values
            // only for the other provider fails here.
            if (string.IsNullOrWhiteSpace(url) || string.IsNullOrWhiteSpace(sha256) || string.IsNullOrWhiteSpace(signature))
                throw new InvalidOperationException("A atualização " + update.Version + " não está assinada.");

            // The hash is lowercased before the text is built, so the signature must cover the
            // lowercase form. Example: version 2.1, url u and hash AB give 2.1|u|ab.
            byte[] data = Encoding.UTF8.GetBytes(update.Version + "|" + url + "|" + sha256.ToLowerInvariant());
            using (RSA rsa = RSA.Create()) {
                rsa.ImportParameters(ReadPublicKey(publicKeyPem));
                if (!rsa.VerifyData(data, Convert.FromBase64String(signature), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1))
                    throw new InvalidOperationException("A assinatura da atualização " + update.Version + " é inválida.");
            }
        }

        public static void EnsureFileMatchesHash(string path, string expectedSha256) {
            if (string.IsNullOrWhiteSpace(expectedSha256))
                throw new InvalidOperationException("O hash esperado do pacote não foi informado.");

            string actual;
            using (var sha = SHA256.Create())
            using (var stream = File.OpenRead(path)) {
                // BitConverter gives uppercase pairs joined by dashes, such as AB-0C. Removing the
                // dashes gives AB0C, which is compared case-insensitively with the trimmed
                // expected value.
                actual = BitConverter.ToString(sha.ComputeHash(stream)).Replace("-", string.Empty);
            }

            if (!string.Equals(actual, expectedSha256.Trim(), StringComparison.OrdinalIgnoreCase))
                throw new InvalidOperationException("O pacote baixado não confere com o hash da atualização.");
        }

        /// <summary>
        /// Reads an RSA public key in PEM form: "PUBLIC KEY" (SubjectPublicKeyInfo) or
        /// "RSA PUBLIC KEY" (PKCS#1).
        /// </summary>
        private static RSAParameters ReadPublicKey(string pem) {
            var body = new StringBuilder();
            // Blank lines and armor lines starting with five dashes are dropped, and the rest is
            // joined into one Base64 block. Trim also removes a trailing carriage return from each
            // line.
            foreach (string line in pem.Split('\n')) {
                string trimmed = line.Trim();
                if (trimmed.Length > 0 && !trimmed.StartsWith("-----"))
                    body.Append(trimmed);
            }

            var reader = new DerReader(Convert.FromBase64String(body.ToString()));
            reader.Enter(0x30);
            // A SubjectPublicKeyInfo wraps the PKCS#1 sequence, so this skips the algorithm
            // identifier and enters the bit string and its inner SEQUENCE. An RSA PUBLIC KEY
            // header does not contain this text, so that form reads the modulus and exponent
            // straight from the outer SEQUENCE.
            if (pem.Contains("BEGIN PUBLIC KEY")) {
                reader.Skip();          // AlgorithmIdentifier
                reader.EnterBitString();
                reader.Enter(0x30);
            }

            return new RSAParameters { Modulus = reader.ReadInteger(), Exponent = reader.ReadInteger() };
        }

        private class DerReader {
            private readonly byte[] _data;
            /// <summary>
            /// Read position in _data. Every method advances it, so calls must follow the element
            /// order of the key.
            /// </summary>
            private int _pos;

            public DerReader(byte[] data) {
                _data = data;
            }

            private int ReadLength() {
                // Short-form lengths fit in one byte. In long form the low seven bits count the
                // big-endian length bytes that follow, for example 82 01 0A gives 266.
                int length = _data[_pos++];
                if (length < 0x80)
                    return length;
                int count = length & 0x7F;
                length = 0;
                for (int i = 0; i < count; i++)
                    length = (length << 8) | _data[_pos++];
                return length;
            }

            /// <summary>
            /// Checks the tag and consumes only the header, leaving the position at the first
            /// content byte so that later reads go inside the element.
            /// </summary>
            public void Enter(byte tag) {
                if (_data[_pos++] != tag)
                    throw new CryptographicException("Chave pública inválida.");
                ReadLength();
            }

            public void EnterBitString() {
                Enter(0x03);
                _pos++;                 // unused-bits byte
            }

            /// <summary>
            /// Passes over the tag, the length and the whole content without checking the tag.
            /// </summary>
            public void Skip() {
                _pos++;
                int length = ReadLength();
                _pos += length;
            }

            public byte[] ReadInteger() {
                if (_data[_pos++] != 0x02)
                    throw new CryptographicException("Chave pública inválida.");
                int length = ReadLength();
                int start = _pos;
                // The position moves past the full integer before the trimming below, which
                // changes only the copied slice.
                _pos += length;
                // DER prefixes a zero byte when the top bit is set, and this strips it while
                // keeping at least one byte. Example: 00 C3 5A becomes C3 5A.
                while (length > 1 && _data[start] == 0) {
                    start++;
                    length--;
                }
                var value = new byte[length];
                Array.Copy(_data, start, value, 0, length);
                return value;
            }
        }
    }
}
