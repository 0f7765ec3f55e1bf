/*
 * Checks the two cache registrations through the service container: the local in-memory one, built
 * over IMemoryCache, and the Redis one. The Redis test needs a Redis server on the local default
 * port.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.DependencyInjection;
using TORRELIO.MicroServico.Base.Cache;
using Xunit;

namespace TORRELIO.Tests
{
    public class CacheTests
    {
        [Fact]
        public void D11_cache_local_registrado_guarda_pela_secao_regiao_e_chave()
        {
            var provedor = new ServiceCollection().AdicionarServicoCacheEmMemoriaLocal("secao").BuildServiceProvider();
            var cache = provedor.GetRequiredService<IMemoryDataCache>();

            cache.Put("chave", "valor", "regiao");

            Assert.Equal("valor", cache.Get<string>("chave", "regiao"));
            Assert.Null(cache.Get<string>("chave"));
            // The entry sits in the underlying IMemoryCache under the section, region and key
            // joined with hyphens. That is why the lookup with no region misses.
            Assert.Equal("valor", provedor.GetRequiredService<IMemoryCache>().Get<string>("secao-regiao-chave"));
            cache.Delete("chave", "regiao");
            Assert.Null(cache.Get<string>("chave", "regiao"));
        }

        [Fact]
        public async Task D11_cache_redis_registrado_guarda_o_objeto_no_redis_local()
        {
            var cache = new ServiceCollection()
                .AdicionarServicoCacheRedis("testes", o => { o.Configuration = "127.0.0.1:6379"; o.InstanceName = "testes-d11:"; })
                .BuildServiceProvider().GetRequiredService<IDataCache>();
            // A fresh GUID key per run stops entries left in the shared Redis from earlier runs
            // from affecting the result.
            var chave = Guid.NewGuid().ToString("N");

            // The last argument, 60, is passed through but not checked. The test reads the value
            // back and deletes it right away.
            await cache.PutAsync(chave, new[] { 1, 2, 3 }, "regiao", 60);

            Assert.Equal(new[] { 1, 2, 3 }, await cache.GetAsync<int[]>(chave, "regiao"));
            await cache.DeleteAsync(chave, "regiao");
            Assert.Null(await cache.GetAsync<int[]>(chave, "regiao"));
        }
    }
}
