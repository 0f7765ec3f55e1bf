/*
 * Wraps a process-batches DAO as a service. The base class receives the DAO for its generic
 * operations, and the one extra query, which fetches processes by lot, is passed straight through
 * to the same DAO instance.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Business.Services;
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Interfaces;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Process;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Process;
using JalvaTec.eForms.New.Core.Services;

namespace JalvaTec.eForms.New.Core.Business.Impl.Services.Process
{
    public class ProcessBatchesServiceImpl : ServiceBase<ProcessBatchesVO>, IProcessBatchesService
    {
        /// <summary>
        /// The same object handed to the base constructor, kept under its specific interface so the
        /// lot query can be called.
        /// </summary>
        private IProcessBatchesDAO dao; 

        public ProcessBatchesServiceImpl(IProcessBatchesDAO processBatchesDao) : base(processBatchesDao)
        {
            dao = processBatchesDao;
        }

        public List<ProcessVO> GetProcessByLot(long lotId)
        {
            return dao.GetProcessByLot(lotId);
        }
    }
}
