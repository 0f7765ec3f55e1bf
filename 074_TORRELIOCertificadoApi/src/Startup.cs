/*
 * Builds the web host's services and request pipeline. The constructor binds configuration into
 * GerenciamentoConfiguracoes. ConfigureServices then registers MVC, AutoMapper, mediator,
 * validators, logging, migrations, the database, AES encryption and telemetry, along with the
 * SimpleInjector container. Configure runs later and arranges the middleware in order: path
 * normalization, Swagger, forwarded headers, SimpleInjector, authentication, CORS and MVC.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.AspNetCore.Cors;
using Microsoft.AspNetCore.HttpOverrides;
using TORRELIO.Certificado.Api.Extensions;
using TORRELIO.Certificado.Base.Configuracoes;
using SimpleInjector;
using TORRELIO.Space.Base.Telemetria;
using TORRELIO.Space.Base.Logs;
using TORRELIO.Certificado.Migracoes;
using TORRELIO.MicroServico.Base.Criptografia.CriptografiaAES;
using TORRELIO.MicroServico.Base.CredentialManagement;

namespace TORRELIO.Certificado.Api;

[ExcludeFromCodeCoverage]
public class Startup
{
    private readonly IConfiguration _configuracoes;
    private readonly IWebHostEnvironment _hostEnvironment;
    /// <summary>
    /// The container is static, so every Startup instance in the process shares the same container
    /// and its registrations.
    /// </summary>
    private static Container Container { get; } = new Container();
    private readonly GerenciamentoConfiguracoes _configuracoesApi;

    public Startup(IConfiguration configuration, IWebHostEnvironment hostEnvironment)
    {
        _configuracoes = configuration;

        _configuracoesApi = new GerenciamentoConfiguracoes();
        ConfigurationBinder.Bind(configuration, _configuracoesApi);
        
        // These options must be set before any registration. With overriding allowed, a later
        // registration of a type replaces an earlier one, so the order of the calls below decides
        // which one wins.
        Container.Options.AllowOverridingRegistrations = true;
        Container.Options.AutoWirePropertiesImplicitly();
        Container.Options.EnableAutoVerification = false;

        _hostEnvironment = hostEnvironment;
    }

    public void ConfigureServices(IServiceCollection services)
    {
        services.AddMVC();
        services.AddAutoMapper();
        services.AddCors();
        services.AddAuthentication();
        services.AddSimpleInjector(Container);
        services.AddMediator(Container);
        services.AddValidators(Container);
        services.AddFilters();
        services.AddSwagger();
        
        services.AdicionarServicosSpaceLog(new OpcoesBaseLog(TecnologiaLogEnum.ConsoleFile), _configuracoesApi.CaminhoArquivoLog);
        services.InicializarMigracoes(_configuracoesApi);
        services.AddHttpClient();

        services.AdicionarDependenciasBanco(Container, _configuracoesApi);
        services.AdicionarCriptografiaAES(_configuracoesApi.ChaveCriptografiaAES);
        Container.AdicionarGerenciadorCredenciaisWindows();

        // The raw IConfiguration, the bound settings and the HSM settings section are registered
        // as instances, so consumers get these same objects.
        Container.RegisterInstance(_configuracoes);
        Container.RegisterInstance(_configuracoesApi);
        Container.RegisterInstance(_configuracoesApi?.ConfiguracoesHsm);

        services.AddApplicationInsightsTelemetry();
        services.AdicionarTelemetria(new ConfiguracaoTelemetria 
        {
            NomeServico = "ApiClientCertificado",
            HostEnvironment = _hostEnvironment
        });
    }

    public void Configure(IApplicationBuilder app, IWebHostEnvironment env)
    {
        app.UseNormalizeDoubleSlash();

        if (env.IsDevelopment())
            app.UseDeveloperExceptionPage();
        
        app.UseSwagger();
        app.UseSwaggerUI();

        // Only X-Forwarded-For and X-Forwarded-Proto are honoured. The client IP and scheme are
        // rewritten here, before authentication and CORS run.
        app.UseForwardedHeaders(new ForwardedHeadersOptions
        {
            ForwardedHeaders = ForwardedHeaders.XForwardedFor | ForwardedHeaders.XForwardedProto
        });
        
        // This must come before MVC so controllers resolved during a request come from the
        // container.
        app.UseSimpleInjector(Container);
        app.UseAuthentication();
        app.UseCORS(_configuracoes);
        app.UseMvc();
        app.ConfigSwagger();
        app.UseStaticFiles();
    }
}
