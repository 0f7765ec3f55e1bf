/*
 * Drives the management SDK through the same in-memory handler setup as the consultation tests.
 * One test uploads a generated certificate for a head office and links a branch to it. It then
 * reads the branch back from the host and expects the head office's CNPJ. The other test shows
 * that a wrong PFX password comes back as the host's error.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using TORRELIO.Certificado.Sdk.Gerenciamento;
using TORRELIO.Certificado.Sdk.Gerenciamento.Configuracoes;
using TORRELIO.Certificado.Sdk.Gerenciamento.Features.Gerenciar;
using Xunit;

namespace TORRELIO.Tests
{
    /// <summary>A9: the management SDK (082) uploading to the certificate API host on MariaDB.</summary>
    [Collection("CertificadoApi")]
    public class CertificadoSdkGerenciamentoTests
    {
        private const string CnpjMatriz = "55666777000181";
        private const string CnpjFilial = "55666777000262";
        private readonly CertificadoApiFixture _api;

        public CertificadoSdkGerenciamentoTests(CertificadoApiFixture api) { _api = api; }

        /// <summary>
        /// Reuses the consultation tests' helper, so every named HttpClient the SDK registers goes
        /// to the test server.
        /// </summary>
        private IGerenciarCertificado Sdk() => CertificadoSdkConsultaTests.Sdk(_api, s => s.InicializarCertificadoSdkGerenciamento(
            new ConfiguracaoSdkGerenciamento { UrlApiCertificado = _api.Server.BaseAddress.ToString() }))
            .GetRequiredService<IGerenciarCertificado>();

        [Fact] // A9
        public async Task A9_envia_o_certificado_e_vincula_a_filial_ao_da_matriz()
        {
            using var certificado = CertificadoSdkTeste.Criar(CnpjMatriz);
            var sdk = Sdk();

            var salvar = await sdk.SalvarCertificado(CertificadoSdkTeste.Pfx(certificado, "senha123"), "senha123", CnpjMatriz);
            Assert.True(salvar.Sucesso, salvar.Erro);
            var vincular = await sdk.VincularCertificadoEmpresa(CnpjMatriz, new List<string> { CnpjFilial });
            Assert.True(vincular.Sucesso, vincular.Erro);

            var filial = JObject.Parse(await _api.CreateClient().GetStringAsync($"/api/Certificado/BuscarCertificadoPorCnpjAsync?cnpjEmpresa={CnpjFilial}"));
            // The branch lookup returns the head office's CNPJ, showing that the link took effect.
            Assert.Equal(CnpjMatriz, filial.Value<string>("cnpj"));
        }

        [Fact]
        public async Task A9_senha_errada_volta_como_erro_da_api()
        {
            using var certificado = CertificadoSdkTeste.Criar(CnpjMatriz);

            var salvar = await Sdk().SalvarCertificado(CertificadoSdkTeste.Pfx(certificado, "senha123"), "outra senha", CnpjMatriz);

            Assert.False(salvar.Sucesso);
            // Only the start of the message is fixed; the text after the colon comes from the
            // host's failure.
            Assert.StartsWith($"Gravação do certificado com o Cnpj {CnpjMatriz} finalizada com erro:", salvar.Erro);
        }
    }
}
