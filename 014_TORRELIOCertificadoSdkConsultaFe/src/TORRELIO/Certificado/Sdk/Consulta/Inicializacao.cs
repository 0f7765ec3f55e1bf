/*
 * Registers the SDK's services on a DI container in one extension call. The consulting, signing,
 * cache and HSM-credential services are singletons, and the rest are transient. The configuration
 * object is registered as a singleton, along with AES encryption and the named HTTP client
 * "clientCertificado", whose base address and timeout come from that configuration. The HSM
 * credential lookup depends on that client name and on the IHttpClientFactory that AddHttpClient
 * registers.
 */
using Microsoft.Extensions.DependencyInjection;
using TORRELIO.Certificado.Sdk.Consulta.Compartilhados;
using TORRELIO.Certificado.Sdk.Consulta.Configuracoes;
using TORRELIO.Certificado.Sdk.Consulta.Features.Assinaturas;
using TORRELIO.Certificado.Sdk.Consulta.Features.Cache;
using TORRELIO.Certificado.Sdk.Consulta.Features.Consultas;
using TORRELIO.Certificado.Sdk.Consulta.Features.Hsm.AssociarCertificado;
using TORRELIO.Certificado.Sdk.Consulta.Features.Hsm.ObterCredencias;
using TORRELIO.Certificado.Sdk.Consulta.Features.Respostas;
using TORRELIO.Certificado.Sdk.Consulta.Features.Store.BuscarCertificadoStore;
using TORRELIO.MicroServico.Base;
using TORRELIO.MicroServico.Base.Cache;
using TORRELIO.MicroServico.Base.Criptografia;
using TORRELIO.MicroServico.Base.Criptografia.CriptografiaAES;
using System;
using System.Net.Http;

namespace TORRELIO.Certificado.Sdk.Consulta
{
    public static class Inicializacao
    {
        public static IServiceCollection InicializarCertificadoSdkConsulta(this IServiceCollection services, ConfiguracaoSdkConsulta configuracoes)
        {
            services.AdicionarServicoCacheEmMemoriaLocal();
            services.AdicionarServicosBaseLog();

            services.AddSingleton<IConsultarCertificado, ConsultarCertificadoImpl>();
            services.AddSingleton<IAssinarDocumento, AssinarDocumentoImpl>();
            services.AddTransient<IMontarRespostaCertificado, MontarRespostaCertificadoImpl>();
            services.AddTransient<IAssociarCertificadoContainer, AssociarCertificadoContainerImpl>();
            services.AddTransient<IBuscarCertificadoPorChaveHsm, BuscarCertificadoPorChaveHsmImpl>();
            services.AddTransient<IBuscarCertificadoStore, BuscarCertificadoStoreImpl>();
            // Both are singletons, so the credential service keeps one cache instance for the
            // container's lifetime.
            services.AddSingleton<ICacheCertificado, CacheCertificadoImpl>();
            services.AddSingleton<IObterCredenciaisHsm, ObterCredenciaisHsmImpl>();
            // The factory returns the exact instance passed in, shared by every consumer.
            services.AddSingleton(c => configuracoes);
            services.AddTransient<IGerenciadorCertificado, GerenciadorCertificadoImpl>();
            // Registers the AES encryption services with the literal string passed as the
            // argument.
            services.AdicionarCriptografiaAES("CHAVE_AES_16_CHR");

            services.AddHttpClient("clientCertificado", x =>
            {
                // The lambda runs when a client is created, not at registration, so an invalid or
                // relative URL throws UriFormatException then. Without a trailing slash, the last
                // segment of the base path is replaced by relative request paths.
                x.BaseAddress = new Uri(configuracoes.UrlApiCertificado);
                // A value of zero or below makes the Timeout setter throw
                // ArgumentOutOfRangeException when the client is created.
                x.Timeout = TimeSpan.FromSeconds(configuracoes.TempoLimiteRequisicaoEmSegundos);
            });

            return services;
        }
    }
}
