using Microsoft.Extensions.DependencyInjection;
using TORRELIO.MicroServico.Base.ProvedorServicos;  
using System;  

namespace TORRELIO.MicroServico.Base.ProvedorServico.MSDI
{
	/// <summary>
	/// Classe responsavel por configurar o MS DI como gerenciador de provedor de servicos
	/// </summary>
    public static class Inicializacao
    {
		/// <summary>
		/// Configurar o MS DI como gerenciador de provedor de servicos
		/// </summary>
		public static IServiceCollection AdicionarProvedorServicoMSDI(this IServiceCollection services)
        {
            // Transient registration gives each resolution a new wrapper, bound to the provider
            // that resolved it.
            services.AddTransient<IProvedorServico, ProvedorServicoMSDependencyInjection>();

            // Returns the same collection so registration calls can be chained.
            return services; 
        }

        public static void AtribuirProvedorCriado(this IServiceProvider provider)
        {
        }
    }
}
