using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using TORRELIO.CertificadoDigital.Negocio.Repositorios;
using SimpleInjector;

namespace TORRELIO.CertificadoDigital.Informix
{
    public static class Inicializacao
    {
        /// <summary>
        /// Shared by both containers; stays null until ConfigurarNegocioInformix runs, and a second
        /// call overwrites it for all later resolves.
        /// </summary>
        private static string _connectionString;

        /// <summary>
        /// Realiza configurações iniciais da camada de serviço
        /// </summary>
        public static IConfiguration ConfigurarNegocioInformix(this IConfiguration configuration)
        {
            // A missing key stores null here without an error.
            _connectionString = configuration["CertificadoDigitalConnectionString"];

            return configuration;
        }

        /// <summary>
        /// Método de extensão para a classe startup para configuração da injeção de dependência dos serviços do camada de negócio para o contexto da aplicação web.
        /// </summary>
        /// <param name="services">Classe de configuração das dependência da aplicação.</param>
        /// <returns>A configuração atualizada.</returns>
        public static IServiceCollection AdicionarRepositorioInformix(this IServiceCollection services)
        {
            // Transient: each resolve builds a new repository with the current static value.
            services.AddTransient<ICertificadoRepositorio>((serv) => { return new InformixCertificadoRepositorio(_connectionString); });

            return services;
        }

        /// <summary>
        /// Método de extensão para a classe startup para configuração da injeção de dependência dos serviços do camada de negócio para o processamento assíncrono.
        /// </summary>
        /// <param name="container">Classe de configuração das dependência da aplicação.</param>
        /// <returns>A configuração atualizada.</returns>
        public static Container AdicionarRepositorioInformix(this Container container)
        {
            // The lambda reads _connectionString when the container resolves the repository, not
            // at registration, so configuration may run later but must run before the first
            // resolve. Lifestyle.Scoped yields one repository per SimpleInjector scope.
            container.Register<ICertificadoRepositorio>(() => { return new InformixCertificadoRepositorio(_connectionString); }, Lifestyle.Scoped);

            return container;
        }
    }
}
