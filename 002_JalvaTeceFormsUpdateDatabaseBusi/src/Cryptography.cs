/*
 * Encrypts and decrypts strings with Rijndael, using a key supplied by the caller and a fixed IV.
 * Plaintext is ASCII-encoded, so non-ASCII characters do not survive a round trip, and ciphertext
 * is carried as Base64. Encrypt and Decrypt each build a transform and pass it to Operation, which
 * streams the bytes through a CryptoStream into memory. The key's ASCII bytes must be a length the
 * algorithm accepts, or creating the transform throws.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace JalvaTec.eForms.UpdateDatabase.Business
{
    public class Cryptography
    {
        static SymmetricAlgorithm symAlg = new RijndaelManaged();
        static string strChaveVI = "IV_PLACEHOLDER_0";
        public static string DefaultKey = "DEFAULT_KEY_PLACEHOLDER";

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

            return new ASCIIEncoding().GetString(outBytes);
        }


        private static byte[] Operation(ICryptoTransform op, byte[] input)
        {
            MemoryStream ms = new MemoryStream();
            CryptoStream encStream = new CryptoStream(ms, op, CryptoStreamMode.Write);
            encStream.Write(input, 0, input.Length);
            // Closing the CryptoStream flushes the final padded block; reading the memory stream
            // before this would lose it.
            encStream.Close();


            return ms.ToArray();
        }
    }
}
