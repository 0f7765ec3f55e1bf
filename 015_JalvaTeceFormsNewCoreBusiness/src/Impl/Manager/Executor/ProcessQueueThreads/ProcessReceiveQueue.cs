/*
 * Drains the receive queue one processor at a time until the instance stops. Unlike the other
 * single-item loops, it does not pause between processors, and its idle wait is 1 s.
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
    public class ProcessReceiveQueue : AbstractProcessQueue {
        #region Constructors

        public ProcessReceiveQueue(AbstractExecutorManager processQueue)
            : base(processQueue) {
        }

        #endregion Constructors

        #region Methods

        public override void Start() {
            var log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);

            log.Debug("Iniciando execução da fila de processos de recepção...");

            while (InstanceManager.InstanceIsAlive) {
                if (_caller.QueueManager.ReceiveQueue.ExistProcess()) {
                    // The scope is created before Dequeue, so it exists even when the dequeued
                    // value is null and nothing runs.
                    using (var session = SessionHelper.CreateSessionScope()) {
                        IProcessor processor = _caller.QueueManager.ReceiveQueue.Dequeue();

                        if (processor != null) {
                            try {
                                processor.Process();
                            } catch (Exception ex) {
                                QueueHelper.LogException(processor, ex, log);
                            } finally {
                                session.Close();
                                session.Dispose();
                            }
                        }
                    }
                } else {
                    _caller.QueueManager.ReceiveQueue.WriteIdleMessage(log);
                    // The idle wait is 1000 ms, so a newly queued item can wait up to about a
                    // second before it is picked up.
                    Thread.Sleep(1000);
                }
            }
        }

        #endregion Methods
    }
}
