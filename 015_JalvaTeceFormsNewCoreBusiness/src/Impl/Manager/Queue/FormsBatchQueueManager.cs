/*
 * Runs the forms batch thread and keeps one FormsBatchQueue per output connection id.
 * EnqueueProcessor adds each document to the queue for its connection, creating that queue if
 * needed. Start loops on the thread registered as GLF, runs Execute on each queue that has work,
 * and then removes queues that allow removal. When every queue has been removed, Start unregisters
 * GLF, which ends its own loop, and InstanceManager.AddProcess calls CreateThread for GLF on the
 * next forms batch processor. Both paths share the dictionary under _lockDictionaryObject.
 */
using log4net;
using JalvaTec.Util.Log;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.ServiceThreads;
using JalvaTec.eForms.New.Core.Business.Impl.VO.Document;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Queues;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace JalvaTec.eForms.New.Core.Business.Impl.Manager.Queue
{
    public class FormsBatchQueueManager : IFormsBatchQueueManager, IThreadManager
    {
        private IDictionary<long, FormsBatchQueue> _formsBatchQueues = new Dictionary<long, FormsBatchQueue>();
        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.FormsLog);
        #region Implementação de IThreadManager
        private static object _lockObject = new object();
        private static object _lockDictionaryObject = new object();

        public void Start()
        {
            // The loop ends when GLF is no longer reported alive or the instance is stopping.
            while (ConnectorServiceThreadManager.Instance.ThreadIsAlive("GLF") && Instance.InstanceManager.InstanceIsAlive)
            {
                // With no queues yet, the loop waits one second and checks again.
                if (_formsBatchQueues.Count == 0)
                {
                    Thread.Sleep(1000);
                    continue;
                }

                bool noProcessors = true;

                // O Parallel foreach estoura bug de dupla referência, porque outras threads estão alterando os valores da lista de filas.
                long[] formsConectionsIds = null;

                lock (_lockDictionaryObject)
                {
                    // Keys are copied under the lock, so EnqueueProcessor can add connections
                    // while the queues are being run.
                    formsConectionsIds = new long[_formsBatchQueues.Keys.Count];
                    _formsBatchQueues.Keys.CopyTo(formsConectionsIds, 0);
                }

                for (int index = 0; index < formsConectionsIds.Length; index++)
                {

                    int formsConectionId = (int)formsConectionsIds[index];
                    // Read under the lock; this loop is the only place that removes queues, so
                    // the key still exists here.
                    FormsBatchQueue batchQueue;
                    lock (_lockDictionaryObject)
                    {
                        batchQueue = _formsBatchQueues[formsConectionId];
                    }

                    // Only queues holding a pending document or a lot are run, and Execute may
                    // still return without sending while the batch timeout has not passed.
                    if (batchQueue.HasProcessors())
                    {
                        batchQueue.Execute();

                        noProcessors = false;
                    }
                }

                // When no queue had work, the loop waits 5 seconds before the next round.
                if (noProcessors)
                    Thread.Sleep(5000);

                // Limpa filas ociosas
                bool allQueuesEmpty = true;

                List<long> formsConectionsIdsList;

                lock (_lockDictionaryObject)
                {
                    formsConectionsIdsList = new List<long>(_formsBatchQueues.Keys);

                    foreach (int formsConectionId in formsConectionsIdsList)
                    {
                        // A queue is removed once it holds nothing and its last successful lot, or
                        // its creation, is at least 300 seconds old.
                        if (_formsBatchQueues[formsConectionId].AllowRemoveQueue())
                            _formsBatchQueues.Remove(formsConectionId);
                        else
                            allQueuesEmpty = false;
                    }

                    Thread.Sleep(10);

                    // allQueuesEmpty stays true only if every queue in this round was removed;
                    // unregistering GLF makes the loop condition false on the next check.
                    if (allQueuesEmpty)
                        ConnectorServiceThreadManager.Instance.RemoveThread("GLF");
                }
            }
        }

        public void EnqueueProcessor(IProcessor formsProcessor)
        {
            EnqueueProcessor(formsProcessor.ProcessorData);
        }

        /// <summary>
        /// Lookup, creation and add all happen under the dictionary lock, so the cleanup in Start
        /// cannot remove a queue between finding it and adding to it; a new queue casts
        /// OutputConnection to FormConnectionVO.
        /// </summary>
        public void EnqueueProcessor(IProcessorDTO formsProcessor)
        {
            _log.DebugFormat("Adicionando processo ID {0} do documento {1} ao gerenciador de lotes Forms", formsProcessor.ProcessID, formsProcessor.DocumentKey);

            lock (_lockDictionaryObject)
            {
                FormsBatchQueue batchQueue;
                if (!_formsBatchQueues.TryGetValue(formsProcessor.OutputConnection.Id, out batchQueue))
                {
                    batchQueue = new FormsBatchQueue((FormConnectionVO)formsProcessor.OutputConnection);

                    _formsBatchQueues[formsProcessor.OutputConnection.Id] = batchQueue;
                }

                batchQueue.AddFormsProcessor(formsProcessor);
            }
        }
        #endregion
    }
}
