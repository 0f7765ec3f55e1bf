/*
 * Configures MVC with non-endpoint routing, FluentValidation model validation and Newtonsoft JSON
 * settings, and separately adds ExceptionHandlerAttribute as a global filter.
 */
using FluentValidation;
using FluentValidation.AspNetCore;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using TORRELIO.Pix.API.Filters;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace TORRELIO.Certificado.Api.Extensions
{
    [ExcludeFromCodeCoverage]
    public static class MvcExtensions
    {
        public static void AddFilters(this IServiceCollection services)
        {
            services.AddMvc(options => { options.Filters.Add(new ExceptionHandlerAttribute()); });
        }

        public static void AddMVC(this IServiceCollection services)
        {
            // With endpoint routing off, routing must go through UseMvc rather than endpoints.
            services.AddMvc(x => x.EnableEndpointRouting = false)
                .AddFluentValidation()
                .AddNewtonsoftJson(opt =>
                {
                    // Responses use camelCase names, drop null properties, have no indentation and
                    // write enums as names. Dates are written in ISO 8601 and converted to the
                    // server's local zone.
                    opt.SerializerSettings.ContractResolver = new CamelCasePropertyNamesContractResolver();
                    opt.SerializerSettings.ReferenceLoopHandling = ReferenceLoopHandling.Ignore;
                    opt.SerializerSettings.NullValueHandling = NullValueHandling.Ignore;
                    opt.SerializerSettings.Formatting = Newtonsoft.Json.Formatting.None;
                    opt.SerializerSettings.ReferenceLoopHandling = ReferenceLoopHandling.Ignore;
                    opt.SerializerSettings.DateFormatHandling = DateFormatHandling.IsoDateFormat;
                    opt.SerializerSettings.DateTimeZoneHandling = DateTimeZoneHandling.Local;
                    opt.SerializerSettings.Converters.Add(new StringEnumConverter());
                });

            // Validators are also registered in the framework container here, independently of the
            // SimpleInjector collection from AddValidators.
            services.AddValidatorsFromAssemblyContaining<Application.AppModule>();
        }
    }
}
