using System.Text;
using Microsoft.Extensions.DependencyInjection;
using TORRELIO.MicroServico.Base.Criptografia.CriptografiaAES;
using TORRELIO.MicroServico.Base.Criptografia.Extensoes;
using Xunit;

namespace TORRELIO.Tests
{
    public class CriptografiaTests
    {
        [Fact]
        public void D11_AES_registrado_cifra_e_decifra_texto_e_bytes()
        {
            var aes = new ServiceCollection().AdicionarCriptografiaAES("senha-do-teste").BuildServiceProvider().GetRequiredService<ICriptografiaAES>();

            var cifrado = aes.EncryptString("certificado");
            var bytes = aes.EncryptBytes(Encoding.UTF8.GetBytes("pfx"));

            Assert.NotEqual("certificado", cifrado);
            Assert.Equal("certificado", aes.DecryptString(cifrado));
            Assert.Equal("pfx", Encoding.UTF8.GetString(aes.DecryptBytes(bytes)).TrimEnd('\0'));
        }

        [Fact]
        public void D11_AES_com_outra_senha_nao_devolve_o_texto()
        {
            var cifrado = new CriptografiaAESImpl("senha-a").EncryptString("certificado");

            string decifrado;
            try { decifrado = new CriptografiaAESImpl("senha-b").DecryptString(cifrado); }
            catch (System.Security.Cryptography.CryptographicException) { decifrado = null; }

            Assert.NotEqual("certificado", decifrado);
        }

        [Fact]
        public void D11_criptografia_padrao_ida_e_volta()
        {
            Assert.Equal("senha do pfx", "senha do pfx".Criptografar().Descriptografar());
        }
    }
}
