using System.Collections.Concurrent;

namespace JalvaTec.Security
{
    /// <summary>
    /// Certificate identifiers changed at run time, by job id and by DFe configuration id
    /// (CertificatesCacheManager of 069 adds them); a job's stored certificate name is used until
    /// a change is known. JalvaTec.Security (038) has no such class; 053 and 069 call it too.
    /// </summary>
    public static class JobCertificateCache
    {
        private static readonly ConcurrentDictionary<long, string> _jobs = new ConcurrentDictionary<long, string>();
        private static readonly ConcurrentDictionary<long, string> _dfe = new ConcurrentDictionary<long, string>();

        public static void Add(long jobId, string certIdentifier)
        {
            _jobs[jobId] = certIdentifier;
        }

        public static void AddDFe(long dfeConfigId, string certIdentifier)
        {
            _dfe[dfeConfigId] = certIdentifier;
        }

        public static string GetJobCertificateName(long jobId, string storedName)
        {
            string updated;
            return _jobs.TryGetValue(jobId, out updated) ? updated : storedName;
        }

        public static string GetJobCertificateNameDFe(long dfeConfigId, string storedName)
        {
            string updated;
            return _dfe.TryGetValue(dfeConfigId, out updated) ? updated : storedName;
        }
    }
}
