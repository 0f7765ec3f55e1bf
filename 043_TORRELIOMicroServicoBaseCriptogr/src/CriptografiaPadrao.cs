/*
 * Encrypts and decrypts strings statically with Rijndael and PKCS7 padding, using the strChaveVI
 * IV and either a caller key or DefaultKey, and produces and consumes Base64 text. Every call
 * shares one RijndaelManaged instance and sets its padding before creating a transform. When
 * decryption throws, it is retried with OldDefaultKey.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace TORRELIO.MicroServico.Base.Criptografia
{
    public class CriptografiaPadrao
    {
        public static string OldDefaultKey = "<OLD-KEY11>";
        public static string DefaultKey = "<DEFAULT-KEY-16>";
        private static readonly string strChaveVI = "<IV-PLACEHOLDER>";
        private static readonly UTF8Encoding utf8Encoding = new UTF8Encoding();
        private static readonly SymmetricAlgorithm symAlg = new RijndaelManaged();

        public static string Criptografar(string str)
        {
            return Criptografar(DefaultKey, str);
        }

        public static string Criptografar(string key, string str)
        {
            symAlg.Padding = PaddingMode.PKCS7;
            // Key and IV are the raw UTF-8 bytes of these strings, so their lengths must be sizes
            // Rijndael accepts, or CreateEncryptor throws.
            var encryptor = symAlg.CreateEncryptor(utf8Encoding.GetBytes(key), utf8Encoding.GetBytes(strChaveVI));
            var resultado = utf8Encoding.GetBytes(str);
            return Convert.ToBase64String(Operation(encryptor, resultado));
        }

        public static string Descriptografar(string str)
        {
            return Descriptografar(DefaultKey, str);
        }

        public static string Descriptografar(string key, string str)
        { 
            // Null or empty input is returned unchanged instead of being decoded.
            if (string.IsNullOrEmpty(str)) { return str; };                  

            byte[] resultado;
            try
            {
                symAlg.Padding = PaddingMode.PKCS7;
                var decryptor = symAlg.CreateDecryptor(utf8Encoding.GetBytes(key), utf8Encoding.GetBytes(strChaveVI));
                var keyBytes = Convert.FromBase64String(str);
                resultado = Operation(decryptor, keyBytes);

            }
            catch (System.Exception)
            {
                // Any failure with the given key, including bad Base64, leads to a retry with
                // OldDefaultKey; if this attempt fails too, its exception propagates to the
                // caller.
                var decryptor = symAlg.CreateDecryptor(utf8Encoding.GetBytes(OldDefaultKey), utf8Encoding.GetBytes(strChaveVI));
                var keyBytes = Convert.FromBase64String(str);
                resultado = Operation(decryptor, keyBytes);
            }
            return utf8Encoding.GetString(resultado);
        }

        private static byte[] Operation(ICryptoTransform op, byte[] input)
        {
            using (var memoryStream = new MemoryStream())
            {
                // Disposing the CryptoStream flushes the final block, so the buffer is read only
                // after this using block ends.
                using (var criptografiaStream = new CryptoStream(memoryStream, op, CryptoStreamMode.Write))
                {
                    criptografiaStream.Write(input, 0, input.Length);
                }

                return memoryStream.ToArray();
            }
        }
    }
}
