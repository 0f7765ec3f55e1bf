using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Services;
using JalvaTec.eForms.New.Core.Business.Model.VO.Executor;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.InputConnectors.Xml;
using JalvaTec.eForms.New.Core.Exceptions;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Job;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO;

namespace JalvaTec.eForms.New.Core.Business.Impl.Services.Job
{
    /// <summary>
    /// Service for TorrelioJobVO that adds job lookups and updates for the print-block state.
    /// </summary>
    public class JobServiceImpl : ServiceBase<TorrelioJobVO>, IJobService
    {

        public IJobDAO dao;

        public JobServiceImpl(IJobDAO jobDao)
            : base(jobDao)
        {
            this.dao = jobDao;
        }

        public List<TorrelioJobVO> GetTorrelioJob(JobExecutorVO JobExecutor)
        {
            // JobExecutor must not be null; its Id and IsEvent choose which jobs come back.
            return dao.GetTorrelioJobList(JobExecutor.Id, JobExecutor.IsEvent);
        }

        /// <summary>
        /// Recupera uma lista com as informaçoes de todos os simples Jobs da base de dados.
        /// </summary>
        /// <returns>List contendo as informações dos jobs.</returns>
        public List<SimpleJobVO> FindAllSimpleJobs()
        {
            return dao.FindAllSimpleJobs();
        }

        /// <summary>
        /// Recupera um job a partir do identificador da Inputconnection.
        /// </summary>
        /// <param name="inputConnectionId">Identificador da Inputconnection.</param>
        /// <returns>Job que atende os parametros da pesquisa</returns>
        public TorrelioJobVO FindTorrelioJobByInputConnectionId(long inputConnectionId)
        {
            return dao.FindTorrelioJobByInputConnectionId(inputConnectionId);
        }

        /// <summary>
        /// Recupera uma lista com os certificados já cadastrados para os jobs 
        /// </summary>
        /// <returns>uma lista  de certificados</returns>
        public List<string> FindAllCertificates()
        {
            return dao.FindAllCertificates();
        }

        /// <summary>
        /// Verifica se o Job possui JobExecutor (Event)
        /// </summary>
        /// <param name="jobId"></param>
        /// <returns></returns>
        public bool JobHasEventExecutor(long jobId)
        {
            return dao.JobHasEventExecutor(jobId);
        }

        /// <summary>
        /// Recupera os jobs de CT-e com bloqueio de impressão
        /// </summary>
        public List<BlockPrintJobVO> FindAllCTeBlockPrintJobs()
        {
            return dao.FindAllCTeBlockPrintJobs();
        }

        /// <summary>
        /// Atualiza os dados do job de bloqueio de impressão
        /// </summary>
        /// <param name="job"></param>
        public void UpdateBlockPrintJob(BlockPrintJobVO job)
        {
            // The cast throws InvalidCastException when the job with this id is not a
            // TorrelioEletronicJobVO, and a missing job fails on the property assignment.
            TorrelioEletronicJobVO entity = (TorrelioEletronicJobVO)GetById(job.JobId);
            entity.PrintStatus = job.PrintStatus;
            entity.BlockPrintFSDAAlert = job.BlockPrintFSDAAlert;
            // Only PrintStatus and BlockPrintFSDAAlert are copied from the block-print data; every
            // other field keeps the value just loaded.
            Update(entity);
        }


    }

}
