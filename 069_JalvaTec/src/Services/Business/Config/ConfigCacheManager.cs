/*
 * Provides one process-wide cache of configuration objects, created lazily under a lock, whose
 * entries expire 60 minutes after they are written. GetSimpleJob keeps a single cached job under
 * the key "SimpleJob". A hit needs the cached job's Id to equal the requested one. A miss removes
 * the old entry, loads the job through the TorrelioJob service and stores it.
 */
using System;
using System.Runtime.Caching;

using JalvaTec.eForms.Services.Business.Tool;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Business.TorrelioJob;

namespace JalvaTec.Services.Business.Config
{
    public class ConfigCacheManager
    {
        static IConfigService _service = null;
        private static volatile ConfigCacheManager _instance;
        static private object _syncRoot = new Object();
        private static MemoryCache _memoryCache;
        private static string _settingMemoryCacheName;
        private static double _settingCacheExpirationTimeInMinutes;

        private ConfigCacheManager()
        {
        }

        /// <summary>
        /// Double-checked locking: the volatile field lets the unlocked check skip the lock once
        /// the instance exists, and the second check inside the lock stops two threads from both
        /// creating one.
        /// </summary>
        public static ConfigCacheManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (_syncRoot)
                    {
                        if (_instance == null)
                        {
                            InitializeInstance();
                        }
                    }
                }

                return _instance;
            }
        }

        private static void InitializeInstance()
        {
            _settingMemoryCacheName = "ConfigurationCache";
            _settingCacheExpirationTimeInMinutes = 60;

            _instance = new ConfigCacheManager();
            _memoryCache = new MemoryCache(_settingMemoryCacheName, null);
            _service = (IConfigService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Config);
        }

        /// <summary>
        /// MemoryCache.Add does not replace an existing key, which is why GetSimpleJob removes the
        /// old entry before writing.
        /// </summary>
        private void Write(string Key, object Value)
        {
            _memoryCache.Add(Key, Value, DateTimeOffset.Now.AddMinutes(_settingCacheExpirationTimeInMinutes));
        }

        private object Read(string Key)
        {
            return _memoryCache.Get(Key);
        }

        /// <summary>
        /// Any exception while reading becomes null, which GetSimpleJob treats as a miss.
        /// </summary>
        private object TryRead(string Key)
        {
            try
            {
                return _memoryCache.Get(Key);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public SimpleJobVO GetSimpleJob(int jobId)
        {
            SimpleJobVO vo = null;
            SimpleJobVO oldVO = (SimpleJobVO)TryRead("SimpleJob");
            // Only one job is cached at a time: with job 5 cached, asking for 7 evicts 5 and loads
            // 7, and asking for 5 again reloads it.
            if (oldVO != null && oldVO.Id == jobId)
            {
                vo = oldVO;
            }
            else
            {
                if (_memoryCache == null)
                    _memoryCache = new MemoryCache(_settingMemoryCacheName, null);
                else
                    _memoryCache.Remove("SimpleJob");

                ITorrelioJobService jobServ = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
                vo = jobServ.FindSimpleJobById(jobId);
                Write("SimpleJob", vo);
            }

            return vo;
        }
    }
}
