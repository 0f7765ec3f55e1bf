using System.Collections.Generic;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.Email;

namespace JalvaTec.eForms.Services.Business.B2BService {
    /// <summary>
    /// Groups the jobs that run through one email server; a new instance always starts with the job
    /// passed to the constructor.
    /// </summary>
    public class EmailServerJobs {
        /// <summary>
        /// Servidor de email
        /// </summary>
        public EmailServerVO Server { get; set; }
        /// <summary>
        /// Lista de jobs que devem ser executados utilizando o servidor de e-mail
        /// </summary>
        public List<TorrelioJobVO> JobList { get; set; }

        public EmailServerJobs(EmailServerVO server, TorrelioJobVO job) {
            Server = server;
            JobList = new List<TorrelioJobVO> { job };
        }

        public void AddJob(TorrelioJobVO job) {
            JobList.Add(job);
        }
    }
}
