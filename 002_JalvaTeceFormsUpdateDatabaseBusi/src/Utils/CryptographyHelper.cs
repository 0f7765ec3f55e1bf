/*
 * Encrypts and decrypts strings with the same Rijndael scheme as Cryptography: a caller-supplied
 * key, a fixed IV, ASCII text and Base64 ciphertext. It keeps its own IV field and two default
 * keys, DefaultKey and DefaultKeyApi, which callers pass in as the key argument. The key's ASCII
 * bytes must be a length Rijndael accepts, or creating the transform throws.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace JalvaTec.eForms.UpdateDatabase.Business.Utils
{
    public class CryptographyHelper
    {
        static SymmetricAlgorithm symAlg = new RijndaelManaged();
        static string strChaveVI = "IV_PLACEHOLDER_0";
        public static string DefaultKey = "DEFAULT_KEY_PLACEHOLDER_";
        public static string DefaultKeyApi = "DEFAULT_KEY_API_PLACEHOLDER";

        public static string Encrypt(string key, string str)
        {
            ICryptoTransform encryptTransf = symAlg.CreateEncryptor(Encoding.ASCII.GetBytes(key), Encoding.ASCII.GetBytes(strChaveVI));

            ASCIIEncoding encoding = new ASCIIEncoding();
            byte[] inBytes = encoding.GetBytes(str);

            return Convert.ToBase64String(Operation(encryptTransf, inBytes));
        }

        public static string Decrypt(string key, string str)
        {
            ICryptoTransform decryptTransf = symAlg.CreateDecryptor(Encoding.ASCII.GetBytes(key), Encoding.ASCII.GetBytes(strChaveVI));

            byte[] diByt = Convert.FromBase64String(str);

            byte[] outBytes = Operation(decryptTransf, diByt);

            // The decrypted bytes are read as ASCII, matching the encoding Encrypt used.
            return new ASCIIEncoding().GetString(outBytes);
        }


        private static byte[] Operation(ICryptoTransform op, byte[] input)
        {
            MemoryStream ms = new MemoryStream();
            CryptoStream encStream = new CryptoStream(ms, op, CryptoStreamMode.Write);
            encStream.Write(input, 0, input.Length);
            // Closing the CryptoStream writes the final padded block, so ms.ToArray() must come
            // after Close.
            encStream.Close();


            return ms.ToArray();
        }
    }
}
