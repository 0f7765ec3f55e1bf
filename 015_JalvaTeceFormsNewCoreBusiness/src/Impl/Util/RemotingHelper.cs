/*
 * Exposes remote operations for the document-processing service: printing and reprinting
 * documents, requeuing stored processes, aborting documents and switching output connections on or
 * off. The constructor resolves the collaborators from the Spring context, and every database read
 * or write is a lambda on the services pool run through
 * `_databaseAccessFacade.InvokeSingleMethod`. A print request goes from the batch
 * `CreatePrintProcess` overloads to the single-document one. That method picks the stored send
 * process, checks it with `ValidatePrintRules`, finds an output with `GetFormsConnection`, records
 * the new Forms process and its statuses, and queues it. A reprocess request goes from `Reprocess`
 * to `AddProcessToQueue`. There `CreateNewProcessorToReprocess` rebuilds a kind-specific processor
 * DTO, and `InstanceManager` queues it. The only state kept between calls is the service
 * references set in the constructor; job caches such as `jobDict` are local to one call.
 */
using JalvaTec.eForms.Remoting;
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Cold;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Event;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Filter;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Forms;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.New.Core.Business.Impl.Manager;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Instance;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.ServiceThreads;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Facade;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Abort;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Queues;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Pools.Services;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Business.Model;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.TORRELIOLinkComponent;
using JalvaTec.eForms.New.Core.Business.Model.VO.Event;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Print;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Util;
using log4net;
using JalvaTec.Util.Log;
using JalvaTec.eForms.New.Core.Util;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Linq;
using System.Linq;
using System.Threading;
using JalvaTec.eForms.New.Core.Business.Constants;
using System.IO;
using JalvaTec.eFormsMessages;

namespace JalvaTec.eForms.New.Core.Business.Impl.Util {
    /// <summary>
    /// Deriving from `MarshalByRefObject` means remote callers hold a proxy, and each call on it
    /// runs here in the service process with this instance's fields.
    /// </summary>
    public class RemotingHelper : MarshalByRefObject, IRemoting {

        #region Attribute

        /// <summary>
        /// One static logger is shared by every instance and writes to the logger that
        /// `LogFactory.Remoting` names.
        /// </summary>
        private static ILog _log = LogFactory.Instance.GetLogger(LogFactory.Remoting);

        /// <summary>
        /// These references are assigned once in the constructor and are never reassigned
        /// afterwards, so every method in this file uses the same service objects.
        /// </summary>
        private IServicesPool _pool;
        private IXmlHelper _xmlHelper;
        private IProcessorHelper _processorHelper;
        private IIntegrationHelper _integrationHelper;
        private IDatabaseAccessFacade _databaseAccessFacade;
        private IEventsHelperCTe _eventsHelperCTe;

        #endregion

        #region Constructor

        /// <summary>
        /// Each collaborator is looked up by its Spring object name and cast to its interface. An
        /// object that does not implement the interface fails the cast with `InvalidCastException`,
        /// so the instance is never built.
        /// </summary>
        public RemotingHelper() {
            _pool = (IServicesPool)SpringContextManager.Instance.GetObject("ServicesPool");
            _xmlHelper = (IXmlHelper)SpringContextManager.Instance.GetObject("XmlHelper");
            _processorHelper = (IProcessorHelper)SpringContextManager.Instance.GetObject("ProcessorHelper");
            _integrationHelper = (IIntegrationHelper)SpringContextManager.Instance.GetObject("IntegrationHelper");
            _databaseAccessFacade = (IDatabaseAccessFacade)SpringContextManager.Instance.GetObject("DatabaseAccessFacade");
            _eventsHelperCTe = (IEventsHelperCTe)SpringContextManager.Instance.GetObject("EventsHelperCTe");
        }

        #endregion

        public void Start() {

        }

        #region Impressão
        public void CreatePrintProcess(List<object> documentList, string userLogon, string userDomain, bool useFormsLotManager, string fileName, bool controlledPrinting = false) {

            // The batch overload opens no session scope of its own. Each document's
            // single-document call opens its own scope, but the printer-key lookup here runs
            // outside any scope.
            _log.DebugFormat("Iniciando remoting");

            _log.DebugFormat("# INICIANDO PROCESSAMENTO DE {0} DOCUMENTOS DO ARQUIVO {1} #", documentList.Count, fileName);

            // Elements are read through `dynamic`, so each member such as `PrinterKey`, `LogDocId`
            // or `UserLogin` is bound at run time. An element lacking one throws a binder
            // exception, which is not caught here and stops the rest of the list.
            foreach (dynamic doc in documentList) {

                // -1 means no explicit printer. The single-document overload uses an id only when
                // it is greater than 0, and otherwise falls back to a printer key read from the
                // document's additional data.
                long printerId = -1;

                // A printer key that matches no printer leaves `printerId` at -1 instead of
                // failing, so the document still prints through the fallback lookup.
                if (!string.IsNullOrEmpty(doc.PrinterKey)) {
                    PrinterVO printer = _databaseAccessFacade.InvokeSingleMethod(() => _pool.PrinterKeyService.GetPrinterByPrinterKey(doc.PrinterKey));
                    if (printer != null) {
                        printerId = printer.Id;
                    }
                }

                // The user passed on is the document's user joined to the caller's logon with a
                // hyphen. For example, "user1" and "Impressão Comandada" become "user1-Impressão
                // Comandada", which the single-document overload later cuts back to "user1" for
                // the print action.
                if (!CreatePrintProcess(doc.LogDocId,
                                doc.JobId,
                                doc.ThreadId,
                                string.Format("{0}-{1}", doc.UserLogin, userLogon),
                                userDomain,
                                doc.DocumentKey,
                                doc.DocumentNumber,
                                useFormsLotManager,
                                printerId,
                                doc.EPrintServerAddress)) {

                    // A failed document is only logged and written to the Windows event log under
                    // the "ERPPrintProcess" source. The loop goes on with the next document, and
                    // the caller gets no result.
                    var message = string.Format("O documento: {0}, não foi impresso pelo connector", doc.DocumentKey);

                    _log.Debug(message);

                    EventLog.WriteEntry("ERPPrintProcess", message, EventLogEntryType.Error, 0);
                }
            }

            _log.DebugFormat("# FINAL DO PROCESSAMENTO DOS {0} DOCUMENTOS DO ARQUIVO {1} #", documentList.Count, fileName);
        }

        /// <summary>
        /// Prints, through the forms lot manager, the documents whose job runs on the given thread
        /// (executor); the others are skipped and counted neither as errors nor as successes.
        /// </summary>
        public void CreatePrintProcess(List<object> documentList, int threadID, string userLogon, string userDomain, long printerID, string ePrintServerAddress, ref int countError, ref int countSucceeded) {

            // Every element must be a `LogDocumentForActionVO`, because the `foreach` casts each
            // one. Any other element type throws `InvalidCastException` before that document's job
            // is read.
            foreach (JalvaTec.Services.Business.LogDocument.LogDocumentForActionVO doc in documentList) {

                // The job is loaded again for each document, with no caching. Documents of the
                // same job therefore cost one job query each.
                var job = _databaseAccessFacade.InvokeSingleMethod(() => _pool.JobService.GetById(doc.JobId));

                if (job == null || job.ExecutorId != threadID)
                    continue;

                // This always uses the forms lot manager. It passes the given `threadID`, which
                // the single-document overload replaces from the job's executor only when it is
                // -1; `jobID` is narrowed from long to int by the cast.
                if (CreatePrintProcess(doc.DocumentId, (int)doc.JobId, threadID, userLogon, userDomain, doc.DocKey, doc.DocNumber, true, printerID, ePrintServerAddress))
                    countSucceeded += 1;
                else
                    countError += 1;
            }
        }

