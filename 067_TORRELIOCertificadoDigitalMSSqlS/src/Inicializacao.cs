/*
 * Reads the connection string and the optional AmbienteCentral flag from configuration into static
 * fields. It then registers a scoped factory for ICertificadoRepositorio, with one registration
 * method for Microsoft DI and one for SimpleInjector. Each factory reads the static fields only
 * when a repository is resolved, so ConfigurarNegocioMSSqlServer must run before the first
 * resolution. If it has not run, the factory gets a null connection string and false.
 */
using System;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using TORRELIO.CertificadoDigital.Negocio.Repositorios;
using SimpleInjector;

namespace TORRELIO.CertificadoDigital.MSSqlServer
{
    public static class Inicializacao
    {
        private static string _connectionString;
        private static bool _ambienteCentral = false;

        public static IConfiguration ConfigurarNegocioMSSqlServer(this IConfiguration configuration)
        {
            _connectionString = configuration["CertificadoDigitalConnectionString"];

            // A blank or missing value keeps the previous flag. Convert.ToBoolean accepts only
            // "true" or "false" in any case and throws FormatException on any other text.
            if(!string.IsNullOrWhiteSpace(configuration["AmbienteCentral"]))
                _ambienteCentral = Convert.ToBoolean(configuration["AmbienteCentral"]);

            return configuration;
        }

        public static IServiceCollection AdicionarRepositorioMSSqlServer(this IServiceCollection services)
        {
            services.AddScoped<ICertificadoRepositorio>((serv) =>
            {
                return new MSSqlCertificadoRepositorio(_connectionString, _ambienteCentral);
            });

            return services;
        }

        public static Container AdicionarRepositorioMSSqlServer(this Container container)
        {
            container.Register<ICertificadoRepositorio>(() =>
            {
                return new MSSqlCertificadoRepositorio(_connectionString, _ambienteCentral);
            }, Lifestyle.Scoped);

            return container;
        }
    }
}
