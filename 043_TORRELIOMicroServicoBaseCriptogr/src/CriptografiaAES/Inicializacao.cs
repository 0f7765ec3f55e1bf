/*
 * Registers ICriptografiaAES for dependency injection as transient, so each resolution gets a new
 * CriptografiaAESImpl built with the given password; returns services for chaining.
 */
using Microsoft.Extensions.DependencyInjection;

namespace TORRELIO.MicroServico.Base.Criptografia.CriptografiaAES
{
    public static class Inicializacao {
        public static IServiceCollection AdicionarCriptografiaAES(this IServiceCollection services, string password) { 
            services.AddTransient<ICriptografiaAES>(c => {
                return new CriptografiaAESImpl(password);
            });
            return services;
        }
    }
}
