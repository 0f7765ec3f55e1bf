using System.Text;
using Microsoft.Extensions.DependencyInjection;
using TORRELIO.MicroServico.Base.Criptografia.CriptografiaAES;
using TORRELIO.MicroServico.Base.Criptografia.Extensoes;
using Xunit;

namespace TORRELIO.Tests
{
    // D11: 043 as the SDKs take it: the AES registration, PFX bytes, and the legacy default cipher.
    public class CriptografiaRegistroTests
    {
        [Fact]
        public void D11_AES_registrado_cifra_e_decifra_bytes_do_pfx()
        {
            var aes = new ServiceCollection().AdicionarCriptografiaAES("senha-do-teste").BuildServiceProvider().GetRequiredService<ICriptografiaAES>();

            var bytes = aes.EncryptBytes(Encoding.UTF8.GetBytes("pfx"));

            Assert.NotEqual("pfx", Encoding.UTF8.GetString(bytes));
            Assert.Equal("pfx", Encoding.UTF8.GetString(aes.DecryptBytes(bytes)).TrimEnd('\0'));
        }

        [Fact]
        public void D11_criptografia_padrao_ida_e_volta()
        {
            Assert.Equal("senha do pfx", "senha do pfx".Criptografar().Descriptografar());
        }
    }
}
