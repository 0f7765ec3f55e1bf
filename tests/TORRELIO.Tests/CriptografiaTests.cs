using TORRELIO.MicroServico.Base.Criptografia.CriptografiaAES;
using Xunit;

namespace TORRELIO.Tests
{
    // D11: AES helper of 043 that the SDKs and the certificate API use to protect a PFX and its password.
    public class CriptografiaTests
    {
        [Fact]
        public void Aes_round_trips_text_only_with_the_same_key()
        {
            var aes = new CriptografiaAESImpl("chave-de-teste");
            string cipher = aes.EncryptString("senha do pfx");

            Assert.NotEqual("senha do pfx", cipher);
            Assert.Equal("senha do pfx", aes.DecryptString(cipher));
            Assert.NotEqual("senha do pfx", new CriptografiaAESImpl("outra chave").DecryptString(cipher));
        }
    }
}
