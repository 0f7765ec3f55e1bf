/*
 * Exercises the HSM integration with its address and logins taken from the credential store. Each
 * test saves three credentials, configures the integration and resolves IHsmIntegracao from a
 * fresh container. The first test stores a generated certificate under random certificate and key
 * labels. It reads the certificate back by label and in the full listing, checks that no PFX was
 * left in the temporary folder, and verifies two signatures made with the HSM key, the second over
 * accented text. The second test checks that an unknown label yields null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;
using CredentialManagement;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using TORRELIO.CertificadoDigital.HSM;
using TORRELIO.CertificadoDigital.Negocio.HSM;
using TORRELIO.MicroServico.Base;
using TORRELIO.MicroServico.Base.CredentialManagement;
using TORRELIO.MicroServico.Base.GerenciadorCredenciaisWindows;
using Xunit;

namespace TORRELIO.Tests
{
    /// <summary>
    /// A7: the HSM integration (007) with its credentials in the credential store, over the Dinamo
    /// stand-in. In the API collection: that fixture points the credential store at its folder.
    /// </summary>
    [Collection("CertificadoApi")]
    public class CertificadoDigitalHsmTests
    {
        private readonly CertificadoApiFixture _api;

        public CertificadoDigitalHsmTests(CertificadoApiFixture api) { _api = api; }

        [Fact] // A7
        public void A7_grava_o_certificado_no_HSM_le_de_volta_e_assina_com_a_chave_dele()
        {
            // Saved before the integration is configured and the container is built; the address
            // goes in the user-name field with no password.
            new Credential("127.0.0.1", null, "TORRELIOWebApi_EnderecoHsm").Save();
            new Credential("gravador", "segredo1", "TORRELIOWebApi_DadosPersistencia").Save();
            new Credential("leitor", "segredo2", "TORRELIOWebApi_DadosLeituraHsm").Save();
            // DiretorioTemporario points at the fixture's folder, the same folder checked below
            // for leftover .pfx files.
            new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string>
            {
                ["DiretorioTemporario"] = _api.Pasta,
                ["UtilizarHsm"] = "true"
            }).Build().ConfigurarIntegracaoHsm();
            // The Windows credential manager is registered explicitly next to the HSM
            // registrations, in the container this test resolves from.
            var hsm = new ServiceCollection()
                .AdicionarServicosBaseLog()
                .AddSingleton<IGerenciadorCredenciaisWindows, GerenciadorCredenciaisWindowsImpl>()
                .AdicionarIntegracaoHsmCertificadoDigital()
                .BuildServiceProvider().GetRequiredService<IHsmIntegracao>();
            using var certificado = CertificadoSdkTeste.Criar("77888999000181");
            // A fresh GUID in both labels keeps this run from colliding with objects already in
            // the HSM; the "N" format gives 32 hex digits with no hyphens.
            var chave = Guid.NewGuid().ToString("N");

            hsm.SalvarCertificado(CertificadoSdkTeste.Pfx(certificado, "senha123"), "senha123", "cert" + chave, "key" + chave);

            // The lookup result is wrapped in a new X509Certificate2, so its thumbprint can be
            // compared with the one saved.
            Assert.Equal(certificado.Thumbprint, new X509Certificate2(hsm.BuscarCertificado("cert" + chave)).Thumbprint);
            Assert.Contains(hsm.BuscarTodosCertificadosHSM(), c => c.ChavePublica == "cert" + chave && c.Serial == certificado.SerialNumber);
            // After the save, no PFX may remain in the temporary folder.
            Assert.Empty(Directory.GetFiles(_api.Pasta, "*.pfx"));

            // The last argument packs the namespace, the element name and the Id value, separated
            // by '|'. The client facade instead takes the tag and the attribute as separate
            // arguments.
            var assinado = hsm.AssinarDocumento("cert" + chave, "key" + chave,
                "<NFe xmlns=\"http://www.portalfiscal.inf.br/nfe\"><infNFe Id=\"NFe1\"><ide/></infNFe></NFe>",
                "http://www.portalfiscal.inf.br/nfe|infNFe|NFe1");
            var documento = new XmlDocument { PreserveWhitespace = true };
            documento.LoadXml(assinado);
            var signedXml = new SignedXml(documento);
            signedXml.LoadXml((XmlElement)documento.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl)[0]);
            Assert.True(signedXml.CheckSignature(certificado, true));

            // accented text comes back as it was signed, and the signature still holds
            var acentuado = new XmlDocument { PreserveWhitespace = true };
            acentuado.LoadXml(hsm.AssinarDocumento("cert" + chave, "key" + chave,
                "<NFe xmlns=\"http://www.portalfiscal.inf.br/nfe\"><infNFe Id=\"NFe2\"><xNome>José Conceição</xNome></infNFe></NFe>",
                "http://www.portalfiscal.inf.br/nfe|infNFe|NFe2"));
            // The name must read back unchanged after parsing, so the signer kept the accented
            // characters rather than replacing them.
            Assert.Equal("José Conceição", acentuado.GetElementsByTagName("xNome")[0].InnerText);
            signedXml = new SignedXml(acentuado);
            signedXml.LoadXml((XmlElement)acentuado.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl)[0]);
            Assert.True(signedXml.CheckSignature(certificado, true));
        }

        [Fact]
        public void A7_chave_que_nao_existe_no_HSM_devolve_nulo()
        {
            // The same three credentials are saved again because each test builds its own
            // container; UtilizarHsm is left unset here.
            new Credential("127.0.0.1", null, "TORRELIOWebApi_EnderecoHsm").Save();
            new Credential("leitor", "segredo2", "TORRELIOWebApi_DadosLeituraHsm").Save();
            new Credential("gravador", "segredo1", "TORRELIOWebApi_DadosPersistencia").Save();
            new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string> { ["DiretorioTemporario"] = _api.Pasta }).Build().ConfigurarIntegracaoHsm();
            var hsm = new ServiceCollection()
                .AdicionarServicosBaseLog()
                .AddSingleton<IGerenciadorCredenciaisWindows, GerenciadorCredenciaisWindowsImpl>()
                .AdicionarIntegracaoHsmCertificadoDigital()
                .BuildServiceProvider().GetRequiredService<IHsmIntegracao>();

            // A random label that was never written must give null rather than an exception.
            Assert.Null(hsm.BuscarCertificado("nao-existe-" + Guid.NewGuid().ToString("N")));
        }
    }
}
