/*
 * Contract for encrypting and decrypting strings and byte arrays, each decrypt reversing its
 * encrypt counterpart.
 */
namespace TORRELIO.MicroServico.Base.Criptografia.CriptografiaAES
{
    public interface ICriptografiaAES
    {
        string DecryptString(string encryptedString);
        string EncryptString(string value);
        byte[] DecryptBytes(byte[] encryptedBytes);
        byte[] EncryptBytes(byte[] value);
    }
}
