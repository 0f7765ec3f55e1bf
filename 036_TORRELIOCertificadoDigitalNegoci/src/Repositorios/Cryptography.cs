/*
 * Encrypts and decrypts strings with Rijndael, using a UTF-8 text key and one fixed IV, and turns
 * the result into Base64 or reads it from Base64. Decrypt tries the given key first and, on any
 * failure, retries with OldDefaultKey; an exception from that retry propagates. Null or empty
 * input to Decrypt comes back unchanged.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace TORRELIO.CertificadoDigital.Negocio.Repositorios
{
    public class Cryptography
    {
        public static string OldDefaultKey = "PLACEHOLDER";

        public static string DefaultKey = "PLACEHOLDER_KEY1";

        private static SymmetricAlgorithm symAlg = new RijndaelManaged();

        private static string strChaveVI = "PLACEHOLDER_IV00";

        private static UTF8Encoding utf8Encoding = new UTF8Encoding();

        public static string Encrypt(string key, string str)
        {
            // The key must give 16, 24 or 32 UTF-8 bytes, and the IV 16, which is Rijndael's
            // default block size.
            ICryptoTransform encryptor = symAlg.CreateEncryptor(utf8Encoding.GetBytes(key), utf8Encoding.GetBytes(strChaveVI));
            byte[] data = utf8Encoding.GetBytes(str);
            return Convert.ToBase64String(Operation(encryptor, data));
        }

        public static string Decrypt(string key, string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return str;
            }

            byte[] data;

            try
            {
                ICryptoTransform decryptor = symAlg.CreateDecryptor(utf8Encoding.GetBytes(key), utf8Encoding.GetBytes(strChaveVI));
                byte[] input = Convert.FromBase64String(str);
                data = Operation(decryptor, input);
            }
            catch (Exception)
            {
                ICryptoTransform decryptor = symAlg.CreateDecryptor(utf8Encoding.GetBytes(OldDefaultKey), utf8Encoding.GetBytes(strChaveVI));
                byte[] input = Convert.FromBase64String(str);
                data = Operation(decryptor, input);
            }

            return utf8Encoding.GetString(data);
        }

        /// <summary>
        /// Closing the CryptoStream flushes the final padded block into the memory stream; reading
        /// before Close would miss it.
        /// </summary>
        private static byte[] Operation(ICryptoTransform op, byte[] input)
        {
            var memoryStream = new MemoryStream();
            var cryptoStream = new CryptoStream(memoryStream, op, CryptoStreamMode.Write);
            cryptoStream.Write(input, 0, input.Length);
            cryptoStream.Close();
            return memoryStream.ToArray();
        }
    }
}
