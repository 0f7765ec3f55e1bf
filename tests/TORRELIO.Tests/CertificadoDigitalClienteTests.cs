/*
 * Runs the certificate client facade end to end against the certificate API host, with the
 * facade's API access reaching the host through an in-memory HttpClient. The cache setting is
 * placed in configuration first. Then a service provider is built and the facade is resolved from
 * it. The single test saves a generated PFX, finds it by CNPJ, lists it, confirms that an unknown
 * CNPJ gives null, and verifies a signed NFe against the certificate's public key.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Security.Cryptography.Xml;
using System.Threading.Tasks;
using System.Xml;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using TORRELIO.CertificadoDigital.AcessoApi;
using TORRELIO.CertificadoDigital.Cliente;
using TORRELIO.CertificadoDigital.Cliente.VO;
using TORRELIO.CertificadoDigital.Store;
using TORRELIO.MicroServico.Base;
using Xunit;
using IHttpClientFactory = TORRELIO.CertificadoDigital.AcessoApi.IHttpClientFactory;

namespace TORRELIO.Tests
{
    /// <summary>
    /// A10: the older certificate client's facade (030) over its API access (024), against the
    /// certificate API host on MariaDB; 024's HTTP calls reach the host in memory.
    /// </summary>
    [Collection("CertificadoApi")]
    public class CertificadoDigitalClienteTests
    {
        /// <summary>
        /// The numeric CNPJ the generated certificate carries; the save result and the lookups
        /// compare against it as a long.
        /// </summary>
        private const long Cnpj = 22778899000100;
        private readonly CertificadoApiFixture _api;

        public CertificadoDigitalClienteTests(CertificadoApiFixture api) { _api = api; }

        /// <summary>
        /// Hands every caller the same HttpClient from the API host, so the facade's GET, POST and
        /// PUT calls go to the host in memory rather than over a socket.
        /// </summary>
        private class ClienteDaApi : IHttpClientFactory
        {
            private readonly HttpClient _cliente;
            public ClienteDaApi(HttpClient cliente) { _cliente = cliente; }
            public HttpClient CreateClient() => _cliente;
            public Task<HttpResponseMessage> Get(string url) => _cliente.GetAsync(url);
            public Task<HttpResponseMessage> Post(string url, HttpContent content) => _cliente.PostAsync(url, content);
            public Task<HttpResponseMessage> Put(string url, HttpContent content) => _cliente.PutAsync(url, content);
        }

        [Fact] // A10
        public void A10_cliente_salva_na_api_acha_por_CNPJ_lista_e_assina_documento()
        {
            // Runs before the service provider is built, so the client's cache-duration setting,
            // here 300, is already in configuration when the facade is created.
            new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string> { [CertificadoDigital.Cliente.Inicializacao.TemporalidadePermanenciaCache] = "300" })
                .Build().AdicionarConfiguracaoCertificadoCliente();
            // The custom IHttpClientFactory is added after AdicionarAcessoApiCertificadoDigital,
            // so it is the one resolved, because the last registration for a service type wins in
            // Microsoft DI.
            var gestor = new ServiceCollection().AdicionarServicosBaseLog().AdicionarServicosCertificadoStore()
                .AdicionarAcessoApiCertificadoDigital(_api.Server.BaseAddress.ToString().TrimEnd('/')).AdicionarServicosCertificadoCliente()
                .AddSingleton<IHttpClientFactory>(new ClienteDaApi(_api.CreateClient()))
                .BuildServiceProvider().GetRequiredService<IGestorCertificadosCliente>();
            using var certificado = CertificadoSdkTeste.Criar(Cnpj.ToString());

            // The connection check comes first, so a failure here points at the host wiring rather
            // than at the save.
            Assert.True(gestor.ValidarConexaoApi());
            var salvo = gestor.SalvarCertificado(CertificadoSdkTeste.Pfx(certificado, "senha123"), "senha123", true);
            Assert.Equal(EstadoSalvamentoEnum.Sucesso, salvo.Estado);
            Assert.Equal(Cnpj, salvo.Cnpj);
            Assert.Equal(certificado.Thumbprint, gestor.BuscarCertificadoPorCnpj(Cnpj).Certificado.Thumbprint);
            Assert.Contains(gestor.BuscarTodosCertificados(), c => c.Cnpj == Cnpj);
            // A CNPJ that was never saved must come back null, not throw.
            Assert.Null(gestor.BuscarCertificadoPorCnpj(4252011000110));

            var documento = new XmlDocument { PreserveWhitespace = true };
            // PreserveWhitespace keeps the signed text byte for byte, so CheckSignature sees
            // exactly what was signed. The last two arguments name the element to sign and the
            // attribute its reference points at.
            documento.LoadXml(gestor.AssinarDocumento(Cnpj, "<NFe xmlns=\"http://www.portalfiscal.inf.br/nfe\"><infNFe Id=\"NFe1\"><ide/></infNFe></NFe>", "infNFe", "Id"));
            var signedXml = new SignedXml(documento);
            signedXml.LoadXml((XmlElement)documento.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl)[0]);
            // Passing true checks only the signature value and skips chain trust, which a
            // self-signed test certificate would fail.
            Assert.True(signedXml.CheckSignature(certificado, true));
        }
    }
}
