/*
 * Extension methods that register a cache backend and then the wrapper that the rest of the
 * program resolves. Two of them add an IDistributedCache (in-process memory or Redis) and register
 * IDataCache as a singleton built from it. The third adds IMemoryCache and an IMemoryDataCache
 * that prefixes keys with a section name. The wrapper factories resolve the backend only when the
 * wrapper is first requested.
 */
using System;
using Microsoft.Extensions.Caching.StackExchangeRedis;
using Microsoft.Extensions.DependencyInjection;

namespace TORRELIO.MicroServico.Base.Cache
{
    public static class Inicializacao
    {
        /// <summary>
        /// Cria o Serviço de Cache em memória distribuída
        /// </summary>
        /// <param name="services">Servicos</param>
        /// <param name="nomeInstancia">Nome da Instancia</param>
        /// <param name="setupAction">Função para Setar Configurações</param>
        /// <returns>Servicos</returns>
        public static IServiceCollection AdicionarServicoCacheEmMemoriaDistribuida(this IServiceCollection services, string nomeInstancia,
            Action<Microsoft.Extensions.Caching.Memory.MemoryDistributedCacheOptions> setupAction = null)
        {
            // With no setup action, the in-memory distributed cache is added with default options.
            if (setupAction is null)
                services.AddDistributedMemoryCache();
            else
                services.AddDistributedMemoryCache(setupAction);

            services.AddSingleton<IDataCache>(c => new DataCacheDistributed(c.GetService<Microsoft.Extensions.Caching.Distributed.IDistributedCache>()));
            return services;
        }

        public static IServiceCollection AdicionarServicoCacheRedis(this IServiceCollection services, string nomeInstancia,
            Action<RedisCacheOptions> setupAction)
        {
            services.AddStackExchangeRedisCache(setupAction);
            // Calling both distributed methods registers IDataCache twice, and resolving a single
            // IDataCache returns the last registration.
            services.AddSingleton<IDataCache>(c => new DataCacheDistributed(c.GetService<Microsoft.Extensions.Caching.Distributed.IDistributedCache>()));
            return services;
        }

        public static IServiceCollection AdicionarServicoCacheEmMemoriaLocal(this IServiceCollection services,
            string nomeSecao = null,
            Action<Microsoft.Extensions.Caching.Memory.MemoryCacheOptions> setupAction = null)
        {
            if (setupAction is null)
                services.AddMemoryCache();
            else
                services.AddMemoryCache(setupAction);

            // nomeSecao becomes the key prefix of every entry. When it is null or empty, keys are
            // stored without a prefix unless a region is given.
            services.AddSingleton<IMemoryDataCache>(c => new MemoryDataCacheImpl(c.GetService<Microsoft.Extensions.Caching.Memory.IMemoryCache>(), nomeSecao));


            return services;
        }
    }
}
