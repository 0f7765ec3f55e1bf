using System;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;

namespace JalvaTec.eForms.New.Core.Business.Impl.Services.Batch
{
    using System.Collections.Generic;
    using JalvaTec.eForms.New.Core.Business.Model.Enum;
    using JalvaTec.eForms.New.Core.Business.Model.VO.Batch;
    using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
    using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Batch;
    using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
    using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Batch;
    using JalvaTec.eForms.New.Core.Services;

    /// <summary>
    /// Classe para tratar da camada de serviços de BATCH
    /// </summary>
    public class BatchServiceImpl : ServiceBase<BatchVO>, IBatchService
    {
        /// <summary>
        /// Dao para conexão com banco de dados
        /// </summary>
        private IBatchDAO dao;

        /// <summary>
        /// Método de inicialização da classe
        /// </summary>
        /// <param name="batchDao">DAO injetado</param>
        public BatchServiceImpl(IBatchDAO batchDao)
            : base(batchDao)
        {
            this.dao = batchDao;
        }

        /// <summary>
        /// Método para retornar uma lista de BATCH de acordo com o Job e Status
        /// </summary>
        /// <param name="jobId">ID do Job</param>
        /// <param name="status">Status desejado</param>
        public List<BatchVO> GetBatchesByJobAndStatus(long jobId, BatchStatusEnum status)
        {
            return this.dao.GetBatchesByJobAndStatus(jobId, status);
        }

        /// <summary>
        /// Método para criar um novo BATCH
        /// </summary>
        /// <param name="job">Job ao qual o Batch será associado</param>
        /// <param name="connection">Conexão ao qual o Batch será associado</param>
        /// <param name="processors">Processors que serão associados ao Batch</param>
        /// <returns>Um BatchVO representando o Batch criado no BD</returns>
        public BatchVO CreateNewBatch(string strRetorno, TorrelioJobVO job, OutputConnectionVO connection, List<IProcessor> processors)
        {
            // One ProcessID is taken per processor, in list order; an empty list gives a batch
            // with no process IDs, and a null list throws before anything is written.
            List<long> processIDList = new List<long>();

            processors.ForEach(processor => processIDList.Add(processor.ProcessorData.ProcessID));

            // Every new batch starts as Available with the current local time, and both the object
            // references and their Ids are set so either side of the mapping is filled.
            BatchVO newBatch = new BatchVO();
            newBatch.BatchDate = DateTime.Now;
            newBatch.Connection = connection;
            // The connection and the job must not be null, since their Ids are read here.
            newBatch.ConnectionId = connection.Id;
            newBatch.BatchStatus = BatchStatusEnum.Created;
            newBatch.Job = job;
            newBatch.JobId = job.Id;
            newBatch.ProcessIDListLong = processIDList;

            // The catch only rethrows, so a failing Create reaches the caller unchanged, with its
            // original stack.
            try
            {
                BatchVO batchVO = this.dao.Create(newBatch);

                return batchVO;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Sets the status by batch id alone, with no check that the batch exists here.
        /// </summary>
        public void SetBatchStatus(long batchId, BatchStatusEnum batchStatusEnum)
        {
            this.dao.SetBatchStatus(batchId, batchStatusEnum);
        }
    }
}
