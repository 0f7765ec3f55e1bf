/*
 * Publishes certificate-change notices to the shared cache for CertificatesCacheManager to pick
 * up. Each call writes a CertificateCacheVO keyed by prefix and id, expiring 15 seconds after
 * writing.
 */
using System;

namespace JalvaTec.eForms.Services.Cache.Certificates
{
    public static class CertificatesCacheUpdater
    {
        public static void UpdateCertificate(long jobId, string certIdentifier)
        {
            CertificateCacheVO certificateCache = new CertificateCacheVO() {
                Id = jobId,
                CertIdentifier = certIdentifier
            };
            WriteOnCache(certificateCache);
        }

        private static void WriteOnCache(CertificateCacheVO cert)
        {
            // A second update for the same job id within that window overwrites the same key, so a
            // read after both writes sees only the latest identifier.
            CacheHelper.WriteOnCache($"JobCertificateUpdated_{cert.Id}", cert, DateTime.Now.AddSeconds(15), false);
        }

        public static void UpdateCertificateDFe(long id, string certIdentifier)
        {
            CertificateCacheVO certificateCache = new CertificateCacheVO()
            {
                Id = id,
                CertIdentifier = certIdentifier
            };
            WriteOnCacheDFe(certificateCache);
        }

        private static void WriteOnCacheDFe(CertificateCacheVO cert)
        {
            CacheHelper.WriteOnCache($"DFeCertificateUpdated_{cert.Id}", cert, DateTime.Now.AddSeconds(15), false);
        }
    }
}
