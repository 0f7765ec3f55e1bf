using Microsoft.Extensions.DependencyInjection;
using TORRELIO.MicroServico.Base;
using TORRELIO.Space.Base.CTe.Conversao.Features.TransformacaoCTeSimplificado;

namespace TORRELIO.Space.Base.CTe.Conversao
{
    public static class Inicializacao
    {
        /// <summary>
        /// Registers the simplified-CTe conversion (ITranformarLayout) and the log4net-backed IGestorLog it writes to;
        /// each resolution gets a new instance.
        /// </summary>
        public static IServiceCollection AdicionarTransformacaoCTeSimplificado(this IServiceCollection services)
        {
            services.AdicionarServicosBaseLog();
            services.AddTransient<ITranformarLayout, TranformarLayoutImpl>();
            return services;
        }
    }
}
