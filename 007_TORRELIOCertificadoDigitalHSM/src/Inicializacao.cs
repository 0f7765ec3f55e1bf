/*
 * Registers the HSM integration with either Simple Injector or Microsoft dependency injection,
 * giving every created instance the same configuration entity kept in a static field.
 * ConfigurarIntegracaoHsm must run before any instance is resolved; otherwise the factory passes
 * null and the constructor fails when it reads the address.
 */
using System;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using TORRELIO.CertificadoDigital.Negocio.HSM;
using TORRELIO.CertificadoDigital.Negocio.RNE;
using TORRELIO.MicroServico.Base.GerenciadorCredenciaisWindows;
using TORRELIO.MicroServico.Base.Logs;
using SimpleInjector;

namespace TORRELIO.CertificadoDigital.HSM
{
    public static class Inicializacao
    {
        private static ConfiguracaoHsmEntity _configuracaoHsm;
        private static IGerenciadorCredenciaisWindows _gerenciadorCredenciaisWindows;

        public static IConfiguration ConfigurarIntegracaoHsm(this IConfiguration configuration)
        {
            // A missing or blank UtilizarHsm gives false, "true" in any letter case gives true,
            // and other text makes Convert.ToBoolean throw a FormatException.
            _configuracaoHsm = new ConfiguracaoHsmEntity
            {
                DiretorioTemporario = configuration["DiretorioTemporario"],
                UtilizarHsm =
                    !string.IsNullOrWhiteSpace(configuration["UtilizarHsm"])
                    && Convert.ToBoolean(configuration["UtilizarHsm"])
            };

            return configuration;
        }

        public static Container AdicionarIntegracaoHsmCertificadoDigital(this Container container)
        {
            // Scoped, so each scope gets a new instance that reruns the credential lookup against
            // the one shared entity.
            container.Register<IHsmIntegracao>(() =>
                {
                    return new HsmIntegracaoImpl(
                        _configuracaoHsm,
                        container.GetService<IGerenciadorCredenciaisWindows>(),
                        container.GetService<IGestorLog>()
                    );
                },
                Lifestyle.Scoped
            );

            return container;
        }

        public static IServiceCollection AdicionarIntegracaoHsmCertificadoDigital(this IServiceCollection services)
        {
            // Singleton, so the factory runs once, on first resolve, and the credential lookup
            // happens only then.
            services.AddSingleton<IHsmIntegracao>(serviceProvider =>
            {
                return new HsmIntegracaoImpl(
                    _configuracaoHsm,
                    serviceProvider.GetService<IGerenciadorCredenciaisWindows>(),
                    serviceProvider.GetService<IGestorLog>()
                );
            });
            return services;
        }
    }
}
