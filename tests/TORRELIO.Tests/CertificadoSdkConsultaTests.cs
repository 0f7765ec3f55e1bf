/*
 * Runs the consultation SDK against the certificate API host through its own registration, with
 * each named HttpClient's primary handler replaced by the test server's handler. Tests first save
 * a generated certificate through the host, then ask the SDK for it by CNPJ. The certificate is
 * used to sign an NFe, to sign a SOAP envelope under a WS-Security header, and to make an RSA
 * signature over text. Other tests cover a branch signing with its head office's certificate after
 * the two are linked, a CNPJ unknown to the API, and a requested tag that the document lacks.
 */
using System;
using System.Net.Http;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Http;
using Newtonsoft.Json;
using TORRELIO.Certificado.Sdk.Consulta;
using TORRELIO.Certificado.Sdk.Consulta.Configuracoes;
using TORRELIO.Certificado.Sdk.Consulta.Features.Assinaturas;
using TORRELIO.Certificado.Sdk.Consulta.Features.Consultas;
using TORRELIO.MicroServico.Base.Criptografia.CriptografiaAES;
using Xunit;

namespace TORRELIO.Tests
{
    /// <summary>
    /// A8: the consultation SDK (014) as a program registers it, against the certificate API host
    /// on MariaDB; the SDK's HTTP clients reach the host in memory, and it takes the API's AES key.
    /// </summary>
    [Collection("CertificadoApi")]
    public class CertificadoSdkConsultaTests
    {
        private const string Cnpj = "33444555000181";
        private const string NFe = "<NFe xmlns=\"http://www.portalfiscal.inf.br/nfe\"><infNFe Id=\"NFe35200133444555000181550010000000011000000019\" versao=\"4.00\"><ide><cUF>35</cUF></ide></infNFe></NFe>";
        /// <summary>
        /// The envelope has an empty Header and a Body; the signature is expected under a Security
        /// element, referencing an Id placed on Body.
        /// </summary>
        private const string Soap = "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Header/><soap:Body><consulta xmlns=\"urn:teste\">1</consulta></soap:Body></soap:Envelope>";

        private readonly CertificadoApiFixture _api;

        public CertificadoSdkConsultaTests(CertificadoApiFixture api) { _api = api; }

        /// <summary>
        /// Shared with the management tests. The caller's registration runs first, then every named
        /// HttpClient is given the test server's handler, so SDK requests never leave the process.
        /// </summary>
        internal static IServiceProvider Sdk(CertificadoApiFixture api, Action<IServiceCollection> inicializar)
        {
            var services = new ServiceCollection();
            inicializar(services);
            // Added after the SDK's registration, so if the SDK also sets a primary handler, this
            // action runs later and wins; ConfigureAll covers every client name.
            services.ConfigureAll<HttpClientFactoryOptions>(o => o.HttpMessageHandlerBuilderActions.Add(b => b.PrimaryHandler = api.Server.CreateHandler()));
            return services.BuildServiceProvider();
        }

        /// <summary>
        /// Cache time is 5 minutes and the timeout 30 seconds; the URL is the test server's base
        /// address as given.
        /// </summary>
        private IServiceProvider Sdk() => Sdk(_api, s => s.InicializarCertificadoSdkConsulta(new ConfiguracaoSdkConsulta
        {
            UrlApiCertificado = _api.Server.BaseAddress.ToString(),
            TempoLimiteRequisicaoEmSegundos = 30,
            ArmazenamentoCacheEmMinutos = 5
        }));

        [Fact] // A8
        public async System.Threading.Tasks.Task A8_certificado_da_api_por_CNPJ_assina_NFe_e_Soap_e_gera_hash()
        {
            using var certificado = CertificadoSdkTeste.Criar(Cnpj);
            // The certificate is saved through the host before the SDK is built, so the first
            // consultation finds it in the API.
            var salvo = await _api.SalvarAsync(CertificadoSdkTeste.Pfx(certificado, "senha123"), "senha123", Cnpj);
            Assert.True(salvo.IsSuccessStatusCode, await salvo.Content.ReadAsStringAsync());
            var sdk = Sdk();

            var consulta = sdk.GetRequiredService<IConsultarCertificado>().ConsultarCertificadoPorCnpjSync(Cnpj);
            Assert.True(consulta.Sucesso, consulta.Erro);
            Assert.Equal(certificado.Thumbprint, consulta.RespostaSdk.CertificadoX509.Thumbprint);
            // The certificate comes back with its private key, which the signing steps below need.
            Assert.True(consulta.RespostaSdk.CertificadoX509.HasPrivateKey);

            var assinar = sdk.GetRequiredService<IAssinarDocumento>();
            var nfe = assinar.AssinarDocumentoComAtributoSync(Cnpj, NFe, "infNFe", "Id");
            Assert.True(nfe.Sucesso, nfe.Erro);
            var documento = new XmlDocument { PreserveWhitespace = true };
            documento.LoadXml(nfe.DocumentoAssinado);
            var signedXml = new SignedXml(documento);
            signedXml.LoadXml((XmlElement)documento.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl)[0]);
            // The SDK signs the NFe with RSA-SHA1.
            Assert.Equal(SignedXml.XmlDsigRSASHA1Url, signedXml.SignatureMethod);
            Assert.True(signedXml.CheckSignature(certificado, true));

