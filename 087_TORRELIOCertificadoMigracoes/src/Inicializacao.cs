/*
 * Registers FluentMigrator so the migrations in this assembly run against the certificate
 * database, with the SQL dialect picked from the configured provider name.
 */
using System;
using FluentMigrator.Runner;
using Microsoft.Extensions.DependencyInjection;
using TORRELIO.Certificado.Base.Configuracoes;

namespace TORRELIO.Certificado.Migracoes;

public static class Inicializacao
{
	public static void InicializarMigracoes(this IServiceCollection services, GerenciamentoConfiguracoes configuration)
	{
		// All runner commands share a 60-minute timeout, and the convention set makes
		// certificadodigital the default schema for expressions that name none.
		services.AddFluentMigratorCore()
			.ConfigureRunner(rb => AdicionarProcessador(rb, configuration.DataBaseProvider)
				.WithGlobalCommandTimeout(TimeSpan.FromMinutes(60))
				.WithGlobalConnectionString(configuration.ConnectionStringBancoCertificado)
				.ScanIn(System.Reflection.Assembly.GetExecutingAssembly()).For.Migrations()
				.ScanIn(System.Reflection.Assembly.GetExecutingAssembly()).For.EmbeddedResources()
			)
			.AddSingleton<FluentMigrator.Runner.Conventions.IConventionSet>(new FluentMigrator.Runner.DefaultConventionSet("certificadodigital", null));
	}

	/// <summary>MariaDB/MySQL get the MySQL processor; every other provider keeps SQL Server's.</summary>
	private static IMigrationRunnerBuilder AdicionarProcessador(IMigrationRunnerBuilder rb, string provider)
	{
		// Null becomes empty and case is dropped, so "MySQL" matches while a missing provider
		// falls to SQL Server.
		var nome = (provider ?? string.Empty).ToLowerInvariant();
		return nome == "mariadb" || nome == "mysql" ? rb.AddMySql5() : rb.AddSqlServer();
	}
}
