using System;
using FluentMigrator.Runner;
using Microsoft.Extensions.DependencyInjection;
using TORRELIO.Certificado.Base.Configuracoes;

namespace TORRELIO.Certificado.Migracoes;

public static class Inicializacao
{
	public static void InicializarMigracoes(this IServiceCollection services, GerenciamentoConfiguracoes configuration)
	{
		// Migrations and embedded resources are both discovered in this assembly. The convention
		// set puts objects without an explicit schema into "certificadodigital", and each command
		// may run up to 60 minutes.
		services.AddFluentMigratorCore()
			.ConfigureRunner(rb => rb
				.AddSqlServer()
				.WithGlobalCommandTimeout(TimeSpan.FromMinutes(60))
				.WithGlobalConnectionString(configuration.ConnectionStringBancoCertificado)
				.ScanIn(System.Reflection.Assembly.GetExecutingAssembly()).For.Migrations()
				.ScanIn(System.Reflection.Assembly.GetExecutingAssembly()).For.EmbeddedResources()
			)
			.AddSingleton<FluentMigrator.Runner.Conventions.IConventionSet>(new FluentMigrator.Runner.DefaultConventionSet("certificadodigital", null));
	}
}
