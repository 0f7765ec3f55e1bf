/*
 * Runs one background worker that drains per-connection queues of forms processing work. Callers
 * hand work to EnqueueProcessor, which files each ProcessorVO under its OutputConnection id in a
 * FormsLotQueue, all guarded by _lockDictionaryObject. The single instance starts the worker
 * thread on first access, and that thread runs Process. Process loops while the manager is alive,
 * pausing when the database is offline or nothing is queued. It executes every queue that reports
 * pending processors.
 */
using log4net;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Manager;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.Threading;

namespace JalvaTec.eForms.Services.Util
{
    public class FormsLotManager
    {
        #region Campos

        /// <summary>
        /// Created lazily under _lockObject so only one instance, and therefore only one worker
        /// thread, exists.
        /// </summary>
        private static FormsLotManager _instance;
        private static object _lockObject = new object();
        /// <summary>
        /// Guards _formsLotQueues, which callers of EnqueueProcessor and the worker thread both
        /// touch.
        /// </summary>
        private static object _lockDictionaryObject = new object();

        // Dicionario por ID.
        private IDictionary<int, FormsLotQueue> _formsLotQueues = new Dictionary<int, FormsLotQueue>();

        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.FormsLog);
        private Thread formsManager;

        #endregion

        #region Instancia

        /// <summary>
        /// Responsável por prover uma instância única de FormsLotManager.
        /// </summary>
        public static FormsLotManager Instance
        {
            get
            {
                lock (_lockObject)
                {
                    // The first call runs the constructor and so starts the worker; later calls
                    // return the same object.
                    return _instance ?? (_instance = new FormsLotManager());
                }
            }
        }

        private FormsLotManager()
        {
            // The thread keeps running Process until Manager.InstanceIsAlive turns false.
            formsManager = new Thread(Process);
            formsManager.Name = "GLF";
            formsManager.Start();
        }
        #endregion

        /// <summary>
        /// Adiciona o processamento forms na gerenciador de fila.
        /// </summary>
        /// <param name="formsProcessor">Processament que será adicionado na fila.</param>
        public void EnqueueProcessor(IProcessor formsProcessor)
        {
            // Passes on only the processor's ProcessorData, so both overloads share one queuing
            // path.
            EnqueueProcessor(formsProcessor.ProcessorData);
        }

        /// <summary>
        /// Adiciona o processamento forms na gerenciador de fila.
        /// </summary>
        /// <param name="formsProcessor">Processament que será adicionado na fila.</param>
        public void EnqueueProcessor(ProcessorVO formsProcessor)
        {
            this._log.DebugFormat(
                        "Adicionando processo ID {0} do documento {1} ao gerenciador de lotes Forms",
                        formsProcessor.ProcessID, formsProcessor.DocumentKey
                    );

            lock (_lockDictionaryObject)
            {
                FormsLotQueue formsLotQueues;

                // Caso não haja uma fila para o id, cria uma nova para o id.
                if (!this._formsLotQueues.TryGetValue(formsProcessor.OutputConnection.id, out formsLotQueues))
                {
                    formsLotQueues = new FormsLotQueue((FormConnectionVO)formsProcessor.OutputConnection);
                    this._formsLotQueues[formsProcessor.OutputConnection.id] = formsLotQueues;
                }

                formsLotQueues.AddFormsProcessor(formsProcessor);
            }
        }

        /// <summary>
        /// Processa a fila.
        /// </summary>
        private void Process()
        {
            bool NotFinished = true;
            List<int> idOcupations = new List<int>();

            while (JalvaTec.Services.Manager.Manager.InstanceIsAlive)
            {
                // While the database is unreachable the loop only waits, checking again every 10
                // seconds.
                if (!DataBaseFailManager.DataBaseIsOnline)
                {
                    _log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                    Thread.Sleep(10000);
                    continue;
                }

                if (this._formsLotQueues.Count == 0)
                {
                    Thread.Sleep(1000);
                    continue;
                }

                NotFinished = true;
                //Adicionando todos os ids de Ocupação
                idOcupations = new List<int>();
                try
                {
                    // Copies the keys under the lock so the foreach below is not disturbed when
                    // EnqueueProcessor adds a new id meanwhile.
                    lock (_lockDictionaryObject)
                    { idOcupations.AddRange(this._formsLotQueues.Keys); }
                }
                catch (Exception ex)
                {
                    uUtil.WriteLogOnEventViewer("Erro adicionando ids dos processors - FormsLotManager - Erro: ", ex.Message);
                    throw ex;
                }

                foreach (int idOcupation in idOcupations)
                {
                    FormsLotQueue formsLotQueue;
                    lock (_lockDictionaryObject)
                    { formsLotQueue = this._formsLotQueues[idOcupation]; }

                    if (formsLotQueue.HasProcessors())
                    {
                        formsLotQueue.Execute();
                        NotFinished = false;
                    }
                }

                // NotFinished stays true only when no queue had processors. For example, three
                // empty queues cause a 5-second pause, while any executed queue makes the loop
                // restart at once.
                if (NotFinished) Thread.Sleep(5000);
            }
        }
    }
}
