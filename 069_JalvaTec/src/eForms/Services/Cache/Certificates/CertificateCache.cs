/*
 * Polls the shared cache for notices that a job's or a DF-e configuration's certificate changed,
 * and applies each one to JobCertificateCache. CertificatesCacheUpdater writes short-lived entries
 * under the JobCertificateUpdated_ and DFeCertificateUpdated_ prefixes. A single background thread
 * started by Initialize reads them about every 10 seconds while the EntryManager instance is
 * alive.
 */
using log4net;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace JalvaTec.eForms.Services.Cache.Certificates
{
    /// <summary>
    /// Payload of a certificate-change notice: the job or DF-e configuration id and the new
    /// certificate identifier.
    /// </summary>
    public class CertificateCacheVO
    {
        public long Id { get; set; }
        public string CertIdentifier { get; set; }
    }
    public class CertificatesCacheManager
    {
        private static CertificatesCacheManager _instance;
        private static object _lockObject = new object();
        private log4net.ILog _log = JalvaTec.Util.Log.LogFactory.Instance.GetLogger(JalvaTec.Util.Log.LogFactory.ManagementLog);

        /// <summary>
        /// Lazily creates the single shared instance under _lockObject, the same lock the reader
        /// thread holds around each certificate update.
        /// </summary>
        public static CertificatesCacheManager Instance
        {
            get
            {
                lock (_lockObject)
                {
                    return _instance == null ? (_instance = new CertificatesCacheManager()) : _instance;
                }
            }
        }

        private bool Initialized = false;

        public CertificatesCacheManager()
        {
        }

        /// <summary>
        /// Starts the reader thread once; later calls do nothing. As a background thread it does
        /// not keep the process alive at shutdown.
        /// </summary>
        public void Initialize()
        {
            if (!Initialized)
            {
                // THREADS
                var threadCacheReader = new Thread(CacheReader);
                threadCacheReader.IsBackground = true;
                threadCacheReader.Name = "TMC";
                threadCacheReader.Priority = ThreadPriority.Normal;

                threadCacheReader.Start();

                Initialized = true;
            }
        }

        private void CacheReader()
        {
            while (JalvaTec.eForms.Services.EntryManager.EntryManager.InstanceIsAlive)
            {
                try
                {
                    // Each matching key is read and applied in turn; a null read is skipped
                    // without logging.
                    List<string> cachesJS = CacheHelper.GetAllKeys("JobCertificateUpdated_");
                    cachesJS.ForEach((x) => {
                        var certificateCache = CacheHelper.ReadFromCache<CertificateCacheVO>(x, true);
                        lock (_lockObject)
                        {
                            if (certificateCache != null)
                            {
                                _log.Debug($@"O certificado do job {certificateCache.Id} foi atualizado. CNPJ do novo certificado: {certificateCache.CertIdentifier}" );
                                JalvaTec.Security.JobCertificateCache.Add(certificateCache.Id, certificateCache.CertIdentifier);
                            }
                        }
                    });

                    // DF-e notices go through AddDFe instead of Add, keyed by the DF-e
                    // configuration id.
                    List<string> DFecachesJS = CacheHelper.GetAllKeys("DFeCertificateUpdated_");
                    DFecachesJS.ForEach((x) => {
                        var certificateCache = CacheHelper.ReadFromCache<CertificateCacheVO>(x, true);
                        lock (_lockObject)
                        {
                            if (certificateCache != null)
                            {
                                _log.Debug($@"O certificado do DFeConfigID {certificateCache.Id} foi atualizado. CNPJ do novo certificado: {certificateCache.CertIdentifier}");
                                JalvaTec.Security.JobCertificateCache.AddDFe(certificateCache.Id, certificateCache.CertIdentifier);
                            }
                        }
                    });

                    // After one or more job changes the loop also sleeps 10 s, which is shorter
                    // than the 15 s expiry, so an entry may be applied again on the next pass.
                    if (cachesJS.Any())
                    {
                        Thread.Sleep(10000);
                        continue;
                    }

                }
                catch (Exception e)
                {
                    // Cache errors are logged at debug level only, and the loop continues after
                    // the normal 10-second pause.
                    _log.Debug("Certificado: Erro no monitoramento do Redis: " + e.Message);
                }
                Thread.Sleep(10000);
            }
        }
    }
}
