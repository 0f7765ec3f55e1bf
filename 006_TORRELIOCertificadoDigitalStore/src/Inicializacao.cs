/*
 * Extension method that registers the four store services as transient, so every resolution
 * creates a new instance. It returns the same collection so that further registrations can be
 * chained.
 */
using Microsoft.Extensions.DependencyInjection;
using TORRELIO.CertificadoDigital.Store;

namespace TORRELIO.CertificadoDigital.Store
{
	public static class Inicializacao
    {
        public static IServiceCollection AdicionarServicosCertificadoStore(this IServiceCollection services)
        {
            services.AddTransient<IBuscarCertificadoDigitalX509Store, BuscarCertificadoDigitalX509StoreImpl>();
            services.AddTransient<IAssociarCertificadoDigitalX509Store, AssociarCertificadoDigitalX509StoreImpl>();
            services.AddTransient<IBuscarTodosCertificadosStore, BuscarTodosCertificadosStoreImpl>();
			services.AddTransient<IStoreWindows, StoreWindowsImpl>();
			return services;
        }
    }
}
