/*
 * Polls the database on a background thread for the pending entry processes of one executor's
 * jobs. It turns each row into a processor with a data object and hands it to an executor queue, a
 * per-job process manager, the per-job ADe queues or the received-document validation manager.
 * Start creates the thread, which first runs ResetProcess until the executor's processes and event
 * lots are reset, and only then enters the polling loop of ProcessDatabase. Before a processor is
 * built, VerifyLicense may check the job's certificate and the licence of its CNPJ; a rejected row
 * is marked Processed and may be followed by a new ERP integration process. _jobsDic, guarded by
 * _lockObj, keeps one job object with its EntryJobProcessManager per job id for the life of this
 * manager.
 */
using log4net;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eFormsMessages;
using JalvaTec.eForms.Services.Business.ADe;
using JalvaTec.eForms.Services.Business.ColdUpdateReport;
using JalvaTec.eForms.Services.EntryManager;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Business.Processor.Impl;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.ThreadJob;
using JalvaTec.License.SupportComponent.Manager;
using JalvaTec.License.VO.Enum;
using JalvaTec.Security;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.Util;
using JalvaTec.Services.Business.Processor.Core;
using MissingCertificateException = JalvaTec.eForms.VO.MissingCertificateException;

namespace JalvaTec.eForms.Services.Business.EntryDocuments
{
    public class EntryDatabaseManager
    {
        /// <summary>
        /// Owning executor job. It supplies the executor settings (read as ThreadTORRELIOJobVO),
        /// the alive flag that ends the polling loop, the main thread whose priority is copied, and
        /// every queue manager that items are routed to.
        /// </summary>
        private EntryExecutorJob _entryExecutorJob;
        /// <summary>
        /// Guards only the lookup and insert on _jobsDic; the status updates and enqueues in
        /// EnqueueProcessor run outside it.
        /// </summary>
        private object _lockObj = new object();
        private Thread _databaseThread;
        /// <summary>
        /// Maps a job id to the job object whose ProcessManager was created for the first
        /// entry-document item of that job. Entries are never removed here, so later items with the
        /// same id reuse that manager even when they carry a different job object instance.
        /// </summary>
        private IDictionary<long, TorrelioEntryJobVO> _jobsDic = new Dictionary<long, TorrelioEntryJobVO>();
        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);
        private IProcessService _processService;
        private ILogService _logService;
        private ILogDocumentService _logDocumentService;
        /// <summary>
        /// Resolved in the field initializer, so it comes from ConnectorServiceFactory before the
        /// constructor body runs, while the process and log services are fetched from
        /// ServiceFactory in the constructor.
        /// </summary>
        private IColdUpdateReportManagerService _coldUpdateManagerService = (IColdUpdateReportManagerService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.MonitorColdUpdateReportService);

