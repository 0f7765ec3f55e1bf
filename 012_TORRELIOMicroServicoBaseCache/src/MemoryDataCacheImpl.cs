/*
 * Keeps objects in an IMemoryCache under keys built from an optional section fixed at
 * construction, an optional per-call region, and the caller's key. The overloads without a region
 * pass null, so every operation goes through GenerateKey and then calls the cache directly.
 * Objects are stored as given, with no serialization.
 */
using Microsoft.Extensions.Caching.Memory;
using System;
using System.Collections.Generic;

namespace TORRELIO.MicroServico.Base.Cache
{
    internal class MemoryDataCacheImpl : IMemoryDataCache
    {
        private readonly IMemoryCache _cache;
        private readonly string _section;
        /// <summary>
        /// Computed once in the two-argument constructor, so GenerateKey can return the bare key
        /// early in the common case.
        /// </summary>
        private readonly bool _emptySection;
        private static readonly string SimpleConcat = "{0}-{1}";
        private static readonly string DoubleConcat = "{0}-{1}-{2}";

        public Guid MemoryId { get; } = Guid.NewGuid();

        public MemoryDataCacheImpl(IMemoryCache cache)
        {
            _cache = cache;
        }

        public MemoryDataCacheImpl(IMemoryCache cache, string section)
        {
            _cache = cache;
            _section = section;
            _emptySection = string.IsNullOrEmpty(section);
        }

        public void Delete(string key)
        {
            Delete(key, null);
        }

        public void Delete(string key, string region)
        {
            var cacheKey = GenerateKey(key, region);
            _cache.Remove(cacheKey);
        }

        public T Get<T>(string key)
        {
            return Get<T>(key, null);
        }

        public T Get<T>(string key, string region)
        {
            var cacheKey = GenerateKey(key, region);
            return _cache.Get<T>(cacheKey);
        }

        public void Put(string key, object data, int expireTimeInSeconds = 0)
        {
            Put(key, data, null, expireTimeInSeconds);
        }

        public void Put(string key, object data, string region, int expireTimeInSeconds = 0)
        {
            var cacheKey = GenerateKey(key, region);
            // Only positive values set an expiry relative to now; for example, 60 removes the
            // entry after a minute. Zero or a negative value stores it without expiry.
            if (expireTimeInSeconds > 0)
            {
                _cache.Set(cacheKey, data, TimeSpan.FromSeconds(expireTimeInSeconds));
            }
            else
            {
                _cache.Set(cacheKey, data);
            }
        }

        /// <summary>
        /// With section "app" and key "k", no region gives "app-k" and region "r" gives "app-r-k".
        /// With no section, region "r" gives "r-k" and no region gives "k". An empty region counts
        /// as none.
        /// </summary>
        private string GenerateKey(string key, string region = null)
        {
            var regionIsNull = string.IsNullOrEmpty(region);
            // Rapida Verificacao no caso mais comum onde não existe regiao nem secao
            if (_emptySection & regionIsNull)
            {
                return key;
            }

            // Caso só exista a secao
            if (regionIsNull)
            {
                return string.Format(SimpleConcat, _section, key);
            }

            // Caso só exista a regiao
            if (_emptySection)
            {
                return string.Format(SimpleConcat, region, key);
            }

            return string.Format(DoubleConcat, _section, region, key);
        }
    }
}
