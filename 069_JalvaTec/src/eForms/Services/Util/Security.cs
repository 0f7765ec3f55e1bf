using System;
using System.Text;

namespace JalvaTec.eForms.Services.Util
{
    /// <summary>
    /// Classe para gerenciamento de criptografia
    /// </summary>
     public static class Security
     {
         private static string key = "ENCRYPTION_KEY_PLACEHOLDER"; 

         /// <summary>
         /// Decriptografa a mensagem passada
         /// </summary>
         /// <param name="encodedMessage">Mensagem a ser decriptografa</param>
         /// <returns>A mensagem decriptografada</returns>
         public static string Decrypt(string encodedMessage)
         {
             try
             {
                 string source = Encoding.Default.GetString(Convert.FromBase64String(encodedMessage));
                 char[] ch = new char[source.Length];
                 for (int i = 0; i < source.Length; i++)
                 {
                     ch[i] = (char)(source[i] ^ key[((i * 3) + 17) % key.Length]);
                 }
                 string strResult = new string(ch, 0, ch.Length);
                 return strResult;
             }
             catch (Exception)
             {
                 throw new Exception("Não foi possível ler a chave do produto.");
             }
         }

         /// <summary>
         /// Decriptografa a Mensagem com uma nova chave
         /// </summary>
         /// <param name="encodedMessage">Mensagem a ser decriptografa</param>
         /// <param name="newKey">Nova chave</param>
         /// <returns>A mensagem decriptografada</returns>
         public static string Decrypt(string encodedMessage, string newKey)
         {
             key = newKey;
             return Decrypt(encodedMessage);
         }

         /// <summary>
         /// Criptografa a mensagem passada
         /// </summary>
         /// <param name="message">Mensagem a ser criptografada</param>
         /// <returns>A mensagem criptografada</returns>
         public static string Encrypt(string message)
         {
             char[] ch = new char[message.Length];
             for (int i = 0; i < message.Length; i++)
             {
                 ch[i] = (char)(message[i] ^ key[((i*3)+17) % key.Length]);
             }
             string source = new string(ch, 0, ch.Length);
             string encodedMessage = Convert.ToBase64String(Encoding.Default.GetBytes(source));
             return encodedMessage;
         }

         /// <summary>
         /// Criptografa a Mensagem com uma nova chave
         /// </summary>
         /// <param name="message">Mensagem a ser criptografada</param>
         /// <param name="newKey">Nova chave</param>
         /// <returns>A mensagem criptografada</returns>
         public static string Encrypt(string message, string newKey)
         {
             key = newKey;
             return Encrypt(message);
         }
    }
}
