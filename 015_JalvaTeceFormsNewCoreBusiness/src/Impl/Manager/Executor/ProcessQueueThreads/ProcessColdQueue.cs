/*
 * Drains the executor's cold queue, into which EventsExecutorManager puts recovered
 * ProcessEventB2BCTe processors. It handles one processor at a time until the instance stops and
 * does not consult ExecutorIsAlive.
 */
using System;
using System.Threading;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Instance;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Abstract;
using JalvaTec.eForms.New.Core.Business.Impl.Util;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.Util.Log;

namespace JalvaTec.eForms.New.Core.Business.Impl.Manager.Executor.ProcessQueueThreads {
    public class ProcessColdQueue : AbstractProcessQueue {
        #region Constructors

        public ProcessColdQueue(AbstractExecutorManager processQueue)
            : base(processQueue) {
        }

        #endregion Constructors

        #region Methods

        public override void Start() {
            var log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);

            log.Debug("Iniciando execução da fila de processos Cold...");

            while (InstanceManager.InstanceIsAlive) {
                if (_caller.QueueManager.ColdQueue.ExistProcess()) {
                    IProcessor processor = _caller.QueueManager.ColdQueue.Dequeue();

                    // A null dequeue result is skipped and the queue is polled again at once.
                    if (processor != null) {
                        // The session scope wraps both the run and the 10 ms pause, so the session
                        // stays open during the pause.
                        using (SessionHelper.CreateSessionScope()) {
                            try {
                                processor.Process();
                            } catch (Exception ex) {
                                QueueHelper.LogException(processor, ex, log);
                            }
                            Thread.Sleep(10);
                        }
                    }
                } else {
                    // When the queue is empty, the idle message is logged and the queue is polled
                    // again after 100 ms.
                    _caller.QueueManager.ColdQueue.WriteIdleMessage(log);
                    Thread.Sleep(100);
                }
            }
        }

        #endregion Methods
    }
}
