using System.Diagnostics.CodeAnalysis;
using FluentMigrator.Runner;

namespace TORRELIO.Certificado.Api;

/// <summary>
/// Hosts Startup; the certificate database's migrations run once before the API answers.
/// Start: dotnet TORRELIO.Certificado.Api.dll --urls http://127.0.0.1:5080
/// </summary>
[ExcludeFromCodeCoverage]
public class Program
{
    public static void Main(string[] args)
    {
        var host = CreateHostBuilder(args).Build();

        using (var scope = host.Services.CreateScope())
            scope.ServiceProvider.GetRequiredService<IMigrationRunner>().MigrateUp();

        host.Run();
    }

    public static IHostBuilder CreateHostBuilder(string[] args) =>
        Host.CreateDefaultBuilder(args)
            .ConfigureWebHostDefaults(web => web.UseStartup<Startup>());
}
