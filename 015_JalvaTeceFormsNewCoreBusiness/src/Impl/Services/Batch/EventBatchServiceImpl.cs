namespace JalvaTec.eForms.New.Core.Business.Impl.Services.Batch
{
    using System.Collections.Generic;
    using JalvaTec.eForms.New.Core.Business.Model.Enum;
    using JalvaTec.eForms.New.Core.Business.Model.VO.Batch;
    using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
    using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
    using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Batch;
    using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
    using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Batch;
    using JalvaTec.eForms.New.Core.Services;
    using NHibernate;

    /// <summary>
    /// Classe para tratar da camada de serviços de BATCH
    /// </summary>
    public class EventBatchServiceImpl : ServiceBase<EventBatchVO>, IEventBatchService
    {
        /// <summary>
        /// Dao para conexão com banco de dados
        /// </summary>
        private IEventBatchDAO dao;

        /// <summary>
        /// Método de inicialização da classe
        /// </summary>
        /// <param name="eventBatchDao">DAO injetado</param>
        public EventBatchServiceImpl(IEventBatchDAO eventBatchDao)
            : base(eventBatchDao)
        {
            // Kept as the typed DAO because the event-batch query is not part of the base service.
            this.dao = eventBatchDao;
        }

        /// <summary>
        /// Método para retornar uma lista de BATCH de acordo com o Job e Status
        /// </summary>
        /// <param name="jobId">ID do Job</param>
        /// <param name="status">Status desejado</param>
        public List<EventBatchVO> GetEventsBatchesByJobAndStatus(long jobId, BatchStatusEnum status)
        {
            return this.dao.GetEventsBatchesByJobAndStatus(jobId, status);
        }
    }
}
