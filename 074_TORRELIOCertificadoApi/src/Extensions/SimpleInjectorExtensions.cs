/*
 * Hooks the SimpleInjector container into ASP.NET Core and passes database registrations on to
 * Inicializacao in the data layer.
 */
using System.Diagnostics.CodeAnalysis;
using TORRELIO.Certificado.Base.Configuracoes;
using TORRELIO.Certificado.Infra.Data;
using SimpleInjector;
using SimpleInjector.Integration.AspNetCore;
using SimpleInjector.Lifestyles;
using Microsoft.Extensions.DependencyInjection;
using SimpleInjector.Integration.ServiceCollection;

namespace TORRELIO.Certificado.Api.Extensions
{
    [ExcludeFromCodeCoverage]
    public static class SimpleInjectorExtensions
    {
        public static void AddSimpleInjector(this IServiceCollection services, Container container)
        {
            // With AsyncScopedLifestyle, scoped instances follow the async flow of each request
            // rather than a single thread.
            container.Options.DefaultScopedLifestyle = new AsyncScopedLifestyle();
            // AddControllerActivation makes SimpleInjector, not the framework container, create
            // controllers such as CertificadoController.
            services.AddSimpleInjector(container, options => { options.AddAspNetCore().AddControllerActivation(); });
        }

        public static void AdicionarDependenciasBanco(this IServiceCollection services, Container container,
            GerenciamentoConfiguracoes configuration)
        {
            Inicializacao.AdicionarDependencias(services, container, configuration);
        }
    }
}
