/*
 * Encrypts and decrypts strings with Rijndael, using a key and IV built from the ASCII bytes of
 * two fixed strings, and returns the ciphertext as Base64. It also offers a Base64 SHA-1 hash of a
 * string's UTF-8 bytes. Criptografar and Descriptografar use the same key and IV, so each one
 * reverses the other.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace JalvaTec.eForms.Services.Business.Pix.Api.Util.TORRELIO.CentralSolucoes.Base.DocumentoEletronicos
{
	public static class Criptografia
	{
		/// <summary>
		/// A single static algorithm instance is shared by all calls. Each call creates its own
		/// encryptor or decryptor from it.
		/// </summary>
		private static readonly SymmetricAlgorithm _algoritmo = new RijndaelManaged();
		private static readonly string _forcaChaveIV = "VETOR_INICIAL_00";
		private static readonly string _chavePadrao = "CHAVE_PADRAO_000";

		public static string Criptografar(string str)
		{
			// Null or empty input returns null, not an empty ciphertext.
			if (string.IsNullOrEmpty(str))	return null;
			
			var cryptoOp = _algoritmo.CreateEncryptor(Encoding.ASCII.GetBytes(_chavePadrao), Encoding.ASCII.GetBytes(_forcaChaveIV));

			var enc = new ASCIIEncoding();
			// ASCIIEncoding replaces characters outside ASCII with '?', so such text does not come
			// back unchanged after decryption.
			byte[] input = enc.GetBytes(str);
			byte[] output = Operacao(cryptoOp, input);
			string encOutput = Convert.ToBase64String(output);
			return encOutput;
		}

		public static string GerarSHA1HashCode(string s)
		{
			// SHA-1 yields 20 bytes, which Base64 encodes as a 28-character string.
			byte[] bytes = Encoding.UTF8.GetBytes(s);
			using (var sha1 = SHA1.Create())
			{
				return Convert.ToBase64String(sha1.ComputeHash(bytes));
			}
		}

		public static string Descriptografar(string str)
		{
			var cryptoOp = _algoritmo.CreateDecryptor(Encoding.ASCII.GetBytes(_chavePadrao), Encoding.ASCII.GetBytes(_forcaChaveIV));

			var enc = new ASCIIEncoding();
			// There is no empty check here. A null string makes FromBase64String throw.
			byte[] input = Convert.FromBase64String(str);
			byte[] output = Operacao(cryptoOp, input);
			string decOutput = enc.GetString(output);
			return decOutput;
		}

		private static byte[] Operacao(ICryptoTransform op, byte[] input)
		{
			var ms = new MemoryStream();
			var cs = new CryptoStream(ms, op, CryptoStreamMode.Write);
			cs.Write(input, 0, input.Length);
			// Closing the CryptoStream flushes the final padded block into the memory stream.
			// Reading the array before this would lose that block.
			cs.Close();
			byte[] output = ms.ToArray();
			return output;
		}
	}
}
