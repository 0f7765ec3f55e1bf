/*
 * Runs a background loop that fetches pending B2B directory processes and writes their files
 * through a SmartThreadPool. Each 20-second cycle asks the base AllowProcess whether to poll. If
 * it may, each pending process is marked InProcessing and queued to the pool. A worker resolves
 * the job, from the shared job list or the job service, and dispatches on ProcessorType to build
 * either a document or an event B2BDataVO for B2BHelper. Worker failures set the process to Error.
 * Loop failures are logged and the loop carries on.
 */
using Amib.Threading;
using JalvaTec.eFormsMessages;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business;
using JalvaTec.Services.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JalvaTec.Services.Business.LogDocument;
using System.Threading;

namespace JalvaTec.eForms.Services.Business.B2BService
{
    public class B2BDirectoryProcessor : AbstractB2BProcessor
    {
        private SmartThreadPool _directoryPool;
        private ITorrelioJobService _jobService;

        /// <summary>
        /// The base constructor runs first and sets up the log and the services; the pool is
        /// created last, so it exists before Process can be called.
        /// </summary>
        public B2BDirectoryProcessor() : base()
        {
            _jobService = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
            StartThreadPool();
        }

        /// <summary>
        /// Also invoked by the base RestartThreadPool, which replaces _directoryPool with a fresh
        /// pool of 1 to 10 workers and a 15000 ms idle timeout.
        /// </summary>
        protected override void StartThreadPool()
        {
            STPStartInfo threadPoolInfo = new STPStartInfo();
            threadPoolInfo.MaxWorkerThreads = 10;
            threadPoolInfo.MinWorkerThreads = 1;
            threadPoolInfo.IdleTimeout = 15000;
            threadPoolInfo.ThreadPoolName = "TD";

            _directoryPool = new SmartThreadPool(threadPoolInfo);

        }
        public void Process()
        {
            _log.DebugFormat("Iniciando thread para salvar arquivos em diretório...");

            // The loop runs on its own task and checks InstanceIsAlive only between cycles, so it
            // stops after the current cycle and its 20 s sleep once the flag turns false.
            Task.Factory.StartNew(() =>
            {
                while (B2BInstanceManager.InstanceIsAlive)
                {
                    try
                    {
                        if (this.AllowProcess(_directoryPool))
                        {
                            Queue<NewProcessVO> processs = _processService.GetPendingB2BDirectoryProcess();
                            _log.DebugFormat("Foram encontrados {0} processos pendentes de B2B em diretório", processs.Count);

                            while (processs.Any())
                            {
                                NewProcessVO process = processs.Dequeue();
                                // The status is changed on the polling thread before the work item
                                // is queued, so it is already InProcessing while the item waits in
                                // the pool.
                                _processService.SetProcessStatus(process.ProcessID, NewProcessStatus.InProcessing);

                                // The process variable is declared inside the while loop, so each
                                // queued lambda captures its own process, not the last one
                                // dequeued.
                                _directoryPool.QueueWorkItem(() =>
                                {
                                    try
                                    {
                                        _log.DebugFormat("Iniciando processamento de B2B em diretório para o documento {0}, processo {1}", process.DocumentKey, process.ProcessID);

                                        _log.Debug("Buscando Job para processamento...");
                                        // The shared JobList is tried first; the service lookup
                                        // runs only on a miss. If both give null, the next line
                                        // throws and the catch marks the process as Error.
                                        var job = B2BInstanceManager.JobList.FirstOrDefault(x => x.id == process.JobID)
                                                  ?? GetJobById(process.JobID);

                                        _log.DebugFormat("Job localizado: " + job.jobName + ".");


                                        // ProcessorType values other than the two directory kinds
                                        // fall through without any work or status change.
                                        switch (process.ProcessorType)
                                        {
                                            case ProcessorEnum.B2BDirectory:
                                                ProcessB2BDirectory(process, job);
                                                break;
                                            case ProcessorEnum.B2BEventDirectory:
                                                ProcessB2BEventDirectory(process, job);
                                                break;
                                        }

                                    }
                                    catch (Exception ex)
                                    {
                                        _log.ErrorFormat("Erro processando B2B em diretório para o documento {0}, processo {1} - Detalhes: {2}", process.DocumentKey, process.ProcessID, HelperXml.FormatExceptionMsg(ex));
                                        MessagesManager.InsertLogMessage(process.ProcessID, process.LogDocId, Messages.GenericMessage, StatusMessages.Erro);
                                        _processService.SetProcessStatus(process.ProcessID, NewProcessStatus.Error);
                                    }
                                });
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        _log.ErrorFormat("Erro na execução do B2B Service. Detalhes: {0}", HelperXml.FormatExceptionMsg(ex));
                    }

                    Thread.Sleep(20000);
                }
            });
        }
        /// <summary>
        /// Builds the document variant: the stored document, authorization XML and extra data are
        /// copied in, and ProcXML is produced by the helper from the XML and the return XML.
        /// </summary>
        private void ProcessB2BDirectory(NewProcessVO process, TorrelioJobVO job)
        {
            B2BDataVO b2BData = new B2BDataVO()
            {
                XML = process.Document,
                RetXML = process.AutXml,
                AdditionalDataXML = process.ExtraDoc,
                Job = job,
                DocumentKey = process.DocumentKey,
                ProcessId = process.ProcessID,
                LogDocId = process.LogDocId
            };

            b2BData.ProcXML = B2BHelper.GetXmlB2B(b2BData.XML, b2BData.RetXML, b2BData.Job.id, false);

            // Throws for jobs that are not TORRELIOEletronicJobVO. The helper lookup is used only
            // when the job has no email account.
            b2BData.EmailAccount = (((TORRELIOEletronicJobVO)b2BData.Job).B2BEmailAccount) ?? B2BHelper.GetB2BEmailAccount(b2BData.Job.id);
            b2BData.FileType = String.Empty;

            // Throws NullReferenceException if ExtraDoc is null; the PDF data is generated only
            // when this tag is present, otherwise only the files from CreateB2BFiles are written.
            if (b2BData.AdditionalDataXML.Contains("<B2BPDFDirectory>"))
            {
                B2BHelper.GenerateXmlDataForB2B(process, b2BData);
            }

            B2BHelper.CreateB2BFiles(b2BData);
        }

        /// <summary>
        /// Builds the event variant: the event XML comes from the helper using the cached output
        /// connection, and it is used both as XML and ProcXML.
        /// </summary>
        private void ProcessB2BEventDirectory(NewProcessVO process, TorrelioJobVO job)
        {
            var output = GetOutputConnection(process, job);
            B2BDataVO b2BData = new B2BDataVO()
            {
                Job = job,
                XML = B2BHelper.GetEventProcXml(process, job, output),
                AdditionalDataXML = process.ExtraDoc,
                DocumentKey = process.DocumentKey,
                ProcessId = process.ProcessID,
                LogDocId = process.LogDocId,
                IsEvent = true
            };
            b2BData.ProcXML = b2BData.XML;

            // True if the log document has either cancellation status, Cancelled or
            // CancelledOutOfDate.
            b2BData.HasCancelledStatus = _logDocumentService.HasStatus(
                                            process.LogDocId,
                                            new LogDocumentStatusEnum[]
                                            {
                                            LogDocumentStatusEnum.Cancelled,
                                            LogDocumentStatusEnum.CancelledOutOfDate
                                            });

            b2BData.EmailAccount = (((TORRELIOEletronicJobVO)b2BData.Job).B2BEmailAccount) ?? B2BHelper.GetB2BEmailAccount(b2BData.Job.id);

            b2BData.FileType = String.Empty;
            // The closed status is checked only for MDFe jobs; for other jobs HasClosedStatus
            // keeps its default.
            if (job is TorrelioMDFeJobVO)
                b2BData.HasClosedStatus = _logDocumentService.HasStatus(process.LogDocId, LogDocumentStatusEnum.Closed);

            B2BHelper.GenerateXmlDataForB2BEvent(process, b2BData);

            B2BHelper.CreateB2BFiles(b2BData);
        }
        /// <summary>
        /// Static, so GetJobById lookups are serialized across every instance of this class.
        /// </summary>
        static object _locker = new object();
        static List<TorrelioJobVO> _jobList = new List<TorrelioJobVO>();
        /// <summary>
        /// Returns the service result as is, possibly null, and does not add it to any job list, so
        /// each miss queries the service again.
        /// </summary>
        private TorrelioJobVO GetJobById(int jobId)
        {

            TorrelioJobVO vo;
            lock (_locker)
            {
                vo = _jobService.FindTorrelioJobByCode(jobId);
            }
            return vo;
        }
    }
}
