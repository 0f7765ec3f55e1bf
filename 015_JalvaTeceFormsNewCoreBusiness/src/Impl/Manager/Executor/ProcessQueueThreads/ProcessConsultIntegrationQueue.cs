/*
 * Drains the consult-integration queue one processor per iteration, in a loop that checks only
 * InstanceIsAlive.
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
    public class ProcessConsultIntegrationQueue : AbstractProcessQueue {
        #region Constructors

        public ProcessConsultIntegrationQueue(AbstractExecutorManager processQueue)
            : base(processQueue) {
        }

        #endregion Constructors

        #region Methods

        public override void Start() {
            var log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);

            log.Debug("Iniciando execução da fila de processos de integração de consultas...");

            while (InstanceManager.InstanceIsAlive) {
                // A null result from Dequeue is tolerated: nothing runs and the loop polls again.
                if (_caller.QueueManager.ConsultIntegrationQueue.ExistProcess()) {
                    IProcessor processor = _caller.QueueManager.ConsultIntegrationQueue.Dequeue();

                    if (processor != null) {
                        // Each run gets its own session scope; the processor's work and the short
                        // pause after it both happen inside it.
                        using (SessionHelper.CreateSessionScope()) {
                            try {
                                processor.Process();
                            } catch (Exception ex) {
                                QueueHelper.LogException(processor, ex, log);
                            }
                            // A 10 ms pause separates consecutive processors even when the queue
                            // is full.
                            Thread.Sleep(10);
                        }
                    }
                } else {
                    _caller.QueueManager.ConsultIntegrationQueue.WriteIdleMessage(log);
                    // With nothing queued, the idle message is written and the thread sleeps 100
                    // ms.
                    Thread.Sleep(100);
                }
            }
        }

        #endregion Methods
    }
}
