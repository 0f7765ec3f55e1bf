/*
 * Drains the RetRec queue one processor at a time until the instance stops, with a 30 s idle wait
 * between empty checks.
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
    public class ProcessRetRecQueue : AbstractProcessQueue {
        #region Constructors

        public ProcessRetRecQueue(AbstractExecutorManager processQueue)
            : base(processQueue) {
        }

        #endregion Constructors

        #region Methods

        public override void Start() {
            var log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);

            log.Debug("Iniciando execução da fila de processos de retorno da recepção em processamento a mais de 3 minutos e com lotes não localizados...");

            while (InstanceManager.InstanceIsAlive) {
                if (_caller.QueueManager.RetRecQueue.ExistProcess()) {
                    IProcessor processor = _caller.QueueManager.RetRecQueue.Dequeue();

                    // Unlike the other queue loops, this one opens no session scope around
                    // Process.
                    if (processor != null) {
                        try {
                            processor.Process();
                        } catch (Exception ex) {
                            QueueHelper.LogException(processor, ex, log);
                        }
                        // After each processor the thread pauses 10 ms, then checks the queue
                        // again immediately.
                        Thread.Sleep(10);
                    }
                } else {
                    _caller.QueueManager.RetRecQueue.WriteIdleMessage(log);
                    // When the queue is empty the thread sleeps 30 s, so items arriving during
                    // that time may wait up to that long.
                    Thread.Sleep(30000);
                }
            }
        }

        #endregion Methods
    }
}
