using System.Diagnostics.CodeAnalysis;
using TORRELIO.Certificado.Api.Filters.Swaggers;

namespace TORRELIO.Certificado.Api.Extensions;

[ExcludeFromCodeCoverage]
public static class SwaggerExtensions
{
    /// <summary>Swagger document of the API, without the properties marked SwaggerIgnore.</summary>
    public static void AddSwagger(this IServiceCollection services)
    {
        services.AddSwaggerGen(c =>
        {
            c.SwaggerDoc("v1", new Microsoft.OpenApi.OpenApiInfo { Title = "TORRELIO Certificado Api", Version = "v1" });
            c.SchemaFilter<SwaggerSkipPropertyFilter>();
        });
    }

    /// <summary>Points the Swagger UI at the v1 document.</summary>
    public static void ConfigSwagger(this IApplicationBuilder app)
    {
        app.UseSwaggerUI(c => c.SwaggerEndpoint("/swagger/v1/swagger.json", "TORRELIO Certificado Api v1"));
    }
}
