/*
 * Keeps the list of SVC connection IDs, parsed from the output connection service's entry XML, in
 * a named in-memory cache under one key for 300 seconds. It rebuilds the list on the first request
 * after the entry expires. The lock makes concurrent callers wait while one of them rebuilds, so
 * the XML is read once per expiry.
 */
using JalvaTec.Core.DAO;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;
using System;
using System.Collections.Generic;
using System.Runtime.Caching;

namespace JalvaTec.Services.Cache.SVCConnectionsCacheManager
{
    public class SVCCacheManager
    {
        private readonly object _lock = new object();
        private MemoryCache _svcCache = new MemoryCache("SVCCache");
        private int _secondsLifeSpan = 300;
        private static SVCCacheManager _instance;
        public static SVCCacheManager Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new SVCCacheManager();

                return _instance;
            }
        }

        string key = "SVCCache";

        public List<string> FindSVCConnections()
        {
            lock (_lock)
            {
                // The as-cast yields null both when the entry was never added and when it has
                // expired, and either case sends control into the rebuild.
                var listSVCConnections = (_svcCache[key] as List<string>);

                if (listSVCConnections == null)
                {
                    listSVCConnections = FindSVCIDs();

                    // This is an absolute expiry: a list built at time T is dropped at T plus 300
                    // seconds, however often it is read in between.
                    DateTimeOffset ofDate = new DateTimeOffset((DateTime.Now.AddSeconds(_secondsLifeSpan)));

                    _svcCache.Add(key, listSVCConnections, ofDate);
                }

                // Callers receive the cached list object itself, so any change one of them makes
                // is seen by every caller until the entry expires.
                return listSVCConnections;

            }
        }

        private List<string> FindSVCIDs()
        {
            var outputConnectionService = (IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);

            var SVCConnections = WSEntryHelper.EntrySVCConnectionList(outputConnectionService.GetEntryXML());

            return SVCConnections;
        }
    }
}
