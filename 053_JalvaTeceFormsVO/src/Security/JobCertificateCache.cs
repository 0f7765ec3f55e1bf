using System.Collections.Concurrent;

namespace JalvaTec.Security
{
    /// <summary>
    /// Certificate names changed while the service runs, by job id and by DFe configuration id.
    /// The certificates cache manager adds the changes it reads from the shared cache; the job and
    /// DFe configuration VOs read their certificate name through here, so a change applies without
    /// reloading them.
    /// </summary>
    public static class JobCertificateCache
    {
        private static readonly ConcurrentDictionary<long, string> _jobCertificates = new ConcurrentDictionary<long, string>();
        private static readonly ConcurrentDictionary<long, string> _dfeCertificates = new ConcurrentDictionary<long, string>();

        public static void Add(long jobId, string certificateName)
        {
            _jobCertificates[jobId] = certificateName;
        }

        public static void AddDFe(long dfeConfigId, string certificateName)
        {
            _dfeCertificates[dfeConfigId] = certificateName;
        }

        /// <summary>
        /// The job's changed certificate name, or the name it was loaded with when none changed.
        /// </summary>
        public static string GetJobCertificateName(long jobId, string certificateName)
        {
            string changed;
            return _jobCertificates.TryGetValue(jobId, out changed) ? changed : certificateName;
        }

        public static string GetJobCertificateNameDFe(long dfeConfigId, string certificateName)
        {
            string changed;
            return _dfeCertificates.TryGetValue(dfeConfigId, out changed) ? changed : certificateName;
        }
    }
}