        /// <summary>
        /// Returns true only after the reprint process is stored, its messages and statuses are
        /// written, the processor is queued and the print action is recorded. A refusal at any
        /// check returns false, and any exception is logged and also returns false.
        /// </summary>
        public bool CreatePrintProcess(long logDocID, int jobID, int threadID, string userLogon, string userDomain, string documentKey, string documentNumber, bool useFormsLotManager, long printerID, string ePrintServerAddress) {

            bool result = false;

            // The session scope covers every database call below. It is disposed on each early
            // return and after the catch block as well.
            using (SessionHelper.CreateSessionScope()) {

                try {
                    _log.DebugFormat("Criando processo remoto de impressão para JobID: {0} - ThreadID: {1} - usuario: {2} - docKey: {3} - docNumber: {4} - LOGDOCID: {5}", jobID, threadID, userLogon, documentKey, documentNumber, logDocID);

                    var job = _databaseAccessFacade.InvokeSingleMethod(() => _pool.JobService.GetById(jobID));

                    if (threadID == -1)
                        threadID = Convert.ToInt32(job.Executor.Id);

                    ProcessorEnum procType;

                    // The kind of the original send process follows the job type: NFe, MDFe and
                    // Form jobs map to their own kinds, and any other job type is searched as CTe.
                    if (job is TorrelioNfeJobVO)
                        procType = ProcessorEnum.NFE;
                    else if (job is TorrelioMdfeJobVO)
                        procType = ProcessorEnum.MDFe;
                    else
                        procType = (job is TorrelioFormJobVO) ? ProcessorEnum.Forms : ProcessorEnum.CTe;

                    // `lstProcess.Count` is read directly, so a null list throws here, and the
                    // catch turns that into a false result.
                    var lstProcess = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.GetProcessList(logDocID, procType));
                    if(lstProcess.Count == 0) {

                        _log.ErrorFormat("Reimpressão não realizada, não foi encontrado processo de envio na base para o LOGDOCID {0}", logDocID);
                        return false;
                    }
                    ProcessVO process = null;

                    if(lstProcess != null && lstProcess.Count > 0) {

                        // The first process in list order that is not Processed is chosen. When
                        // the document has `EPECAuthorized`, the first process is taken even if it
                        // is Processed. For example, with [Processed, NotProcessed] and no EPEC,
                        // index 1 is chosen; with EPEC, index 0 is chosen.
                        for(int cont = 0; cont <= lstProcess.Count - 1; cont++)
                        {
                            bool epecAuthorized = _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentStatusService.HasStatus(logDocID, LogDocumentStatusEnum.EPECAuthorized));

                            if (lstProcess[cont].ProcessStatus == ProcessStatusEnum.Processed && !epecAuthorized) continue;

                            // `ProcessData` is loaded only for the chosen process, because only
                            // its `DocumentLegacy`, `RetXml` and `ExtraDoc` feed the reprint.
                            var processData = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessDataService.GetById(lstProcess[cont].ProcessDataId));
                            lstProcess[cont].ProcessData = processData;

                            process = lstProcess[cont];
                            break;
                        }
                    }

                    // The stored legacy XML is the only source of the document to reprint, so a
                    // process without it cannot be reprinted.
                    if (process == null || string.IsNullOrEmpty(process.ProcessData.DocumentLegacy)) {
                        _log.ErrorFormat("Reimpressão não realizada. Processo de envio válido não localizado");
                        return false;
                    }

                    var outputConnection = GetFormsConnection(job, ePrintServerAddress, process);

                    if (outputConnection == null) {
                        _log.Error("Reimpressão não realizada, não existe saída Forms configurada.");
                        EventViewerHelper.WriteWarningOnEventViewer("Reimpressão não realizada para o documento: " + documentKey + " pois não existe saída Forms configurada.", "Connector Service");
                        return false;
                    }

                    // The reprint process points at the same `ProcessData` object as the chosen
                    // send process, and uses the Forms connection found above as its connection.
                    ProcessVO reprintProcess = new ProcessVO() { ProcessData = process.ProcessData, Connection = outputConnection };

                    string xml = process.ProcessData.DocumentLegacy;
                    // Malformed XML makes `XDocument.Parse` throw `XmlException`, which the catch
                    // below turns into a false result.
                    XDocument doc = XDocument.Parse(xml);

                    List<LogDocumentStatusEnum> documentStatusList = _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentStatusService.FindAllLogDocumentStatusEnum(logDocID));

                    string tpEmis = doc.FindElement("tpEmis").ValueOrDefault();

                    // Any non-empty text from `ValidatePrintRules` refuses the reprint. The method
                    // then returns false without logging that text.
                    string mensagemValidacaoRegras = ValidatePrintRules(documentStatusList, tpEmis, documentKey, documentNumber, logDocID, job, process.Id, xml);

                    if (!string.IsNullOrEmpty(mensagemValidacaoRegras))
                        return false;

