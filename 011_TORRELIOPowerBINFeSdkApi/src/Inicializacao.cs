/*
 * Extension method that wires the SDK into a service collection: in-memory cache and log base
 * services, the HTTP client factory, the transient implementations and the caller's configuration
 * object. It returns the same collection so registrations can chain.
 */
using Microsoft.Extensions.DependencyInjection;
using TORRELIO.MicroServico.Base;
using TORRELIO.MicroServico.Base.Cache;
using TORRELIO.MicroServico.Base.Logs;
using TORRELIO.PowerBI.NFe.Sdk.Api.Configuracoes;
using TORRELIO.PowerBI.NFe.Sdk.Api.Features.Cache;
using TORRELIO.PowerBI.NFe.Sdk.Api.Features.Identity;
using TORRELIO.PowerBI.NFe.Sdk.Api.Features.Internalizar;
using TORRELIO.PowerBI.NFe.Sdk.Api.Features.InternalizarImportacaoNFeEnvio;
using TORRELIO.PowerBI.NFe.Sdk.Api.Features.Respostas;

namespace TORRELIO.PowerBI.NFe.Sdk.Api
{
    public static class Inicializacao
    {
        public static IServiceCollection InicializarPowerBISdk(this IServiceCollection services, ConfiguracaoSdkPowerBINFe configuracoes)
        {
            services.AdicionarServicoCacheEmMemoriaLocal();
            services.AdicionarServicosBaseLog();
            // Supplies IHttpClientFactory; no named client is configured here, so the names the
            // senders use get default settings.
            services.AddHttpClient();

            services.AddTransient<IInternalizarImportacaoNFePowerBIApi, InternalizarImportacaoNFePowerBIApiImpl>();
            services.AddTransient<IInternalizarNFePowerBIApi, InternalizarNFePowerBIApiImpl>();
            services.AddTransient<IIdentityTokenPowerBI, IdentityTokenPowerBIImpl>();
            services.AddTransient<ICachePowerBI, CachePowerBIImpl>();
            services.AddTransient<IMontarRespostaPowerBI, MontarRespostaPowerBIImpl>();

            // The factory returns the captured instance, so every resolution yields the same
            // configuration object despite the transient lifetime.
            services.AddTransient(_ => configuracoes);

            return services;
        }
    }
}
