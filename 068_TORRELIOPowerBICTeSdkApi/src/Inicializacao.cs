using Microsoft.Extensions.DependencyInjection;
using TORRELIO.MicroServico.Base;
using TORRELIO.MicroServico.Base.Cache;
using TORRELIO.PowerBI.CTe.Sdk.Api.Configuracoes;
using TORRELIO.PowerBI.CTe.Sdk.Api.Features.Identity;
using TORRELIO.PowerBI.CTe.Sdk.Api.Features.Respostas;
using TORRELIO.PowerBI.CTe.Sdk.Api.Features.Internalizar;
using TORRELIO.PowerBI.CTe.Sdk.Api.Features.Cache;

namespace TORRELIO.PowerBI.CTe.Sdk.Api
{
    /// <summary>
    /// Métodos para serem utilizados para incluir serviços a coleção
    /// </summary>
    public static class Inicializacao
    {
        /// <summary>
        /// Método que deve ser utilizado para adiconar os serviços da SDK  PowerBI Api a injeção de dependência.
        /// </summary>
        /// <param name="services"></param>
        /// <param name="configuracoes"></param>
        /// <returns></returns>
        public static IServiceCollection InicializarPowerBISdk(this IServiceCollection services, ConfiguracaoSdkPowerBICTe configuracoes)
        {
            services.AdicionarServicoCacheEmMemoriaLocal();
            services.AdicionarServicosBaseLog();

            services.AddHttpClient();
            services.AddTransient<IInternalizarCTePowerBIApi, InternalizarCTePowerBIApiImpl>();

            services.AddTransient<IIdentityTokenPowerBI, IdentityTokenPowerBIImpl >();

            services.AddTransient<ICachePowerBI, CachePowerBIImpl>();

            services.AddTransient<IMontarRespostaPowerBI, MontarRespostaPowerBIImpl>();

            services.AddTransient(c => configuracoes);

            return services;
        }
    }
}
