/*
 * Runs the certificate API in memory through WebApplicationFactory against a local MariaDB
 * database and drives it over HTTP. The fixture builds the host on its first read of Services and
 * runs the database migrations. It is shared by every test in the CertificadoApi collection, so
 * rows saved by one test stay visible to later ones. Test certificates are made by the openssl
 * command line in a temporary folder, then encrypted with the same AES key the host is configured
 * with before they are posted. Most tests first save the matriz certificate, then call the lookup,
 * linking, expiry and credential endpoints and check the JSON they return.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using CredentialManagement;
using FluentMigrator.Runner;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TORRELIO.MicroServico.Base.Criptografia.CriptografiaAES;
using Xunit;

namespace TORRELIO.Tests
{
    /// <summary>
    /// The certificate API (074) as its Program starts it, on the MariaDB "certificado" database,
    /// with the migrations of 087 run first. One host for all tests (Startup keeps a static container).
    /// </summary>
    public class CertificadoApiFixture : WebApplicationFactory<TORRELIO.Certificado.Api.Program>
    {
        /// <summary>
        /// The same key goes to the host as ChaveCriptografiaAES and is used by SalvarAsync to
        /// encrypt the upload, so both sides use one key.
        /// </summary>
        public const string ChaveAES = "CHAVE_AES_16_CHR";
        /// <summary>
        /// One temporary folder per fixture holds the credential file, the logs, the API's
        /// certificate working files and every generated key, PEM and PFX.
        /// </summary>
        public string Pasta { get; } = Directory.CreateTempSubdirectory("certapi").FullName;

        public CertificadoApiFixture()
        {
            // Set before Services is first read, because that first read builds and starts the
            // host. The variable points to a file inside Pasta.
            Environment.SetEnvironmentVariable("CREDENTIAL_STORE", Path.Combine(Pasta, "credentials.json"));
            // A scope is opened because the migration runner comes from the host's container.
            // MigrateUp brings the certificado schema up to date before any test runs.
            using var scope = Services.CreateScope();
            scope.ServiceProvider.GetRequiredService<IMigrationRunner>().MigrateUp();
        }

        protected override void ConfigureWebHost(IWebHostBuilder builder)
        {
            builder.UseContentRoot(AppContext.BaseDirectory);
            builder.UseSetting("DataBaseProvider", "mariadb");
            // Needs a MariaDB server on the local default port, with the backend user and the
            // certificado database.
            builder.UseSetting("ConnectionStringBancoCertificado", "Server=127.0.0.1;Port=3306;Database=certificado;User ID=backend;Password=backend");
            builder.UseSetting("CaminhoArquivoLog", Path.Combine(Pasta, "Log"));
            builder.UseSetting("CaminhoTemporarioCertificado", Pasta);
            builder.UseSetting("ChaveCriptografiaAES", ChaveAES);
            builder.UseSetting("ConfiguracoesHsm:Endereco", "127.0.0.1");
        }

        /// <summary>A self-signed PFX made by openssl, the CNPJ in its subject as ICP-Brasil names it.</summary>
        public byte[] CriarPfx(string cnpj, string senha, int dias, bool comChavePrivada = true)
        {
            // A GUID base name per call keeps the key, PEM and PFX from different calls from
            // overwriting each other in the shared folder.
            var nome = Guid.NewGuid().ToString("N");
            var chave = Path.Combine(Pasta, nome + ".key");
            var cert = Path.Combine(Pasta, nome + ".pem");
            var pfx = Path.Combine(Pasta, nome + ".pfx");
            // -nodes leaves the private key unencrypted, so the export step can read it with no
            // passphrase. -days sets how long the certificate is valid, which the expiry tests
            // rely on: 20 days lies inside a 30-day window but outside a 1-day one.
            OpenSsl($"req -x509 -newkey rsa:2048 -nodes -keyout {chave} -out {cert} -days {dias} -subj \"/CN=EMPRESA TESTE:{cnpj}\"");
            // When comChavePrivada is false, -nokeys exports only the certificate, which is the
            // input the API must reject.
            OpenSsl(comChavePrivada
                ? $"pkcs12 -export -in {cert} -inkey {chave} -out {pfx} -passout pass:{senha}"
                : $"pkcs12 -export -nokeys -in {cert} -out {pfx} -passout pass:{senha}");
            return File.ReadAllBytes(pfx);
        }

        private static void OpenSsl(string argumentos)
        {
            // Output is redirected so the standard error text can serve as the assertion message.
            using var processo = Process.Start(new ProcessStartInfo("openssl", argumentos) { RedirectStandardError = true, RedirectStandardOutput = true });
            processo.WaitForExit();
            // A non-zero exit fails the calling test and shows openssl's error text.
            Assert.True(processo.ExitCode == 0, processo.StandardError.ReadToEnd());
        }

        public async Task<HttpResponseMessage> SalvarAsync(byte[] pfx, string senha, string cnpjEmpresa)
        {
            // The PFX bytes and the password are encrypted separately with the shared key and sent
            // as the JSON fields certificado, senha and cnpjEmpresa.
            var aes = new CriptografiaAESImpl(ChaveAES);
            var corpo = JsonConvert.SerializeObject(new
            {
                certificado = aes.EncryptBytes(pfx),
                senha = aes.EncryptString(senha),
                cnpjEmpresa
            });
            return await CreateClient().PostAsync("/api/Certificado/SalvarCertificadoAsync", new StringContent(corpo, Encoding.UTF8, "application/json"));
        }
    }

    /// <summary>
    /// xUnit creates the fixture once for all classes in this collection and runs those classes one
    /// after another. The single host and database are therefore shared, and later tests see rows
    /// that earlier ones saved.
    /// </summary>
    [CollectionDefinition("CertificadoApi")]
    public class CertificadoApiCollection : ICollectionFixture<CertificadoApiFixture> { }

    [Collection("CertificadoApi")]
    public class CertificadoApiTests
    {
        /// <summary>
        /// Both CNPJs share the root 11222333, their first eight digits. This lets the filial be
        /// linked to the matriz certificate and lets a root lookup find the matriz.
        /// </summary>
        private const string CnpjMatriz = "11222333000181";
        private const string CnpjFilial = "11222333000262";
        private readonly CertificadoApiFixture _api;

        public CertificadoApiTests(CertificadoApiFixture api) { _api = api; }

        /// <summary>
        /// Saves a fresh 20-day openssl certificate for the matriz and returns the body only after
        /// a 200. Each test calls it first instead of relying on run order, so the same CNPJ is
        /// saved many times in one run.
        /// </summary>
        private async Task<string> SalvarCertificadoDaMatrizAsync()
        {
            var resposta = await _api.SalvarAsync(_api.CriarPfx(CnpjMatriz, "senha123", 20), "senha123", CnpjMatriz);
            var corpo = await resposta.Content.ReadAsStringAsync();
            Assert.True(resposta.StatusCode == HttpStatusCode.OK, corpo);
            return corpo;
        }

        /// <summary>
        /// Asserts the status before parsing, and parses the body as a JSON object even on errors.
        /// The 404 test depends on this to read errorCode.
        /// </summary>
        private async Task<JObject> GetAsync(string url, HttpStatusCode esperado = HttpStatusCode.OK)
        {
            var resposta = await _api.CreateClient().GetAsync(url);
            var corpo = await resposta.Content.ReadAsStringAsync();
            Assert.True(resposta.StatusCode == esperado, $"{resposta.StatusCode}: {corpo}");
            return JObject.Parse(corpo);
        }

        [Fact] // A1
        public async Task A1_SalvarCertificado_GravaCertificadoEVinculoDaEmpresa()
        {
            var corpo = await SalvarCertificadoDaMatrizAsync();
            Assert.True(JObject.Parse(corpo).Value<bool>("sucesso"));
        }

        [Fact] // A2
        public async Task A2_VincularFiliais_AFilialPassaAUsarOCertificadoDaMatriz()
        {
            await SalvarCertificadoDaMatrizAsync();
            var corpo = JsonConvert.SerializeObject(new { cnpjMatriz = CnpjMatriz, cnpjsFiliais = new[] { CnpjFilial } });
            var resposta = await _api.CreateClient().PostAsync("/api/Certificado/VincularCertificadoEmpresaAsync", new StringContent(corpo, Encoding.UTF8, "application/json"));
            Assert.Equal(HttpStatusCode.OK, resposta.StatusCode);

            var filial = await GetAsync($"/api/Certificado/BuscarCertificadoPorCnpjAsync?cnpjEmpresa={CnpjFilial}");
            // The filial has no certificate of its own, so the certificate found for it must carry
            // the matriz CNPJ.
            Assert.Equal(CnpjMatriz, filial.Value<string>("cnpj"));
        }

        [Fact] // A3
        public async Task A3_BuscarCertificados_ListaOsAtivosComAsEmpresasVinculadas()
        {
            await SalvarCertificadoDaMatrizAsync();
            var lista = await GetAsync("/api/Certificado/BuscarCertificadosAsync");
            // Single expects exactly one listed entry for the matriz CNPJ, even though other tests
            // sharing the database save that CNPJ again.
            var certificado = lista["certificados"].Single(c => c.Value<string>("cnpj") == CnpjMatriz);
            Assert.True(certificado.Value<bool>("ativo"));
            // The matriz counts among the companies linked to its own certificate.
            Assert.Contains(CnpjMatriz, certificado["empresasVinculadas"].Values<string>());
        }

        [Fact] // A4
        public async Task A4_BuscarPorCnpjRaizECnpjDoCertificado_DevolvemOPfxCriptografado()
        {
            await SalvarCertificadoDaMatrizAsync();
            var porCnpj = await GetAsync($"/api/Certificado/BuscarCertificadoPorCnpjAsync?cnpjEmpresa={CnpjMatriz}");
            // The root is the first eight digits, 11222333. All three lookups must resolve to the
            // same certificate id.
            var porRaiz = await GetAsync($"/api/Certificado/BuscarCertificadoPorCnpjRaizAsync?cnpjRaizEmpresa={CnpjMatriz.Substring(0, 8)}");
            var porCertificado = await GetAsync($"/api/Certificado/BuscarCertificadoPorCnpjCertificadoAsync?cnpjCertificado={CnpjMatriz}");

            Assert.Equal(CnpjMatriz, porCnpj.Value<string>("cnpj"));
            Assert.Equal(porCnpj.Value<string>("id"), porRaiz.Value<string>("id"));
            Assert.Equal(porCnpj.Value<string>("id"), porCertificado.Value<string>("id"));
            Assert.False(string.IsNullOrEmpty(porCnpj.Value<string>("certificadoCriptografado")));
        }

        // The repositories run a predicate as SQL only when one operator joins all its conditions; one that mixes AND
        // and OR is not extracted, so it is filtered in memory.
        [Fact]
        public void Predicado_QueMisturaANDeOR_NaoViraSql()
        {
            var extrator = new TORRELIO.Certificado.Infra.Data.Dapper.Expressions.PredicateExtractor();
            Assert.Null(extrator.TentarExtrairPredicado<TORRELIO.Certificado.Domain.Features.CertificadoDigital.CertificadoVo, TORRELIO.Certificado.Infra.Data.Dapper.CertificadoDigital.CertificadoDataModel>(
                x => x.Ativo && (x.CnpjBase == 1 || x.CnpjBase == 2)));
        }

        [Fact]
        public async Task BuscarPorCnpjRaiz_RaizComLetraMinuscula_NaoTrazOCertificadoDeOutraEmpresa()
        {
            // In base 43 a lowercase "a" (49) is 43 + 6, so read as is "1122233a" is the root 11222346.
            const string outra = "11222346000150";
            // Saves a certificate for a second company whose root, 11222346, is the value the
            // lowercase root would be misread as.
            var resposta = await _api.SalvarAsync(_api.CriarPfx(outra, "senha123", 20), "senha123", outra);
            Assert.Equal(HttpStatusCode.OK, resposta.StatusCode);

            // The exact root is found first, which shows the row exists. The 404 that follows is
            // then due to the lowercase letter and not to a missing certificate.
            await GetAsync("/api/Certificado/BuscarCertificadoPorCnpjRaizAsync?cnpjRaizEmpresa=11222346");
            await GetAsync("/api/Certificado/BuscarCertificadoPorCnpjRaizAsync?cnpjRaizEmpresa=1122233a", HttpStatusCode.NotFound);
        }

        [Fact] // A5
        public async Task A5_BuscarExpirando_TrazOCertificadoNaJanelaDe30DiasENaoNaDe1Dia()
        {
            await SalvarCertificadoDaMatrizAsync();
            // The helper's matriz certificate lasts 20 days, so it must appear in the D30 window
            // and be absent from D1.
            var em30 = await GetAsync("/api/Certificado/BuscarCertificadoExpirandoAsync?filtroExpirar=D30&incluirExpirados=false");
            var em1 = await GetAsync("/api/Certificado/BuscarCertificadoExpirandoAsync?filtroExpirar=D1&incluirExpirados=false");

            Assert.Contains(em30["certificadosExpirando"], c => c["empresasVinculadas"].Values<string>().Contains(CnpjMatriz));
            Assert.DoesNotContain(em1["certificadosExpirando"], c => c["empresasVinculadas"].Values<string>().Contains(CnpjMatriz));
        }

        [Fact]
        public async Task BuscarExpirando_CertificadoQueVenceHoje_EstaNaJanelaDe1Dia()
        {
            const string cnpj = "11222347000103";
            // The certificate comes from CertificadoSdkTeste instead of openssl. The test expects
            // it inside the D1 window, covering a certificate that expires on the day of the
            // query.
            var resposta = await _api.SalvarAsync(CertificadoSdkTeste.Pfx(CertificadoSdkTeste.Criar(cnpj, 0, 5), "senha123"), "senha123", cnpj);
            Assert.Equal(HttpStatusCode.OK, resposta.StatusCode);

            var em1 = await GetAsync("/api/Certificado/BuscarCertificadoExpirandoAsync?filtroExpirar=D1&incluirExpirados=false");
            Assert.Contains(em1["certificadosExpirando"], c => c["empresasVinculadas"].Values<string>().Contains(cnpj));
        }

        [Fact] // A6
        public async Task A6_BuscarCredenciaisHsm_LeDoCofreDeCredenciais()
        {
            // CredentialManagement's Credential takes username, password and target. The HSM
            // address is stored as the username with no password, under the target whose value the
            // endpoint is expected to return as endereco.
            new Credential("10.0.0.1", null, "TORRELIOWebApi_EnderecoHsm").Save();
            new Credential("gravador", "segredo1", "TORRELIOWebApi_DadosPersistencia").Save();
            new Credential("leitor", "segredo2", "TORRELIOWebApi_DadosLeituraHsm").Save();

            var credenciais = await GetAsync("/api/Certificado/BuscarCredenciaisHsmAsync");

            Assert.Equal("10.0.0.1", credenciais.Value<string>("endereco"));
            Assert.Equal("leitor", credenciais.Value<string>("usuarioLeitura"));
            // The read password must not come back as stored. The test only checks that it differs
            // from the plain value.
            Assert.NotEqual("segredo2", credenciais.Value<string>("senhaLeitura"));
        }

        [Fact]
        public async Task SalvarCertificado_PfxSemChavePrivada_ERecusado()
        {
            // A PFX exported with -nokeys must be refused with 400 and a message naming the
            // missing private key.
            var resposta = await _api.SalvarAsync(_api.CriarPfx("11444777000161", "senha123", 20, comChavePrivada: false), "senha123", "11444777000161");
            Assert.Equal(HttpStatusCode.BadRequest, resposta.StatusCode);
            Assert.Contains("chave privada", await resposta.Content.ReadAsStringAsync());
        }

        [Fact]
        public async Task BuscarPorCnpj_CnpjSemVinculo_Responde404()
        {
            // No test here saves or links this CNPJ, so the lookup must miss, and the JSON error
            // body must carry errorCode 404.
            var erro = await GetAsync("/api/Certificado/BuscarCertificadoPorCnpjAsync?cnpjEmpresa=04252011000110", HttpStatusCode.NotFound);
            Assert.Equal(404, erro.Value<int>("errorCode"));
        }

        [Fact]
        public async Task SalvarCertificado_CnpjVazio_ReprovadoPeloValidador()
        {
            // An empty cnpjEmpresa must be refused with 400, and the body must name the
            // CnpjEmpresa property.
            var resposta = await _api.SalvarAsync(_api.CriarPfx(CnpjMatriz, "senha123", 20), "senha123", "");
            Assert.Equal(HttpStatusCode.BadRequest, resposta.StatusCode);
            Assert.Contains("CnpjEmpresa", await resposta.Content.ReadAsStringAsync());
        }
    }
}
