/*
 * Drains the queue manager's own main queue, as opposed to its named sub-queues, one processor at
 * a time until the instance stops.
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
    public class ProcessQueue : AbstractProcessQueue {
        #region Constructors

        public ProcessQueue(AbstractExecutorManager processQueue)
            : base(processQueue) {
        }

        #endregion Constructors

        #region Methods

        public override void Start() {
            var log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);

            log.Debug("Iniciando execução da fila de processos de conversão e retorno...");

            while (InstanceManager.InstanceIsAlive) {
                if (_caller.QueueManager.ExistProcess()) {
                    // Here the session scope is opened before Dequeue, so a scope is created even
                    // when Dequeue returns null.
                    using (var session = SessionHelper.CreateSessionScope()) {
                        IProcessor processor = _caller.QueueManager.Dequeue();

                        if (processor != null) {
                            try {
                                processor.Process();
                            } catch (Exception ex) {
                                QueueHelper.LogException(processor, ex, log);
                            } finally {
                                Thread.Sleep(10);
                                session.Close();
                                session.Dispose();
                            }
                        }
                    }
                } else {
                    // With no work, the idle message is written and the queue is polled again in
                    // 100 ms.
                    _caller.QueueManager.WriteIdleMessage(log);
                    Thread.Sleep(100);
                }
            }
        }

        #endregion Methods
    }
}
