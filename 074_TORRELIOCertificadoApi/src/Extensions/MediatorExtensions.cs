/*
 * Wires MediatR onto SimpleInjector: a singleton Mediator backed by the container, request
 * handlers from the Application and Domain assemblies, and ValidationPipeline as the single
 * pipeline behaviour.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using MediatR;
using Microsoft.Extensions.DependencyInjection;
using TORRELIO.Certificado.Api.Behaviours;
using SimpleInjector;

namespace TORRELIO.Certificado.Api.Extensions
{
    [ExcludeFromCodeCoverage]
    public static class MediatorExtensions
    {
        public static void AddMediator(this IServiceCollection services, Container container)
        {
            container.RegisterSingleton<IMediator>(() => new Mediator(container));

            RegisterAssembly(container, "TORRELIO.Certificado.Application");
            RegisterAssembly(container, "TORRELIO.Certificado.Domain");

            container.Collection.Register(typeof(IPipelineBehavior<,>), new[] { typeof(ValidationPipeline<,>) });
        }

        /// <summary>
        /// assemblyPath is an assembly name given to AppDomain.Load, not a file path. Register with
        /// an assembly maps each closed handler interface to one implementation, so two handlers
        /// for the same request stop registration.
        /// </summary>
        private static void RegisterAssembly(Container container, string assemblyPath)
        {
            var assembly = AppDomain.CurrentDomain.Load(assemblyPath);

            container.Register(typeof(IRequestHandler<,>), assembly);
            container.Register(typeof(IRequestHandler<>), assembly);
        }
    }
}
