/*
 * Registers the Dapper data layer with a dependency injection container: a connection factory
 * built from the given provider and connection string, plus the certificate and
 * company-certificate repositories, all with scoped lifetime.
 */
using Microsoft.Extensions.DependencyInjection;
using TORRELIO.Certificado.Domain.Features.CertificadoDigital;
using TORRELIO.Certificado.Domain.Features.CertificadoEmpresa;
using TORRELIO.Certificado.Infra.Data.Dapper.Connections;
using TORRELIO.Certificado.Infra.Data.Dapper.CertificadoDigital;
using TORRELIO.Certificado.Infra.Data.Dapper.CertificadoEmpresa;

namespace TORRELIO.Certificado.Infra.Data.Dapper;

public static class Inicializacao
{
    public static void AdicionarDependenciasDapper(this IServiceCollection services, string provider, string connectionString)
    {
        // A factory delegate is needed because the container cannot resolve the two plain string
        // arguments itself; each scope gets its own factory instance.
        services.AddScoped<IDapperConnectionFactory>(sp =>
        {
            var logger = sp.GetRequiredService<Microsoft.Extensions.Logging.ILogger<DapperConnectionFactory>>();
            return new DapperConnectionFactory(connectionString, provider);
        });
        
        services.AddScoped<ICertificadoRepository, CertificadoRepositoryDapper>();
        services.AddScoped<ICertificadoEmpresaRepository, CertificadoEmpresaRepositoryDapper>();
    }
}
