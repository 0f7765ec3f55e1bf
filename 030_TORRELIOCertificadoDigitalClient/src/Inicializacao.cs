/*
 * Wires the certificate client into an application. One extension reads the cache lifetime in
 * seconds from configuration into a static field, and the other registers the memory cache and a
 * singleton gestor built with that lifetime.
 */
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace TORRELIO.CertificadoDigital.Cliente
{
    public static class Inicializacao
    {
        /// <summary>
        /// Configuration key whose value must parse as a whole number of seconds.
        /// </summary>
        public static readonly string TemporalidadePermanenciaCache = "TemporalidadePermanenciaCacheLocal";
        /// <summary>
        /// Static, so the last configuration read applies to every service collection in the
        /// process.
        /// </summary>
        private static int _temporalidadeEmSegundos;

        public static readonly string ArquivoConfiguracaoDinamo = "ArquivoConfiguracaoDinamo";

        public static IConfiguration AdicionarConfiguracaoCertificadoCliente(this IConfiguration configuration)
        {
            // int.Parse throws when the key is missing or the value is not an integer.
            _temporalidadeEmSegundos = int.Parse(configuration[TemporalidadePermanenciaCache]);
            return configuration;
        }

        public static IServiceCollection AdicionarServicosCertificadoCliente(this IServiceCollection services)
        {
            services.AddMemoryCache();
            // The factory reads the static field only when the singleton is first resolved, so
            // AdicionarConfiguracaoCertificadoCliente must have run by then; otherwise the
            // lifetime is 0.
            services.AddSingleton<IGestorCertificadosCliente>((serviceProvider) => new GestorCertificadosClienteImpl(serviceProvider, _temporalidadeEmSegundos));
            return services;
        }
    }
}
