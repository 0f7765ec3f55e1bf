/*
 * Registers one ITelemetryInitializer, built from a ConfiguracaoTelemetria, that stamps each
 * telemetry item with the configured service name as its cloud role. When a host environment is
 * given, it also adds the environment name under the global property "Ambiente".
 */
using Microsoft.ApplicationInsights.Channel;
using Microsoft.ApplicationInsights.Extensibility;

namespace TORRELIO.Space.Base.Telemetria;

public class ConfiguracaoTelemetria
{
    public string NomeServico { get; set; }
    public IWebHostEnvironment HostEnvironment { get; set; }
}

public static class InicializacaoTelemetria
{
    /// <summary>Names the service (role) and its environment on every telemetry item.</summary>
    public static IServiceCollection AdicionarTelemetria(this IServiceCollection services, ConfiguracaoTelemetria configuracao)
    {
        // A single instance serves every item and keeps the configuration object itself, so later
        // changes to that object reach later items.
        services.AddSingleton<ITelemetryInitializer>(new NomeServicoTelemetryInitializer(configuracao));
        return services;
    }

    private sealed class NomeServicoTelemetryInitializer : ITelemetryInitializer
    {
        private readonly ConfiguracaoTelemetria _configuracao;

        public NomeServicoTelemetryInitializer(ConfiguracaoTelemetria configuracao) => _configuracao = configuracao;

        public void Initialize(ITelemetry telemetry)
        {
            telemetry.Context.Cloud.RoleName = _configuracao.NomeServico;
            if (_configuracao.HostEnvironment != null)
                telemetry.Context.GlobalProperties["Ambiente"] = _configuracao.HostEnvironment.EnvironmentName;
        }
    }
}
