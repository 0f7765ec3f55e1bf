/*
 * Checks the older certificate business layer and store through their DI registrations, without
 * the API host. One test opens a generated PFX and reads the CNPJ and its root. Another replaces
 * the repository with a recording proxy to show the chain cleanup runs only after the PFX opens.
 * Another shows the store finds nothing, and the last signs a CTe with a local certificate through
 * the API-access registration.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Extensions.DependencyInjection;
using System.Security.Cryptography.Xml;
using System.Xml;
using TORRELIO.CertificadoDigital.AcessoApi;
using TORRELIO.CertificadoDigital.Cliente;
using TORRELIO.CertificadoDigital.Cliente.VO;
using TORRELIO.CertificadoDigital.Negocio;
using TORRELIO.CertificadoDigital.Negocio.RNA;
using TORRELIO.CertificadoDigital.Negocio.Repositorios;
using TORRELIO.CertificadoDigital.Negocio.X509;
using TORRELIO.CertificadoDigital.Store;
using TORRELIO.MicroServico.Base;
using Xunit;

namespace TORRELIO.Tests
{
    /// <summary>A10: the older certificate business layer (036) and store (006) as they register.</summary>
    public class CertificadoDigitalTests
    {
        [Fact] // A10
        public void A10_negocio_abre_o_pfx_e_le_o_CNPJ_e_a_raiz_do_certificado()
        {
            using var certificado = CertificadoSdkTeste.Criar("11444777000161");
            // Only the business registration is needed to resolve IX509; no logging or repository
            // is added.
            var x509 = new ServiceCollection().AdicionarNegocioCertificadoDigital().BuildServiceProvider().GetRequiredService<IX509>();

            var aberto = x509.RetornarCertificado(CertificadoSdkTeste.Pfx(certificado, "senha"), "senha");

            // The root is the first eight digits of the CNPJ.
            Assert.Equal("11444777000161", x509.CapturarCNPJDeCerticado(aberto));
            Assert.Equal("11444777", x509.CapturarCNPJRaizDeCerticado(aberto));
            // A directly constructed X509 reads the same CNPJ as the registered one.
            Assert.Equal("11444777000161", new X509().CapturarCNPJDeCerticado(aberto));
        }

        [Fact]
        public void A10_negocio_so_apaga_a_cadeia_gravada_quando_le_o_pfx_da_atualizacao()
        {
            using var certificado = CertificadoSdkTeste.Criar("11444777000161");
            // DispatchProxy builds an ICertificadoRepositorio whose every call lands in
            // RepositorioGravado.Invoke; casting through object reaches the proxy's list of calls.
            var repositorio = DispatchProxy.Create<ICertificadoRepositorio, RepositorioGravado>();
            // The proxy instance is added after the business registration, so it is the repository
            // resolved, because the last registration wins.
            var app = new ServiceCollection().AdicionarServicosBaseLog().AdicionarNegocioCertificadoDigital()
                .AddSingleton(repositorio).BuildServiceProvider().GetRequiredService<ISalvarCadeiasCertificadorasApp>();
            var requisicao = new SalvarCadeiasCertificadorasRequisicao
            {
                Cnpj = 11444777000161, Nome = "cert", DadosDoPfx = CertificadoSdkTeste.Pfx(certificado, "senha"), Senha = "errada", Atualizacao = true
            };

            // A wrong password makes opening the PFX fail, and the cleanup of outdated chains must
            // not have been reached.
            Assert.ThrowsAny<Exception>(() => app.Processar(requisicao));
            Assert.DoesNotContain("ApagarCadeiasDesatualizadas", ((RepositorioGravado)(object)repositorio).Chamadas);

            // The same request, now with the right password, goes on to call
            // ApagarCadeiasDesatualizadas.
            requisicao.Senha = "senha";
            app.Processar(requisicao);
            Assert.Contains("ApagarCadeiasDesatualizadas", ((RepositorioGravado)(object)repositorio).Chamadas);
        }

        /// <summary>
        /// Records the name of each method invoked and returns a default value, so the caller keeps
        /// going.
        /// </summary>
        public class RepositorioGravado : DispatchProxy
        {
            public List<string> Chamadas { get; } = new List<string>();

            protected override object Invoke(MethodInfo metodo, object[] argumentos)
            {
                Chamadas.Add(metodo.Name);
                // A value-type return needs a real default, because null would fail when unboxed;
                // void and reference types get null. A bool method therefore gets false, and an
                // int method gets 0.
                return metodo.ReturnType.IsValueType && metodo.ReturnType != typeof(void) ? Activator.CreateInstance(metodo.ReturnType) : null;
            }
        }

        [Fact]
        public void A10_store_fora_do_Windows_nao_acha_certificado()
        {
            var store = new ServiceCollection().AdicionarServicosBaseLog().AdicionarServicosCertificadoStore()
                .BuildServiceProvider().GetRequiredService<IBuscarCertificadoDigitalX509Store>();

            // With no certificate store to search, the lookup returns null instead of throwing.
            Assert.Null(store.BuscarCertificadoPorCnpj(11444777000161));
        }

        [Fact]
        public void A10_cliente_registrado_assina_documento_com_o_certificado_local()
        {
            using var certificado = CertificadoSdkTeste.Criar("11444777000161");
            // The API address given here is not the fixture's host; the certificate reaches the
            // signer directly inside a CertificadoCache.
            var assinatura = new ServiceCollection().AdicionarAcessoApiCertificadoDigital("http://127.0.0.1:9")
                .BuildServiceProvider().GetRequiredService<IGerarAssinatura>();

            var assinado = assinatura.AssinarDocumento(new CertificadoCache { Certificado = certificado }, null,
                "<CTe xmlns=\"http://www.portalfiscal.inf.br/cte\"><infCte Id=\"CTe1\"><ide/></infCte></CTe>", "infCte", "Id", null);

            var documento = new XmlDocument { PreserveWhitespace = true };
            documento.LoadXml(assinado);
            var signedXml = new SignedXml(documento);
            signedXml.LoadXml((XmlElement)documento.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl)[0]);
            Assert.True(signedXml.CheckSignature(certificado, true));
        }
    }
}
