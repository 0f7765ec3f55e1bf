/*
 * Drains the executor's CAN-INU queue one processor at a time until the instance stops; the loop
 * checks only InstanceIsAlive.
 */
using System;
using System.Threading;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Instance;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Abstract;
using JalvaTec.eForms.New.Core.Business.Impl.Util;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.Util.Log;

namespace JalvaTec.eForms.New.Core.Business.Impl.Manager.Executor.ProcessQueueThreads {
    internal class ProcessCanInuQueue : AbstractProcessQueue {
        #region Constructors

        public ProcessCanInuQueue(AbstractExecutorManager processQueue)
            : base(processQueue) {
        }

        #endregion Constructors

        #region Methods

        public override void Start() {
            var log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);

            log.Debug("Iniciando execução da fila de processos CAN-INU...");

            while (InstanceManager.InstanceIsAlive) {
                // A null from Dequeue is skipped without pausing, and the queue is checked again.
                if (_caller.QueueManager.CanInuQueue.ExistProcess()) {
                    IProcessor processor = _caller.QueueManager.CanInuQueue.Dequeue();

                    if (processor != null) {
                        // Each processor runs inside its own session scope, which is disposed when
                        // the block ends.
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
                    // When the queue is empty, it writes its idle message and the thread waits 100
                    // ms before checking again.
                    _caller.QueueManager.CanInuQueue.WriteIdleMessage(log);
                    Thread.Sleep(100);
                }
            }
        }

        #endregion Methods
    }
}
