/*
 * Applies a CORS policy read from the CORSSettings configuration section to the request pipeline.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Configuration;
using TORRELIO.Space.Base.CORS;
using TORRELIO.Space.Base.Extensions;

namespace TORRELIO.Certificado.Api.Extensions
{
    [ExcludeFromCodeCoverage]
    public static class CorsExtensions
    {
        public static void UseCORS(this IApplicationBuilder app, IConfiguration configuration)
        {
            // If CarregarConfiguracoes returns null, the Default() settings are used instead. Only
            // the listed origins, methods and headers are then allowed.
            CORSSettings corsSettings = configuration.CarregarConfiguracoes<CORSSettings>("CORSSettings")
                                        ?? new CORSSettings().Default();

            app.UseCors(builder => builder
                .WithOrigins(corsSettings.Origins)
                .WithMethods(corsSettings.Methods)
                .WithHeaders(corsSettings.Headers)
                .Build());
        }
    }
}
