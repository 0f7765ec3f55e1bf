/*
 * Builds one AutoMapper configuration from the profiles in the API, Application and Dapper data
 * assemblies and registers the resulting IMapper as a singleton in the service collection.
 */
using AutoMapper;
using Microsoft.Extensions.DependencyInjection;
using System.Diagnostics.CodeAnalysis;
using TORRELIO.Certificado.Infra.Data.Dapper;

namespace TORRELIO.Certificado.Api.Extensions
{
    [ExcludeFromCodeCoverage]
    public static class AutoMapperExtensions
    {
        public static void AddAutoMapper(this IServiceCollection services)
        {
            // AddMaps scans the whole assembly of each type it is given.
            var config = new MapperConfiguration(cfg =>
            {
                cfg.AddMaps(typeof(Startup));
                cfg.AddMaps(typeof(Application.AppModule));
                cfg.AddMaps(typeof(MappingProfile));
            });

            var mapper = config.CreateMapper();

            services.AddSingleton(mapper);
        }
    }
}
