using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

#if JALVATEC_UTIL
namespace JalvaTec.Security
#else
namespace JalvaTec.eForms.PowerBIReport.Helper
#endif
{
    /// <summary>
    /// Rijndael string encryption with a fixed IV, plus an XOR scheme for license numbers and SHA1
    /// helpers.
    /// </summary>
    public class Cryptography
    {
        /// <summary>
        /// A single shared algorithm instance is used to create every transform.
        /// </summary>
        static SymmetricAlgorithm symAlg = new RijndaelManaged();
        private static string strChaveVI = "IV_PLACEHOLDER16";

        public static string DefaultKey = "DEFAULT_KEY";
        public static string LicenseKey = "<LICENSE_KEY>";
        public static string TORRELIOConnectKey = "CONNECT_KEY_0016";
        public static string CertificateKey = "<CERTIFICATE>";
        public static string CentralDeSolucoesKey = "CENTRAL_KEY_0016";
#if JALVATEC_UTIL
        // The key technical-manager CSRT values were stored with before DefaultKey; its value is not known from the code.
        public static string RespTecKeyOld = "<RESPTEC_KEY_OLD>";
#endif

        /// <summary>
        /// Método para Encriptar um determinado texto (String) new RijndaelManaged
        /// </summary>
        /// <param name="key">Senha de criptografia</param>
        /// <param name="str">String a ser criptografada</param>
        public static string Encrypt(string key, string str)
        {
            // The key and IV are ASCII bytes, so the key must be 16, 24 or 32 characters and the
            // IV 16 characters, or CreateEncryptor throws.
            var enc = symAlg.CreateEncryptor(
                              Encoding.ASCII.GetBytes(key),
                              Encoding.ASCII.GetBytes(strChaveVI));

            var c = new ASCIIEncoding();
            byte[] bData = c.GetBytes(str);
            byte[] encStr = Operation(enc, bData);

            return Convert.ToBase64String(encStr);
        }

        /// <summary>
        /// Método para Desencriptar um determinado texto (String)
        /// </summary>
        /// <param name="key">Senha de criptogrfia</param>
        /// <param name="str">String a ser descriptografada</param>
        public static string Decrypt(string key, string str)
        {
            try
            {
                return DecryptMethod(key, str);
            }
            catch
            {
                // Any failure with the given key retries with CentralDeSolucoesKey; if that also
                // fails, the exception propagates.
                return DecryptMethod(CentralDeSolucoesKey, str);
            }
        }

        private static string DecryptMethod(string key, string str)
        {
            var dec = symAlg.CreateDecryptor(
                              Encoding.ASCII.GetBytes(key),
                              Encoding.ASCII.GetBytes(strChaveVI));

            byte[] bData = Convert.FromBase64String(str);
            byte[] decStr = Operation(dec, bData);

            var c = new ASCIIEncoding();
            return c.GetString(decStr);
        }

        /// <summary>
        /// Operação que faz a Encriptação na string a ser passada.
        /// </summary>
        private static byte[] Operation(ICryptoTransform op, byte[] input)
        {
            var ms = new MemoryStream();
            var cs = new CryptoStream(ms, op, CryptoStreamMode.Write);

            cs.Write(input, 0, input.Length);
            // Close flushes the final padded block; reading ms before closing would give truncated
            // output.
            cs.Close();

            return ms.ToArray();
        }

        #region Licença

        /// <summary>
        /// Encriptação do número da licença
        /// </summary>
        /// <param name="key"> Chave de bloqueio</param>
        /// <param name="message">Número da licença</param>
        /// <returns> Número da licença encriptado</returns>
        public static string EncryptToLicense(string key, string message)
        {
            var outChars = new char[message.Length];

            for (int i = 0; i < message.Length; i++)
            {
                // Each character is XORed with the key character at (3i + 17) mod key length. For
                // a key of length 10, i = 0 uses key[7] and i = 1 uses key[0]. Applying it twice
                // restores the text, so DecryptLicense mirrors it.
                outChars[i] = (char)(message[i] ^ key[((i * 3) + 17) % key.Length]);
            }

            var outString = new string(outChars, 0, outChars.Length);

            // Encoding.Default depends on the machine's code page, so output is only portable
            // between machines that share it.
            var encodedString = Convert.ToBase64String(Encoding.Default.GetBytes(outString));

            return encodedString;
        }

        /// <summary>
        /// Desencriptação do número da licença
        /// </summary>
        /// <param name="key">Chave de bloqueio</param>
        /// <param name="encodedMessage">Número da licença</param>
        /// <returns>Número da licença desencriptado</returns>
        public static string DecryptLicense(string key, string encodedMessage)
        {
            try
            {
                var decodedString = Encoding.Default.GetString(Convert.FromBase64String(encodedMessage));

                var outChars = new char[decodedString.Length];

                for (int i = 0; i < decodedString.Length; i++)
                {
                    outChars[i] = (char)(decodedString[i] ^ key[((i * 3) + 17) % key.Length]);
                }

                var outString = new string(outChars, 0, outChars.Length);

                return outString;
            }
            catch
            {
                // Returns null on any failure, including invalid Base64 or an empty key, which
                // causes a modulo by zero.
                return null;
            }
        }
        #endregion Licença

        /// <summary>
        /// Método para gerar a chave SHA1 HashCode
        /// </summary>
        /// <param name="s">String a qual será gerado</param>
        public static string ConvertToBase64SHA1HashCode(string s)
        {
            var data = Encoding.UTF8.GetBytes(s);
            using (var sha1 = SHA1.Create())
            {
                return Convert.ToBase64String(sha1.ComputeHash(data));
            }
        }

        /// <summary>
        /// Método para converter um array de bytes em uma string hexadecimal.
        /// </summary>
        /// <param name="bytes">Bytes a serem convertidos.</param>
        private static string HexStringFromBytes(byte[] bytes)
        {
            var sb = new StringBuilder();
            foreach (byte b in bytes)
            {
                var hex = b.ToString("x2");
                sb.Append(hex);
            }
            var test = StringToByteArray(sb.ToString());

            var innerEqual = test.SequenceEqual(bytes);
            return sb.ToString();
        }

        private static byte[] StringToByteArray(string hex)
        {
            return Enumerable.Range(0, hex.Length)
                             .Where(x => x % 2 == 0)
                             .Select(x => Convert.ToByte(hex.Substring(x, 2), 16))
                             .ToArray();
        }
    }
}