        /// <summary>
        /// Only stores the executor and resolves services; no thread or database work starts until
        /// Start is called.
        /// </summary>
        public EntryDatabaseManager(EntryExecutorJob entryExecutorJob)
        {
            _entryExecutorJob = entryExecutorJob;
            _processService = (IProcessService)JalvaTec.Services.Manager.ServiceFactory.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.Process);
            _logService = (ILogService)JalvaTec.Services.Manager.ServiceFactory.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.Log);

            _logDocumentService = (ILogDocumentService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.LogDocument);
        }

        public void Start()
        {
            // ProcessDatabase runs on this new thread, so the reset and the whole polling loop
            // happen off the caller's thread.
            _databaseThread = new Thread(ProcessDatabase);
            // As a background thread it does not keep the process alive once the foreground
            // threads have ended.
            _databaseThread.IsBackground = true;
            // Named after the executor id, for example executor id 7 gives "TB_E7". The cast
            // throws InvalidCastException to Start's caller if Executor is not a
            // ThreadTORRELIOJobVO.
            _databaseThread.Name = "TB_E" + ((ThreadTORRELIOJobVO)_entryExecutorJob.Executor).id.ToString();
            // Runs at the same priority as the executor's main thread.
            _databaseThread.Priority = _entryExecutorJob.MainThread.Priority;
            _databaseThread.Start();
        }

        /// <summary>
        /// After the one-time reset, each pass while the executor is alive does one of two things.
        /// It either waits 10 seconds for the database, or it fetches and dispatches pending work
        /// and then sleeps 10 seconds in a central environment or 3 seconds otherwise.
        /// </summary>
        public void ProcessDatabase()
        {
            // Blocks until the reset succeeds or EntryManager is no longer alive; the loop below
            // checks ExecutorIsAlive, which is a different flag.
            ResetProcess();
            while (_entryExecutorJob.ExecutorIsAlive)
            {
                //Verifica disponilidade do BD
                if (!DataBaseFailManager.DataBaseIsOnline)
                {
                    _log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                    // No work is done while the database is offline. The loop checks again after
                    // 10 seconds and skips the normal pause at the end of a pass.
                    Thread.Sleep(10000);
                }
                else
                {
                    try
                    {
                        // Job ids are read from the executor again on every pass, so a changed job
                        // list takes effect on the next cycle.
                        List<int> jobsId = ((ThreadTORRELIOJobVO)_entryExecutorJob.Executor).TorrelioJobs.Select(x => x.id).ToList();

                        //Buscando processos
                        if (jobsId.Count > 0)
                        {
                            // Each of these rows is built and enqueued by
                            // CreateAndEnqueuePendingProcessors, which finds its job by JobID in
                            // the full job list of the executor.
                            var pendingProcess = _processService.GetPendingEntryProcess(jobsId);
                            CreateAndEnqueuePendingProcessors(pendingProcess, ((ThreadTORRELIOJobVO)_entryExecutorJob.Executor).TorrelioJobs);

                            // Pending event lots of the same jobs are fetched through EventsHelper
                            // and go to the executor's events queue.
                            EventsHelper.GetAndEnqueuePendingEventsLots(((ThreadTORRELIOJobVO)_entryExecutorJob.Executor).TorrelioJobs, _log, _entryExecutorJob.QueueManagerEvents);
                        }

                        //Validação de autorização de documentos pendentes
                        foreach (var job in ((ThreadTORRELIOJobVO)_entryExecutorJob.Executor).TorrelioJobs)
                        {
                            // Status-validation rows are fetched with one query per job id and
                            // skipped at once when the list is empty.
                            List<NewProcessVO> pendingProcess = _processService.GetPendingEntryStatusValidationProcess(job.id);
                            if (pendingProcess.Count == 0)
                            {
                                continue;
                            }

                            // When a job's XMLConfig enables validation of received documents, its
                            // rows are built as EntryStatusValidation work through the same method
                            // as other pending processes.
                            if (ShouldValidateReceivedDocuments(job))
                            {
                                CreateAndEnqueuePendingProcessors(pendingProcess, ((ThreadTORRELIOJobVO)_entryExecutorJob.Executor).TorrelioJobs);
                            }
                            else if (job is TorrelioEntryNFeJobVO || job is TorrelioEntryCTeJobVO || job is TorrelioEntryCTeOSJobVO)
                            {
                                // For NFe, CTe and CTeOS jobs with validation disabled, the rows
                                // are closed as Processed without doing any work. Rows of any
                                // other job kind are left untouched by this pass.
                                foreach (var pendingprocVO in pendingProcess)
                                    _processService.SetProcessStatus(pendingprocVO.ProcessID, NewProcessStatus.Processed);
                            }
                        }
                    }
                    catch (DataBaseException dbex)
                    {
                        // Both stages share one try, so a database error ends the rest of this
                        // pass, including the validation loop. The error is logged, reported to
                        // DataBaseFailManager and written to the event viewer. A DataBaseException
                        // from CreateAndEnqueuePendingProcessors also lands here, because its
                        // per-row catch excludes that type.
                        _log.ErrorFormat("Erro de banco de dados buscando processos de entrada do executor: {0} - Detalhes: {1}", ((ThreadTORRELIOJobVO)_entryExecutorJob.Executor).name, HelperXml.FormatExceptionMsg(dbex));
                        DataBaseFailManager.Instance.AddNewException(string.Format("Busca de processos de entrada do executor {0}", ((ThreadTORRELIOJobVO)_entryExecutorJob.Executor).name), dbex);
                        JalvaTec.Util.uUtil.WriteExceptionOnEventViewer(dbex, "EntryDocuments Service");
                    }
                    catch (Exception ex)
                    {
                        // Any other error is logged as fatal and the loop carries on; unlike the
                        // database branch, nothing is reported to DataBaseFailManager.
                        _log.FatalFormat("Erro fatal buscando processos de entrada do executor: {0} - Detalhes: {1}", ((ThreadTORRELIOJobVO)_entryExecutorJob.Executor).name, HelperXml.FormatExceptionMsg(ex));
                        JalvaTec.Util.uUtil.WriteExceptionOnEventViewer(ex, "EntryDocuments Service");
                    }

                    // Pause between passes: 10000 ms when IsCentralAmbient is set, 3000 ms
                    // otherwise.
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    { Thread.Sleep(10000); }
                    else { Thread.Sleep(3000); }
                }
            }
        }

        /// <summary>
        /// Reads XMLConfig.ValidateReceivedDocuments of an NFe, CTe or CTeOS entry job, tested in
        /// that order; any other job type, and null, gives false.
        /// </summary>
        private bool ShouldValidateReceivedDocuments(TorrelioJobVO job)
        {
            if (job is TorrelioEntryNFeJobVO nFe)
                return nFe.XMLConfig.ValidateReceivedDocuments;
            else
            if (job is TorrelioEntryCTeJobVO cte)
                return cte.XMLConfig.ValidateReceivedDocuments;
            else
            if (job is TorrelioEntryCTeOSJobVO cteOs)
                return cteOs.XMLConfig.ValidateReceivedDocuments;
            return false;
        }

        /// <summary>
        /// Retries until one attempt completes without an exception while the database is online,
        /// then returns. It also returns without any reset once EntryManager is no longer alive.
        /// </summary>
        public void ResetProcess()
        {
            while (EntryManager.EntryManager.InstanceIsAlive)
            {
                //Verifica disponilidade do BD
                if (!DataBaseFailManager.DataBaseIsOnline)
                {
                    _log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                    Thread.Sleep(10000);
                }
                else
                {
                    try
                    {
                        // An executor with no jobs skips both resets but still reaches the return
                        // below, so the method ends without touching the database.
                        if (((JalvaTec.eForms.VO.ThreadJob.ThreadTORRELIOJobVO)_entryExecutorJob.Executor).TorrelioJobs.Any())
                        {
                            // The reset is keyed by the executor id, passed as a one-element list,
                            // not by the ids of its jobs.
                            _processService.ResetProcessByEntryExecutorId(new List<int>() { ((JalvaTec.eForms.VO.ThreadJob.ThreadTORRELIOJobVO)_entryExecutorJob.Executor).id });
                            // Event lots are reset after the processes. If this call throws, the
                            // next attempt resets the processes again before retrying it.
                            _logService.ResetEventsLots(((ThreadTORRELIOJobVO)_entryExecutorJob.Executor).id);
                        }
                    }
                    catch (DataBaseException dbex)
                    {
                        _log.ErrorFormat("Erro de banco de dados resetando status dos processos de entrada do executor: {0} - Detalhes: {1}", ((ThreadTORRELIOJobVO)_entryExecutorJob.Executor).name, HelperXml.FormatExceptionMsg(dbex));
                        DataBaseFailManager.Instance.AddNewException(string.Format("Reset de processos de entrada do executor {0}", ((ThreadTORRELIOJobVO)_entryExecutorJob.Executor).name), dbex);
                        JalvaTec.Util.uUtil.WriteExceptionOnEventViewer(dbex, "EntryDocuments Service");
                        // continue retries at once with no pause; only a database reported offline
                        // at the next check makes the loop wait 10 seconds.
                        continue;
                    }
                    catch (Exception ex)
                    {
                        _log.FatalFormat("Erro fatal resetando status dos processos de entrada do executor: {0} - Detalhes: {1}", ((ThreadTORRELIOJobVO)_entryExecutorJob.Executor).name, HelperXml.FormatExceptionMsg(ex));
                        JalvaTec.Util.uUtil.WriteExceptionOnEventViewer(ex, "EntryDocuments Service");
                        // Other errors are retried the same way, also without a pause.
                        continue;
                    }
                    // Reached only when the try finished without an exception.
                    return;
                }
            }
        }

        /// <summary>
        /// Builds one processor per pending row and dispatches it. Each row is handled inside its
        /// own try: a failing row is marked Processed with status EntryFailed and the remaining
        /// rows continue. A DataBaseException, however, leaves the ForEach and aborts the remaining
        /// rows.
        /// </summary>
        private void CreateAndEnqueuePendingProcessors(List<NewProcessVO> pendingProcess, List<JalvaTec.eForms.VO.Job.TorrelioJobVO> jobs)
        {
            // One XmlManipulation instance is shared by every row of this call for the tag lookups
            // below.
            Oblato.Parser.XmlManipulation xmap = new Oblato.Parser.XmlManipulation();
            pendingProcess.ForEach(processvo =>
            {
                // torrelioJobVO is null when no job in the list has the row's JobID. On the
                // processor path, the kind check further down dereferences it at the latest, and
                // the resulting exception ends in the generic catch.
                JalvaTec.eForms.VO.Job.TorrelioJobVO torrelioJobVO = jobs.Where(x => processvo.JobID == x.id).FirstOrDefault();

                // Enum names that start with "Integration" count as integration, for example
                // IntegrationLicenseRejectRule159. The ERP reject types start with "Entry", so
                // they are listed explicitly. Integration rows skip the licence check and get an
                // IntegrationProcessorVO.
                bool isIntegration = (processvo.ProcessorType.ToString().StartsWith("Integration")
                || processvo.ProcessorType.IsEqualsAny(
                    ProcessorEnum.EntryERPIntegrationRejectRule22,
                    ProcessorEnum.EntryERPIntegrationRejectRule27,
                    ProcessorEnum.EntryERPIntegrationRejectRule24,
                    ProcessorEnum.EntryERPIntegrationRejectRule37,
                    ProcessorEnum.EntryERPIntegrationRejectRule38,
                    ProcessorEnum.EntryERPIntegrationRejectRule39,
                    ProcessorEnum.EntryERPIntegrationReject
                    )                
                );

				try
                {
                    // A false result means the licence handlers have already closed the process
                    // and logged the failure, so the row is dropped without building a processor.
                    if (VerifyLicense(processvo.Document, torrelioJobVO, processvo, isIntegration))
                    {
                        // Status-validation rows get no processor object; they are handed to
                        // EntryValidateReceivedDocumentsManager instead.
                        if (processvo.ProcessorType == ProcessorEnum.EntryStatusValidation)
                        {
                            EntryValidateReceivedDocumentsVO entryValidateReceivedDocumentsVO = new EntryValidateReceivedDocumentsVO();
                            entryValidateReceivedDocumentsVO.CreatedProcess = processvo.StartDate;
                            entryValidateReceivedDocumentsVO.job = torrelioJobVO;
                            entryValidateReceivedDocumentsVO.DocumentKey = processvo.DocumentKey;
                            entryValidateReceivedDocumentsVO.LogDocID = processvo.LogDocId;
                            entryValidateReceivedDocumentsVO.OutputConnectionID = processvo.ConnectionID;
                            entryValidateReceivedDocumentsVO.ProcessID = processvo.ProcessID;
                            entryValidateReceivedDocumentsVO.DocSearchProtocol = processvo.DocSearchProtocol;
                            // LastVerificationSefaz keeps only the time of day of StartDate. That
                            // time goes on yesterday's date when it is later than 30 minutes ago,
                            // and on today otherwise. At 14:00, a start time of 13:45 gives
                            // yesterday 13:45, and a start time of 09:00 gives today 09:00. The
                            // date part of StartDate is never used.
                            if (processvo.StartDate.TimeOfDay > DateTime.Now.AddMinutes(-30).TimeOfDay)
                            {
                                entryValidateReceivedDocumentsVO.LastVerificationSefaz = new DateTime(DateTime.Now.AddDays(-1).Year, DateTime.Now.AddDays(-1).Month, DateTime.Now.AddDays(-1).Day, processvo.StartDate.Hour, processvo.StartDate.Minute, processvo.StartDate.Second);
                            }
                            else
                            {
                                entryValidateReceivedDocumentsVO.LastVerificationSefaz = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, processvo.StartDate.Hour, processvo.StartDate.Minute, processvo.StartDate.Second);
                            }
                            // Set to InProcessing before the hand-over, as every dispatch path in
                            // this method does.
                            _processService.SetProcessStatus(entryValidateReceivedDocumentsVO.ProcessID, NewProcessStatus.InProcessing);
                            EntryValidateReceivedDocumentsManager.Instance.Add(entryValidateReceivedDocumentsVO);
                        }
                        else
                        {
                            ProcessorVO processorData;
                            IProcessor newProcessor;
                            // The data object type is chosen in this order, and the first match
                            // wins: event types, registry types, integration, forms, and otherwise
                            // EntryProcessorVO.
                            if (JalvaTec.eForms.Services.Business.Events.EventsHelper.IsEventProcessType(processvo.ProcessorType))
                            {
                                processorData = new EventProcessorVO();
                                // Event data copies each XML only when it is non-empty, and it
                                // always looks up the output connection, even for ConnectionID 0.
                                if (!string.IsNullOrEmpty(processvo.AutXml))
                                    processorData.eAutXml = processvo.AutXml;

                                if (!string.IsNullOrEmpty(processvo.Document))
                                    processorData.eXml = processvo.Document;
                                if (!string.IsNullOrEmpty(processvo.ExtraDoc))
                                    processorData.ExtraDoc = processvo.ExtraDoc;
                                processorData.OutputConnection = OutputConnectionManager.Instance.GetOutputConnection(processvo.ConnectionID);
                            }
                            else if (processvo.ProcessorType.IsEqualsAny(ProcessorEnum.RegistryEvent, ProcessorEnum.Registry))
                            {
                                // Registry rows carry only the original document in their
                                // type-specific data.
                                processorData = new FilterProcessorVO();

                                ((FilterProcessorVO)processorData).OriginalDocument = processvo.OriginalDocument;
                            }
                            else if (isIntegration)
                            {
                                processorData = new IntegrationProcessorVO();
                                // Integration data copies both XMLs unconditionally; the output
                                // connection is looked up only when ConnectionID is positive.
                                processorData.eAutXml = processvo.AutXml;
                                processorData.eXml = processvo.Document;
                                if (processvo.ConnectionID > 0)
                                    processorData.OutputConnection = OutputConnectionManager.Instance.GetOutputConnection(processvo.ConnectionID);
                            }
                            else if (processvo.ProcessorType == ProcessorEnum.EntryFormsNFeSend)
                            {
                                processorData = new FormsProcessorVO();
                                // Forms rows carry only the document XML in their type-specific
                                // data.
                                processorData.eXml = processvo.Document;
                            }
                            else
                            {
                                // For entry documents, the Document is parsed here only for header
                                // values. It is stored in eXml only for the cold send event,
                                // auditor and search-events types below.
                                processorData = new EntryProcessorVO();

                                #region Add Document Info
                                // digVal is trimmed before it is stored, while tpAmb is stored
                                // exactly as read.
                                if (HelperXml.TagIsValid(processvo.Document, "digVal"))
                                    ((EntryProcessorVO)processorData).digValDoc = xmap.TagSeekWithAttribute(processvo.Document, "digVal").Trim();

                                if (HelperXml.TagIsValid(processvo.Document, "tpAmb"))
                                    ((EntryProcessorVO)processorData).tpAmb = xmap.TagSeekWithAttribute(processvo.Document, "tpAmb");

                                // Keys starting with "NFe" read versao from infNFe or cancNFe;
                                // every other key goes to the CTe branch and reads infCte or
                                // cancCTe. Processor types that match neither condition leave
                                // versao unassigned here.
                                if (processvo.DocumentKey.StartsWith("NFe"))
                                {
                                    if (processvo.ProcessorType == ProcessorEnum.EntryProcNFe || processvo.ProcessorType == ProcessorEnum.EntryAuthConfirm)
                                        ((EntryProcessorVO)processorData).versao = xmap.TagSeekAttribute(processvo.Document, "infNFe", "versao");
                                    else if (processvo.ProcessorType == ProcessorEnum.EntryProcCancNFe)
                                        ((EntryProcessorVO)processorData).versao = xmap.TagSeekAttribute(processvo.Document, "cancNFe", "versao");
                                }
                                else
                                {
                                    if ((processvo.ProcessorType == ProcessorEnum.EntryProcCTe || processvo.ProcessorType == ProcessorEnum.EntryProcCTeSimp || processvo.ProcessorType == ProcessorEnum.EntryProcCTeOS) || processvo.ProcessorType == ProcessorEnum.EntryAuthConfirm)
                                        ((EntryProcessorVO)processorData).versao = xmap.TagSeekAttribute(processvo.Document, "infCte", "versao");
                                    else if (processvo.ProcessorType == ProcessorEnum.EntryProcCancCTe)
                                        ((EntryProcessorVO)processorData).versao = xmap.TagSeekAttribute(processvo.Document, "cancCTe", "versao");
                                }

                                // && binds tighter than ||, so the key character is used for a CTe
                                // key whose versao is not "1.03" or an NFe key whose versao is not
                                // "1.10". An NFe key with versao "4.00" takes the character at
                                // index 37 of DocumentKey, while versao "1.10" falls back to the
                                // tpEmis tag. Keys with neither prefix also use the tag. A key
                                // shorter than 38 characters makes Substring throw, and the row
                                // fails in the generic catch.
                                if (processvo.DocumentKey.StartsWith("CTe") && ((EntryProcessorVO)processorData).versao != "1.03" || processvo.DocumentKey.StartsWith("NFe") && ((EntryProcessorVO)processorData).versao != "1.10")
                                    ((EntryProcessorVO)processorData).tpEmis = processvo.DocumentKey.Substring(37, 1);
                                else if (HelperXml.TagIsValid(processvo.Document, "tpEmis"))
                                    ((EntryProcessorVO)processorData).tpEmis = xmap.TagSeekWithAttribute(processvo.Document, "tpEmis");
                                #endregion

                                // For cold send events with RegConfig.ShortMemory off, a Document
                                // that is not already a procEvento is wrapped with the
                                // authorization XML by B2BHelper. The helper is chosen by key
                                // prefix: NFe, CTe, or MDFe for any other key.
                                if (processvo.ProcessorType == ProcessorEnum.EntryColdSendEvent)
                                {
                                    if (!string.IsNullOrEmpty(processvo.AutXml))
                                        processorData.eAutXml = processvo.AutXml;

                                    if (!string.IsNullOrEmpty(processvo.Document))
                                    {
                                        processorData.eXml = processvo.Document;
                                        if (!RegConfig.Instance.ShortMemory && !processorData.eXml.Contains("<procEvento"))
                                        {
                                            if (processvo.DocumentKey.StartsWith("NFe"))
                                                processorData.eXml = B2BHelper.GetXmlEventB2BNFe(processorData.eXml, processorData.eAutXml, String.Empty);
                                            else if (processvo.DocumentKey.StartsWith("CTe"))
                                                processorData.eXml = B2BHelper.GetXmlEventB2BCTe(processorData.eXml, processorData.eAutXml, String.Empty);
                                            else
                                                processorData.eXml = B2BHelper.GetXmlEventB2BMDFe(processorData.eXml, processorData.eAutXml, String.Empty);
                                        }
                                    }
                                }
                                // Auditor rows copy the Document as it is, with no wrapping.
                                if (processvo.ProcessorType == ProcessorEnum.EntrySendAuditorNFeProcNFe)
                                {
                                    if (!string.IsNullOrEmpty(processvo.Document))
                                        processorData.eXml = processvo.Document;
                                }
                                // Search-events rows need the Document in eXml; it is copied only
                                // when non-empty.
                                if (processvo.ProcessorType.IsEqualsAny(ProcessorEnum.EntrySearchEventsNFe, ProcessorEnum.EntrySearchEventsCTe, ProcessorEnum.EntrySearchEventsCTeOS) && !string.IsNullOrEmpty(processvo.Document))
                                {
                                    processorData.eXml = processvo.Document;
                                }
                            }

                            // These common fields are copied onto every data type, whichever
                            // branch created it.
                            processorData.ProcessID = processvo.ProcessID;
                            processorData.ProcessDataID = processvo.ProcessDataID;
                            processorData.DocumentKey = processvo.DocumentKey;
                            processorData.TorrelioJob = torrelioJobVO;
                            processorData.InputFileName = processvo.InputFileName;
                            processorData.LogDocID = processvo.LogDocId;
                            processorData.RegistryProcessID = processvo.RegistryProcessID;
                            processorData.ConnectionID = processvo.ConnectionID;
                            processorData.PrinterId = processvo.PrinterID;

                            // The queue is chosen by a case-insensitive substring of the enum
                            // name, tested in order. EntryColdSendEvent contains both "Cold" and
                            // "Event" and gets the cold queue because cold is tested first. This
                            // only sets QueueManager on the data; the actual enqueue is decided
                            // later by EnqueueProcessor or the ADe branch.
                            if (processvo.ProcessorType.ToString().IndexOf("Integration", StringComparison.InvariantCultureIgnoreCase) > -1)
                                processorData.QueueManager = _entryExecutorJob.QueueManagerIntegration;
                            else if (processvo.ProcessorType.ToString().IndexOf("cold", StringComparison.InvariantCultureIgnoreCase) > -1)
                                processorData.QueueManager = _entryExecutorJob.QueueManagerCold;
                            else if (processvo.ProcessorType.ToString().IndexOf("event", StringComparison.InvariantCultureIgnoreCase) > -1)
                                processorData.QueueManager = _entryExecutorJob.QueueManagerEvents;
                            else if (processvo.ProcessorType == ProcessorEnum.EntryFormsNFeSend)
                                processorData.QueueManager = _entryExecutorJob.QueueManagerForms;
                            else
                                processorData.QueueManager = _entryExecutorJob.QueueManager;

                            processorData.ProcessType = processvo.ProcessorType;

                            processorData.EventID = processvo.EventID;
                            processorData.EventSequentialNumber = processvo.EventSequentialNumber;
                            processorData.EventType = processvo.EventType;

                            // An EventType of Unknown on the row is replaced by the one derived
                            // from the processor type.
                            if (processorData.EventType == EventEnum.Unknown)
                                processorData.EventType = JalvaTec.eForms.Services.Business.Events.EventsHelper.GetEventTypeByProcessType(processvo.ProcessorType);

                            if (processvo.ProcessorType == ProcessorEnum.EntryColdSendEvent)
                            {
                                // LastExecution is set only for cold send events, to two minutes
                                // after now.
                                processorData.LastExecution = DateTime.Now.AddMinutes(2);
                            }
                            processorData.DocSearchProtocol = processvo.DocSearchProtocol;
                            // IntegrationProcessor handles integration data and
                            // EntryConsultProcessor the three consult types; every other type is
                            // created by ProcessorFactory.
                            if (processorData is IntegrationProcessorVO)
                            {
                                newProcessor = new IntegrationProcessor(processorData);
                            }
                            else if (processvo.ProcessorType.IsEqualsAny(ProcessorEnum.NFeConsult,
                                ProcessorEnum.CTeConsult, ProcessorEnum.MDFeConsult))
                            {
                                newProcessor = new EntryConsultProcessor(processorData);
                            }
                            else
                            {
                                newProcessor = ProcessorFactory.Instance.CreateProcessor(processvo.ProcessorType, processorData);
                            }
                            _log.DebugFormat("Enfileirando processo tipo {0}, ID {1}, do documento {2}", processvo.ProcessorType, processorData.ProcessID, processorData.DocumentKey);

                            // The cold update report entry is added only for processed NFe and CTe
                            // entries, and the job is cast to TorrelioEntryJobVO for it.
                            if (GeneralSettings.Instance.ColdConfig.UpdateReport && processvo.ProcessorType.IsIn(ProcessorEnum.EntryProcNFe, ProcessorEnum.EntryProcCTe))
                            {
                                // The report row is inserted before the processor is enqueued, so
                                // it already exists if the enqueue below throws.
                                _coldUpdateManagerService.InsertColdUpdate(_coldUpdateManagerService.CreateColdUpdateManagerReport(null, string.Empty, false, ColdUpdateReportKindEnum.DhProcess, new Tuple<TorrelioEntryJobVO, string, long?>((TorrelioEntryJobVO)torrelioJobVO, processorData.DocumentKey.RemoveDocumentKeyPrefix(), null)));
                            }

                            // ADe send, consult and return items of EntryCTe jobs go to the job's
                            // ADeQueues instead of EnqueueProcessor, so their InProcessing status
                            // is set here. ADeQueues is created on the job object when first
                            // needed and reused after that.
                            if (torrelioJobVO.kind == (int)TorrelioJobType.EntryCTe && processvo.ProcessorType.IsIn(ProcessorEnum.EntrySendADe, ProcessorEnum.EntryConsultADe, ProcessorEnum.EntryReturnADe))
                            {
                                TorrelioEntryCTeJobVO cteJob = (TorrelioEntryCTeJobVO)torrelioJobVO;
                                _processService.SetProcessStatus(newProcessor.ProcessorData.ProcessID, NewProcessStatus.InProcessing);

                                if (cteJob.ADeQueues == null)
                                {
                                    cteJob.ADeQueues = new ADeQueues(cteJob);
                                }

                                if (processvo.ProcessorType == ProcessorEnum.EntrySendADe)
                                    cteJob.ADeQueues.AddProcessorToSend(newProcessor);
                                else if (processvo.ProcessorType == ProcessorEnum.EntryConsultADe)
                                    cteJob.ADeQueues.AddProcessorToConsult(newProcessor);
                                else if (processvo.ProcessorType == ProcessorEnum.EntryReturnADe)
                                    cteJob.ADeQueues.AddProcessorToReturn(newProcessor);
                            }
                            else
                            {
                                EnqueueProcessor(newProcessor, processvo.ProcessorType);
                            }
                        }
                    }
                }
                catch (JalvaTec.eForms.VO.MissingCertificateException ex)
                {
                    // VerifyLicense raises this for a missing certificate or one whose CNPJ cannot
                    // be read. The row is closed with the CertificadoInvalido message and status
                    // EntryFailed. CreateIntegrationRejectProcess then adds an ERP reject process,
                    // whatever the value of UseErrorIntegration.
                    _log.DebugFormat("Processo rejeitando pelo motivo: {0}", ex.Message);
                    MessagesManager.InsertLogMessageAndStatus(processvo.ProcessID, processvo.LogDocId, LogDocumentStatusEnum.EntryFailed, Messages.CertificadoInvalido, StatusMessages.Erro);
                    _processService.SetProcessStatus(processvo.ProcessID, NewProcessStatus.Processed);
                    CreateIntegrationRejectProcess(torrelioJobVO, processvo);
                }
                catch (Exception ex) when (!(ex is DataBaseException))
                {
                    // The exception filter lets DataBaseException pass out of the lambda to
                    // ProcessDatabase; any other error closes only this row as Processed with
                    // EntryFailed.
                    _log.ErrorFormat("Erro criando processo {0} do documento {1} - Detalhes: {2}", processvo.ProcessID, processvo.DocumentKey, HelperXml.FormatExceptionMsg(ex));
                    _processService.SetProcessStatus(processvo.ProcessID, NewProcessStatus.Processed);
                    MessagesManager.InsertLogStatus(processvo.ProcessID, processvo.LogDocId, LogDocumentStatusEnum.EntryFailed);
                }
            });
        }

        /// <summary>
        /// The eleven document types whose rows need a licence check. Each of them appears in a
        /// case of the product-code switch in VerifyLicense.
        /// </summary>
        protected bool IsEntryDocumentToValidateLicense(ProcessorEnum procType)
        {
            return procType.IsEqualsAny(
                ProcessorEnum.EntryProcCTe,
                ProcessorEnum.EntryProcCTeSimp,
                ProcessorEnum.EntryProcCTeOS,
                ProcessorEnum.EntrySearchEventsCTe,
                ProcessorEnum.EntrySearchEventsCTeOS,
                ProcessorEnum.EntryProcCancCTe,

                ProcessorEnum.EntryProcNFe,
                ProcessorEnum.EntryProcCancNFe,
                ProcessorEnum.EntrySearchEventsNFe,
                ProcessorEnum.EntrySendAuditorNFeProcNFe,

                ProcessorEnum.EntryProcEventoNFe
                );
        }

        /// <summary>
        /// The licence is checked only for non-integration items on TorrelioEntryJobVO or MDFe jobs
        /// whose type appears in IsEntryDocumentToValidateLicense. Everything else, including a
        /// null job, passes.
        /// </summary>
        protected bool VerifyLicense(string content, TorrelioJobVO job, NewProcessVO process, bool isIntegration)
        {
            if (!isIntegration)
            {
                if (job is TorrelioEntryJobVO || job is TorrelioEntryMDFeJobVO)
                {
                    if (IsEntryDocumentToValidateLicense(process.ProcessorType))
                    {
                        return VerifyLicense(process.ConnectionID, job, process.ProcessorType, process);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// The check runs only outside a central environment. There, the certificate and its CNPJ
        /// are always required, but ValidateCnpj runs only when the output connection's ambientType
        /// is 1. The method returns false only after a 159 or 160 handler has closed the process.
        /// </summary>
        protected bool VerifyLicense(int connectionId, TorrelioJobVO job, ProcessorEnum processorType, NewProcessVO process)
        {
            if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                // A null certificate becomes MissingCertificateException, which is caught per row
                // in CreateAndEnqueuePendingProcessors.
                var cert = CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(job.CertName, true);
                if (cert == null)
                    throw new MissingCertificateException($"Certificado {job.CertName} expirado ou não encontrado.");

                var cnpj = string.Empty;
                try
                {
                    cnpj = SecurityHelper.GetCnpjCertificate(cert);
                }
                catch
                {
                    // Any exception while reading the CNPJ is replaced by
                    // MissingCertificateException carrying only this message.
                    string msg = string.Format("O certificado {0} não é válido, não foi possível obter o cnpj vinculado", job.CertName);
                    throw new MissingCertificateException(msg);
                }

                var outputCon = OutputConnectionManager.Instance.GetOutputConnection(connectionId);
                // The value 2 stays for connections that are neither CTe nor NFe, and for a null
                // lookup result, so such rows pass without a licence call.
                int ambType = 2;

                if (outputCon is CteConnectionVO)
                    ambType = ((CteConnectionVO)outputCon).ambientType;
                else if (outputCon is NfeConnectionVO)
                    ambType = ((NfeConnectionVO)outputCon).ambientType;

                // NFe is the default; the switch changes it to CTe only for the CTe document
                // types.
                ProductCode productCode = ProductCode.NFe;

                if (ambType == 1)
                {
                    switch (processorType)
                    {
                        case ProcessorEnum.EntrySearchEventsCTe:
                        case ProcessorEnum.EntryProcCTe:
                        case ProcessorEnum.EntryProcCancCTe:
                        case ProcessorEnum.EntryProcCTeOS:
                        case ProcessorEnum.EntrySearchEventsCTeOS:
                        case ProcessorEnum.EntryProcCTeSimp:
                            productCode = ProductCode.CTe;
                            break;
                        case ProcessorEnum.EntryProcNFe:
                        case ProcessorEnum.EntryProcCancNFe:
                        case ProcessorEnum.EntrySearchEventsNFe:
                        case ProcessorEnum.EntrySendAuditorNFeProcNFe:
                        case ProcessorEnum.EntryProcEventoNFe:
                            productCode = ProductCode.NFe;
                            break;
                    }

                    // The int from ValidateCnpj is cast to CnpjStatusEnum; statuses not handled
                    // below fall through to return true.
                    var status = (CnpjStatusEnum)LicenseManager.Instance.ValidateCnpj(cnpj, productCode, DateTime.Now);

                    switch (status)
                    {
                        case CnpjStatusEnum.ExpiredLicense:
                        case CnpjStatusEnum.SendStatisticExpired:
                            {
                                // The handler closes the process before the false result makes the
                                // caller drop the row.
                                CreateCode159IntegrationProcessor(job, process);
                                return false;
                            }
                        case CnpjStatusEnum.ProductNotRegistered:
                        case CnpjStatusEnum.NotRegisteredCNPJ:
                            {
                                CreateCode160IntegrationProcessor(job, process);
                                return false;
                            }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Closes the process as Processed, with the CertificadoInvalido message and status
        /// EntryFailed. Only if the job's UseErrorIntegration is set does it store a NotProcessed
        /// IntegrationLicenseRejectRule159 process through ERPManager. That type name starts with
        /// "Integration", so if the row is read back through CreateAndEnqueuePendingProcessors it
        /// counts as integration and skips the licence check.
        /// </summary>
        protected void CreateCode159IntegrationProcessor(TorrelioJobVO job, NewProcessVO process)
        {
            _log.Debug("A licença está expirada ou o limite de tempo  de envio de estatísticas foi excedido");
            _log.Debug("Finalizando o processo com erro");
            _processService.SetProcessStatus(process.ProcessID, NewProcessStatus.Processed);
            MessagesManager.InsertLogMessage(process.ProcessID, process.LogDocId, Messages.CertificadoInvalido, StatusMessages.Erro, null);
            MessagesManager.InsertLogStatus(process.ProcessID, process.LogDocId, LogDocumentStatusEnum.EntryFailed);

            var processorType = ProcessorEnum.IntegrationLicenseRejectRule159;
			if ((job as TorrelioEntryJobVO).UseErrorIntegration)
                ERPManager.CreateIntegrationProcess(job, process, processorType, NewProcessStatus.NotProcessed);
        }

        /// <summary>
        /// Same steps as the 159 handler, but with the missing-licence message and the
        /// IntegrationLicenseRejectRule160 type.
        /// </summary>
        protected void CreateCode160IntegrationProcessor(TorrelioJobVO job, NewProcessVO process)
        {
            _log.Debug("A licença não foi encontrada ou o produto não foi registrado");
            _log.Debug("Finalizando o processo com erro");
            _processService.SetProcessStatus(process.ProcessID, NewProcessStatus.Processed);
            MessagesManager.InsertLogMessage(process.ProcessID, process.LogDocId, Messages.Processo_Nao_Finalizado_falta_licenca_Por_favor_entre_em_contato_na_contingencia_da_JalvaTec, StatusMessages.Erro, null);
            MessagesManager.InsertLogStatus(process.ProcessID, process.LogDocId, LogDocumentStatusEnum.EntryFailed);

            var processorType = ProcessorEnum.IntegrationLicenseRejectRule160;
			if ((job as TorrelioEntryJobVO).UseErrorIntegration)
				ERPManager.CreateIntegrationProcess(job, process, processorType, NewProcessStatus.NotProcessed);
        }

        /// <summary>
        /// Closes the process and always stores a NotProcessed EntryERPIntegrationReject process,
        /// with no UseErrorIntegration check. That type is in the explicit integration list, so a
        /// read-back skips the licence check.
        /// </summary>
        protected void CreateIntegrationRejectProcess(TorrelioJobVO job, NewProcessVO process)
        {
            _processService.SetProcessStatus(process.ProcessID, NewProcessStatus.Processed);
            MessagesManager.InsertLogMessage(process.ProcessID, process.LogDocId, Messages.Processo_rejeitado_pela_regra_de_certificado_expirado, StatusMessages.Erro, null);
            var processorType = ProcessorEnum.EntryERPIntegrationReject;
            ERPManager.CreateIntegrationProcess(job, process, processorType, NewProcessStatus.NotProcessed);
        }

        /// <summary>
        /// Entry-document types are queued on a per-job EntryJobProcessManager, and every other
        /// type goes to an executor queue picked by name. Both paths mark the process InProcessing
        /// before the enqueue.
        /// </summary>
        private void EnqueueProcessor(IProcessor newProcessor, ProcessorEnum type)
        {
            if (type.IsEqualsAny(ProcessorEnum.EntrySearchEventsNFe,
                                  ProcessorEnum.EntrySearchEventsCTe,
                                  ProcessorEnum.EntrySearchEventsCTeOS,
                                  ProcessorEnum.EntryProcCancNFe,
                                  ProcessorEnum.EntryProcCancCTe,
                                  ProcessorEnum.EntryProcCTe,
                                  ProcessorEnum.EntryProcCTeSimp,
                                  ProcessorEnum.EntryProcCTeOS,
                                  ProcessorEnum.EntryProcNFe))
            {
                TorrelioEntryJobVO jobVO;

                lock (_lockObj)
                {
                    // Lookup and insert happen under the same lock, so two callers cannot both
                    // create a manager for the same job id.
                    if (_jobsDic.ContainsKey(newProcessor.ProcessorData.TorrelioJob.id))
                    {
                        jobVO = _jobsDic[newProcessor.ProcessorData.TorrelioJob.id];
                    }
                    else
                    {
                        // These casts throw if the job is not a TorrelioEntryJobVO or the data is
                        // not an EntryProcessorVO. The listed types reach the EntryProcessorVO
                        // branch above unless their name makes them an event or integration item.
                        jobVO = (TorrelioEntryJobVO)newProcessor.ProcessorData.TorrelioJob;
                        // The manager is built from the data of the first processor seen for this
                        // job id.
                        jobVO.ProcessManager = new EntryJobProcessManager((EntryProcessorVO)newProcessor.ProcessorData);
                        _jobsDic[jobVO.id] = jobVO;
                    }
                }

                // The status is written after the lock is released, and only then is the processor
                // enqueued.
                _processService.SetProcessStatus(newProcessor.ProcessorData.ProcessID, NewProcessStatus.InProcessing);
                jobVO.ProcessManager.Enqueue(newProcessor);
            }
            else
            {
                _processService.SetProcessStatus(newProcessor.ProcessorData.ProcessID, NewProcessStatus.InProcessing);
                // Routed by case-insensitive substring in the order integration, cold, event;
                // EntryERPIntegrationReject, for example, goes to the integration queue. A name
                // containing none of them uses the main QueueManager.
                if (type.ToString().IndexOf("Integration", StringComparison.InvariantCultureIgnoreCase) > -1)
                    _entryExecutorJob.QueueManagerIntegration.Enqueue(newProcessor);
                else if (type.ToString().IndexOf("cold", StringComparison.InvariantCultureIgnoreCase) > -1)
                    _entryExecutorJob.QueueManagerCold.Enqueue(newProcessor);
                else if (type.ToString().IndexOf("event", StringComparison.InvariantCultureIgnoreCase) > -1)
                    _entryExecutorJob.QueueManagerEvents.Enqueue(newProcessor);
                else
                    _entryExecutorJob.QueueManager.Enqueue(newProcessor);
            }
        }
    }
}
