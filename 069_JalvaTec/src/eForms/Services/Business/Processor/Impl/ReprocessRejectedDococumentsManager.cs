/*
 * Runs a low-priority background loop that, every five minutes while the application is alive,
 * collects rejected documents for each registered executor and puts them back into processing.
 * Candidates come from two lists: legacy rejections, which include cancellation rejections and are
 * queried with the configured interval, attempt count and rejection codes, and new-document
 * rejections, which are queried by executor alone. Each candidate is matched to a job of its
 * executor thread. AddProcessToQueue then builds a processor, resets the document and process
 * statuses and hands the processor to Manager. Nothing polls until Start is called; the
 * constructor only resolves services.
 */
using log4net;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Config;
using JalvaTec.Services.DAO.Core;
using JalvaTec.Services.Manager;
using JalvaTec.Util.Log;
using System;
using System.Threading;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using System.Linq;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Cache.OutDocuments;
using JalvaTec.eForms.VO.Job;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    public class ReprocessRejectedDococumentsManager
    {
        #region Properties

        ILogDocumentService _logDocumentService;
        IProcessService _processService;
        IConfigService _configService;
        ILog _log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);
        Thread _reprocessThread;
        #endregion

        #region Constructors

        public ReprocessRejectedDococumentsManager()
        {
            // Services are resolved by key and cast. A service of another type fails here with
            // InvalidCastException, at construction rather than inside the thread.
            _logDocumentService = (ILogDocumentService)ServiceFactory.Instance.Factory.GetService(ServiceConst.LogDocument);
            _processService = (IProcessService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Process);
            _configService = (IConfigService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Config);
        }

        #endregion

        #region Public Methods

        public void Start()
        {
            _reprocessThread = new Thread(ReprocessRejectedDocuments);
            // As a background thread it never keeps the process from exiting. The loop has no stop
            // signal other than Manager.InstanceIsAlive.
            _reprocessThread.IsBackground = true;
            _reprocessThread.Name = "TRRD";
            _reprocessThread.Priority = ThreadPriority.Lowest;
            _reprocessThread.Start();
        }

        #endregion

        #region Private Methods

        public void ReprocessRejectedDocuments()
        {
            // Configuration is read once, when the thread starts. If it is missing, disabled or
            // has a blank OutputCStatReject, the method returns and the thread ends without ever
            // polling.
            ConfigAutomaticReprocessingVO cfgReprocessRejectedDocumentsVO = _configService.GetConfig<ConfigAutomaticReprocessingVO>(ParametersType.ParametersAutomaticReprocessing);
            if (cfgReprocessRejectedDocumentsVO != null && cfgReprocessRejectedDocumentsVO.AutReprocessRejectedDoc && !string.IsNullOrWhiteSpace(cfgReprocessRejectedDocumentsVO.OutputCStatReject))
            {
                // The flag is checked only between passes, so after it turns false the thread may
                // still sleep up to five minutes before leaving.
                while (Manager.InstanceIsAlive) //somente enquanto aplicação estiver ativa
                {
                    try
                    {
                        _log.Debug("Verificando documentos rejeitados para reprocessamento automatico...");

                        //Iterar aqui todos os executers cadastrados
                        foreach (ThreadJob thread in OutCacheManager.Instance.AllExecutorsThreads.Values)
                        {
                            // Both legacy queries receive the same interval, attempt limit and
                            // trimmed OutputCStatReject, and their results are merged into one
                            // list for this executor.
                            List<NewProcessVO> processListLegado = _processService.GetProcessRejectedForAutomaticReprocess((long)thread.ExecuterID, cfgReprocessRejectedDocumentsVO.TimeBetweenAttempts, cfgReprocessRejectedDocumentsVO.NumberOfAttempts, cfgReprocessRejectedDocumentsVO.OutputCStatReject.Trim());
                            processListLegado.AddRange(_processService.GetProcessCancelRejectedForAutomaticReprocess(thread.ExecuterID, cfgReprocessRejectedDocumentsVO.TimeBetweenAttempts, cfgReprocessRejectedDocumentsVO.NumberOfAttempts, cfgReprocessRejectedDocumentsVO.OutputCStatReject.Trim()));

                            // This overload takes only the executor ID, so the configured
                            // interval, attempt count and rejection codes are not passed for new
                            // documents.
                            List<NewProcessVO> processIdsNewDocuments = _processService.GetProcessRejectedForAutomaticReprocess((long)thread.ExecuterID);

                            _log.DebugFormat("Foram encontrados {0} processos de documentos Rejeitados 'processListLegado' para serem reprocessados para o executorId {1}.", processListLegado.Count, thread.ExecuterID);
                            _log.DebugFormat("Foram encontrados {0} processos de documentos Rejeitados 'processIdsNewDocuments' para serem reprocessados para o executorId {1}.", processIdsNewDocuments.Count, thread.ExecuterID);

                            // Reprocessar documentos Legados

                            foreach (NewProcessVO process in processListLegado)
                            {
                                // A legacy process whose job is not among this executor's jobs is
                                // skipped untouched and can be found again on a later pass.
                                JalvaTec.eForms.VO.Job.TorrelioJobVO job = thread.TORRELIOJobs.Where(x => x.id == process.JobID).FirstOrDefault<JalvaTec.eForms.VO.Job.TorrelioJobVO>();

                                if (job == null)
                                    continue;

                                // Cria o log de reprocessamento automático
                                if (!_logDocumentService.HasStatus(process.LogDocId, LogDocumentStatusEnum.AutoReprocess, LogDocumentStatusEnum.AutoCancReprocess, LogDocumentStatusEnum.AutoReprocessOld))
                                {
                                    _log.DebugFormat("Inserindo o status {0} para o logDocId {1}", LogDocumentStatusEnum.AutoReprocessOld, process.LogDocId);
                                    MessagesManager.InsertLogStatus(process.ProcessID, process.LogDocId, LogDocumentStatusEnum.AutoReprocessOld);
                                }


                                AddProcessToQueue(process, job);

                            }

                            // Reprocessa documentos novos
                            foreach (NewProcessVO process in processIdsNewDocuments)
                            {
                                JalvaTec.eForms.VO.Job.TorrelioJobVO job = thread.TORRELIOJobs.Where(x => x.id == process.JobID).FirstOrDefault<JalvaTec.eForms.VO.Job.TorrelioJobVO>();

                                // Nullified or cancelled documents, and ones with no matching job,
                                // have all three auto-reprocess statuses cleared and are not
                                // queued.
                                if (_logDocumentService.HasStatus(process.LogDocId, LogDocumentStatusEnum.Nullify, LogDocumentStatusEnum.Cancelled) || job == null)
                                {
                                    _logDocumentService.RemoveAllLogStatusByLogDocId(process.LogDocId, LogDocumentStatusEnum.AutoReprocess);
                                    _logDocumentService.RemoveAllLogStatusByLogDocId(process.LogDocId, LogDocumentStatusEnum.AutoCancReprocess);
                                    _logDocumentService.RemoveAllLogStatusByLogDocId(process.LogDocId, LogDocumentStatusEnum.AutoReprocessOld);
                                    continue;
                                }

                                // A document that is authorized or forbidden and not cancelled has
                                // AutoReprocess and AutoReprocessOld cleared, keeps
                                // AutoCancReprocess, and is not queued.
                                if (_logDocumentService.HasStatus(process.LogDocId, LogDocumentStatusEnum.Authorized, LogDocumentStatusEnum.Forbidden) && !_logDocumentService.HasStatus(process.LogDocId, LogDocumentStatusEnum.Cancelled))
                                {
                                    _logDocumentService.RemoveAllLogStatusByLogDocId(process.LogDocId, LogDocumentStatusEnum.AutoReprocess);
                                    _logDocumentService.RemoveAllLogStatusByLogDocId(process.LogDocId, LogDocumentStatusEnum.AutoReprocessOld);
                                    continue;
                                }

                                AddProcessToQueue(process, job);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception aborts the rest of the pass, including executors not yet
                        // visited. They are tried again after the sleep.
                        _log.Debug("Erro durante o reprocessamento automático de documentos rejeitados.");
                        uUtil.LogAllInnerException(ex, _log);
                    }

                    Thread.Sleep(300000); // Intervalo de 5 minutos
                }
            }
        }
        /// <summary>
        /// Expects a non-null job, because its link component is read below. Both callers skip null
        /// jobs before calling.
        /// </summary>
        public void AddProcessToQueue(NewProcessVO processToReprocessvo, JalvaTec.eForms.VO.Job.TorrelioJobVO job)
        {
            ProcessorVO evo = new ProcessorVO();

            // Each of the three payloads is copied only when non-empty; otherwise the ProcessorVO
            // keeps its own value.
            if (!string.IsNullOrEmpty(processToReprocessvo.AutXml))
                evo.eAutXml = processToReprocessvo.AutXml;
            if (!string.IsNullOrEmpty(processToReprocessvo.Document))
                evo.eXml = processToReprocessvo.Document;
            if (!string.IsNullOrEmpty(processToReprocessvo.ExtraDoc))
                evo.ExtraDoc = processToReprocessvo.ExtraDoc;

            evo.eXml = HelperXml.ReplaceCharactersInXML(evo.eXml);


            evo.OutputConnection = job.TORRELIOLinkComponent.OutputConnection;
            evo.ProcessID = processToReprocessvo.ProcessID;
            evo.ProcessDataID = processToReprocessvo.ProcessDataID;
            evo.DocumentKey = processToReprocessvo.DocumentKey;
            // The document number is always extracted with the NFe job type, whatever the job's
            // own type is.
            evo.DocumentNumber = HelperXml.GetIdentifyRegister(evo.eXml, true, JalvaTec.eForms.VO.Job.TorrelioJobType.NFe).Value;
            evo.TorrelioJob = job;
            evo.InputFileName = processToReprocessvo.InputFileName;
            evo.RegistryProcessID = processToReprocessvo.RegistryProcessID;
            evo.PrinterId = processToReprocessvo.PrinterID;
            evo.LogDocID = processToReprocessvo.LogDocId;

            // The processor is built from the VO that GetSpecificProcessor returns for this
            // processor type, not from evo directly.
            ProcessorVO vo = ProcessManager.GetSpecificProcessor(processToReprocessvo.ProcessorType, evo);
            IProcessor processor = ProcessorFactory.Instance.CreateProcessor(processToReprocessvo.ProcessorType, vo);

            // Both statuses are reset before the hand-off, so if AddProcess throws they have
            // already changed. That exception then reaches the polling loop's catch.
            _logDocumentService.SetDocumentStatus(processToReprocessvo.LogDocId, LogDocumentPendingStatusEnum.SendPending);
            _processService.SetProcessStatus(processToReprocessvo.ProcessID, NewProcessStatus.NotProcessed);


            Manager.AddProcess(job.ThreadTORRELIOJob, processor);
        }

        #endregion
    }
}
