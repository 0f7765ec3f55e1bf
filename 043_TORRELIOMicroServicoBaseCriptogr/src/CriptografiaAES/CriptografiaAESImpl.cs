/*
 * Encrypts and decrypts strings and byte arrays with AES-256 in CBC mode, keyed by the password
 * passed to the constructor. Every public method gets a fresh AES instance from CreateAes, which
 * derives the same key and IV from that password each time, so any instance with the same password
 * can decrypt the output. String methods use Base64 text of UTF-8 bytes; byte methods use raw
 * ciphertext.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace TORRELIO.MicroServico.Base.Criptografia.CriptografiaAES
{
    public class CriptografiaAESImpl : ICriptografiaAES
    {
        private string Password;

        public CriptografiaAESImpl(string passKey)
        {
            Password = passKey;
        }

        public string DecryptString(string encryptedString)
        {
            using (var memory = new MemoryStream(Convert.FromBase64String(encryptedString)))
            using (var aes = CreateAes())
            using (var cs = new CryptoStream(memory, aes.CreateDecryptor(), CryptoStreamMode.Read))
            using (var sr = new StreamReader(cs))
            {
                // Zero padding fills the last block with 0 bytes that survive decryption, so they
                // are removed here; any '\0' that was in the original text is removed as well.
                return sr.ReadToEnd().Replace("\0", string.Empty);
            }
        }

        public string EncryptString(string value)
        {
            byte[] encrypted = Encoding.UTF8.GetBytes(value);
            using (var memory = new MemoryStream())
            {
                byte[] encryptedBytes = null;
                using (var aes = CreateAes())
                {
                    using (var cs = new CryptoStream(memory, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(encrypted, 0, encrypted.Length);
                        cs.FlushFinalBlock();
                    }

                    encryptedBytes = memory.ToArray();
                }

                return Convert.ToBase64String(encryptedBytes);
            }
        }

        public byte[] DecryptBytes(byte[] encryptedBytes)
        {
            using (var memory = new MemoryStream(encryptedBytes))
            using (var aes = CreateAes())
            using (var cs = new CryptoStream(memory, aes.CreateDecryptor(), CryptoStreamMode.Read))
            using (var output = new MemoryStream())
            {
                cs.CopyTo(output);
                // The result is not trimmed: a 5-byte input encrypted by EncryptBytes comes back
                // here as 16 bytes, the last 11 being padding zeros.
                return output.ToArray();
            }
        }

        public byte[] EncryptBytes(byte[] value)
        {
            using (var memory = new MemoryStream())
            {
                using (var aes = CreateAes())
                using (var cs = new CryptoStream(memory, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    cs.Write(value, 0, value.Length);
                    cs.FlushFinalBlock();
                }

                return memory.ToArray();
            }
        }

        private AesManaged CreateAes()
        {
            var aes = new AesManaged();

            aes.KeySize = 256;
            aes.BlockSize = 128;

            byte[] salt = new byte[] { 0, 0, 0, 0, 0, 0, 0, 0 };

            var passBytes = Encoding.UTF8.GetBytes(this.Password);
            // The password is hashed with SHA-256 and then run through PBKDF2 for 1000 iterations;
            // successive GetBytes calls give 32 key bytes and then the next 16 bytes as IV, so the
            // order of the two lines below matters.
            using (var passwordKey = new Rfc2898DeriveBytes(SHA256.Create().ComputeHash(passBytes), salt, 1000))
            {
                aes.Key = passwordKey.GetBytes(aes.KeySize / 8);
                aes.IV = passwordKey.GetBytes(aes.BlockSize / 8);
            }

            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.Zeros;
            return aes;
        }

    }
}