                    // Only an exact match of the logon "Impressão Comandada" clears the
                    // `PrintBlockedByERP` status. A combined "user-Impressão Comandada" logon, as
                    // the batch overload builds, does not match this equality test.
                    if (userLogon == "Impressão Comandada")
                        _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentStatusService.RemoveByLogDocIdAndStatus(logDocID, new[] { LogDocumentStatusEnum.PrintBlockedByERP }));

                    LogDocumentStatusEnum logDocStatus = LogDocumentStatusEnum.Printed;
                    Messages logDocMessage = Messages.DocumentoReImpresso;
                    // The name is the local time as hours, minutes, seconds and milliseconds, an
                    // underscore, then the key. For example, 14:03:07.123 and key K give
                    // "140307123_K".
                    string procFileName = String.Concat(DateTime.Now.ToString("HHmmssfff"), "_", documentKey);

                    // The value is true only for tpEmis "5" or "2". When no printer id is given,
                    // it makes the lookup below read `ContingencyPrinterKey` instead of
                    // `PrinterKey`.
                    var emissionType = tpEmis == "5" || tpEmis == "2";
                    // Each tpEmis code picks a file suffix, a printed status and a message. For
                    // example, "1" gives "140307123_K-reimp.xml" and keeps Printed. "4" gives
                    // "-epec-imp.xml" and `PrintedInEPEC` on a CTe job, and "-dpec-imp.xml" and
                    // `PrintedInDPEC` otherwise. "7" and "8" both give "-svc-imp.xml". Any
                    // unlisted code, an empty one included, gives "-imp.xml" and `PrintedInFS`.
                    switch (tpEmis) {
                        case "1":
                            procFileName += "-reimp.xml";
                            break;
                        case "2":
                            procFileName = Path.GetFileNameWithoutExtension(procFileName) + "-offline-imp.xml";
                            logDocStatus = LogDocumentStatusEnum.PrintedInOFFLINE;
                            logDocMessage = Messages.DocumentoEnviadoImpressaoContingenciaOFFLINE;
                            break;
                        case "4":
                            if (job is TorrelioCteJobVO) {
                                procFileName = Path.GetFileNameWithoutExtension(procFileName) + "-epec-imp.xml";
                                logDocStatus = LogDocumentStatusEnum.PrintedInEPEC;
                                
                            } else {
                                procFileName = Path.GetFileNameWithoutExtension(procFileName) + "-dpec-imp.xml";
                                logDocStatus = LogDocumentStatusEnum.PrintedInDPEC;
                            }

                            logDocMessage = Messages.DocumentoEnviadoImpressaoContingenciaEletronica;
                            break;
                        case "5":
                            procFileName = Path.GetFileNameWithoutExtension(procFileName) + "-fsda-imp.xml";
                            logDocStatus = LogDocumentStatusEnum.PrintedInFSDA;
                            logDocMessage = Messages.DocumentoEnviadoImpressaoContingenciaFSDA;
                            break;
                        case "7":
                        case "8":
                            procFileName = Path.GetFileNameWithoutExtension(procFileName) + "-svc-imp.xml";
                            logDocStatus = LogDocumentStatusEnum.PrintedInSVC;
                            logDocMessage = Messages.DocumentoEnviadoImpressaoContingenciaSVC;
                            break;
                        default:
                            procFileName = Path.GetFileNameWithoutExtension(procFileName) + "-imp.xml";
                            logDocStatus = LogDocumentStatusEnum.PrintedInFS;
                            logDocMessage = Messages.DocumentoEnviadoImpressao;
                            break;
                    }

                    // The reprint is stored as a new Forms process in NotProcessed state. It is
                    // tied to the same registry process as the send process it was built from.
                    reprintProcess.ProcessData.ProcessFileName = procFileName;
                    reprintProcess.Job = job;
                    reprintProcess.Kind = ProcessorEnum.Forms;
                    reprintProcess.ProcessStatus = ProcessStatusEnum.NotProcessed;
                    reprintProcess.RegistryProcess = process.RegistryProcess;

                    reprintProcess.LogDocument = _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentService.LoadById(logDocID));

                    // The process is created before the processor DTO reads `reprintProcess.Id`.
                    // `Create` runs before a printer is attached here, so a printer chosen later
                    // sits only on the in-memory process object.
                    _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.Create(reprintProcess));

                    // An explicit printer id over 0 wins. The printer-key search from the
                    // additional data below runs only when the id is 0 or less.
                    if (printerID > 0)
                        reprintProcess.Printer = _databaseAccessFacade.InvokeSingleMethod(() => _pool.PrinterService.GetPrinter(printerID));

                    var newProcessor = new FormsProcessorDTO();
                    newProcessor.ProcessID = reprintProcess.Id;
                    newProcessor.ProcessDataID = reprintProcess.ProcessData.Id;
                    newProcessor.LogDocID = logDocID;
                    newProcessor.OutputConnection = outputConnection;
                    newProcessor.eXml = _xmlHelper.ReplaceCharactersInXML(xml);
                    // `RetXml` and `ExtraDoc` are copied only when non-empty, so an empty stored
                    // value leaves the DTO's field as the DTO sets it.
                    if (!string.IsNullOrEmpty(process.ProcessData.RetXml))
                        newProcessor.eAutXml = process.ProcessData.RetXml;
                    if (!string.IsNullOrEmpty(process.ProcessData.ExtraDoc))
                        newProcessor.ExtraDoc = process.ProcessData.ExtraDoc;
                    newProcessor.DocumentKey = documentKey;
                    newProcessor.DocumentNumber = documentNumber;
                    newProcessor.InputFileName = procFileName;
                    newProcessor.TorrelioJob = job;
                    newProcessor.RegistryProcessID = process.RegistryProcess.Id;
                    if (printerID > 0)
                        newProcessor.PrinterId = printerID;

                    //realizat o nova validação para pegar o printerKey
                    if (printerID <= 0) {
                        string printerKey = string.Empty;

                        if (emissionType) {
                            if (newProcessor.AddDataXml.Contains("<ContingencyPrinterKey>"))
                                printerKey = XDocument.Parse(_xmlHelper.RemoveNamespaceFromXml(newProcessor.AddDataXml))
                                                                     .FindElement("dadosAdic")
                                                                     .FindChild("ContingencyPrinterKey").ValueOrDefault();
                        } else {
                            if (newProcessor.AddDataXml.Contains("<PrinterKey>"))
                                printerKey = XDocument.Parse(_xmlHelper.RemoveNamespaceFromXml(newProcessor.AddDataXml))
                                                                     .FindElement("dadosAdic")
                                                                     .FindChild("PrinterKey").ValueOrDefault();
                        }

                        // A key that names no printer leaves `PrinterId` unset, so the processor
                        // runs without a printer chosen here.
                        if (!string.IsNullOrEmpty(printerKey)) {
                            var printer = _databaseAccessFacade.InvokeSingleMethod(() => _pool.PrinterKeyService.GetPrinterByPrinterKey(printerKey));
                            if (printer != null)
                                newProcessor.PrinterId = printer.Id;
                        }

                        if (newProcessor.PrinterId > 0)
                            reprintProcess.Printer = _databaseAccessFacade.InvokeSingleMethod(() => _pool.PrinterService.GetPrinter(newProcessor.PrinterId));
                    }

                    // The processor is built by the Spring object name chosen for a Forms
                    // processor of this job, with the DTO as its constructor argument. The process
                    // and log document are then reloaded by the ids the processor carries, and the
                    // status and message records below use them.
                    IProcessor processor = (IProcessor)SpringContextManager.Instance.GetObject(SpringObjectsConstants.GetProcessorNameByType(ProcessorEnum.Forms, job), new object[] { newProcessor });
                    var process_newProcessor = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.LoadById(processor.ProcessorData.ProcessID));
                    var logDoc_newProcessor = _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentService.LoadById(processor.ProcessorData.LogDocID));

                    // The `Reprinted` status and its message are written once: only when the
                    // document already has one of the printed statuses and has not yet been marked
                    // `Reprinted`. A third print therefore adds no second `Reprinted` record.
                    if ((documentStatusList.Contains(LogDocumentStatusEnum.Printed)
                    || documentStatusList.Contains(LogDocumentStatusEnum.PrintedInDPEC)
                    || documentStatusList.Contains(LogDocumentStatusEnum.PrintedInEPEC)
                    || documentStatusList.Contains(LogDocumentStatusEnum.PrintedInFSDA)
                    || documentStatusList.Contains(LogDocumentStatusEnum.PrintedInFS)
                    || documentStatusList.Contains(LogDocumentStatusEnum.PrintedInOFFLINE)
                    || documentStatusList.Contains(LogDocumentStatusEnum.PrintedInSVC)
                    || documentStatusList.Contains(LogDocumentStatusEnum.PrintedInMDFeContingency))
                    && !documentStatusList.Contains(LogDocumentStatusEnum.Reprinted)) {
                        _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(process_newProcessor, logDoc_newProcessor, MessageKindEnum.Geral, JalvaTec.eForms.New.Core.Business.Model.Enum.StatusMessages.Informativo, Messages.DocumentoReImpresso.GetHashCode(), null));
                        _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentStatusService.InsertLogStatus(process_newProcessor, logDoc_newProcessor, null, LogDocumentStatusEnum.Reprinted));
                    }

                    // The message and status chosen from tpEmis are written on every successful
                    // run, before the processor is queued.
                    _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(process_newProcessor, logDoc_newProcessor, MessageKindEnum.Geral, JalvaTec.eForms.New.Core.Business.Model.Enum.StatusMessages.Informativo, logDocMessage.GetHashCode(), null));
                    _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentStatusService.InsertLogStatus(process_newProcessor, logDoc_newProcessor, -1, logDocStatus));

                    _log.DebugFormat("Adicionando o processo remoto de ID: {0} - para execução", newProcessor.ProcessID);

                    // With the lot manager, the processor goes into the forms batch queue object
                    // returned by `CreateThread`. Otherwise it goes to the job executor's instance
                    // queue.
                    if (useFormsLotManager) {
                        IFormsBatchQueueManager formsQueue = (IFormsBatchQueueManager)ConnectorServiceThreadManager.Instance.CreateThread("FormsBatchQueueManager", "GLF", ThreadPriority.Normal, false, null);
                        formsQueue.EnqueueProcessor(processor);
                    } else
                        InstanceManager.AddProcess(job.Executor, processor);

                    _log.DebugFormat("Adicionando a solicitação de reimpressão");
                    var logDoc = _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentService.LoadById(logDocID));

                    // For a combined logon, only the part before the first hyphen is kept,
                    // trimmed. For example, "user1 - Impressão Comandada" becomes "user1". A logon
                    // without that text is recorded as given.
                    if (userLogon.Contains("Impressão Comandada")) {
                        var userLogonSplited = userLogon.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
                        userLogon = userLogonSplited[0].Trim();
                    }

                    // The print action is recorded after the processor is queued. An exception
                    // here still returns false, even though the print has already been queued.
                    _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentActionService.AddAction(logDoc, LogDocumentAction.Print, userLogon));

                    // Form jobs have no FileIntegration. Every other job is cast to
                    // TorrelioEletronicJobVO, and a job of another type would throw here.
                    if (!(job is TorrelioFormJobVO))
                        _integrationHelper.CreatePrintIntegrationProcess(((TorrelioEletronicJobVO)job).FileIntegration, true, 1, reprintProcess);

                    result = true;

                } catch (Exception ex) {
                    // Any exception is logged with its formatted details, and `result` stays
                    // false. Records and queue entries made before the failure are not undone in
                    // this method.
                    _log.ErrorFormat("Erro adicionando a solicitação de reimpressão. Detalhes: {0}", ExceptionHelper.FormatExceptionMsg(ex));
                }
            }

            return result;
        }

        /// <summary>
        /// The lookup order is: explicit ePrintServerAddress, then the address inside ExtraDoc,
        /// then the job's link component. Within the link group, the last Forms child wins over the
        /// root connection. The cast to TorrelioLinkGroupVO assumes the job's component is a group.
        /// </summary>
        private FormConnectionVO GetFormsConnection(TorrelioJobVO torrelioJob, string ePrintServerAddress, ProcessVO sendProcess) {

            FormConnectionVO outputConnection = null;

            // A null, empty or whitespace-only address skips the lookup by the caller's address.
            if (!string.IsNullOrWhiteSpace(ePrintServerAddress)) {
                outputConnection = _databaseAccessFacade.InvokeSingleMethod(() => _pool.FormsConnectionService.FindFormByAddress(ePrintServerAddress));
            }

            // The plain `Contains` check avoids parsing `ExtraDoc` when it has no such element.
            // The address is read only when the caller's address found no connection.
            if (!string.IsNullOrEmpty(sendProcess.ProcessData.ExtraDoc)
                && sendProcess.ProcessData.ExtraDoc.Contains("ePrintServerAddress")
                && outputConnection == null) {

                var xmlDoc = XDocument.Parse(sendProcess.ProcessData.ExtraDoc);
                string address = xmlDoc.FindElement("ePrintServerAddress").ValueOrDefault();
                outputConnection = _databaseAccessFacade.InvokeSingleMethod(() => _pool.FormsConnectionService.FindFormByAddress(address));
            }

            if (outputConnection == null) {

                if (torrelioJob.TorrelioLinkComponent.OutputConnection.ConnectionType == OutputConnectionType.Form)
                    outputConnection = (FormConnectionVO)torrelioJob.TorrelioLinkComponent.OutputConnection;

                // For example, with children [Email, Form A, Form B], B is returned, whatever the
                // root connection was. A group with no Form child keeps the root connection only
                // when the root is a Form; otherwise the result is null, and the caller refuses
                // the reprint.
                foreach (var torrelioLinkComponentVO in ((TorrelioLinkGroupVO)torrelioJob.TorrelioLinkComponent).Children) {
                    switch (torrelioLinkComponentVO.OutputConnection.ConnectionType) {
                        case OutputConnectionType.Form:
                            outputConnection = (FormConnectionVO)torrelioLinkComponentVO.OutputConnection;
                            break;
                        default:
                            break;
                    }
                }
            }
            return outputConnection;
        }

        #endregion

        /// <summary>
        /// Rebuilds a processor for a stored process, updates the document and process statuses its
        /// kind needs, attaches the latest matching event and queues the processor. The caller must
        /// have loaded `ProcessData`, `Job`, `LogDocument` and `RegistryProcess` on the process.
        /// </summary>
        public void AddProcessToQueue(ProcessVO processToReprocessvo, long logDocId) {

            // The cache is new on every call and holds at most the one job of this process. It
            // only satisfies the signature of `CreateNewProcessorToReprocess`.
            IDictionary<long, TorrelioJobVO> jobDict = new Dictionary<long, TorrelioJobVO>();

            _log.DebugFormat("Iniciando pedido de reprocessamento para o documento {0}", processToReprocessvo.LogDocument.DocumentKey);

            ProcessorDTO newProcessorvo;
            TorrelioJobVO job;
            IProcessorDTO specificProcessor = CreateNewProcessorToReprocess(processToReprocessvo, logDocId, ref jobDict, out newProcessorvo, out job);

            // The processor's Spring name comes from the process kind and the job, and the
            // kind-specific DTO is its constructor argument.
            IProcessor processor = (IProcessor)SpringContextManager.Instance.GetObject(SpringObjectsConstants.GetProcessorNameByType(processToReprocessvo.Kind, job), new object[] { specificProcessor });

            // Sending, cancelling, disabling, receipt-query and cancellation-event kinds put the
            // document back in `SendPending` state. The other kinds leave the document's pending
            // status as it is.
            if (processToReprocessvo.Kind.IsEqualsAny(ProcessorEnum.NFE, ProcessorEnum.CTe, ProcessorEnum.NFeCancelamento, ProcessorEnum.CTeCancelamento, ProcessorEnum.NFeInutilizacao, ProcessorEnum.CTeInutilizacao, ProcessorEnum.NFeConsultaRecibo, ProcessorEnum.CTeConsultaRecibo, ProcessorEnum.EventoCancelamentoNFe, ProcessorEnum.EventoCancelamento)) {
                _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentService.SetDocumentStatus(logDocId, LogDocumentPendingStatusEnum.SendPending));
            }

            // Only receipt queries and cancellations also reset the stored process status to
            // NotProcessed. For the other kinds, the stored status stays as it was.
            if (processToReprocessvo.Kind.IsEqualsAny(ProcessorEnum.NFeConsultaRecibo, ProcessorEnum.CTeConsultaRecibo, ProcessorEnum.NFeCancelamento, ProcessorEnum.CTeCancelamento))
                _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.SetProcessStatus(processToReprocessvo.Id, ProcessStatusEnum.NotProcessed));

            EventVO lastEvent = null;

            // Each event kind looks up the document's latest event of the matching type. NFe EPEC
            // and NFe DPEC both use `NFeEPEC`. For `CTeSendEventSEFAZ`, the type is derived from
            // the legacy XML through the CTe events helper. Other kinds find no event.
            switch (processToReprocessvo.Kind) {
                case ProcessorEnum.EventoCancelamentoNFe:
                    lastEvent = _databaseAccessFacade.InvokeSingleMethod(() => _pool.EventService.GetLastEventByEventType(logDocId, EventEnum.NFeCanc));
                    break;
                case ProcessorEnum.EventoCartaCorrecaoNFe:
                    lastEvent = _databaseAccessFacade.InvokeSingleMethod(() => _pool.EventService.GetLastEventByEventType(logDocId, EventEnum.NFeCCe));
                    break;
                case ProcessorEnum.EventoEPECNFe:
                    lastEvent = _databaseAccessFacade.InvokeSingleMethod(() => _pool.EventService.GetLastEventByEventType(logDocId, EventEnum.NFeEPEC));
                    break;
                case ProcessorEnum.EventoDPECNFe:
                    lastEvent = _databaseAccessFacade.InvokeSingleMethod(() => _pool.EventService.GetLastEventByEventType(logDocId, EventEnum.NFeEPEC));
                    break;
                case ProcessorEnum.EventoCancelamento:
                    lastEvent = _databaseAccessFacade.InvokeSingleMethod(() => _pool.EventService.GetLastEventByEventType(logDocId, EventEnum.CTeCanc));
                    break;
                case ProcessorEnum.CTeSendEventSEFAZ:
                    lastEvent = _databaseAccessFacade.InvokeSingleMethod(() => _pool.EventService.GetLastEventByEventType(logDocId, _eventsHelperCTe.GetEventTypeByProcessType(_eventsHelperCTe.GetSpecificEventProcessType(processToReprocessvo.ProcessData.DocumentLegacy))));
                    break;
            }

            // Without a matching event, the processor keeps whatever `Event` its DTO was built
            // with.
            if (lastEvent != null)
                processor.ProcessorData.Event = lastEvent;

            // CTe event kinds run on the CTe job's event executor, which needs the job cast to
            // `TorrelioCteJobVO`. Such a kind on another job type throws `InvalidCastException`.
            if (processToReprocessvo.Kind.IsIn(ProcessorEnum.EventoCTe, ProcessorEnum.EventoCancelamento, ProcessorEnum.CTeSendEventSEFAZ, ProcessorEnum.EventoEPEC, ProcessorEnum.EventoDPEC))
                InstanceManager.AddProcess(((TorrelioCteJobVO)job).EventExecutor, processor);
            else
                InstanceManager.AddProcess(job.Executor, processor);

            _log.DebugFormat("Pedido de reprocessamento para o documento {0} realizado", processToReprocessvo.LogDocument.DocumentKey);
        }

        /// <summary>
        /// The remote form of the request (the Connector's process record): the stored process of
        /// that Id is requeued as above.
        /// </summary>
        public void AddProcessToQueue(JalvaTec.Services.Business.Process.NewProcessVO processToReprocessvo, long logDocId) {

            // This overload opens its own session scope. The nested `AddProcessToQueue` runs
            // inside it, because that method opens none.
            using (SessionHelper.CreateSessionScope()) {

                var process = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.GetById(processToReprocessvo.ProcessID));
                // `ProcessData` is loaded by its own id and attached before the requeue, because
                // building the processor DTO reads its XML and file name.
                process.ProcessData = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessDataService.GetById(process.ProcessDataId));

                AddProcessToQueue(process, logDocId);
            }
        }

        /// <summary>
        /// Fills a generic `ProcessorDTO` from the stored process and job, then lets
        /// `_processorHelper.GetSpecificProcessor` turn it into the DTO for the process kind. The
        /// generic DTO is also handed back through `newProcessorvo`.
        /// </summary>
        private IProcessorDTO CreateNewProcessorToReprocess(ProcessVO processToReprocessvo, long logDocId, ref IDictionary<long, TorrelioJobVO> jobDict, out ProcessorDTO newProcessorvo, out TorrelioJobVO job) {

            newProcessorvo = new ProcessorDTO();

            // `RetXml`, `DocumentLegacy` and `ExtraDoc` are copied only when non-empty.
            // `ReplaceCharactersInXML` is applied to `eXml` in either case.
            if (!string.IsNullOrEmpty(processToReprocessvo.ProcessData.RetXml))
                newProcessorvo.eAutXml = processToReprocessvo.ProcessData.RetXml;
            if (!string.IsNullOrEmpty(processToReprocessvo.ProcessData.DocumentLegacy))
                newProcessorvo.eXml = processToReprocessvo.ProcessData.DocumentLegacy;
            if (!string.IsNullOrEmpty(processToReprocessvo.ProcessData.ExtraDoc))
                newProcessorvo.ExtraDoc = processToReprocessvo.ProcessData.ExtraDoc;

            newProcessorvo.eXml = _xmlHelper.ReplaceCharactersInXML(newProcessorvo.eXml);

            // A job already in the cache for this id is used instead of the process's own job
            // object. Otherwise the process's job is cached, so one call sees a single job object
            // per id.
            if (!jobDict.TryGetValue(processToReprocessvo.Job.Id, out job)) {
                job = processToReprocessvo.Job;
                jobDict.Add(job.Id, job);
            }

            // The output connection is the root connection of the job's link component, not a
            // child connection or the process's own connection.
            newProcessorvo.OutputConnection = job.TorrelioLinkComponent.OutputConnection;
            newProcessorvo.ProcessID = processToReprocessvo.Id;
            newProcessorvo.ProcessDataID = processToReprocessvo.ProcessData.Id;
            newProcessorvo.DocumentKey = processToReprocessvo.LogDocument.DocumentKey;
            // The document number is the value that `GetIdentifyRegister` reads from the cleaned
            // XML, not a value from the log document.
            newProcessorvo.DocumentNumber = _xmlHelper.GetIdentifyRegister(newProcessorvo.eXml, true).Value;
            newProcessorvo.TorrelioJob = job;
            newProcessorvo.InputFileName = processToReprocessvo.ProcessData.ProcessFileName;
            newProcessorvo.RegistryProcessID = processToReprocessvo.RegistryProcess.Id;
            if (processToReprocessvo.Printer != null)
                newProcessorvo.PrinterId = processToReprocessvo.Printer.Id;
            newProcessorvo.LogDocID = logDocId;

            return _processorHelper.GetSpecificProcessor(processToReprocessvo.Kind, newProcessorvo, null, -1);
        }

        /// <summary>
        /// Filters `logDocIDList` in place, so that it keeps only documents with a stored process
        /// whose legacy XML is present. Print looks for an Authorized process, falling back to
        /// ContingencyAuthorized; any other type looks for a Printed process.
        /// </summary>
        public void ValidProcess(List<long> logDocIDList, ProcessRemotingType processRemotingType) {

            try {
                _log.DebugFormat("Iniciando remoting");

                LogDocumentStatusEnum status = processRemotingType == ProcessRemotingType.Print ? LogDocumentStatusEnum.Authorized : LogDocumentStatusEnum.Printed;

                int totalDocuments = logDocIDList.Count;

                _log.DebugFormat("Iniciando validação de impressão/reimpressão para {0} documentos", totalDocuments);

                // The bound is re-read each pass because items are removed as the loop goes.
                for (int index = 0; index < logDocIDList.Count; index++) {

                    long logDocID = logDocIDList[index];

                    var docProcess = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.GetProcess(logDocID, status));

                    if (docProcess == null && status == LogDocumentStatusEnum.Authorized)
                        docProcess = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.GetProcess(logDocID, LogDocumentStatusEnum.ContingencyAuthorized));

                    // ProcessData is loaded for the process found, the contingency one included.
                    if (docProcess != null)
                        docProcess.ProcessData = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessDataService.GetById(docProcess.ProcessDataId));

                    if (docProcess == null || string.IsNullOrEmpty(docProcess.ProcessData.DocumentLegacy)) {
                        // After a removal, `index` steps back so that the item moved into this
                        // slot is checked next. For example, with [10, 11, 12] and 11 invalid, 11
                        // is removed at index 1, the index drops to 0, then rises to 1 and checks
                        // 12.
                        logDocIDList.RemoveAt(index);
                        index--;
                    }
                }

                _log.DebugFormat("Finalizada validação de impressão/reimpressão para {0} documentos: {1} válido(s) e {2} inválido(s)", totalDocuments, logDocIDList.Count, totalDocuments - logDocIDList.Count);

            } catch (Exception ex) {
                // An exception stops the filtering and is only logged. The list keeps the removals
                // made so far, and the rest of it stays unchecked.
                _log.ErrorFormat("Erro validando a solicitação de impressão/reimpressão. Mensagem: {0}", ExceptionHelper.FormatExceptionMsg(ex));
            }
        }

        /// <summary>
        /// Wraps one id in a list and uses the list overload, with `isCorrectionDocument` left at
        /// false.
        /// </summary>
        public bool EnqueueProcess(long processId) {
            List<long> processList = new List<long>(new long[] { processId });
            return EnqueueProcess(processList);
        }

        /// <summary>
        /// Requeues each stored process according to its kind inside one session scope. A failure
        /// in one id sets the result to false and is logged, and the remaining ids are still
        /// handled. Ids of unlisted kinds count as successes.
        /// </summary>
        public bool EnqueueProcess(List<long> processIds, bool isCorrectionDocument = false) {

            using (SessionHelper.CreateSessionScope()) {

                bool result = true;

                // The cache lives across all ids of this call, so processes of the same job reuse
                // the first job object loaded for it.
                IDictionary<long, TorrelioJobVO> jobDict = new Dictionary<long, TorrelioJobVO>();

                foreach (long processId in processIds) {
                    try {

                        var processType = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.GetProcessType(processId));

                        _log.DebugFormat("Adicionando processo ID {0}", processId);

                        switch (processType) {

                            case ProcessorEnum.SEFAZNotAuthorized:

                                var processvo = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.GetById(processId));
                                processvo.ProcessData = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessDataService.GetById(processvo.ProcessDataId));

                                TorrelioJobVO jobSearch;
                                if (jobDict.TryGetValue(processvo.Job.Id, out jobSearch)) {

                                } else {
                                    jobSearch = processvo.Job;
                                    jobDict[jobSearch.Id] = processvo.Job;
                                }

                                // The process is set back to NotProcessed, in memory and in the
                                // database, before it is handed again to a Filter processor.
                                // `FromDBInput` is true, and the document comes from the stored
                                // legacy XML.
                                processvo.ProcessStatus = ProcessStatusEnum.NotProcessed;
                                _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.SetProcessStatus(processvo.Id, processvo.ProcessStatus));

                                var lnProcessorDTO = new FilterProcessorDTO {

                                    OriginalDocument = processvo.ProcessData.DocumentLegacy,
                                    OutputConnection = jobSearch.TorrelioLinkComponent.OutputConnection,
                                    ProcessID = processvo.Id,
                                    ProcessDataID = processvo.ProcessData.Id,
                                    TorrelioJob = jobSearch,
                                    InputFileName = processvo.ProcessData.ProcessFileName,
                                    RegistryProcessID = processvo.RegistryProcess.Id,
                                    FromDBInput = true
                                };

                                IProcessor processor = (IProcessor)SpringContextManager.Instance.GetObject(SpringObjectsConstants.GetProcessorNameByType(ProcessorEnum.Filter, jobSearch), new object[] { lnProcessorDTO });
                                InstanceManager.AddProcess(jobSearch.Executor, processor);
                                break;

                            // All these CTe event kinds are rebuilt as event processors and run on
                            // the CTe job's event executor. That needs the job to be a
                            // `TorrelioCteJobVO`; any other job fails the cast and only this id is
                            // counted as a failure.
                            case ProcessorEnum.CTeSendEventSEFAZ:
                            case ProcessorEnum.EventoCancelamento:
                            case ProcessorEnum.EventoCTe:
                            case ProcessorEnum.EventoEPEC:
                            case ProcessorEnum.EventoDPEC:
                            case ProcessorEnum.CancelamentoCTeSubstituicao:
                            case ProcessorEnum.CteCancelamentoSubstituicao:
                            case ProcessorEnum.CTeCCeTransportador:    
                                
                                var eventprocessvo = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.GetById(processId));

                                eventprocessvo.ProcessData = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessDataService.GetById(eventprocessvo.ProcessDataId));

                                TorrelioJobVO jobSearchCTe;
                                if (jobDict.TryGetValue(eventprocessvo.Job.Id, out jobSearchCTe)) {

                                } else {
                                    jobSearchCTe = eventprocessvo.Job;
                                    jobDict[jobSearchCTe.Id] = eventprocessvo.Job;
                                }

                                // A process with no stored event gets a new `EventVO`, so the
                                // event id below is taken from that new object's `Id`.
                                EventProcessorDTO eventProcessorCTeDTO = new EventProcessorDTO() {
                                    DocumentKey = eventprocessvo.LogDocument.DocumentKey,
                                    eXml = eventprocessvo.ProcessData.DocumentLegacy,
                                    InputFileName = eventprocessvo.ProcessData.ProcessFileName,
                                    LogDocID = eventprocessvo.LogDocument.Id,
                                    TorrelioJob = jobSearchCTe,
                                    OutputConnection = jobSearchCTe.TorrelioLinkComponent.OutputConnection,
                                    ProcessDataID = eventprocessvo.ProcessData.Id,
                                    ProcessID = eventprocessvo.Id,
                                    RegistryProcessID = eventprocessvo.RegistryProcess.Id,
                                    ExtraDoc = eventprocessvo.ProcessData.ExtraDoc,
                                    Event = eventprocessvo.Event ?? new EventVO()
                                };

                                // `Convert.ToInt32` throws `OverflowException` for an event id
                                // beyond the int range. That fails only this id.
                                eventProcessorCTeDTO.EventId = Convert.ToInt32(eventProcessorCTeDTO.Event.Id);

                                // The event type is derived from the legacy XML. It is written
                                // both on the event and on the DTO, replacing any type the stored
                                // event had.
                                var eventProcessType = _eventsHelperCTe.GetSpecificEventProcessType(eventprocessvo.ProcessData.DocumentLegacy);
                                var eventTypeCTe = _eventsHelperCTe.GetEventTypeByProcessType(eventProcessType);

                                eventProcessorCTeDTO.Event.TpEvento = eventTypeCTe;
                                eventProcessorCTeDTO.EventType = eventTypeCTe;

                                // Unlike the SEFAZ case, the processor name is chosen from the
                                // stored process type itself.
                                IProcessor eventProcessorCTe = (IProcessor)SpringContextManager.Instance.GetObject(SpringObjectsConstants.GetProcessorNameByType(processType, jobSearchCTe), new object[] { eventProcessorCTeDTO });
                                InstanceManager.AddProcess(((TorrelioCteJobVO)jobSearchCTe).EventExecutor, eventProcessorCTe);
                                break;
                            case ProcessorEnum.ReciboAsync:

                                var cold = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.GetById(processId));
                                cold.ProcessData = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessDataService.GetById(cold.ProcessDataId));

                                if (jobDict.TryGetValue(cold.Job.Id, out TorrelioJobVO jobSearchCold)) {

                                } else {
                                    jobSearchCold = cold.Job;
                                    jobDict[jobSearchCold.Id] = cold.Job;
                                }

                                // The cold processor uses the process's own stored connection, not
                                // the job's link-component connection as the other cases do.
                                var coldProcessor = new ColdProcessorDTO() {
                                    eAutXml = cold.ProcessData.RetXml,
                                    eXml = cold.ProcessData.DocumentLegacy,
                                    TorrelioJob = jobSearchCold,
                                    ExtraDoc = cold.ProcessData.ExtraDoc,
                                    RegistryProcessID = cold.RegistryProcess.Id,
                                    LogDocID = cold.LogDocument.Id,
                                    ProcessDataID = cold.ProcessData.Id,
                                    ProcessID = cold.Id,
                                    DocumentKey = cold.LogDocument.DocumentKey,
                                    OutputConnection = cold.Connection
                                };

                                IProcessor coldProc = (IProcessor)SpringContextManager.Instance.GetObject(SpringObjectsConstants.GetProcessorNameByType(ProcessorEnum.ReciboAsync, jobSearchCold), new object[] { coldProcessor });
                                InstanceManager.AddProcess(jobSearchCold.Executor, coldProc);
                                break;
                            // These kinds are only reset to NotProcessed in the database; nothing
                            // is queued from here.
                            case ProcessorEnum.OracleForms:
                            case ProcessorEnum.Email:
                            case ProcessorEnum.Fax:
                            case ProcessorEnum.Contingency:

                                var reprocessvo = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.GetById(processId));
                                _log.DebugFormat("Reprocessando {0} para o documento {1}", processType, reprocessvo.LogDocument.DocumentKey);

                                reprocessvo.ProcessStatus = ProcessStatusEnum.NotProcessed;
                                _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.SetProcessStatus(reprocessvo.Id, reprocessvo.ProcessStatus));                                

                                break;

                            default:
                                break;
                        }

                        _log.DebugFormat("Processo ID {0} adicionado", processId);

                    } catch (Exception ex) {

                        result = false;
                        _log.ErrorFormat("Erro adicionando processo ID {0}. Mensagem: {1}", processId, ExceptionHelper.FormatExceptionMsg(ex));
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Requeues a cold-send event process with the event type, sequence number and event id
        /// given by the caller, on the job's executor.
        /// </summary>
        public bool EnqueueColdSendEventProcess(long processId, int eventKind, short nseq, long eventId) {

            using (SessionHelper.CreateSessionScope()) {

                try {
                    // The processor's Spring name comes from the stored process type. The event
                    // data comes from the arguments instead of any stored event.
                    var processType = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.GetProcessType(processId));

                    _log.DebugFormat("Adicionando processo ID {0}", processId);

                    var process = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.GetById(processId));
                    process.ProcessData = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessDataService.GetById(process.ProcessDataId));

                    // The caller's `eventKind` is cast to `EventEnum` with no range check. An
                    // event id beyond the int range makes `Convert.ToInt32` throw, and the catch
                    // returns false.
                    var eventProcessorDTO = new EventProcessorDTO() {
                        DocumentKey = process.LogDocument.DocumentKey,
                        eXml = process.ProcessData.DocumentLegacy,
                        InputFileName = process.ProcessData.ProcessFileName,
                        LogDocID = process.LogDocument.Id,
                        TorrelioJob = process.Job,
                        OutputConnection = process.Connection,
                        ProcessDataID = process.ProcessData.Id,
                        ProcessID = process.Id,
                        RegistryProcessID = process.RegistryProcess.Id,
                        ExtraDoc = process.ProcessData.ExtraDoc,
                        EventType = (EventEnum)eventKind,
                        EventSequentialNumber = nseq,
                        EventId = Convert.ToInt32(eventId)
                    };

                    IProcessor processor = (IProcessor)SpringContextManager.Instance.GetObject(SpringObjectsConstants.GetProcessorNameByType(processType, process.Job), new object[] { eventProcessorDTO });
                    // Unlike the CTe cases in `EnqueueProcess`, this runs on the job's normal
                    // executor and uses the process's own connection.
                    InstanceManager.AddProcess(process.Job.Executor, processor);

                    _log.DebugFormat("Processo ID {0} adicionado", processId);
                    return true;

                } catch (Exception ex) {
                    _log.ErrorFormat("Erro adicionando processo ID {0}. Mensagem: {1}", processId, ExceptionHelper.FormatExceptionMsg(ex));
                    return false;
                }
            }
        }

        /// <summary>
        /// Records an abort request and hands it to the abort requests manager only when every
        /// check passes. Each refusal is logged and returns false, and any exception is logged and
        /// returns false. No session scope is opened here.
        /// </summary>
        public bool Abort(long logDocID) {

            try {

                _log.DebugFormat("Processando solicitação remota de Abort para o documento LOGDOCID {0}", logDocID);

                var doc = _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentService.GetById(logDocID));

                if (doc == null) {

                    _log.DebugFormat("Não encontrado documento na base para o LOGDOCID {0}", logDocID);
                    return false;
                }

                var docStatus = _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentStatusService.FindAllLogDocumentStatusEnum(logDocID));

                // An abort already recorded on either the send side or the return side ends the
                // request.
                if (docStatus.Contains(LogDocumentStatusEnum.SendAborted) || docStatus.Contains(LogDocumentStatusEnum.ReturnAborted)) {
                    _log.DebugFormat("Documento já abortado: {0}", doc.DocumentKey);
                    return false;
                }

                // A `DocumentStatus` of 2 ends the request without an abort.
                if (doc.DocumentStatus == 2) {
                    _log.DebugFormat("Documento LOGDOCID {0} está com status finalizado, não pode ser abortado", logDocID);
                    return false;
                }

                // The send process is searched with the CTe or MDFe kind for those jobs, and with
                // the NFe kind for any other job.
                var procType = doc.Job is TorrelioCteJobVO ? ProcessorEnum.CTe : (doc.Job is TorrelioMdfeJobVO ? ProcessorEnum.MDFe : ProcessorEnum.NFE);
                var docProcess = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.GetProcessByLogDocumentAndProcessorKind(logDocID, procType));
                docProcess.ProcessData = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessDataService.GetById(docProcess.ProcessDataId));

                // The id test runs after `ProcessData` has already been loaded with this process's
                // `ProcessDataId`.
                if (docProcess.Id == -1) {
                    _log.DebugFormat("Não encontrado processo de envio na base para o LOGDOCID {0}", logDocID);
                    return false;
                }

                // "1" stays the emission type for jobs that are neither NFe, CTe nor MDFe. For NFe
                // the type is read from the document key; for CTe and MDFe it is read from the
                // first `tpEmis` element of the legacy XML.
                string emissionType = "1";

                if (doc.Job is TorrelioNfeJobVO) {
                    emissionType = JalvaTec.eForms.Services.Util.DocKeyHelper.GetEmissionTypeFromDocumentKey(doc.DocumentKey);
                } else if (doc.Job is TorrelioCteJobVO || doc.Job is TorrelioMdfeJobVO) {
                    string xmlCte = docProcess.ProcessData.DocumentLegacy;
                    emissionType = XDocument.Parse(xmlCte).FindElement("tpEmis").ValueOrDefault();
                }

                // Only emission types "1", "4", "7" and "8" can be aborted. For example, an NFe
                // whose key gives "5" is refused here.
                if (!emissionType.IsEqualsAny("1", "4", "7", "8")) {
                    _log.DebugFormat("Documento {0} LOGDOCID {1} tem tipo de emissão {2}, não pode ser abortado", doc.DocumentKey, logDocID, emissionType);
                    return false;
                }

                // A document with `DocumentStatus` 0 that has already been placed in a lot cannot
                // be aborted.
                if (doc.DocumentStatus == 0) {

                    if (_databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentStatusService.HasStatus(logDocID, LogDocumentStatusEnum.InsertedInALot))) {
                        _log.DebugFormat("Documento {0} LOGDOCID {1} não pode ser abortado, pois está pendente de envio mas já foi adicionado a um lote anteriormente", doc.DocumentKey, logDocID);
                        return false;
                    }
                }

                var logDoc = _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentService.LoadById(logDocID));

                // The message and the `AbortRequested` status are written before the request
                // reaches the manager. A failure in `AddAbortRequest` leaves those records in
                // place and returns false.
                _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(docProcess, logDoc, MessageKindEnum.Geral, JalvaTec.eForms.New.Core.Business.Model.Enum.StatusMessages.Informativo, Messages.AbortSolicitado.GetHashCode(), null));
                _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentStatusService.InsertLogStatus(docProcess, logDoc, -1, LogDocumentStatusEnum.AbortRequested));

                var abortRequestsManager = (IAbortRequestsManager)SpringContextManager.Instance.GetObject("AbortRequestsManager");
                abortRequestsManager.AddAbortRequest(logDocID);

                return true;

            } catch (Exception ex) {
                _log.ErrorFormat("Erro processando solicitação remota de Abort para o documento LOGDOCID {0} - Detalhes: {1}", logDocID, ExceptionHelper.FormatExceptionMsg(ex));
                return false;
            }
        }
        
        /// <summary>
        /// The monitor's reprocess of a document: the process that wrote the document's latest
        /// status goes back to its queue through AddProcessToQueue.
        /// </summary>
        public bool Reprocess(long logDocID) {

            // The session scope covers the status lookup, the process selection and the whole
            // nested `AddProcessToQueue` call.
            using (SessionHelper.CreateSessionScope()) {

                try {
                    var statusList = _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentStatusService.FindAllLogDocumentStatusEnum(logDocID));
                    // The process to reprocess is chosen by the process service from the
                    // document's complete status list.
                    var process = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.GetProcess(logDocID, statusList));

                    if (process == null) {
                        _log.DebugFormat("Não encontrado processo para reprocessar o LOGDOCID {0}", logDocID);
                        return false;
                    }

                    process.ProcessData = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessDataService.GetById(process.ProcessDataId));
                    AddProcessToQueue(process, logDocID);
                    return true;

                } catch (Exception ex) {
                    _log.ErrorFormat("Erro reprocessando o documento LOGDOCID {0} - Detalhes: {1}", logDocID, ExceptionHelper.FormatExceptionMsg(ex));
                    return false;
                }
            }
        }

        /// <summary>
        /// Reprocess in the document's own emission type (Original, Current); other emission types
        /// are refused.
        /// </summary>
        public bool Reprocess(long logDocID, JalvaTec.eForms.VO.Monitor.ReprocessEmissionType emissionType) {

            // Original and Current both go through the same reprocess path, and neither changes
            // how the document is emitted.
            if (emissionType != JalvaTec.eForms.VO.Monitor.ReprocessEmissionType.Original && emissionType != JalvaTec.eForms.VO.Monitor.ReprocessEmissionType.Current) {
                _log.DebugFormat("Reprocessamento do LOGDOCID {0} com forma de emissão {1} não realizado", logDocID, emissionType);
                return false;
            }

            return Reprocess(logDocID);
        }

        /// <summary>
        /// Only NFe, CTe and MDFe connection types change a status; any other `outputType` is
        /// ignored without a log entry. Status 0 is logged as offline and any other value as
        /// online. `scheduled` only changes the log text.
        /// </summary>
        public void SetCurrentConnectionStatus(int connectionID, int status, int outputType, bool scheduled) {

            OutputConnectionType outputConnectionType = (OutputConnectionType)outputType;

            switch (outputConnectionType) {
                case OutputConnectionType.NFe:
                    _log.DebugFormat("Configurando conexão de saída {0} ID {1} como {2}{3}", "NFe", connectionID, status == 0 ? "offline" : "online", scheduled ? " pelo agendador" : String.Empty);
                    // All three types pass "*" as the first argument, so they differ only in the
                    // text they log.
                    SettingsOutputConnectionStatusManager.Instance.SetCurrentConnectionStatus("*", connectionID, status);
                    break;
                case OutputConnectionType.CTe:
                    _log.DebugFormat("Configurando conexão de saída {0} ID {1} como {2}{3}", "CTe", connectionID, status == 0 ? "offline" : "online", scheduled ? " pelo agendador" : String.Empty);
                    SettingsOutputConnectionStatusManager.Instance.SetCurrentConnectionStatus("*", connectionID, status);
                    break;
                case OutputConnectionType.MDFe:
                    _log.DebugFormat("Configurando conexão de saída {0} ID {1} como {2}{3}", "MDFe", connectionID, status == 0 ? "offline" : "online", scheduled ? " pelo agendador" : String.Empty);
                    SettingsOutputConnectionStatusManager.Instance.SetCurrentConnectionStatus("*", connectionID, status);
                    break;
            }
        }

        /// <summary>
        /// Returns the first refusal reason found, or an empty string when a reprint is allowed.
        /// The checks run in order: aborted; then the authorization the emission type needs; then
        /// cancelled or denied.
        /// </summary>
        public string ValidatePrintRules(List<LogDocumentStatusEnum> documentStatusList, string tpEmis, string documentKey, string documentNumber, long logDocID, TorrelioJobVO torrelioJob, long processID, string documentXml) {

            if (documentStatusList.Contains(LogDocumentStatusEnum.SendAborted)) {
                return String.Format("Reimpressão não realizada. Documento {0} - LOGDOCID {1} está abortado", documentKey, logDocID);
            }

            // Emission types "1", "3", "7" and "8" need `Authorized`. Type "4" needs
            // `DPECAuthorized` on NFe jobs and `EPECAuthorized` on all other jobs. Any other code,
            // such as "2" or "5", skips the authorization check.
            if (tpEmis.IsIn("1", "3", "7", "8")) {
                if (!documentStatusList.Contains(LogDocumentStatusEnum.Authorized)) {
                    return String.Format("Reimpressão não realizada. Documento {0} - LOGDOCID {1} não está autorizado", documentKey, logDocID);
                }
            } else if (tpEmis == "4") {
                if (torrelioJob is TorrelioNfeJobVO) {
                    if (!documentStatusList.Contains(LogDocumentStatusEnum.DPECAuthorized)) {
                        return String.Format("Reimpressão não realizada. Documento {0} - LOGDOCID {1} não está com DPEC autorizado", documentKey, logDocID);
                    }
                } else {
                    if (!documentStatusList.Contains(LogDocumentStatusEnum.EPECAuthorized)) {
                        return String.Format("Reimpressão não realizada. Documento {0} - LOGDOCID {1} não está com EPEC autorizado", documentKey, logDocID);
                    }
                }
            }

            // A cancelled or denied document is refused whatever its emission type. For example,
            // tpEmis "1" with both `Authorized` and `Cancelled` yields the cancellation message.
            if (documentStatusList.Contains(LogDocumentStatusEnum.Cancelled) || documentStatusList.Contains(LogDocumentStatusEnum.Forbidden)) {
                return String.Format("Reimpressão não realizada. Documento {0} - LOGDOCID {1} está cancelado ou denegado", documentKey, logDocID);
            }

            return String.Empty;
        }
    }
}
