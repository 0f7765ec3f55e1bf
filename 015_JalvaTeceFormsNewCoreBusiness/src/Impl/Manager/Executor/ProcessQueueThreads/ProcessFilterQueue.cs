/*
 * Drains the filter queue in batches. Each iteration takes a batch limited to 50 processors and
 * runs them concurrently with Parallel.ForEach, bounded by the parallelism from
 * MultiThreadingHelper.GetFilterParallelism. A batch completes before the queue is checked again,
 * and the loop ends when the instance stops.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Instance;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Abstract;
using JalvaTec.eForms.New.Core.Business.Impl.Util;
using JalvaTec.eForms.New.Core.Exceptions;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.Util.Log;

namespace JalvaTec.eForms.New.Core.Business.Impl.Manager.Executor.ProcessQueueThreads {
    public class ProcessFilterQueue : AbstractProcessQueue {
        #region Constructors

        public ProcessFilterQueue(AbstractExecutorManager processQueue)
            : base(processQueue) {
        }

        #endregion Constructors

        public override void Start() {
            var log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);
            // The options are read once here and stay fixed for the life of this loop.
            _parallelismOptions = MultiThreadingHelper.GetFilterParallelism();

            log.Debug($"Paralelismo setado para a fila de processos de filtro : {_parallelismOptions.MaxDegreeOfParallelism}");

            while (InstanceManager.InstanceIsAlive) {
                if (_caller.QueueManager.FilterQueue.ExistProcess()) {

                    var processorList = _caller.QueueManager.FilterQueue.DequeueTop(50);

                    Parallel.ForEach(processorList, _parallelismOptions, (processor) => {
                        // Each parallel item opens its own session scope, so each concurrent
                        // processor gets a separate scope.
                        using (var session = SessionHelper.CreateSessionScope()) {
                            try {
                                processor.Process();
                            } catch (JalvaTec.Services.Business.Processor.Core.ConnectorException ex) {
                                QueueHelper.LogException(processor, ex, log);
                            } catch (Exception ex) {
                                QueueHelper.LogException(processor, ex, log);
                            } finally {
                                session.Close();
                                Thread.Sleep(10);
                            }
                        }
                    });
                } else {
                    // When the queue is empty, the idle message is written and the thread waits
                    // 100 ms.
                    _caller.QueueManager.FilterQueue.WriteIdleMessage(log);
                    Thread.Sleep(100);
                }
            }
        }
    }
}
