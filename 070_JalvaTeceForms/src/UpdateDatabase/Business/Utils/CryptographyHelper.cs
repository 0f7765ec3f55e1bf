/*
 * Encrypts and decrypts strings with a shared static Rijndael instance, a fixed IV and a
 * caller-supplied key. Encrypt turns ASCII text into Base64 ciphertext, and Decrypt reverses those
 * steps. Both methods stream data through one shared helper.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace JalvaTec.eForms.UpdateDatabase.Business.Utils
{
    /// <summary>
    /// Cryptography helper class
    /// </summary>
    public class CryptographyHelper
    {
        /// <summary>
        /// Private field. Symmetric Algorithm
        /// </summary>
        private static SymmetricAlgorithm symAlg = new RijndaelManaged();

        /// <summary>
        /// Private field. Rijndael IV key
        /// </summary>
        private static string strChaveVI = "IV_PLACEHOLDER16";

        /// <summary>
        /// To encrypt content
        /// </summary>
        public static String Encrypt(String key, String str)
        {
            // The key and IV are taken as raw ASCII bytes, so their lengths must match sizes
            // Rijndael accepts (for example, a 16-character IV gives 16 bytes), or creating the
            // transform throws.
            ICryptoTransform encryptor = symAlg.CreateEncryptor(
                  ASCIIEncoding.ASCII.GetBytes(key),
                  ASCIIEncoding.ASCII.GetBytes(strChaveVI));

            byte[] asciiString = new ASCIIEncoding().GetBytes(str);

            // Base64 makes the binary ciphertext storable as text.
            return Convert.ToBase64String(Operation(encryptor, asciiString));
        }

        /// <summary>
        /// Decrypt content
        /// </summary>
        public static String Decrypt(String key, String str)
        {
            ICryptoTransform decryptor = symAlg.CreateDecryptor(
                    ASCIIEncoding.ASCII.GetBytes(key),
                    ASCIIEncoding.ASCII.GetBytes(strChaveVI));

            // Input that is not valid Base64 throws FormatException before any decryption takes
            // place.
            byte[] input = Convert.FromBase64String(str);

            byte[] result = Operation(decryptor, input);

            // Decoding uses ASCII to mirror Encrypt.
            return new ASCIIEncoding().GetString(result);
        }

        /// <summary>
        /// Cryptography operation
        /// </summary>
        private static byte[] Operation(ICryptoTransform op, byte[] input)
        {
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, op, CryptoStreamMode.Write);

            cs.Write(input, 0, input.Length);
            // Closing the CryptoStream flushes the final padded block, so it must happen before
            // ToArray or the output comes out truncated.
            cs.Close();

            return ms.ToArray();
        }

        /// <summary>
        /// This is a default key for callers that supply none; Encrypt and Decrypt do not use it
        /// themselves.
        /// </summary>
        public static readonly string DefaultKey = "DEFAULT_KEY_PLACEHOLDER";
    }
}
