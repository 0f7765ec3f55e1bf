/*
 * Wires up the certificate data layer at startup from the configured provider and connection
 * string. A blank provider falls back to SQL Server, and a blank connection string throws before
 * anything is registered. For Oracle, SQL Server and MySQL/MariaDB, a scoped factory builds a
 * CertificadoDbContext with a ten-minute command timeout, and the EF Core repositories are
 * registered in the SimpleInjector container. Informix hands setup to the Dapper initializer and
 * registers the Dapper repositories instead. Any other provider name throws NotSupportedException.
 */
using Microsoft.EntityFrameworkCore;
using Pomelo.EntityFrameworkCore.MySql.Infrastructure;
using Microsoft.Extensions.DependencyInjection;
using TORRELIO.Certificado.Base.Configuracoes;
using TORRELIO.Certificado.Domain.Features.CertificadoDigital;
using TORRELIO.Certificado.Domain.Features.CertificadoEmpresa;
using TORRELIO.Certificado.Infra.Data.CertificadoDigital;
using TORRELIO.Certificado.Infra.Data.CertificadoEmpresa;
using TORRELIO.Certificado.Infra.Data.Contexts;
using TORRELIO.Certificado.Infra.Data.Dapper.CertificadoDigital;
using TORRELIO.Certificado.Infra.Data.Dapper.CertificadoEmpresa;
using SimpleInjector;
using System;

namespace TORRELIO.Certificado.Infra.Data;

public static class Inicializacao
{
    /// <summary>
    /// This changes the configuration object it receives: a blank DataBaseProvider is written back
    /// as "SqlServer", so later readers see the fallback value.
    /// </summary>
    public static void AdicionarDependencias(IServiceCollection services, Container container, GerenciamentoConfiguracoes configuration)
    {
        // 1. Fallback para Provider
        if (string.IsNullOrWhiteSpace(configuration.DataBaseProvider))
            configuration.DataBaseProvider = "SqlServer";
        if (string.IsNullOrWhiteSpace(configuration.ConnectionStringBancoCertificado))
            throw new InvalidOperationException("ConnectionString 'ConnectionStringBancoCertificado' não foi encontrada ou está vazia na configuração.");

        // The match here ignores case, so "ORACLE" and "Oracle" both reach the first case. The
        // context later checks the EF provider's own name, not this setting.
        switch (configuration.DataBaseProvider.ToLowerInvariant())
        {
            case "oracle":
                // Each scope gets a new context whose options are rebuilt from the captured
                // connection string every time it is resolved.
                services.AddScoped<CertificadoDbContext>(ctx =>
                {
                    var optionsBuilder = new DbContextOptionsBuilder<CertificadoDbContext>()
                        .UseOracle(configuration.ConnectionStringBancoCertificado, opts =>
                        {
                            // TimeSpan.FromMinutes(10).TotalSeconds is 600, so the command timeout
                            // passed here is 600 seconds.
                            opts.CommandTimeout((int)TimeSpan.FromMinutes(10).TotalSeconds);
                        });

                    return new CertificadoDbContext(optionsBuilder.Options);
                });

                // The context lives in IServiceCollection while the repositories live in the
                // SimpleInjector container, so the container must be able to resolve
                // CertificadoDbContext from the service provider.
                container.Register<ICertificadoRepository, CertificadoRepository>(Lifestyle.Scoped);
                container.Register<ICertificadoEmpresaRepository, CertificadoEmpresaRepository>(Lifestyle.Scoped);
                break;
            case "sqlserver":
                services.AddScoped<CertificadoDbContext>(ctx =>
                {
                    var optionsBuilder = new DbContextOptionsBuilder<CertificadoDbContext>()
                        .UseSqlServer(configuration.ConnectionStringBancoCertificado, opts =>
                        {
                            opts.CommandTimeout((int)TimeSpan.FromMinutes(10).TotalSeconds);
                        });
                    return new CertificadoDbContext(optionsBuilder.Options);
                });

                container.Register<ICertificadoRepository, CertificadoRepository>(Lifestyle.Scoped);
                container.Register<ICertificadoEmpresaRepository, CertificadoEmpresaRepository>(Lifestyle.Scoped);
                break;
            // MariaDB (or MySQL) through Pomelo's EF Core provider; the database is the schema, so
            // the mapping's "certificadodigital" schema is ignored.
            case "mariadb":
            case "mysql":
                services.AddScoped<CertificadoDbContext>(ctx =>
                {
                    var optionsBuilder = new DbContextOptionsBuilder<CertificadoDbContext>()
                        .UseMySql(configuration.ConnectionStringBancoCertificado, MariaDbServerVersion.LatestSupportedServerVersion, opts =>
                        {
                            opts.CommandTimeout((int)TimeSpan.FromMinutes(10).TotalSeconds);
                            opts.SchemaBehavior(MySqlSchemaBehavior.Ignore);
                        });
                    return new CertificadoDbContext(optionsBuilder.Options);
                });

                container.Register<ICertificadoRepository, CertificadoRepository>(Lifestyle.Scoped);
                container.Register<ICertificadoEmpresaRepository, CertificadoEmpresaRepository>(Lifestyle.Scoped);
                break;
            case "informix":
                // The provider name goes on in its original casing, not the lowered form used by
                // the switch.
                Dapper.Inicializacao.AdicionarDependenciasDapper(services, configuration.DataBaseProvider, configuration.ConnectionStringBancoCertificado);
                container.Register<ICertificadoRepository, CertificadoRepositoryDapper>(Lifestyle.Scoped);
                container.Register<ICertificadoEmpresaRepository, CertificadoEmpresaRepositoryDapper>(Lifestyle.Scoped);
                break;
            default:
                throw new NotSupportedException($"Banco de dados não suportado: {configuration.DataBaseProvider}. Somente são suportados 'Oracle', 'SqlServer', 'Informix' ou 'MariaDB'");
        }

    }
}
