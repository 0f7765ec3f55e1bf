/*
 * Decodes license text and protects strings with a repeating-key XOR wrapped in Base64, plus an
 * AES (Rijndael) decryptor with a fixed IV. DecryptLicense chains two XOR decodes: the first
 * unlocks a key embedded in the license header, and that key then decodes the body.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace JalvaTec.License.Util
{
    public static class Encryption
    {
        /// <summary>
        /// Shared instance, from which CryptographyDecrypt creates decryptors with an explicit key
        /// and IV.
        /// </summary>
        private static readonly SymmetricAlgorithm SymAlg = new RijndaelManaged();
        private const string StrChaveVI = "IV_PLACEHOLDER__";

        public const string DefaultKey = "DEFAULT_KEY_PLACEHOLDER";

        public const string NFCeKey = "NFCE_KEY_PLACEHOLDER";

        public const string Hex = "HEX_KEY_PLACEHOLDER";

        /// <summary>
        /// The first character's ASCII code gives the embedded key length. For example, a code of
        /// 10 means characters 1 to 10 form the key, which is decoded with Hex, and the body starts
        /// at index 11.
        /// </summary>
        public static string DecryptLicense(string license)
        {
            var sizeHeader = Encoding.ASCII.GetBytes(license)[0];
            var key = license.Substring(1, sizeHeader);
            var hex = Decrypt(Hex, key);
            var body = license.Substring(sizeHeader + 1);
            return Decrypt(hex, body);
        }

        public static string Decrypt(string key, string encodedMessage)
        {
            byte[] myByteArray;
            string myString;

            myByteArray = Convert.FromBase64String(encodedMessage);

            myString = Encoding.Default.GetString(myByteArray);

            var decoded = new char[myString.Length];
            for (var i = 0; i < myString.Length; i++)
            {
                // Key characters are picked by (i*3+17) mod key length. With a 5-character key,
                // positions 0, 1 and 2 use key indices 2, 0 and 3. XOR is its own inverse, so this
                // undoes Encrypt given the same key and Encoding.Default.
                decoded[i] = (char)(myString[i] ^ key[(i * 3 + 17) % key.Length]);
            }

            return new string(decoded, 0, decoded.Length);
        }

        public static string CryptographyDecrypt(string key, string str)
        {
            // The key's ASCII bytes must be a valid Rijndael key size (16, 24 or 32 bytes) and the
            // IV's bytes must match the block size, or CreateDecryptor throws.
            var decryptor = SymAlg.CreateDecryptor(Encoding.ASCII.GetBytes(key), Encoding.ASCII.GetBytes(StrChaveVI));

            var input = Convert.FromBase64String(str);
            var bytesDecrypt = Operation(decryptor, input);
            return new ASCIIEncoding().GetString(bytesDecrypt);
        }

        public static string Encrypt(string key, string message)
        {
            var encrypted = new char[message.Length];
            for (var i = 0; i < message.Length; i++)
            {
                encrypted[i] = (char)(message[i] ^ key[(i * 3 + 17) % key.Length]);
            }

            var encodedMessage = new string(encrypted, 0, encrypted.Length);
            return Convert.ToBase64String(Encoding.Default.GetBytes(encodedMessage));
        }

        private static byte[] Operation(ICryptoTransform op, byte[] input)
        {
            Stream streamMaster = new MemoryStream();
            Stream streamOp = new CryptoStream(streamMaster, op, CryptoStreamMode.Write);
            streamOp.Write(input, 0, input.Length);
            // Closing the CryptoStream writes the final padded block and closes the MemoryStream,
            // which ToArray can still read afterwards.
            streamOp.Close();
            return ((MemoryStream)streamMaster).ToArray();
        }
    }
}