            var soap = assinar.AssinarDocumentoSoapSync(Cnpj, Soap);
            Assert.True(soap.Sucesso, soap.Erro);
            var envelope = new XmlDocument { PreserveWhitespace = true };
            envelope.LoadXml(soap.DocumentoAssinado);
            var assinaturaSoap = (XmlElement)envelope.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl)[0];
            // The signature sits inside a Security element, not directly under the envelope.
            Assert.Equal("Security", assinaturaSoap.ParentNode.LocalName);
            // The Body's Id attribute is read in the WS-Security utility namespace; the Reference
            // URI must be that Id prefixed with '#'.
            var idBody = ((XmlElement)envelope.GetElementsByTagName("Body", "http://schemas.xmlsoap.org/soap/envelope/")[0])
                .GetAttribute("Id", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd");
            Assert.Equal("#" + idBody, assinaturaSoap.GetElementsByTagName("Reference", SignedXml.XmlDsigNamespaceUrl)[0].Attributes["URI"].Value);

            var hash = assinar.GerarHashSync(Cnpj, "valor a assinar");
            Assert.True(hash.Sucesso, hash.Erro);
            using var rsa = certificado.GetRSAPublicKey();
            // The hash result is a base64 RSA PKCS#1 v1.5 signature over the SHA-1 of the input;
            // for plain ASCII text, the ASCII bytes equal the UTF-8 bytes.
            Assert.True(rsa.VerifyData(Encoding.ASCII.GetBytes("valor a assinar"), Convert.FromBase64String(hash.ValorHash), HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1));

            // Accented text is hashed as given, not with '?' in place of each accented letter.
            var hashAcentuado = assinar.GerarHashSync(Cnpj, "ação");
            Assert.True(hashAcentuado.Sucesso, hashAcentuado.Erro);
            // Verifying against UTF-8 bytes proves accented input is encoded as UTF-8; had each
            // accented letter become '?', this check would fail.
            Assert.True(rsa.VerifyData(Encoding.UTF8.GetBytes("ação"), Convert.FromBase64String(hashAcentuado.ValorHash), HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1));
        }

        [Fact]
        public async System.Threading.Tasks.Task A8_filial_assina_Soap_com_o_certificado_da_matriz()
        {
            // The head office and the branch share their first eight digits; only the head office
            // gets a certificate.
            const string matriz = "77788899000183", filial = "77788899000264";
            using var certificado = CertificadoSdkTeste.Criar(matriz);
            var salvo = await _api.SalvarAsync(CertificadoSdkTeste.Pfx(certificado, "senha123"), "senha123", matriz);
            Assert.True(salvo.IsSuccessStatusCode, await salvo.Content.ReadAsStringAsync());
            var vinculo = JsonConvert.SerializeObject(new { cnpjMatriz = matriz, cnpjsFiliais = new[] { filial } });
            // Links the branch to the head office's certificate directly through the host, so no
            // certificate is ever saved for the branch itself.
            var vinculado = await _api.CreateClient().PostAsync("/api/Certificado/VincularCertificadoEmpresaAsync", new StringContent(vinculo, Encoding.UTF8, "application/json"));
            Assert.True(vinculado.IsSuccessStatusCode, await vinculado.Content.ReadAsStringAsync());

            var soap = Sdk().GetRequiredService<IAssinarDocumento>().AssinarDocumentoSoapSync(filial, Soap);

            Assert.True(soap.Sucesso, soap.Erro);
            var envelope = new XmlDocument { PreserveWhitespace = true };
            envelope.LoadXml(soap.DocumentoAssinado);
            Assert.Equal("Security", envelope.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl)[0].ParentNode.LocalName);
        }

        [Fact]
        public void A8_CNPJ_sem_certificado_na_api_cai_na_store_e_sem_ela_responde_erro()
        {
            // This CNPJ is never saved through the API; the SDK then falls back to the Windows
            // store, finds nothing there, and reports this exact message.
            var consulta = Sdk().GetRequiredService<IConsultarCertificado>().ConsultarCertificadoPorCnpjSync("99000111000165");

            Assert.False(consulta.Sucesso);
            Assert.Equal("Não foi possível obter o certificado da Store do Windows", consulta.Erro);
        }

        [Fact]
        public void A8_assinatura_sem_a_tag_pedida_responde_erro()
        {
            using var certificado = CertificadoSdkTeste.Criar(Cnpj);
            // The save result is not checked here; the test only needs the certificate to be
            // present.
            _api.SalvarAsync(CertificadoSdkTeste.Pfx(certificado, "senha123"), "senha123", Cnpj).GetAwaiter().GetResult();

            // Asks for infCte in an NFe, so the tag is missing and the error must name it.
            var resposta = Sdk().GetRequiredService<IAssinarDocumento>().AssinarDocumentoComAtributoSync(Cnpj, NFe, "infCte", "Id");

            Assert.False(resposta.Sucesso);
            Assert.Contains("infCte", resposta.Erro);
        }
    }
}
