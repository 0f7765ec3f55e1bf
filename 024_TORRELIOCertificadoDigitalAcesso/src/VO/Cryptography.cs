/*
 * Encrypts and decrypts strings with one shared static Rijndael instance, using the caller's key
 * and a fixed IV, both taken as UTF-8 bytes, and carries the ciphertext as Base64. Encrypt and
 * Decrypt each build a transform and pass it to Operation, which streams the bytes through a
 * CryptoStream into memory. Decrypt retries with OldDefaultKey when the given key fails.
 */
using System.Security.Cryptography;
using System.Text;
using System.IO;

namespace TORRELIO.CertificadoDigital.AcessoApi.VO
{
    public class Cryptography
    {
        #region Client
        public static string OldDefaultKey = "OLDKEY_HERE";
        public static string DefaultKey = "DEFAULTKEY_HERE_";
        private static string strChaveVI = "INIT_VECTOR_HERE";

        private static UTF8Encoding utf8Encoding = new UTF8Encoding();

        private static SymmetricAlgorithm symAlg = new RijndaelManaged();

        public static string Encrypt(string key, string str)
        {
            // The UTF-8 byte lengths of the key and the IV must fit Rijndael's key sizes and block
            // size, or CreateEncryptor throws.
            ICryptoTransform transform = symAlg.CreateEncryptor(utf8Encoding.GetBytes(key), utf8Encoding.GetBytes(strChaveVI));

            byte[] input = utf8Encoding.GetBytes(str);

            return System.Convert.ToBase64String(Operation(transform, input));
        }

        private static byte[] Operation(ICryptoTransform op, byte[] input)
        {
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, op, CryptoStreamMode.Write);
            cs.Write(input, 0, input.Length);
            // Closing the stream writes the final padded block, so reading ms before this would
            // lose that block.
            cs.Close();

            return ms.ToArray();
        }


        public static string Decrypt(string key, string str)
        {
            byte[] output;
            try
            {
                ICryptoTransform transform = symAlg.CreateDecryptor(utf8Encoding.GetBytes(key), utf8Encoding.GetBytes(strChaveVI));
                byte[] input = System.Convert.FromBase64String(str);
                output = Operation(transform, input);
            }
            catch (System.Exception)
            {
                // Any failure with the given key, including a malformed Base64 string, leads here;
                // if this second attempt also throws, the exception reaches the caller.
                ICryptoTransform transform = symAlg.CreateDecryptor(utf8Encoding.GetBytes(OldDefaultKey), utf8Encoding.GetBytes(strChaveVI));
                byte[] input = System.Convert.FromBase64String(str);
                output = Operation(transform, input);
            }

            return utf8Encoding.GetString(output);
        }

        #endregion
    }
}
