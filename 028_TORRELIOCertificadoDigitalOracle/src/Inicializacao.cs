/*
 * Registers the Oracle certificate repository as a scoped ICertificadoRepositorio, either in
 * Microsoft's service collection or in a SimpleInjector container. ConfigurarNegocioOracle copies
 * the connection string from configuration into a static field. The factory lambdas read that
 * field each time they build a repository, so configuration must run before the first repository
 * is resolved.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using TORRELIO.CertificadoDigital.Negocio.Repositorios;
using SimpleInjector;

namespace TORRELIO.CertificadoDigital.Oracle
{
    public static class Inicializacao
    {
        
        /// <summary>
        /// This field is shared by both registration overloads for the whole process. It is null
        /// until ConfigurarNegocioOracle runs, and a later call changes the value for every
        /// repository built after it.
        /// </summary>
        private static string _connectionString;

        public static IConfiguration ConfigurarNegocioOracle(this IConfiguration configuration)
        {
            _connectionString = configuration["CertificadoDigitalConnectionString"];
            return configuration;
        }

        public static IServiceCollection AdicionarRepositorioOracle(this IServiceCollection services)
        {

            services.AddScoped<ICertificadoRepositorio>((serv) => new OracleCertificadoRepositorio(_connectionString));
            return services;
        }

        public static Container AdicionarRepositorioOracle(this Container container)
        {

            container.Register<ICertificadoRepositorio>(() => new OracleCertificadoRepositorio(_connectionString), Lifestyle.Scoped);
            return container;
        }

    }
}
