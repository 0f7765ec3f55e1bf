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
            Assert.Equal("valor", provedor.GetRequiredService<IMemoryCache>().Get<string>("secao-regiao-chave"));
            cache.Delete("chave", "regiao");
            Assert.Null(cache.Get<string>("chave", "regiao"));
        }
    }
}
