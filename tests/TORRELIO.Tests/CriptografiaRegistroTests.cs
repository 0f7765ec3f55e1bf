using TORRELIO.MicroServico.Base.Criptografia.Extensoes;
using Xunit;

namespace TORRELIO.Tests
{
    // D11: 043 as the SDKs take it: the legacy default cipher.
    public class CriptografiaRegistroTests
    {
        [Fact]
        public void D11_criptografia_padrao_ida_e_volta()
        {
            Assert.Equal("senha do pfx", "senha do pfx".Criptografar().Descriptografar());
        }
    }
}
