/*
 * Runs a cancellation step for a queued process at most once every 30 seconds. Both the
 * wait-and-requeue path and the DatabaseException path use the CanInuQueue sub-queue of the DTO's
 * queue manager. A SEFAZConsultException is logged at debug level, and Process does not requeue
 * the processor in that case. Recovery marks the process as Error and logs any failure of that
 * update.
 */
using log4net;
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Exceptions;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Facade;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Pools.Services;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.Util.Log;
using System;
using System.Threading;

namespace JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract
{
    public abstract class AbstractNullifyProcessor : AbstractProcessor, INullifyProcessor
    {
        protected ILog _log = LogFactory.Instance.GetLogger(LogFactory.NullifyLog);
        protected IOutputConnectionHelper _outputConnectionHelper = null;
        protected IProcessorHelper _processorHelper = null;

        public AbstractNullifyProcessor(ProcessorDTO processor) : base(processor)
        {
            // Fills in the services pool and database facade from the Spring context when they are
            // still null, since Recovery and subclasses call through both.
            if (_servicesPool == null)
                _servicesPool = (IServicesPool)SpringContextManager.Instance.GetObject("ServicesPool");

            if (_databaseFacade == null)
                _databaseFacade = (IDatabaseAccessFacade)JalvaTec.eForms.New.SpringFactory.SpringContextManager.Instance.GetObject("DatabaseAccessFacade");
        }

        public override void Process()
        {
            try
            {
                TimeSpan elapsedTime = DateTime.Now.Subtract(_processorDTO.LastExecution);
                if (elapsedTime.TotalSeconds > 30)
                {
                    // Stamped before Nullify, so even a failed attempt waits another 30 seconds;
                    // the bool that Nullify returns is not used here.
                    _processorDTO.LastExecution = DateTime.Now;
                    this.Nullify();
                }
                else
                {
                    Thread.Sleep(10);
                    // Not yet due: the processor pauses 10 ms and goes back to CanInuQueue through
                    // plain Enqueue.
                    _processorDTO.QueueManager.CanInuQueue.Enqueue(this);
                }
            }
            catch (JalvaTec.eForms.VO.SEFAZConsultException ex)
            {
                _log.DebugFormat("Ocorreu um erro ao contactar o Webservice. Detalhes: {0}", ex.Message);
            }
            catch (DatabaseException ex)
            {
                ProcessorData.DBException = ex;
                ProcessorData.QueueManager.CanInuQueue.EnqueueOnTop(this);
            }
        }

        public override void Recovery(Exception ex)
        {
            try
            {
                // A failed cancellation process is set to Error so it is not picked up again.
                _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.SetProcessStatus(_processorDTO.ProcessID, ProcessStatusEnum.Error));
            }
            catch (Exception e)
            {
                // Failure to set the Error status is logged with the process ID and file name and
                // is not rethrown.
                string msg = string.Format("Erro no processo de recuperação do processo: {0} - documento: {1}", _processorDTO.ProcessID, _processorDTO.InputFileName);
                _log.Error(msg, e);
            }
        }

        public abstract bool Nullify();
    }
}
