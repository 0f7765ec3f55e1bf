/*
 * Polls the database every minute for processes awaiting adjustment on one executor. Each one is
 * marked InProcessing, that status is saved, and its pending processors are then created in the
 * given queue manager. The loop never ends: an exception in a pass is logged with its message
 * only, and the next pass runs after the sleep. Start uses the pool, database facade and processor
 * helper, which the constructor does not set, so they must be assigned before it runs.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using log4net;
using JalvaTec.eForms.DataServices.Export.Default;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Executor;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Facade;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Queues;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Pools.Services;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.ADE;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Batch;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Things;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Interfaces;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.Util.Log;

namespace JalvaTec.eForms.New.Core.Business.Impl.Manager.ProcessDistributor
{
    public class ConnectorProcessDistributor: IThreadManager
    {
        private IQueueManager _queueManager;
        private JobExecutorVO _executor;
        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);
        private IServicesPool _pool = null;
        private IDatabaseAccessFacade _databaseAccessFacade = null;
        private IProcessorHelper _processorHelper = null;


        public ConnectorProcessDistributor(IQueueManager queueManager, JobExecutorVO executor)
        {
            _queueManager = queueManager;
            _executor = executor;
        }

        public void Start()
        {
            while (true)
            {
                try
                {
                    List<ProcessVO> processes = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.GetAdjustPendingProcessByExecutor(_executor.Id));

                    foreach (ProcessVO processvo in processes)
                    {
                        processvo.ProcessStatus = JalvaTec.eForms.New.Core.Business.Model.Enum.ProcessStatusEnum.InProcessing;
  
                        // Only ProcessStatus is named as the property to update. Saving comes
                        // before processor creation, so if that creation throws, the process stays
                        // stored as InProcessing and the rest of the list waits for the next pass.
                        this._pool.ProcessService.UpdateById(processvo, 
                            processvo.GetPropertyInfo(() => processvo.ProcessStatus));

                        _processorHelper.CreatePendingProcessors(processvo, _queueManager, _log);
                    }
                }
                catch (System.Exception ex)
                {

                    _log.DebugFormat("Ocorreu uma exceção ao distribuir os processos do banco. Ex: {0}",ex.Message);

                }

                // 60000 ms, one minute between passes, also after a failed pass.
                Thread.Sleep(60000);
            }
        }

    }
}
