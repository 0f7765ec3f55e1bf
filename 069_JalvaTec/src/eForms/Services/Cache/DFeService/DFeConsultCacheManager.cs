using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.eForms.Services.Cache.DFeService
{
    public static class DFeConsultCacheManager
    {
        /// <summary>
        /// Adiciona uma consulta dentro do cache.
        /// Caso a consulta tenha mais de 1 hora, será removida.
        /// </summary>
        /// <param name="cacheKey"></param>
        public static void AddConsultCache(string cacheKey)
        {
            // The whole list expires one hour after the latest query is added, so a key idle for
            // an hour disappears.
            var datas = CacheHelper.ReadFromCache<List<DateTime>>(cacheKey, true) ?? new List<DateTime>();
            datas.Add(DateTime.Now);
            CacheHelper.WriteOnCache(cacheKey, datas, DateTime.Now.AddHours(1), true);
        }

        /// <summary>
        /// Verifica se o limite de consultas de 20 por hora foi atingido
        /// </summary>
        /// <param name="cacheKey"></param>
        public static bool HasReachedConsultLimit(string cacheKey)
        {
            var datas = CacheHelper.ReadFromCache<List<DateTime>>(cacheKey, true) ?? new List<DateTime>();
            // Keeps only queries less than one hour old. E.g. 20 queries in the last 59 minutes
            // reach the limit, but if one of them is 61 minutes old only 19 count.
            var synchedCache = datas.Where(data => DateTime.Now.Subtract(data).TotalHours < 1).ToList();
            // Rewriting drops the stale entries and extends the expiry to one hour from now.
            SynchCache(cacheKey, synchedCache);
            return synchedCache.Count >= 20;
        }

        /// <summary>
        /// Regrava o cache somente com as consultas da última hora, renovando o tempo de expiração
        /// </summary>
        /// <param name="cacheKey"></param>
        /// <param name="synchedCache"></param>
        private static void SynchCache(string cacheKey, List<DateTime> synchedCache)
        {
            CacheHelper.WriteOnCache(cacheKey, synchedCache, DateTime.Now.AddHours(1), true);
        }
        /// <summary>
        /// Adiciona informaçoes de CNPJ dentro do cache para antecipar busca de NSU
        /// </summary>
        /// <param name="cacheKey">Chave do cache que irá armazenar um lista com CNPJ para antecipar consulta</param>
        /// <param name="cnpj">CNPJ para ser adicionado na configuração de antecipação de consulta</param>
        public static void AddAdvanceConsultCache(string cacheKey, string cnpj)
        {
            var cnpjs = CacheHelper.ReadFromCache<List<string>>(cacheKey) ?? new List<string>();
            // A tax ID already present is not added twice.
            if (!cnpjs.Contains(cnpj))
                cnpjs.Add(cnpj);
            CacheHelper.WriteOnCache(cacheKey, cnpjs);
        }

        public static void RemoveAdvanceConsultCache(string cacheKey, List<string> cnpjs)
        {
            var currentCache = CacheHelper.ReadFromCache<List<string>>(cacheKey) ?? new List<string>();
            currentCache.RemoveAll(cnpj => cnpjs.Contains(cnpj));
            // Rewritten without expiry; tax IDs not passed in remain.
            CacheHelper.WriteOnCacheWithoutTime(cacheKey, currentCache);
        }
    }
}
