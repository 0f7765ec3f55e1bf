/*
 * Reads and updates job records through NHibernate, using the CurrentSession that DaoBase
 * supplies. Each finder builds a LINQ query against that session, and the query reaches the
 * database only when ToList, FirstOrDefault or Any runs. The kind-specific finders delegate to one
 * private helper that filters on the job kind enum. Other methods query the CTe or electronic job
 * subclasses directly so they can read properties that only those subclasses have. The block-print
 * methods pair up: one projects print state into BlockPrintJobVO objects, and the other writes two
 * of those fields back with an HQL bulk update.
 */
using NHibernate;
using NHibernate.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using JalvaTec.eForms.New.Core.DAO;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.GeneralFilter;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Job;

namespace JalvaTec.eForms.New.Core.Business.NHibernate.DAO.Job
{
    public class JobDAOImpl : DaoBase<TorrelioJobVO>, IJobDAO
    {
        /// <summary>
        /// Overrides the base lookup with a session LINQ query; FirstOrDefault yields null rather
        /// than throwing when no job has this id.
        /// </summary>
        public override TorrelioJobVO GetById(long id)
        {
            var query = CurrentSession.Query<TorrelioJobVO>().Where(job => job.Id == id && job.Id == id);

            return query.FirstOrDefault();
        }

        /// <summary>
        /// Matches both the job id and its executor's id, so the list is empty when the job exists
        /// but runs under a different executor.
        /// </summary>
        public List<TorrelioJobVO> GetTorrelioJob(long id, Int32 threadid, bool events)
        {
            var query = CurrentSession.Query<TorrelioJobVO>().Where(job => job.Id == id && job.Executor.Id == threadid);

            return query.ToList();
        }

        /// <summary>
        /// Filtering on job.Executor.Id compares the executor key, so jobs with no executor never
        /// match.
        /// </summary>
        public List<TorrelioJobVO> GetTorrelioJobList(long executorId, bool events)
        {
            var query = CurrentSession.Query<TorrelioJobVO>().Where(job => job.Executor.Id == executorId);

            return query.ToList();
        }

        public List<TorrelioJobVO> FindAllNfeJobs()
        {
            return this.FindAllJobsByKind(TorrelioJobTypeEnum.NFe);
        }

        /// <summary>
        /// Queries the CTe subclass itself rather than filtering by kind, so results come back
        /// typed as TorrelioCteJobVO.
        /// </summary>
        public List<TorrelioCteJobVO> FindAllCteJobs()
        {
            var query = from job in CurrentSession.Query<TorrelioCteJobVO>()
                        select job;
            return query.ToList();
        }

        public List<TorrelioJobVO> FindAllMDFeJobs()
        {
            return this.FindAllJobsByKind(TorrelioJobTypeEnum.MDFe);
        }

        public List<TorrelioJobVO> FindAllFormsJobs()
        {
            return this.FindAllJobsByKind(TorrelioJobTypeEnum.Forms);
        }

        public List<TorrelioJobVO> FindAllDPSJobs()
        {
            return this.FindAllJobsByKind(TorrelioJobTypeEnum.DPS);
        }

        public List<TorrelioJobVO> FindAllFPSJobs()
        {
            return this.FindAllJobsByKind(TorrelioJobTypeEnum.FPS);
        }

        public List<TorrelioJobVO> FindAllFilterJobs()
        {
            return this.FindAllJobsByKind(TorrelioJobTypeEnum.Filter);
        }

        public List<TorrelioJobVO> FindAllEntryJobs()
        {
            return this.FindAllJobsByKind(TorrelioJobTypeEnum.Entry);
        }

        /// <summary>
        /// The kind comparison is translated into the SQL filter, so only rows of the requested
        /// kind are loaded.
        /// </summary>
        private List<TorrelioJobVO> FindAllJobsByKind(TorrelioJobTypeEnum type)
        {
            var query = CurrentSession.Query<TorrelioJobVO>().Where(job => job.Kind == type);
            return query.ToList();
        }

        public List<SimpleJobVO> FindAllSimpleJobs()
        {
            // SimpleJobVO is queried as its own mapped type and limited to the CTe and NFe kinds.
            var query = CurrentSession.Query<SimpleJobVO>().Where(job => job.Kind == TorrelioJobTypeEnum.CTe || job.Kind == TorrelioJobTypeEnum.NFe);
            return query.ToList();
        }

        public TorrelioJobVO FindTorrelioJobByInputConnectionId(long inputConnectionId)
        {
            // The first transport job of that input connection is returned, or null if none.
            var query = CurrentSession.Query<TorrelioJobVO>().Where(job => job.Kind == TorrelioJobTypeEnum.CTe && job.InputConnection.Id == inputConnectionId);

            return query.FirstOrDefault();
        }

