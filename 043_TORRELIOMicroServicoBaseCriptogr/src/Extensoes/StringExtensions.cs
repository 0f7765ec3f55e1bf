/*
 * Extension methods that encrypt or decrypt a string through CriptografiaPadrao, using its
 * DefaultKey and OldDefaultKey fallback behaviour.
 */
namespace TORRELIO.MicroServico.Base.Criptografia.Extensoes
{
    public static class StringExtensions
    {
        public static string Criptografar(this string str)
        {
            return CriptografiaPadrao.Criptografar(str);
        }

        public static string Descriptografar(this string str)
        {
            return CriptografiaPadrao.Descriptografar(str);
        }
    }
}
