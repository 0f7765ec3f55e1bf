/*
 * Stores objects in an IDistributedCache as JSON text and reads them back with Newtonsoft.Json
 * into the requested type. Each operation has two forms: one uses the key as given, and the other
 * prefixes it with a region and a hyphen. A value written with a region must therefore be read and
 * deleted with that same region.
 */
using Microsoft.Extensions.Caching.Distributed;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;

namespace TORRELIO.MicroServico.Base.Cache
{
    public class DataCacheDistributed : IDataCache
    {
        private readonly IDistributedCache _cache;
        private const string SeparatorConst = "-";

        public DataCacheDistributed(IDistributedCache cache)
        {
            _cache = cache;
        }


        public async Task<T> GetAsync<T>(string key)
        {
            var data = await _cache.GetStringAsync(key);
            // A missing key gives default(T). A stored null is serialized as "null" and also comes
            // back as null, so for reference types the two cases look alike.
            return data != null ? JsonConvert.DeserializeObject<T>(data) : default(T);
        }

        public async Task PutAsync(string key, object data, int expireTimeInSeconds = 0)
        {
            var json = JsonConvert.SerializeObject(data);
            // Zero writes with no expiry options. Any other value, such as 30, makes the entry
            // expire 30 seconds after this write.
            if (expireTimeInSeconds == 0)
                await _cache.SetStringAsync(key, json);
            else
                await _cache.SetStringAsync(key, json, new DistributedCacheEntryOptions { AbsoluteExpirationRelativeToNow = TimeSpan.FromSeconds(expireTimeInSeconds) });
        }

        public async Task DeleteAsync(string key)
        {
            await _cache.RemoveAsync(key);
        }



        public async Task<T> GetAsync<T>(string key, string region)
        {
            // Region "orders" and key "42" give the stored key "orders-42".
            var keyComRegiao = region + DataCacheDistributed.SeparatorConst + key;
            var data = await _cache.GetStringAsync(keyComRegiao);
            return data != null ? JsonConvert.DeserializeObject<T>(data) : default(T);
        }

        public async Task PutAsync(string key, object data, string region, int expireTimeInSeconds = 0)
        {
            var keyComRegiao = region + DataCacheDistributed.SeparatorConst + key;
            var json = JsonConvert.SerializeObject(data);
            if (expireTimeInSeconds == 0)
                await _cache.SetStringAsync(keyComRegiao, json);
            else
                await _cache.SetStringAsync(keyComRegiao, json, new DistributedCacheEntryOptions { AbsoluteExpirationRelativeToNow = TimeSpan.FromSeconds(expireTimeInSeconds) });
        }

        public async Task DeleteAsync(string key, string region)
        {
            var chave = region + DataCacheDistributed.SeparatorConst + key;
            await _cache.RemoveAsync(chave);
        }

    }
}
