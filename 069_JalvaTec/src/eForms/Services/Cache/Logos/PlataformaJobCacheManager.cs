/*
 * Caches job records in memory for five seconds, keyed by the zero-padded CNPJ and the job kind.
 * This cuts repeated DAO lookups within that window. On a miss, FindJobByCnpjAndKind opens a new
 * connection from the caller's provider and queries the DAO. A null result is returned and not
 * cached.
 */
using JalvaTec.Core.DAL;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.DAO;
using JalvaTec.Services.Util;
using System;
using System.Runtime.Caching;

namespace JalvaTec.eForms.Services.Cache.Logos
{
    public class PlataformaJobCacheManager
    {
        private readonly MemoryCache _jobCache = new MemoryCache("PlataformaJobCache");
        /// <summary>
        /// Expiry is absolute, so entries are dropped five seconds after being added even if they
        /// are read in the meantime.
        /// </summary>
        private readonly int _secondsLifeSpan = 5;

        private static PlataformaJobCacheManager _instance;
        public static PlataformaJobCacheManager Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new PlataformaJobCacheManager();
                return _instance;
            }
        }

        private static readonly object _lock = new object();

        public PlataformaJobCacheManager() { }

        public TJob FindJobByCnpjAndKind<TJob>(string cnpj, TorrelioJobType kind, IProvider provider) where TJob : TorrelioJobVO
        {
            lock (_lock)
            {
                // Example: "123" becomes "00000000000123". Both the cache key and the DAO query
                // use the padded value, and a null cnpj throws here.
                cnpj = cnpj.PadLeft(14, '0');
                var cacheKey = cnpj + "_" + kind;
                // If a cached entry is a different subtype than TJob, the cast yields null and the
                // DAO is queried again. Because MemoryCache.Add does not replace an existing key,
                // the older entry stays in the cache.
                var jobVO = this._jobCache[cacheKey] as TJob;

                if (jobVO == null)
                {
                    var _jobDao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, provider.CreateConnection());
                    jobVO = _jobDao.FindTorrelioJobByCnpjAndKind(cnpj, kind) as TJob;
                    if (jobVO == null)
                    {
                        return null;
                    }
                    var lifeTimeInSeconds = new System.DateTimeOffset(System.DateTime.Now.AddSeconds(this._secondsLifeSpan));
                    this._jobCache.Add(cacheKey, jobVO, lifeTimeInSeconds);
                }

                return jobVO;
            }
        }
    }
}
