/*
 * Registers the certificate business services with a dependency container and keeps a connection
 * string read from configuration in a static field. ConfigurarNegocioCertificadoDigital reads the
 * value under the key CertificadoDigitalConnectionString and returns the same configuration so
 * calls can be chained; its own doc asks that it run before the Adicionar methods. The two
 * AdicionarNegocioCertificadoDigital overloads map the same nine interfaces to the same
 * implementations, one for Microsoft.Extensions.DependencyInjection and one for a SimpleInjector
 * container. An interface added to one list therefore belongs in the other too.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using TORRELIO.CertificadoDigital.Negocio.HSM;
using TORRELIO.CertificadoDigital.Negocio.RNA;
using TORRELIO.CertificadoDigital.Negocio.Repositorios;
using TORRELIO.CertificadoDigital.Negocio.X509;
using TORRELIO.MicroServico.Base.Logs;
using TORRELIO.MicroServico.Base.Repositorios;
using SimpleInjector;
using System;

namespace TORRELIO.CertificadoDigital.Negocio
{
    public static class Inicializacao
    {
        /// <summary>
        /// Static, so one value is shared by the whole process and a later Configurar call
        /// overwrites it. It stays null until that call, or when the key is absent.
        /// </summary>
        private static String _connectionString;
        /// <summary>
        /// Configura a camada com as configurações comuns a todas as injeções de dependências.
        /// DEVE ser chamado antes de todos os métodos 'Adicionar' que dependem de inicialização
        /// de configurações.
        /// </summary>
        public static IConfiguration ConfigurarNegocioCertificadoDigital(this IConfiguration configuration)
        {
            _connectionString = configuration["CertificadoDigitalConnectionString"];
            return configuration;
        }
        public static IServiceCollection AdicionarNegocioCertificadoDigital(this IServiceCollection services)
        {
            // Each mapping is transient, so every resolution builds a new instance. The
            // implementations also need ICertificadoRepositorio, IHsmIntegracao and IGestorLog,
            // which are not registered here, so those must already be in the collection for
            // resolution to succeed.
            services.AddTransient<ISalvarCertificadoApp, SalvarCertificadoAppImpl>();
            services.AddTransient<ISalvarCadeiasCertificadorasApp, SalvarCadeiasCertificadorasAppImpl>();
            services.AddTransient<IVerificacaoDeExpiracaoApp, VerificacaoDeExpiracaoAppImpl>();
            services.AddTransient<IDesativarCertificadoApp, DesativarCertificadoAppImpl>();
            services.AddTransient<IBuscarCertificadoX509App, BuscarCertificadoX509AppImpl>();
            services.AddTransient<IBuscarTodosCertificadosApp, BuscarTodosCertificadosAppImpl>();
            services.AddTransient<IBuscarCadeiasCertificadorasApp, BuscarCadeiasCertificadorasAppImpl>();
            services.AddTransient<IBuscarConfiguracaoHsmApp, BuscarConfiguracaoHsmAppImpl>();
            services.AddTransient<IX509, X509Impl>();
            return services;
        }

        public static Container AdicionarNegocioCertificadoDigital(this Container container)
        {
            container.Register<ISalvarCertificadoApp, SalvarCertificadoAppImpl>();
            container.Register<ISalvarCadeiasCertificadorasApp, SalvarCadeiasCertificadorasAppImpl>();
            container.Register<IVerificacaoDeExpiracaoApp, VerificacaoDeExpiracaoAppImpl>();
            container.Register<IDesativarCertificadoApp, DesativarCertificadoAppImpl>();
            container.Register<IBuscarCertificadoX509App, BuscarCertificadoX509AppImpl>();
            container.Register<IBuscarTodosCertificadosApp, BuscarTodosCertificadosAppImpl>();
            container.Register<IBuscarCadeiasCertificadorasApp, BuscarCadeiasCertificadorasAppImpl>();
            container.Register<IBuscarConfiguracaoHsmApp, BuscarConfiguracaoHsmAppImpl>();
            container.Register<IX509, X509Impl>();
            return container;
        }
    }
}
