/*
 * Registers the IValidator<> implementations found in the Application assembly as collections in
 * the SimpleInjector container, so one model type can have several validators.
 */
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using global::FluentValidation;
using Microsoft.Extensions.DependencyInjection;
using SimpleInjector;

namespace TORRELIO.Certificado.Api.Extensions
{
    [ExcludeFromCodeCoverage]
    public static class FluentValidationExtensions
    {
        public static void AddValidators(this IServiceCollection services, Container container)
        {
            container.Collection.Register(typeof(IValidator<>), typeof(Application.AppModule).GetTypeInfo().Assembly);
        }
    }
}
