/*
 * Runs queued processors for one job on a dedicated thread that the constructor starts. Enqueue
 * and EnqueueOnTop add work under _lockObj, and Start removes items from the head one at a time,
 * so items added with EnqueueOnTop run next. Processing pauses while the database is offline and
 * ends once the entry manager instance is no longer alive.
 */
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Services.Manager;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.Threading;
using JalvaTec.eForms.Util;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.EntryManager;

namespace JalvaTec.eForms.Services.Business.EntryDocuments
{
    public class EntryJobProcessManager
    {
        private List<IProcessor> _jobProcessorsQueue = new List<IProcessor>();

        private object _lockObj = new object();

        private log4net.ILog _log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);

        /// <summary>
        /// Field initializers have already run, so the list and lock exist before Start reads them.
        /// The thread is named "TJ" plus the job id, for example "TJ42". As a foreground thread by
        /// default, it keeps the process alive until the Start loop ends.
        /// </summary>
        public EntryJobProcessManager(ProcessorVO processorVO)
        {
            Thread _processPackageListThread = new Thread(new ThreadStart(Start));
            _processPackageListThread.Priority = ThreadPriority.Normal;
            _processPackageListThread.Name = "TJ" + processorVO.TorrelioJob.id.ToString();
            _processPackageListThread.Start();
        }

        public void Enqueue(IProcessor processor)
        {
            try
            {
                lock (_lockObj)
                {
                    _jobProcessorsQueue.Add(processor);
                }

            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro enfilerando processo. Detalhes {0}", HelperXml.FormatExceptionMsg(ex));
            }
        }

        /// <summary>
        /// Inserting at index 0 makes this processor run before all queued ones.
        /// </summary>
        public void EnqueueOnTop(IProcessor processor)
        {
            try
            {
                lock (_lockObj)
                {
                    _jobProcessorsQueue.Insert(0, processor);
                }

            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro enfilerando processo. Detalhes {0}", HelperXml.FormatExceptionMsg(ex));
            }
        }

        private void Start()
        {
            // Verifica se o Entry Documents esta em execução
            while (EntryManager.EntryManager.InstanceIsAlive)
            {
                // While the database is offline the queue is left untouched and checked again
                // every 10 seconds.
                if (!DataBaseFailManager.DataBaseIsOnline)
                {
                    _log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                    Thread.Sleep(10000);
                    continue;
                }

                // Count is read without the lock. This works because this thread is the only one
                // that removes items, so a non-empty list stays non-empty until the locked
                // removal.
                if (_jobProcessorsQueue.Count > 0)
                {
                    IProcessor processor = null;
                    lock (_lockObj)
                    {
                        processor = _jobProcessorsQueue[0];
                        _jobProcessorsQueue.RemoveAt(0);
                    }

                    if (processor != null)
                    {
                        // Exceptions are logged and the loop moves on; the failed processor is not
                        // requeued.
                        try
                        {
                            processor.Process();

                            CheckProcessorExecution(processor);
                        }
                        catch (Processor.Core.EntryException entryEx)
                        {
                            HelperXml.LogException(processor, entryEx, _log, "Entry Documents Service");
                        }
                        catch (Exception err)
                        {
                            HelperXml.LogException(processor, err, _log, "Entry Documents Service");
                        }
                    }
                }
                else
                    Thread.Sleep(2000);
            }
        }

        /// <summary>
        /// A database exception recorded in the processor's data is passed to DataBaseFailManager.
        /// It is checked only after Process returns normally.
        /// </summary>
        private void CheckProcessorExecution(IProcessor processor)
        {
            if (processor.ProcessorData.DBException != null)
                DataBaseFailManager.Instance.AddNewException(processor);
        }
    }
}
