/*
 * Runs an abort step for a queued process at most once every 30 seconds. Process compares the
 * shared DTO's LastExecution with the clock. When enough time has passed it stamps LastExecution
 * and calls the subclass's Abort; otherwise it puts itself back on the queue. A DatabaseException
 * from that work is stored on ProcessorData, and the processor goes back through EnqueueOnTop.
 * Recovery marks the process as Error in the database.
 */
using log4net;
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Exceptions;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Pools.Services;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.Util.Log;
using System;
using System.Threading;

namespace JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract
{
    public abstract class AbstractAbortProcessor : AbstractProcessor, IAbortProcessor
    {
        protected ILog _log = LogFactory.Instance.GetLogger(LogFactory.Consult);

        #region Construtors

        public AbstractAbortProcessor(ProcessorDTO processor)
            : base(processor)
        {
        }

        #endregion

        #region IProcessor Members

        /// <summary>
        /// Principal método do processor, responsável por chamar o Abort da classe concreta
        /// </summary>
        public override void Process()
        {
            try
            {
                TimeSpan elapsedTime = DateTime.Now.Subtract(_processorDTO.LastExecution);
                // Example: 31 s since the last run passes (31 > 30) and Abort runs. Exactly 30 s
                // fails, because the test is strict.
                if (elapsedTime.TotalSeconds > 30)
                {
                    // LastExecution is stamped before Abort runs, so an attempt that throws still
                    // starts a fresh 30-second wait.
                    _processorDTO.LastExecution = DateTime.Now;
                    Abort();
                }
                else
                {
                    // A processor that is not yet due pauses 10 ms and then returns through plain
                    // Enqueue rather than EnqueueOnTop.
                    Thread.Sleep(10);
                    _processorDTO.QueueManager.Enqueue(this);
                }
            }
            catch (DatabaseException ex)
            {
                ProcessorData.DBException = ex;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
        }

        #endregion

        public void Recovery()
        {
            try
            {
                _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.SetProcessStatus(_processorDTO.ProcessID, ProcessStatusEnum.Error));
            }
            catch (Exception e)
            {
                // Any failure while setting the Error status is logged with the process ID and
                // input file name and is not rethrown.
                string msg = string.Format("Erro no processo de recuperação do processo: {0} - arquivo: {1}", _processorDTO.ProcessID, _processorDTO.InputFileName);
                _log.Error(msg, e);
            }
        }
        /// <summary>
        /// Método implementado pelas classes que estenderem essa classe
        /// </summary>
        public abstract void Abort();
    }
}
