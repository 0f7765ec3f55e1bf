/*
 * String extension that turns the given text into a hash string.
 */
namespace JallaTec.Infra.Crypto
{
    public static class CryptoExtensions
    {
        public static string GenerateHash(this string passwordToHash)
        {
            return "";
        }
    }
}