        public TorrelioJobVO FindTorrelioJobByJobKey(string jobKey)
        {
            // Uses an exact key match; if several jobs share a key, whichever row the database
            // returns first is taken.
            var query = CurrentSession.Query<TorrelioJobVO>().Where(job => job.JobKey == jobKey);

            return query.FirstOrDefault();
        }

        public bool ExistsNFeOrCTeJobWithAutomaticContingencyDocGen()
        {
            // Returns true when any job has both the send and return contingency automation flags
            // set in its configuration object. Any stops at the first match, so no jobs are
            // materialised.
            var query = CurrentSession.Query<TorrelioJobVO>().Where(job => job.JobConfigXmlObject.Fields.AutomateContingencyDocumentsGenerationSendSVC &&
                job.JobConfigXmlObject.Fields.AutomateContingencyDocumentsGenerationReturnSVC);

            return query.Any();
        }
        public List<TorrelioJobVO> FindAllNFeCTeAndMDFeJobByInputConnectionId(int inputConnectionId)
        {
            // The parentheses group the three kinds so that the connection filter applies to all
            // of them. For example, an NFe job on connection 7 is returned only when 7 is passed.
            var query = CurrentSession.Query<TorrelioJobVO>().Where(job => (job.Kind == TorrelioJobTypeEnum.NFe
                || job.Kind == TorrelioJobTypeEnum.CTe || job.Kind == TorrelioJobTypeEnum.MDFe)
                && job.InputConnection.Id == inputConnectionId);

            return query.ToList();
        }

        public List<string> FindAllCertificates()
        {
            // Projects only the certificate name of each electronic job, with no Distinct, so a
            // name shared by two jobs appears twice.
            var query = from job in CurrentSession.Query<TorrelioEletronicJobVO>()
                        select job.CertficateName;

            return query.ToList();
        }

        public DataSet FindJobIdsAndCertificates()
        {
            // Builds an anonymous id and certificate projection and hands it to the As extension,
            // whose result is returned as the DataSet.
            var query = from job in CurrentSession.Query<TorrelioEletronicJobVO>()
                        select new { Id = job.Id, CertficateName = job.CertficateName };

            return query.As<DataSet>();
        }

        public SimpleJobVO FindSimpleJobById(int id)
        {
            // A job with no integration or executor leaves that id at 0.
            var query = from job in CurrentSession.Query<TorrelioEletronicJobVO>()
                        where job.Id == id
                        select new
                        {
                            // The nullable casts let jobs without an integration or executor still
                            // be projected, instead of failing on a missing key.
                            Id = job.Id,
                            JobName = job.JobName,
                            FileIntegration = job.FileIntegration,
                            integrationId = (long?)job.Integration.Id,
                            Kind = job.Kind,
                            executorId = (long?)job.Executor.Id
                        };

            return query.As<SimpleJobVO>();
        }

        public TorrelioJobVO FindTorrelioJobById(int id)
        {
            var query = CurrentSession.Query<TorrelioJobVO>().Where(job => job.Id == id);

            return query.FirstOrDefault();
        }

        public bool JobHasEventExecutor(long jobId)
        {
            // Restricted to the CTe subclass, which carries EventExecutor. Returns false when the
            // id is unknown, belongs to another kind, or has no event executor.
            var query = CurrentSession.Query<TorrelioCteJobVO>().Where(job => job.Id == jobId && job.EventExecutor != null);

            return query.Any();
        }

        public List<BlockPrintJobVO> FindAllCTeBlockPrintJobs()
        {
            // Projects only CTe jobs that have an executor and BlockPrintFSDA enabled. JobType is
            // set as a constant because the source set is already CTe jobs.
            var query = from job in CurrentSession.Query<TorrelioCteJobVO>()
                        where job.Executor != null && job.BlockPrintFSDA
                        select new BlockPrintJobVO()
                        {
                            JobId = job.Id,
                            JobName = job.JobName,
                            JobType = TorrelioJobTypeEnum.CTe,
                            BlockPrintFSDA = job.BlockPrintFSDA,
                            PrintStatus = job.PrintStatus,
                            BlockPrintFSDAAlert = job.BlockPrintFSDAAlert,
                            OutputConnection = job.TorrelioLinkComponent.OutputConnection
                        };

            return query.ToList();
        }

        public void UpdateBlockPrintJob(BlockPrintJobVO job)
        {
            // The HQL bulk update runs directly in the database and writes only PrintStatus and
            // BlockPrintFSDAAlert for the row whose Id equals JobId. Entities already loaded in
            // the session are not refreshed by it.
            CurrentSession.CreateQuery(@"update TorrelioEletronicJobVO set PrintStatus = :PrintStatus, BlockPrintFSDAAlert = :BlockPrintFSDAAlert where Id = :Id")
                .SetParameter(@"PrintStatus", job.PrintStatus)
                .SetParameter(@"BlockPrintFSDAAlert", job.BlockPrintFSDAAlert)
                .SetParameter(@"Id", job.JobId)
                .ExecuteUpdate();
        }
    }
}
