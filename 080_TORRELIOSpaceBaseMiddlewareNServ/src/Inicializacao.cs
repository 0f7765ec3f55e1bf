/*
 * Registers the middleware in the dependency-injection container and starts or creates its queues
 * from a host or an application builder. AdicionarMiddleware must run first, because the other
 * methods resolve IMiddleware from the service provider.
 */
using Microsoft.Extensions.DependencyInjection;
using System;

namespace TORRELIO.Space.Base.Middleware.NServiceBus
{
    public static class Inicializacao
    {
        public static Microsoft.Extensions.DependencyInjection.IServiceCollection AdicionarMiddleware(this Microsoft.Extensions.DependencyInjection.IServiceCollection services)
        {
            
            // Built here, so every resolution of IMiddleware returns this same object.
            var middleware = new MiddlewareImpl();
            services.AddSingleton<IMiddleware>(c => middleware);
            services.AddSingleton<IMiddlewareFileWatcher, MiddlewareFileWatcherImpl>();
           

            return services;
        }
        public static Microsoft.Extensions.Hosting.IHost InicializarMiddleware(this Microsoft.Extensions.Hosting.IHost host, string middlewareXml, string[] handlerAssemblyNames, Action<MiddlewareEndpointConfiguration> preBuildAction = null, bool emParalelo = true)
        {
            // GetService returns null when IMiddleware is not registered, so without
            // AdicionarMiddleware this call throws NullReferenceException.
            var middleware = host.Services.GetService<IMiddleware>();
            middleware.Iniciar(middlewareXml, emParalelo, handlerAssemblyNames, preBuildAction);
            return host;
        }
        public static Microsoft.Extensions.Hosting.IHost CriarFilasDoMiddleware(this Microsoft.Extensions.Hosting.IHost host, string middlewareXml, string[] handlerAssemblyNames, Action<MiddlewareEndpointConfiguration> preBuildAction = null, bool emParalelo = true)
        {
            var middleware = host.Services.GetService<IMiddleware>();
            // Calls Criar instead of Iniciar with the same arguments, including emParalelo, which
            // defaults to true.
            middleware.Criar(middlewareXml, emParalelo, handlerAssemblyNames, preBuildAction);
            return host;
        }

        public static Microsoft.AspNetCore.Builder.IApplicationBuilder InicializarMiddleware(this Microsoft.AspNetCore.Builder.IApplicationBuilder app, string middlewareXml, string[] handlerAssemblyNames, Action<MiddlewareEndpointConfiguration> preBuildAction = null, bool emParalelo = true)
        {
            var middleware = app.ApplicationServices.GetService<IMiddleware>();
            middleware.Iniciar(middlewareXml,emParalelo,handlerAssemblyNames,preBuildAction);
            return app;
        }
    }
}
