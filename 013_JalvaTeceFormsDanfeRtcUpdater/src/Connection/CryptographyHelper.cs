/*
 * Turns a Base64 string back into ASCII text. It decrypts with a shared Rijndael instance, the
 * caller's key and the fixed IV defined in this class.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace JalvaTec.eForms.DanfeRtcUpdater.Connection
{
    public static class CryptographyHelper
    {
        private static readonly SymmetricAlgorithm SymAlg = new RijndaelManaged();
        private static readonly string IvKey = "IV_PLACEHOLDER16";
        public static readonly string DefaultKey = "KEY_PLACEHOLDER";

        public static string Decrypt(string key, string value)
        {
            var transform = SymAlg.CreateDecryptor(Encoding.ASCII.GetBytes(key), Encoding.ASCII.GetBytes(IvKey));
            var bytes = Convert.FromBase64String(value);
            using (var ms = new MemoryStream())
            using (var cs = new CryptoStream(ms, transform, CryptoStreamMode.Write))
            {
                cs.Write(bytes, 0, bytes.Length);
                // Close flushes the final block and strips its padding before ToArray reads the
                // stream. ToArray still works after the MemoryStream has been closed.
                cs.Close();
                return Encoding.ASCII.GetString(ms.ToArray());
            }
        }
    }
}
