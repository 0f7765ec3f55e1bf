/*
 * Reconciles one CT-e document's processing records with the authorization answer fetched for its
 * key, then passes the follow-up cold and forms work to queues. Process lets a real run happen
 * only when more than 15 seconds have passed since LastExecution, and otherwise puts the instance
 * back in the queue. AdjustCTe checks the log document, its statuses and its send processes,
 * fetches the answer either directly or through a doc-search request, and passes it to
 * ProcessReturn. ProcessReturn applies a protCTe authorization or denial and then each
 * procEventoCTe event. Some rows are written at once through _databaseFacade; others are queued on
 * _transactionManager and run when Invoke is called. Processors built along the way collect in
 * _coldAndFormsProcessors, and the _updatedStatus and _changeAllowDelete flags carry the handlers'
 * decisions back to ProcessReturn; a run that finishes without re-queuing or throwing ends in
 * FinalizeProcess.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Web.Services.Protocols;
using System.Xml.Linq;
using TorrelioDataAccessFacade.Repository;
using JalvaTec.eForms.New.Core.Business;
using JalvaTec.eForms.New.Core.Business.Constants;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Cold;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Enum;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Event;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Forms;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.NFe.Cold;
using JalvaTec.eForms.New.Core.Business.Impl;
using JalvaTec.eForms.New.Core.Business.Impl.Cache;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.FSDA;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.ServiceThreads;
using JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract;
using JalvaTec.eForms.New.Core.Business.Impl.Processor.Forms;
using JalvaTec.eForms.New.Core.Business.Model.DatabaseAccess;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.TORRELIOLinkComponent;
using JalvaTec.eForms.New.Core.Business.Model.VO.Event;
using JalvaTec.eForms.New.Core.Business.Model.VO.Formulary;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Parameters;
using JalvaTec.eForms.New.Core.Business.Model.VO.Print;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Business.Model.VO.Statistics;
using JalvaTec.eForms.New.Core.Business.Model.VO.Cold;
using JalvaTec.eForms.New.Core.Interfaces;
using JalvaTec.eForms.New.Core.IBusiness;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Impl.Manager;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Queues;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Transaction;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor.Event;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor.Forms;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.WS;
using JalvaTec.eForms.New.Core.Util;
using static JalvaTec.eForms.New.Core.Util.Extension;
using JalvaTec.eForms.New.Core.Util.Xml;
using JalvaTec.eForms.New.CTeServices.Interfaces.Builder.CTeXml;
using JalvaTec.eForms.New.CTeServices.Manager.WSManager;
using JalvaTec.eForms.New.CTeServices.Processor.Enum;
using JalvaTec.eForms.New.CTeServices.Util;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Util;
using JalvaTec.eForms.New.Mappings.Enums;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.eForms.New.SpringFactory.Interfaces;
using JalvaTec.eForms.SEFAZ.WebReferences.cTe;
using JalvaTec.eForms.SEFAZ.WebReferences.Core.Enums;
using JalvaTec.eForms.Services.Business;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eFormsMessages;
using JalvaTec.License.VO.Enum;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Cold;
using System.Data;
using TorrelioDataAccessFacade.Base;
using JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract.DatabaseAccess;
using TorrelioDataAccessFacade.General.DAO.Session;
using JalvaTec.eForms.New.Core.Business.Impl.Processor.Cold;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Queues;
using JalvaTec.eForms.New.Core.Util.Cryptography;
using NHibernate;
using StatusMessages = JalvaTec.eForms.New.Core.Business.Model.Enum.StatusMessages;
using MessageType = JalvaTec.eForms.New.Core.Business.Model.Enum.MessageType;

namespace JalvaTec.eForms.New.CTeServices.Processor
{
    /// <summary>
    /// Adjust processor for one CT-e document, built from a ProcessorDTO by the base class. Enqueue
    /// puts this same instance back in the queue, so per-run state lives in the fields. Process
    /// clears _coldAndFormsProcessors at the start of each run. The two bool flags keep their
    /// construction values until a handler changes them.
    /// </summary>
    public class CTeAdjustProcessor : AbstractAdjustProcessor
    {
        /// <summary>
        /// Set to true by VerifyAndHandleProt when it records an authorization or denial, and by
        /// VerifyAndHandleEvent for a cancellation event. While it is false, this run has changed
        /// no document status.
        /// </summary>
        private bool _updatedStatus = false;
        /// <summary>
        /// Resolved from the Spring context at the start of each Process call. Handlers queue
        /// writes on it with AddMethod, and those writes run at the next Invoke. FinalizeProcess
        /// ends with an Invoke, so writes queued late in a run are still executed before the
        /// processors are dispatched.
        /// </summary>
        private ITransactionMethodsManager _transactionManager;
        /// <summary>
        /// Cold service taken once per instance from the connector service factory.
        /// VerifyAndCreateEventsColdProcess sets its ConnectionData to each cold output connection
        /// before asking for an events summary, so the service points at whichever connection was
        /// set last.
        /// </summary>
        private IColdService _coldService = (IColdService)((JalvaTec.Core.Service.AbstractServiceFactory)ConnectorServiceFactory.Instance).GetService(JalvaTec.Services.Business.ServiceConst.Cold);
        /// <summary>
        /// Starts true. ProcessReturn marks the log document deletable only while it is still true.
        /// It is set to false when no send process matches the protCTe digest, and when a cold
        /// event-send process is created.
        /// </summary>
        private bool _changeAllowDelete = true;
        /// <summary>
        /// Cold and forms processors built while AdjustCTe runs. Process dispatches them only after
        /// AdjustCTe has returned: forms batch processors go to the forms queue manager and the
        /// rest go to the cold queue.
        /// </summary>
        private List<IProcessor> _coldAndFormsProcessors =  new List<IProcessor>();
        /// <summary>
        /// These helper fields have no assignment in this class and must be set before Process
        /// runs. Even the earliest exit in AdjustCTe already calls _integrationHelper.
        /// </summary>
        private IProcessorHelperCTe _processorHelper = null;
        private IIntegrationHelper _integrationHelper = null;
        private IStatisticsHelperCTe _statisticsHelperCTe = null;
        private IRepositoryHelper _repositoryHelper = null;
        private IB2BHelper _b2bHelper = null;
        private IXmlHelperCTe _xmlHelperCTe = null;
        private IEventsHelperCTe _eventsHelper = null;

        /// <summary>
        /// Only the base-class call happens here; no field of this class is set beyond its
        /// initializer.
        /// </summary>
        public CTeAdjustProcessor(ProcessorDTO processorVO) : base(processorVO) { }

        /// <summary>
        /// Entry point called by the queue. When more than 15 seconds have passed since
        /// LastExecution, it records the time, runs AdjustCTe and dispatches the collected
        /// processors; otherwise it sleeps briefly and re-queues itself. Any exception sets the
        /// process to Error and the log document's DocumentStatus to 2, and the exception is not
        /// rethrown.
        /// </summary>
        public override void Process()
        {
            try
            {
                // Clears processors left from an earlier run of this same instance, which Enqueue
                // may have put back in the queue.
                _coldAndFormsProcessors.Clear();

                // Fetched fresh on each run; every write queued during this run goes through this
                // instance.
                _transactionManager = (ITransactionMethodsManager)SpringContextManager.Instance.GetObject("TransactionMethodsManager");
                // Elapsed time since the last real adjust on this DTO. Example: a LastExecution 10
                // s ago gives 10 s, so the run is skipped and re-queued; once 16 s have passed, it
                // proceeds.
                var timeStart = DateTime.Now.Subtract(_processorDTO.LastExecution);
                // The forms batch queue thread is obtained on every call, including calls that
                // only re-queue.
                var formsManager = (IFormsBatchQueueManager)ConnectorServiceThreadManager.Instance.CreateThread("FormsBatchQueueManager", "GLF", ThreadPriority.Normal, false);

                if (timeStart.TotalSeconds > 15)
                {
                    // Stamped before AdjustCTe starts, so the next 15-second window is measured
                    // from the start of this run.
                    _processorDTO.LastExecution = DateTime.Now;

                    AdjustCTe();

                    // Dispatch happens after AdjustCTe has returned. A processor's ProcessID is
                    // set by CreateColdProcess or CreateFormsProcess inside a queued method, and
                    // the Invoke in FinalizeProcess has run by this point. On doc-search re-queue
                    // paths the list is empty.
                    foreach (var processor in _coldAndFormsProcessors)
                    {
                        // IFormsBatchSendProcessor instances go to the forms batch manager. Every
                        // other processor, including cold inserters and cold updaters, goes to the
                        // cold queue.
                        if (processor is IFormsBatchSendProcessor)
                            formsManager.EnqueueProcessor(processor);
                        else
                            _processorDTO.QueueManager.ColdQueue.Enqueue(processor);
                    }
                }
                else
                {
                    // Short pause before re-queueing, so a document that is not yet due does not
                    // cycle through the queue at full speed.
                    Thread.Sleep(10);

                    Enqueue();
                }
            }
            catch (Exception ex)
            {
                // Any exception from AdjustCTe or from dispatch ends here. The process row is set
                // to Error and the log document status to 2, and the queue sees no exception.
                _log.ErrorFormat("Ocorreu um erro ao processar ajuste, o processo será finalizado com erro. Ex: {0}", ex.Message);
                _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.SetProcessStatus(_processorDTO.ProcessID, ProcessStatusEnum.Error));
                // The log document is reloaded by id because the failure may have come before
                // AdjustCTe built its ProcessVO, for example while resolving the transaction
                // manager.
                LogDocumentVO logDocument = _servicesPool.LogDocumentService.LoadById(_processorDTO.LogDocID);
                logDocument.DocumentStatus = 2;
                _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.UpdateById(logDocument, logDocument.GetPropertyInfo(() => logDocument.DocumentStatus)));
            }
        }

        /// <summary>
        /// Puts this same instance back on the processing queue without recording any status. It is
        /// used by the throttle and while a doc-search answer is still pending.
        /// </summary>
        private void Enqueue()
        {
            _processorDTO.QueueManager.Enqueue(this);
        }

        /// <summary>
        /// Decides how the adjust ends. The checks run in this order: no log document, a nullified
        /// document, no send process, then the license check (when AmbientType is 1). Next it
        /// fetches the answer, and any failure or empty answer ends through the no-return path.
        /// Only a non-empty answer reaches ProcessReturn.
        /// </summary>
        private void AdjustCTe()
        {
            CteConnectionVO connection = null;
            // Built first because every finalize path below needs it.
            ProcessVO process = FillProcessVO();

            // The debug message treats an id below 1 as a document that is missing from the
            // processing base. Such a run finishes with a RejectInputWithNoCorrectSendProcess
            // integration.
            if (_processorDTO.LogDocID < 1)
            {
                _log.DebugFormat("Documento {0} não consta na base de processamento", _processorDTO.DocumentKey);

                FinalizeWithNoSendDocumentAdjust(process);
                return;
            }

            // The key is needed for the CNPJ, the repository file names and the web-service query,
            // so a blank key is loaded from the log document.
            if (string.IsNullOrWhiteSpace(_processorDTO.DocumentKey))
            {
                _processorDTO.DocumentKey = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.GetDocumentKeyByLogDocId(_processorDTO.LogDocID));
            }

            // Statuses recorded for the document. Later checks look for Nullify, Authorized,
            // Forbidden and ReturnPendency in this list, and it is not reloaded during the run.
            List<LogDocumentStatusEnum> statusList = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.FindAllLogDocumentStatusEnum(_processorDTO.LogDocID));

            // A nullified document needs no SEFAZ query. It is finished, with a final-status
            // integration only when the XML asks for one.
            if (statusList.Contains(LogDocumentStatusEnum.Nullify))
            {
                FinalizeWithNullifyAdjust(process);

                return;
            }

            // Send processes for the document. The no-return path and the not-found branch of
            // ProcessReturn use the first entry, so this list must be non-empty past the next
            // check.
            var sendProcessList = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.GetProcessList(_processorDTO.LogDocID, ProcessorEnum.SendProcessor));

            if (sendProcessList.Count == 0)
            {
                _log.Debug("O processo será finalizado pois este documento não possui processos de envio de CTe");

                FinalizeWithNoSendDocumentAdjust(process);

                return;
            }

            // Connection for the DTO. Its AmbientType selects the license check below and is
            // copied into statistics items later.
            connection = _processorHelper.GetConnection(_processorDTO);

            // The CNPJ is taken from the document key and is used only for the license check.
            string cnpj = JalvaTec.eForms.Services.Util.DocKeyHelper.GetCNPJFromDocumentKey(_processorDTO.DocumentKey);

            // The license is checked only when AmbientType is 1. A failed check finishes the
            // process with no integration and no status change.
            if (connection.AmbientType == 1)
            {
                if (!VerifyLicense(process, cnpj, JalvaTec.License.VO.Enum.ProductCode.CTe))
                {
                    FinalizeProcess(process);

                    return;
                }
            }

            // Return XML from the authorization query; it stays empty if neither source yields
            // one.
            string autXml = string.Empty;

            try
            {
                // With doc search enabled, the answer arrives over several runs. A run with no
                // DocSearchProtocol creates a request and re-queues. A later run fetches by
                // protocol and re-queues again while the answer is still empty.
                if (GeneralSettingsCache.GeneralSettingsConfig.XmlObject.UseEformsDocSearch)
                {
                    if (!string.IsNullOrEmpty(_processorDTO.DocSearchProtocol))
                    {
                        autXml = WSCTeManager.GetAutXmlFromDocSearch(_processorDTO, false, false, true);

                        if (string.IsNullOrEmpty(autXml))
                        {
                            Enqueue();

                            return;
                        }

                        // An answer containing the literal cStat 000 is treated as no usable SEFAZ
                        // answer and ends through the no-return path.
                        if (autXml.Contains("<cStat>000</cStat>"))
                        {
                            FinalizeWithNoReturnSefazAdjust(process, sendProcessList);

                            return;
                        }
                    }
                    else
                    {
                        // Requests a doc search and re-queues. The next run takes the fetch branch
                        // once DocSearchProtocol is set on the DTO.
                        WSCTeManager.CreateRequestToDocSearch(_processorDTO);

                        Enqueue();

                        return;
                    }
                }
                else
                {
                    // Without doc search, the authorization XML is fetched synchronously from the
                    // web service using the connection.
                    autXml = WSCTeManager.GetAutXml(_processorDTO.DocumentKey, this, connection);
                }
            }
            catch (Exception ex)
            {
                // A web-service exception is not retried. The adjust finishes as if SEFAZ had
                // returned nothing: status 999 is recorded against the first send process and an
                // integration is created.
                _log.ErrorFormat("Ocorreu um erro ao se comunicar com o WebService. Ex: " + ex.Message);
                _log.DebugFormat("Finalizando processo por instabilidade do WebServcice");
                FinalizeWithNoReturnSefazAdjust(process, sendProcessList);
                return;
            }

            // An empty direct answer also ends through the no-return path. In the doc-search
            // branch, an empty answer has already re-queued before reaching this line.
            if (string.IsNullOrEmpty(autXml))
            {
                FinalizeWithNoReturnSefazAdjust(process, sendProcessList);

                return;
            }

            // statusList is passed on so the handlers can skip documents already authorized or
            // denied.
            ProcessReturn(process, sendProcessList, connection, autXml, statusList);
        }

        /// <summary>
        /// Builds an in-memory ProcessVO from the DTO's ids without loading anything from the
        /// database. Only ids and the legacy XML are filled, which is enough for FinalizeProcess to
        /// update rows by id.
        /// </summary>
        private ProcessVO FillProcessVO()
        {
            ProcessVO process = new ProcessVO();
            process.Id = _processorDTO.ProcessID;
            process.ProcessDataId = _processorDTO.ProcessDataID;
            process.LogDocId = _processorDTO.LogDocID;
            process.Job = _processorDTO.TorrelioJob;
            // Stub log document that carries only the id. FinalizeProcess sets DocumentStatus on
            // it and updates just that one property.
            process.LogDocument = new LogDocumentVO();
            process.LogDocument.Id = _processorDTO.LogDocID;
            process.RegistryProcess = new ProcessVO();
            process.RegistryProcess.Id = _processorDTO.RegistryProcessID;
            process.ProcessData = new ProcessDataVO();
            process.ProcessData.Id = _processorDTO.ProcessDataID;
            process.ProcessData.DocumentLegacy = _processorDTO.DocumentsXml;

            return process;
        }

        /// <summary>
        /// Applies a parsed answer in this order: protCTe, then events, then the not-found case,
        /// the delete flag, the final-status consult and finalization. The order matters because
        /// HandleProtCTeReturn can fill correctSendProcess by ref, and the event step needs it.
        /// </summary>
        private void ProcessReturn(ProcessVO process, IList<ProcessVO> sendProcessList, CteConnectionVO connection, string autXml, List<LogDocumentStatusEnum> statusList)
        {
            ProcessVO correctSendProcess = null;

            // Informational message written immediately, before parsing, so it exists even when
            // the parse below throws.
            _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(process, process.LogDocument, MessageKindEnum.Geral, StatusMessages.Informativo, (int)Messages.RealizandoProcessoDeAjuste, null, MessageType.Geral));

            XDocument xDoc = XDocument.Parse(autXml);

            // For a document already marked authorized or denied, the send process holding that
            // status is looked up directly. The Authorized one is tried first, then the Forbidden
            // one.
            if (statusList.Contains(LogDocumentStatusEnum.Authorized, LogDocumentStatusEnum.Forbidden))
            {
                correctSendProcess = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.GetProcess(process.LogDocument.Id, ProcessorEnum.SendProcessor, LogDocumentStatusEnum.Authorized)) ??
                    _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.GetProcess(process.LogDocument.Id, ProcessorEnum.SendProcessor, LogDocumentStatusEnum.Forbidden));
            }

            // Authorization or denial part of the answer; when correctSendProcess is still null,
            // it may be set here by matching digests.
            if (xDoc.FindElement("protCTe") != null)
            {
                HandleProtCTeReturn(process, sendProcessList, connection, statusList, xDoc, ref correctSendProcess);
            }

            // Events are applied only when a send process is known, because event rows and event
            // processes hang off its log document.
            if (correctSendProcess != null && xDoc.FindElements("procEventoCTe").Any())
            {
                HandleProcEventoReturn(correctSendProcess, connection, xDoc);
            }

            // No protCTe in the answer: SefazDocumentNotFound is recorded with the answer's cStat
            // against the first send process, and a SendIntegration process is created for it.
            if (xDoc.FindElement("protCTe") == null)
            {
                _log.DebugFormat("Documento {0} não está autorizado nem cancelado na SEFAZ", _processorDTO.DocumentKey);

                _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(sendProcessList[0], sendProcessList[0].LogDocument, Convert.ToInt32(xDoc.FindElement("cStat").ValueOrDefault()), LogDocumentStatusEnum.SefazDocumentNotFound));
                _integrationHelper.CreateIntegrationProcess(sendProcessList[0].Job, sendProcessList[0], ProcessorEnum.SendIntegration, null);
            }

            // Marks the log document deletable unless a handler cleared _changeAllowDelete during
            // this run.
            if (_changeAllowDelete)
            {
                _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.SetAllowDelete(process.LogDocument.Id, true));
            }

            // The ConsultWebServiceColdAndForms process is created only when the DTO's XML asks
            // for final-status integration and this run changed no status.
            if (!_updatedStatus && // garantir que nesse processamento não foi atualizado o status (através do protCTe, isso sendo sincrono garante que ao atualizar os status, o integrarStatusFinal será levado em consideração)
                                   // não necessita verificar agora se o documento resultante do processamento está com o status alterado, pois a tag "integrarStatusFinal" só será verdadeira se uma atualização do status foi feita
                NeedToIntegrateFinalStatus())
            {
                _processorHelper.CreateConsultProcess(_processorDTO, process, ProcessorEnum.ConsultWebServiceColdAndForms, "1");
            }

            // Finalizes the adjust process and flushes queued writes, including those queued by
            // the extra-document step, which invokes nothing itself.
            FinalizeProcess(process);
        }

        /// <summary>
        /// Walks each procEventoCTe in the answer and reconciles it with EventVO rows for the send
        /// process's log document, keyed by event kind and sequence number. A missing event is
        /// created, an unauthorized one gets its return filled, and an already authorized one is
        /// left as it is. Then status handling, cold event processes and, for tpEvento 110110,
        /// extra-document handling run.
        /// </summary>
        private void HandleProcEventoReturn(ProcessVO correctSendProcess, CteConnectionVO connection, XDocument xDoc)
        {
            List<XElement> procEventos = xDoc.FindElements("procEventoCTe").ToList();
            // Events whose tpEvento is in this list are skipped entirely: no event row, status or
            // cold process is made for them.
            List<string> eventosNaoProcessados = new List<string> { "310610", "310620", "510620", "310611", "440150" };

            foreach (XElement procEvento in procEventos)
            {
                // Namespace-free copy of the event, used only for the DigestValue lookup below;
                // the original element is used everywhere else.
                XDocument procEventoStrip = XDocument.Parse(_xmlHelperCTe.RemoveNamespaceFromXml(procEvento.ToString()));

                XElement eventoCTe = procEvento.FindChild("eventoCTe");
                XElement infEvento = eventoCTe.FindChild("infEvento");
                // The return part sits under retEventoCTe/infEvento. cStat and nProt come from the
                // return part; tpEvento and nSeqEvento come from the request part.
                XElement infEventoRet = procEvento.FindChild("retEventoCTe").FindChild("infEvento");

                string tpEvento = infEvento.FindChild("tpEvento").ValueOrDefault();
                string nSeqEvento = infEvento.FindChild("nSeqEvento").ValueOrDefault();
                string cStat = infEventoRet.FindChild("cStat").ValueOrDefault();
                string nProt = infEventoRet.FindChild("nProt").ValueOrDefault();

                if (eventosNaoProcessados.Contains(tpEvento)) // Eventos de vistoria/desacordo não são tratados pelo eForms
                    continue;

                EventVO correctEvent = null;
                ProcessVO eventProcess = null;
                bool updatedStatus = false;
                EventEnum eventKind = _eventsHelper.GetEventEnumByTpEvento(tpEvento);

                // Stored rows for this log document, kind and sequence. Zero rows means the event
                // is unknown locally and is created.
                var correctEvents = _databaseFacade.InvokeSingleMethod(() => _servicesPool.EventService.FindEvents(correctSendProcess.LogDocument.Id, eventKind, Convert.ToInt16(nSeqEvento)));

                if (correctEvents.Count == 0)
                {
                    correctEvent = CreateEvent(correctSendProcess, connection, eventoCTe, infEvento, infEventoRet, tpEvento, nSeqEvento, cStat, nProt, eventKind, correctEvent, eventProcess);
                    // A newly created event counts as an update, so VerifyAndHandleEvent runs for
                    // it below.
                    updatedStatus = true;
                }
                else
                {
                    // Prefers a stored event whose CStat is 135, 136 or 155. If one is found,
                    // updatedStatus stays false and only the cold and extra-document steps run for
                    // it.
                    correctEvent = correctEvents.FirstOrDefault(x => x.CStat.ToString().IsIn("135", "136", "155"));
                    // Evento com Status autorizado

                    if (correctEvent == null) // Eventos só constam como não autorizados na base de processamento
                    {
                        // Matches a stored request to the returned event by the DigestValue of the
                        // signed XML, the same rule HandleProtCTeReturn uses for send processes.
                        // The first matching row wins, and each row's ProcessData is read directly
                        // from _servicesPool.
                        foreach (var item in correctEvents)
                        {
                            string documentLegacy = _servicesPool.ProcessDataService.GetById(item.ProcessDataId).DocumentLegacy;
                            XDocument documentLegacyStrip = XDocument.Parse(_xmlHelperCTe.RemoveNamespaceFromXml(documentLegacy));

                            string digestValuePedido = documentLegacyStrip.FindElement("DigestValue").ValueOrDefault();
                            string digestValueEvento = procEventoStrip.FindElement("DigestValue").ValueOrDefault();

                            if (digestValuePedido == digestValueEvento)
                            {
                                correctEvent = item;
                                break;
                            }
                        }

                        // With no digest match, the last row in the FindEvents result is reused
                        // and both its stored request and its return are overwritten. Example:
                        // rows 7 and 9 for sequence 1 with no match leave row 9 holding the SEFAZ
                        // request and return.
                        if (correctEvent == null)
                        {
                            _log.DebugFormat("Evento de {0} não foi encontrado na base de processamento, será substituído no último evento.", JalvaTec.Util.uUtil.GetEnumDescription(eventKind));

                            correctEvent = correctEvents.Last();

                            ProcessDataVO processData = new ProcessDataVO();
                            processData.Id = correctEvent.ProcessDataId;
                            processData.DocumentLegacy = eventoCTe.ToString();
                            processData.RetXml = infEventoRet.ToString();
                            _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessDataService.UpdateById(processData, processData.GetPropertyInfo(() => processData.DocumentLegacy), processData.GetPropertyInfo(() => processData.RetXml)));                            
                        }
                        else
                        {
                            // A matched request keeps its stored XML; only the return is written.
                            ProcessDataVO processData = new ProcessDataVO();
                            processData.Id = correctEvent.ProcessDataId;
                            processData.RetXml = infEventoRet.ToString();
                            _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessDataService.UpdateById(processData, processData.GetPropertyInfo(() => processData.RetXml)));                            
                        }

                        // Both branches count as an update, so the event status is processed
                        // below.
                        updatedStatus = true;
                    }
                }

                // The event's process is found by the processor type for its kind and by its
                // ProcessDataId. When none exists, no status, cold or extra-document work is done
                // for this event.
                eventProcess = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.GetProcess(_eventsHelper.GetEventProcessorTypeByEventType(eventKind), correctEvent.ProcessDataId));

                if (eventProcess != null)
                {
                    eventProcess.ProcessData = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessDataService.GetById(eventProcess.ProcessDataId));

                    if (updatedStatus)
                    {
                        // cStat and nProt are converted here. A non-numeric value throws, and
                        // Process's catch then fails the whole run.
                        VerifyAndHandleEvent(correctEvent, correctSendProcess, connection, procEvento, eventProcess, nSeqEvento, System.Convert.ToInt16(cStat), System.Convert.ToInt64(nProt));
                    }
                    else
                    {
                        _log.DebugFormat("Documento {0} já encontra-se atualizado na base de processamento.", _processorDTO.DocumentKey);
                    }

                    // Runs whether or not the status changed, so cold event processes are
                    // attempted even for events that were already up to date.
                    VerifyAndCreateEventsColdProcess(correctSendProcess, correctEvent, eventProcess, procEvento, eventKind, tpEvento);
                    // Extra-document handling, with its prints and cold inserts, runs only for
                    // tpEvento 110110 and is keyed by the send process's log document.
                    if (tpEvento == "110110") VerifyAndCreateExtraDocColdProcess(correctSendProcess.LogDocument.Id, correctSendProcess, procEvento);
                }
            }
        }

        /// <summary>
        /// When the job has PrintCCe set and an EVTCCE formulary, merges the event's extra-document
        /// block into ExtraDoc and queues the update. It then builds forms print and cold insert
        /// processors from the job's link-group children. Writes are only queued here; they run at
        /// the Invoke in FinalizeProcess.
        /// </summary>
        private void VerifyAndCreateExtraDocColdProcess(long logDocid, ProcessVO eventProcess, XElement procEvento)
        {
            // Shared across the loop below. Each helper call takes it by ref, so data filled for
            // one child is passed into the next child's call.
            string dataXml = string.Empty;
            if (_processorDTO.TorrelioJob.JobConfigXmlObject.Fields.PrintCCe && HasCCeFormulary())
            {
                // Authorized send process for the log document. When it is absent, the ExtraDoc
                // merge and the DACTE stripping are skipped, but the output loop still runs.
                var correctSendProcess = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.GetProcess(logDocid, ProcessorEnum.SendProcessor, LogDocumentStatusEnum.Authorized));
                if (correctSendProcess != null)
                {
                    correctSendProcess.ProcessData = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessDataService.GetById(eventProcess.ProcessDataId));
                    ProcessorData.eXml = correctSendProcess.ProcessData.DocumentLegacy;
                    ProcessorData.eAutXml = correctSendProcess.ProcessData.RetXml;

                    // New block: the helper's extra-document output for this event, wrapped in
                    // documentos.
                    var newExtraDoc = $"<documentos>{_xmlHelperCTe.CreateXmlExtraDocFromProcEventCTe(procEvento.ToString())}</documentos>";

                    // An empty ExtraDoc becomes extradoc wrapping the new block. Otherwise
                    // UpdateExtraDoc merges the block and drops EVTCCE entries whose sequence is
                    // equal or lower.
                    if (string.IsNullOrEmpty(eventProcess.ProcessData.ExtraDoc)) eventProcess.ProcessData.ExtraDoc = $"<extradoc>{newExtraDoc}</extradoc>";
                    else UpdateExtraDoc(eventProcess, newExtraDoc);

                    ProcessorData.ExtraDoc = eventProcess.ProcessData.ExtraDoc;

                    // Queued update; for this path it runs at the Invoke in FinalizeProcess.
                    _transactionManager.AddMethod(() => _servicesPool.ProcessDataService.UpdateById(eventProcess.ProcessData, eventProcess.ProcessData.GetPropertyInfo(() => eventProcess.ProcessData.CompressedExtraDoc)));
                }

                if (_processorDTO.TorrelioJob.TorrelioLinkComponent is TorrelioLinkGroupVO && ((TorrelioLinkGroupVO)_processorDTO.TorrelioJob.TorrelioLinkComponent).Children.Count > 0)
                {
                    bool needToPrint = true;

                    // An FSDA print block queues a message and an FSDAPrintBlocked status and
                    // suppresses forms output; cold output still goes ahead.
                    if (!FSDAPrintBlockerManager.Instance.CanPrint(_processorDTO.TorrelioJob.Id))
                    {
                        _transactionManager.AddMethod(() => _servicesPool.LogDocumentMessageService.Create(_processorDTO.ProcessID, _processorDTO.LogDocID, MessageKindEnum.Geral, StatusMessages.Sucesso, (int)Messages.ImpressaoAutomaticaFSDABloqueada, null, MessageType.Geral, null));
                        _transactionManager.AddMethod(() => _servicesPool.LogDocumentStatusService.Create(_processorDTO.ProcessID, _processorDTO.LogDocID, null, LogDocumentStatusEnum.FSDAPrintBlocked, null));

                        needToPrint = false;
                    }

                    // A PrintBlockedByERP status also suppresses forms output, but it is only
                    // logged.
                    if (_servicesPool.LogDocumentStatusService.HasStatus(_processorDTO.LogDocID, LogDocumentStatusEnum.PrintBlockedByERP))
                    {
                        _log.DebugFormat("O documento {0} não será impresso pois possui o status de Impressão Bloqueada pelo ERP", _processorDTO.DocumentKey);

                        needToPrint = false;
                    }

                    // Children are ordered by ConnectionType, so their processors land in
                    // _coldAndFormsProcessors grouped by type, in enum order.
                    foreach (var processor in ((TorrelioLinkGroupVO)_processorDTO.TorrelioJob.TorrelioLinkComponent).Children.OrderBy(x => x.OutputConnection.ConnectionType))
                    {
                        switch (processor.OutputConnection.ConnectionType)
                        {
                            case OutputConnectionType.Form:
                                if (!needToPrint)
                                    break;

                                FormConnectionVO formsConnection = (FormConnectionVO)processor.OutputConnection;
                                // Only direct-print connections produce a forms process here;
                                // other forms children add nothing.
                                if (formsConnection.PrintDirect)
                                {
                                    FormsProcessorDTO formsProcessorDTO = (FormsProcessorDTO)_processorHelper.GetFormsProcessorDTO(_processorDTO, processor.OutputConnection, ref dataXml, false, false, false);
                                    // The DACTE formulary and DACTE data removal applies only when
                                    // the authorized send process was found above.
                                    if (correctSendProcess != null)
                                    {
                                        dataXml = _xmlHelperCTe.RemoveDacteFormulary(dataXml);
                                        dataXml = _xmlHelperCTe.RemoveDacteInfoFromCceXmlData(dataXml);
                                    }
                                    if (formsProcessorDTO != null) formsProcessorDTO.XmlData = dataXml;

                                    if (formsProcessorDTO != null)
                                    {
                                        var formsProcess = _processorHelper.GetProcessVO(formsConnection, ProcessorEnum.FormsPrinter, _processorHelper.GetProcessorDTO(this), eventProcess.ProcessData, eventProcess.LogDocument, eventProcess.RegistryProcess);
                                        // A positive PrinterId from the DTO overrides the
                                        // process's printer, creating the PrinterVO when the
                                        // process has none.
                                        if (formsProcessorDTO.PrinterId > 0)
                                        {
                                            if (formsProcess.Printer == null)
                                                formsProcess.Printer = new PrinterVO();
                                            formsProcess.Printer.Id = formsProcessorDTO.PrinterId;
                                        }

                                        // Creation of the process row is queued.
                                        // CreateFormsProcess copies the new id into the DTO that
                                        // the processor built next holds.
                                        _transactionManager.AddMethod(() => CreateFormsProcess(formsProcessorDTO, formsProcess));

                                        // The processor is resolved from Spring by processor type
                                        // and job, with the DTO as its constructor argument.
                                        IProcessor formsProcessor = (IProcessor)SpringContextManager.Instance.GetObject(SpringObjectsConstants.GetProcessorNameByType(ProcessorEnum.FormsPrinter, eventProcess.Job), new object[] { formsProcessorDTO });

                                        _coldAndFormsProcessors.Add(formsProcessor);
                                    }
                                }
                            break;

                            case OutputConnectionType.Cold:
                                // The cold DTO's ProcessType is set to ColdSendEventInserter,
                                // while the ProcessVO below is created as ColdInserter and the
                                // processor is resolved under the ColdInserter name.
                                ColdProcessorDTO coldProcessorDTO = (ColdProcessorDTO)_processorHelper.GetColdProcessorDTO(_processorDTO, processor.OutputConnection, ref dataXml, false, false);

                                ((ProcessorDTO)coldProcessorDTO).ProcessType = ProcessorEnum.ColdSendEventInserter;
                                var proc = (IProcessorDTO)_processorHelper.GetProcessorDTO(this);

                                var coldProcess = _processorHelper.GetProcessVO(processor.OutputConnection, ProcessorEnum.ColdInserter, proc, eventProcess.ProcessData, eventProcess.LogDocument, eventProcess.RegistryProcess);

                                _transactionManager.AddMethod(() => CreateColdProcess(coldProcessorDTO, coldProcess));

                                IProcessor coldProcessor = (IProcessor)SpringContextManager.Instance.GetObject(SpringObjectsConstants.GetProcessorNameByType(ProcessorEnum.ColdInserter, eventProcess.Job), new object[] { coldProcessorDTO });

                                _coldAndFormsProcessors.Add(coldProcessor);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Merges a documentos block into an existing ExtraDoc. Without a documentos element, the
        /// block is appended before the closing extradoc tag. Otherwise EVTCCE entries with a
        /// sequence at or below the new one are removed, and the new entries are placed inside the
        /// existing documentos element.
        /// </summary>
        private void UpdateExtraDoc(ProcessVO process, string documents)
        {
            // Example: "<extradoc><x/></extradoc>" becomes
            // "<extradoc><x/><documentos>…</documentos></extradoc>".
            if (!process.ProcessData.ExtraDoc.Contains("<documentos>"))
            {
                process.ProcessData.ExtraDoc = process.ProcessData.ExtraDoc.Replace("</extradoc>", documents + "</extradoc>");
                return;
            }

            XDocument extraDocDoc = XDocument.Parse(process.ProcessData.ExtraDoc);
            var extraDocs = extraDocDoc.FindElement("documentos").FindChildren("documento");
            List<XNode> nodesToRemove = new List<XNode>();
            // Sequence of the new event, read from EVENTO_NSEQEVENTO after "DOCUMENTO_" is removed
            // from the text, so a tag named DOCUMENTO_EVENTO_NSEQEVENTO is read the same way.
            int currentSequentialNumber = Convert.ToInt32(_xmlHelperCTe.GetTagValue(documents.Replace("DOCUMENTO_", ""), "EVENTO_NSEQEVENTO"));

            foreach (XElement node in extraDocs)
            {
                string formulario = _xmlHelperCTe.GetTagValue(node.ToString(), "formulario");
                if (formulario == "EVTCCE")
                {
                    int nodeSequentialNumber = Convert.ToInt32(_xmlHelperCTe.GetTagValue(node.ToString().Replace("DOCUMENTO_", ""), "EVENTO_NSEQEVENTO"));
                    // Entries at or below the new sequence are dropped. Example: a new sequence 3
                    // with stored EVTCCE entries 1, 3 and 4 removes 1 and 3 and keeps 4.
                    if (currentSequentialNumber >= nodeSequentialNumber)
                        nodesToRemove.Add(node);
                }
            }

            if (nodesToRemove.Count > 0)
            {
                // Removed after the loop, so the tree is not changed while it is being enumerated.
                nodesToRemove.ForEach(n => n.Remove());

                process.ProcessData.ExtraDoc = extraDocDoc.ToString();
            }

            // An emptied documentos element serializes as "<documentos />". The two Replace calls
            // turn it into the new block, e.g. "<extradoc><documentos /></extradoc>" gives
            // "<extradoc><documentos>NEW</documentos></extradoc>". Otherwise the block loses its
            // opening tag and replaces the closing one, so "<documentos><a/></documentos>" plus
            // "<documentos><b/></documentos>" gives "<documentos><a/><b/></documentos>".
            if (process.ProcessData.ExtraDoc.Contains("<documentos />"))
            {
                process.ProcessData.ExtraDoc = process.ProcessData.ExtraDoc.Replace("<documentos />", "</documentos>").Replace("</documentos>", documents);
            }
            else
                process.ProcessData.ExtraDoc = process.ProcessData.ExtraDoc.Replace("</documentos>", documents.Replace("<documentos>", ""));
        }

        /// <summary>
        /// The job is cast to TorrelioCteJobVO, so this must only be called for CT-e jobs. A
        /// formulary marked NotPrint does not count.
        /// </summary>
        private bool HasCCeFormulary()
        {
            var printCCe = false;

            foreach (var formulary in ((TorrelioCteJobVO)_processorDTO.TorrelioJob).Formularys)
            {
                // Stops at the first printable EVTCCE formulary; an empty formulary list yields
                // false.
                if (formulary.InitialTag == "EVTCCE" && !formulary.NotPrint)
                {
                    printCCe = true;
                    break;
                }                
            }

            return printCCe;
        }

        /// <summary>
        /// Applies one event return. It updates the EventVO, writes the event file, may pull in B2B
        /// data, creates a B2B process and adds the type-specific messages, statuses, statistics
        /// and integration. Then it adds common status rows and the return XML. It ends with
        /// Invoke, so everything it queues runs before the caller moves on to the cold event step.
        /// </summary>
        private void VerifyAndHandleEvent(EventVO correctEvent, ProcessVO correctSendProcess, CteConnectionVO connection, XElement procEvento, ProcessVO eventProcess, string nSeq, short cStat, long nProt)
        {
            XElement eventoCTe = procEvento.FindChild("eventoCTe");
            XElement infEventoEvento = eventoCTe.FindChild("infEvento");
            XElement infEventoRet = procEvento.FindChild("retEventoCTe").FindChild("infEvento");
            string tpEvento = infEventoEvento.FindChild("tpEvento").ValueOrDefault();

            _log.DebugFormat("Inserindo informações de evento de {0}", JalvaTec.Util.uUtil.GetEnumDescription(correctEvent.TpEvento));

            // The EventVO update is queued for the CStat, DHRegEvento and NProt properties only.
            correctEvent.CStat = Convert.ToInt32(cStat);
            correctEvent.DHRegEvento = _eventsHelper.GetDHRegEvento(infEventoRet.ToString());
            correctEvent.NProt = Convert.ToInt64(nProt);
            _transactionManager.AddMethod(() => _servicesPool.EventService.UpdateById(correctEvent, correctEvent.GetPropertyInfo(() => correctEvent.CStat), correctEvent.GetPropertyInfo(() => correctEvent.DHRegEvento), correctEvent.GetPropertyInfo(() => correctEvent.NProt)));

            // Example: tpEvento 110110 and nSeq 2 give "CTe<key>-110110-2-evt.xml", where the key
            // has passed through RemoveDocumentKeyPrefix.
            string evtNameFile = string.Format("{0}-{1}-{2}-evt.xml", "CTe" + _processorDTO.DocumentKey.RemoveDocumentKeyPrefix(), tpEvento, nSeq);
            _repositoryHelper.AddFile(procEvento.ToString(), evtNameFile, _processorDTO.TorrelioJob.Id, _processorDTO.DocumentKey, correctSendProcess.LogDocument.Id);
            // Files are written here directly, outside the transaction queue.
            _repositoryHelper.WriteFiles();

            // The B2B lookup applies to cancel and CCe events. It may replace eventProcess's
            // ExtraDoc, which then becomes the B2B data below.
            if (correctEvent.TpEvento == EventEnum.CTeCanc)
                SearchAutomaticallyB2BForCancel(eventProcess);
            else if (correctEvent.TpEvento == EventEnum.CTeCCe)
                SearchAutomaticallyB2BForCCe(eventProcess);

            var b2bData = correctEvent.TpEvento == EventEnum.CTeCanc || correctEvent.TpEvento == EventEnum.CTeCCe ?
                eventProcess.ProcessData.ExtraDoc :
                _processorDTO.AddDataXml;

            _b2bHelper.CreateB2BProcess(infEventoRet.ToString(), b2bData, eventProcess, true, _log, _transactionManager);

            // The clone is given the event's return, XML, file name and ExtraDoc, so the
            // integration processes receive the event's data rather than the document's.
            ProcessorDTO dto = (ProcessorDTO)_processorDTO.Clone();
            dto.eAutXml = eventProcess.ProcessData.RetXml;
            dto.eXml = eventProcess.ProcessData.DocumentLegacy;
            dto.InputFileName = eventProcess.ProcessData.ProcessFileName;
            // ExtraDoc is copied only when it is non-empty; otherwise the clone keeps the value it
            // had.
            if (!string.IsNullOrEmpty(eventProcess.ProcessData.ExtraDoc))
                dto.ExtraDoc = eventProcess.ProcessData.ExtraDoc;

            switch (correctEvent.TpEvento)
            {
                // Cancellation is the one kind here that sets _updatedStatus. It also records a
                // Cancelled status and a cancel statistics item.
                case EventEnum.CTeCanc:
                {
                    _updatedStatus = true;
                    _transactionManager.AddMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(eventProcess, eventProcess.LogDocument, MessageKindEnum.Geral, StatusMessages.Sucesso, (int)Messages.DocumentoCancelado, null, MessageType.Geral));
                    _transactionManager.AddMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(eventProcess, eventProcess.LogDocument, Convert.ToInt32(cStat), LogDocumentStatusEnum.Cancelled));

                    var statisticItem = _statisticsHelperCTe.CreateCancelStatisticsItem(infEventoRet.ToString(), _processorDTO.DocumentKey,
                                                                                                  StatisticsDocumentTypeEnum.Saida,
                                                                                                  _processorDTO.TorrelioJob,
                                                                                                  connection.AmbientType,
                                                                                                  StatisticsStatusEnum.Cancelled);

                    _transactionManager.AddMethod(() => _servicesPool.StatisticsService.InsertOrUpdateStatisticsItem(statisticItem));

                    // The IntegrateCancEventsAsCanc job flag selects SendIntegrationCanc; without
                    // it, SendIntegrationEvent is used.
                    ProcessorEnum processorId = _processorDTO.TorrelioJob.JobConfigXmlObject.Fields.IntegrateCancEventsAsCanc ? ProcessorEnum.SendIntegrationCanc : ProcessorEnum.SendIntegrationEvent;
                    _integrationHelper.CreateIntegrationProcess(
                        dto,
                        processorId, 
                        eventProcess.ProcessData, 
                        eventProcess.LogDocument, 
                        eventProcess.RegistryProcess, 
                        _transactionManager);

                    break;
                }
                case EventEnum.CTeCCe:
                    _integrationHelper.CreateIntegrationProcess(
                        dto, 
                        ProcessorEnum.SendIntegrationEvent, 
                        eventProcess.ProcessData, 
                        eventProcess.LogDocument, 
                        eventProcess.RegistryProcess, 
                        _transactionManager);

                    break;
                case EventEnum.CorrectionRetaken:
                    _integrationHelper.CreateIntegrationProcess(
                        dto, 
                        ProcessorEnum.SendIntegrationEvent, 
                        eventProcess.ProcessData, 
                        eventProcess.LogDocument, 
                        eventProcess.RegistryProcess, 
                        _transactionManager);

                    break;
                // This kind records the event cStat as the message code together with an
                // AuthorizedWithRestrictions status, and integrates as
                // SendIntegrationEventWithRestrictions.
                case EventEnum.ServicesProvidedAbroad:
                {
                    _transactionManager.AddMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(eventProcess, eventProcess.LogDocument, MessageKindEnum.CTe, StatusMessages.Sucesso, Convert.ToInt32(cStat), null, MessageType.Geral));
                    _transactionManager.AddMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(eventProcess, eventProcess.LogDocument, Convert.ToInt32(cStat), LogDocumentStatusEnum.AuthorizedWithRestrictions));

                    _integrationHelper.CreateIntegrationProcess(
                        dto, 
                        ProcessorEnum.SendIntegrationEventWithRestrictions, 
                        eventProcess.ProcessData, 
                        eventProcess.LogDocument, 
                        eventProcess.RegistryProcess, 
                        _transactionManager);

                    break;
                }
                case EventEnum.ServicesProvidedAbroadArtFourteen:
                    _integrationHelper.CreateIntegrationProcess(
                        dto, 
                        ProcessorEnum.SendIntegrationEvent, 
                        eventProcess.ProcessData, 
                        eventProcess.LogDocument, 
                        eventProcess.RegistryProcess, 
                        _transactionManager);

                    break;
                case EventEnum.CorrectionServicesProvidedAbroadArtFourteen:
                    _integrationHelper.CreateIntegrationProcess(
                        dto, 
                        ProcessorEnum.SendIntegrationEvent, 
                        eventProcess.ProcessData, 
                        eventProcess.LogDocument, 
                        eventProcess.RegistryProcess, 
                        _transactionManager);

                    break;
            }

            // Common to every kind, including kinds with no case above: the automatic-update
            // message plus the ProcessedEvent and ConsultWaitingProtocolReceived statuses.
            _transactionManager.AddMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(eventProcess, eventProcess.LogDocument, MessageKindEnum.Geral, StatusMessages.Sucesso, (int)Messages.AtualizadoAutomaticamente, null, MessageType.Geral));
            _transactionManager.AddMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(eventProcess, eventProcess.LogDocument, (int?)null, LogDocumentStatusEnum.ProcessedEvent));
            _transactionManager.AddMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(eventProcess, eventProcess.LogDocument, (int?)null, LogDocumentStatusEnum.ConsultWaitingProtocolReceived));

            // The return XML is set on the event's ProcessData; the update names CompressedRetXml
            // as the property to write.
            eventProcess.ProcessData.RetXml = infEventoRet.ToString();
            _transactionManager.AddMethod(() => _servicesPool.ProcessDataService.UpdateById(eventProcess.ProcessData, eventProcess.ProcessData.GetPropertyInfo(() => eventProcess.ProcessData.CompressedRetXml)));

            // Runs the writes queued by this method and anything queued earlier in the run.
            _transactionManager.Invoke(FlushMode.Auto);
        }

        /// <summary>
        /// For a cancel event whose ExtraDoc holds no B2B data, and when the job enables it, copies
        /// B2B elements from the send process's ExtraDoc into the event's ExtraDoc and queues the
        /// update.
        /// </summary>
        private void SearchAutomaticallyB2BForCancel(ProcessVO process)
        {
            // The check lowercases the text, so both "<B2B" and "<b2b" count as present.
            bool alreadyHasB2B = !string.IsNullOrEmpty(process.ProcessData.ExtraDoc) && process.ProcessData.ExtraDoc.ToLower().Contains("<b2b");

            if((_processorDTO.TorrelioJob as TorrelioEletronicJobVO).JobConfigXmlObject.Fields.SearchAutomaticallyB2BForCancel && !alreadyHasB2B)
            {
                _log.DebugFormat("Procurando processo de B2B para cancelamento para processos de ped-ajuste. Documento: " + process.LogDocument.DocumentKey);

                // The document's SendProcessor process supplies the B2B data; its ProcessData is
                // read directly from _servicesPool.
                ProcessVO b2bProcess = _servicesPool.ProcessService.GetProcess(process.LogDocument.Id, ProcessorEnum.SendProcessor);
                b2bProcess.ProcessData =  _servicesPool.ProcessDataService.GetById(b2bProcess.ProcessDataId);
                bool foundB2B = !string.IsNullOrEmpty(b2bProcess.ProcessData?.ExtraDoc) && b2bProcess.ProcessData.ExtraDoc.ToLower().Contains("<b2b");

                if(foundB2B)
                {
                    XDocument extraDocDoc = XDocument.Parse(b2bProcess.ProcessData.ExtraDoc);
                    IEnumerable<XElement> B2BList = extraDocDoc.FindElements("B2B");
                    string B2BDirectory = extraDocDoc.FindElement("B2BDirectory").ToStringOrEmpty();

                    // ExtraDoc is replaced, not merged: only the B2B elements and the first
                    // B2BDirectory are kept. Example:
                    // "<extradoc><B2B>a</B2B><B2BDirectory>d</B2BDirectory></extradoc>" gives
                    // "<extradoc><dadosAdic><B2B>a</B2B><B2BDirectory>d</B2BDirectory></dadosAdic></extradoc>".
                    process.ProcessData.ExtraDoc = $"<extradoc><dadosAdic>{(B2BList == null ? string.Empty : string.Join(string.Empty, B2BList))}{B2BDirectory}</dadosAdic></extradoc>";
                    _transactionManager.AddMethod(() => _servicesPool.ProcessDataService.UpdateById(process.ProcessData, process.ProcessData.GetPropertyInfo(() => process.ProcessData.ExtraDoc)));
               }
            }
        }

        /// <summary>
        /// Same approach as the cancel variant, but tied to the CCe flag. It treats a
        /// whitespace-only ExtraDoc as empty and keeps every B2BDirectory element, not only the
        /// first.
        /// </summary>
        private void SearchAutomaticallyB2BForCCe(ProcessVO process)
        {
            bool alreadyHasB2B = !string.IsNullOrWhiteSpace(process.ProcessData.ExtraDoc) && process.ProcessData.ExtraDoc.ToLower().Contains("<b2b");

            if((_processorDTO.TorrelioJob as TorrelioEletronicJobVO).JobConfigXmlObject.Fields.SearchAutomaticallyB2BForCCe && !alreadyHasB2B)
            {
                _log.DebugFormat("Procurando processo de B2B para carta de correção para processos de ped-ajuste. Documento: " + process.LogDocument.DocumentKey);

                ProcessVO b2bProcess = _servicesPool.ProcessService.GetProcess(process.LogDocument.Id, ProcessorEnum.SendProcessor);
                b2bProcess.ProcessData =  _servicesPool.ProcessDataService.GetById(b2bProcess.ProcessDataId);
                bool foundB2B = !string.IsNullOrWhiteSpace(b2bProcess.ProcessData?.ExtraDoc) && b2bProcess.ProcessData.ExtraDoc.ToLower().Contains("<b2b");

                if(foundB2B)
                {
                    XDocument extraDocDoc = XDocument.Parse(b2bProcess.ProcessData.ExtraDoc);
                    IEnumerable<XElement> B2BList = extraDocDoc.FindElements("B2B");
                    IEnumerable<XElement> B2BDirectoryList = extraDocDoc.FindElements("B2BDirectory");

                    string B2B = B2BList == null ? string.Empty : string.Join(string.Empty, B2BList);
                    string B2BDirectory = B2BDirectoryList == null ? string.Empty : string.Join(string.Empty, B2BDirectoryList);

                    // The previous ExtraDoc content is dropped; only the B2B and then the
                    // B2BDirectory elements remain, inside dadosAdic.
                    process.ProcessData.ExtraDoc = $"<extradoc><dadosAdic>{B2B}{B2BDirectory}</dadosAdic></extradoc>";
                    _transactionManager.AddMethod(() => _servicesPool.ProcessDataService.UpdateById(process.ProcessData, process.ProcessData.GetPropertyInfo(() => process.ProcessData.ExtraDoc)));
                }
            }
        }

        /// <summary>
        /// Create a new event and creates the entities EVENTS and PROCESS.
        /// </summary>
        /// <param name="correctSendProcess"> The send process, used to create the events.</param>
        /// <param name="connection"> The cte connection, used to create the event process.</param>
        /// <param name="eventoCTe"> The XElement from 'eventoCTe'.</param>
        /// <param name="infEvento"> The XElement from 'infEvento'.</param>
        /// <param name="infEventoRet"> The XElement from 'infEvento' return.</param>
        /// <param name="tpEvento"> The 'tpEvento' constant.</param>
        /// <param name="nSeqEvento"> The 'nSeqEvento' constant.</param>
        /// <param name="cStat"> The 'cStat' constant.</param>
        /// <returns> The created EventVO.</returns>
        private EventVO CreateEvent(ProcessVO correctSendProcess, CteConnectionVO connection, XElement eventoCTe, XElement infEvento, XElement infEventoRet, string tpEvento, string nSeqEvento, string cStat, string nProt, EventEnum eventKind, EventVO eventVo, ProcessVO eventProcess)
        {
            // These rows are written directly through _servicesPool rather than the transaction manager.
            // The event and its process exist immediately, so the lookup after this call can find
            // the process through the event's ProcessDataId.
            ProcessDataVO processData = new ProcessDataVO();
            processData.DocumentLegacy = eventoCTe.ToString();
            // Fixed file name for every event created by the adjust.
            processData.ProcessFileName = "EventoAjuste-ped-evt.xml";
            _servicesPool.ProcessDataService.Create(processData);

            eventProcess = new ProcessVO();
            eventProcess.ProcessData = processData;
            eventProcess.Job = _processorDTO.TorrelioJob;
            eventProcess.LogDocument = correctSendProcess.LogDocument;
            eventProcess.ProcessStatus = ProcessStatusEnum.Processed;
            eventProcess.StartDate = DateTime.Now;
            eventProcess.EndDate = DateTime.Now;
            // Kind uses the same mapping HandleProcEventoReturn later uses to find this process
            // again by ProcessDataId.
            eventProcess.Kind = _eventsHelper.GetEventProcessorTypeByEventType(eventKind);
            eventProcess.Connection = connection;
            eventProcess.RegistryProcess = correctSendProcess.RegistryProcess;
            _servicesPool.ProcessService.Create(eventProcess);

            eventVo = new EventVO();
            eventVo.CStat = Convert.ToInt32(cStat);
            eventVo.DHRegEvento = _eventsHelper.GetDHRegEvento(infEventoRet.ToString());
            eventVo.NProt = Convert.ToInt64(nProt);
            // TpEvento is derived from the tpEvento code and the job, separately from the
            // eventKind passed in.
            eventVo.TpEvento = _eventsHelper.GetEventTypeByTpEventoCode(tpEvento, _processorDTO.TorrelioJob);
            eventVo.NSeq = Convert.ToInt16(nSeqEvento);
            eventVo.EventDate = _eventsHelper.GetEventDate(infEvento.ToString());
            eventVo.LogDocument = correctSendProcess.LogDocument;
            // New events start with Colded false.
            eventVo.Colded = false;
            eventVo.ProcessData = processData;

            _servicesPool.EventService.Create(eventVo);

            return eventVo;
        }

        /// <summary>
        /// For each cold output connection of the job, queues and runs creation of a
        /// ColdSendEventInserter process carrying the returned event, and adds its processor to the
        /// dispatch list. Summaries for all connections are read first, so an unreachable cold
        /// table stops the step before any process is queued. Any exception is logged at debug
        /// level and swallowed.
        /// </summary>
        private void VerifyAndCreateEventsColdProcess(ProcessVO correctSendProcess, EventVO correctEvent, ProcessVO eventProcess, XElement procEvento, EventEnum eventKind, string tpEvento)
        {
            // Caso Job não sendo do colado, esta instrução irá falhar.
            try
            {
                // Keyed by connection. A second child with an equal key makes Add throw, and the
                // catch turns that into a skipped step.
                Dictionary<ColdConnectionVO, DataSet> connectionsAndEvents = new Dictionary<ColdConnectionVO, DataSet>();
                if (_processorDTO.TorrelioJob.TorrelioLinkComponent is TorrelioLinkGroupVO)
                {
                    foreach (var processor in ((TorrelioLinkGroupVO)_processorDTO.TorrelioJob.TorrelioLinkComponent).Children)
                    {
                        if (processor.OutputConnection is ColdConnectionVO)
                        {
                            // The shared cold service is set to each connection before its table
                            // is queried.
                            _coldService.ConnectionData = (JalvaTec.Services.Business.OutputConnection.ColdConnectionVO)OutputConnectionManager.Instance.GetOutputConnection(processor.OutputConnection.Id);
                            var eventsSummary = _coldService.GetEventsSummary(((ColdConnectionVO)processor.OutputConnection).Tablename, new List<string> { _processorDTO.DocumentKey });
                            connectionsAndEvents.Add((processor.OutputConnection as ColdConnectionVO), eventsSummary);
                        }
                    }
                }

                foreach (var connectionAndEvents in connectionsAndEvents)
                {
                    XElement infEvento = procEvento.FindChild("eventoCTe").FindChild("infEvento");
                    string idAttr = infEvento.FindAttribute("Id").ValueOrDefault();

                    // Creating a cold event process keeps ProcessReturn from marking the log
                    // document deletable.
                    _changeAllowDelete = false;

                    _log.DebugFormat("Gerando processo de envio para Cold do evento de {0}", JalvaTec.Util.uUtil.GetEnumDescription(eventKind));

                    // DTO for the cold inserter: the full procEventoCTe XML, the event's id,
                    // sequence and kind, and the event process's ProcessDataId.
                    var coldSendEventProcessor = new EventProcessorDTO
                    {
                        eXml = procEvento.ToString(),
                        RegistryProcessID = eventProcess.RegistryProcess.Id,
                        OutputConnection = connectionAndEvents.Key,
                        LogDocID = correctSendProcess.LogDocument.Id,
                        QueueManager = _processorDTO.QueueManager,
                        DocumentKey = _processorDTO.DocumentKey,
                        TorrelioJob = _processorDTO.TorrelioJob,
                        EventId = Convert.ToInt32(correctEvent.Id),
                        EventSequentialNumber = correctEvent.NSeq,
                        EventType = eventKind,
                        ProcessDataID = eventProcess.ProcessDataId
                    };

                    var coldEventProcess = _processorHelper.GetProcessVO(connectionAndEvents.Key, ProcessorEnum.ColdSendEventInserter, coldSendEventProcessor);
                    _transactionManager.AddMethod(() => CreateColdProcess(coldSendEventProcessor, coldEventProcess));
                    var coldProcessor = (IProcessor)SpringContextManager.Instance.GetObject(SpringObjectsConstants.GetProcessorNameByType(ProcessorEnum.ColdSendEventInserter, _processorDTO.TorrelioJob), new object[] { coldSendEventProcessor });
                    _coldAndFormsProcessors.Add(coldProcessor);

                    // Invoked per connection, so a failure on a later connection leaves earlier
                    // ones created and their processors in the list.
                    _transactionManager.Invoke(FlushMode.Auto);
                }
            }
            catch
            {
                _log.DebugFormat("Não será gerado documento do Cold para o evento de {0} do documento {1}, pois não foi possível estabelecer comunicação com as tabelas do Cold.", JalvaTec.Util.uUtil.GetEnumDescription(eventKind), _processorDTO.DocumentKey);
            }
        }

        /// <summary>
        /// Looks for an event in a cold events summary. For each row of the first table, it
        /// rebuilds the event Id attribute from IDE_ID, TPEVENTO and NSEQ and compares it with
        /// idEvento. It returns true on the first match and false when the table has no rows.
        /// </summary>
        private bool EventIsInCold(KeyValuePair<ColdConnectionVO, DataSet> connectionAndEvents, string idEvento, string tpEvento)
        {
            foreach (DataRow row in connectionAndEvents.Value.Tables[0].Rows)
            {
                string codID = Convert.ToString(row["IDE_ID"]);
                Int16 nSeq = Convert.ToInt16(row["NSEQ"]);
                EventEnum eventType = (EventEnum)Convert.ToInt16(row["TPEVENTO"]);
                string idEventoCold = _eventsHelper.GetEventIdAttribute(eventType, codID, nSeq);

                if (idEventoCold == idEvento)
                {
                    _log.DebugFormat("O evento com TpEvento {0} e sequencial {1} já está no Cold", tpEvento, nSeq);

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// For an authorization or denial cStat, settles which send process the protocol belongs
        /// to: the one passed in, or the first send process whose stored DigestValue equals the
        /// protocol's digVal. With a match, it builds outputs and updates statuses, then invokes
        /// the queued writes. Without one, it records a digest divergence and clears
        /// _changeAllowDelete.
        /// </summary>
        private void HandleProtCTeReturn(ProcessVO process, IList<ProcessVO> sendProcessList, CteConnectionVO connection, List<LogDocumentStatusEnum> statusList, XDocument xDoc, ref ProcessVO correctSendProcess)
        {
            XDocument protCTe = XDocument.Parse(_xmlHelperCTe.RemoveNamespaceFromXml(xDoc.FindElement("protCTe").ToString()));
            // Protocol cStat; values outside the accepted set below only log and change nothing.
            int cstat = Convert.ToInt32(protCTe.FindElement("cStat").ValueOrDefault());

            // 100   : Autorizado o uso do CT-e
            // 110   : Uso Denegado
            // 301   : Uso Denegado : Irregularidade fiscal do emitente
            // 302   : Uso Denegado : Irregularidade fiscal do destinatário
            // 303   : Uso Denegado : Destinatário não habilitado a operar na UF
            // 304   : Uso Denegado : Inscrição Estadual do Destinatário não informada ou não vinculada ao CNPJ
            //         informado
            // 305   : Uso Denegado : Inscrição Estadual do Destinatário não informada ou não vinculada ao CNPJ
            //         informado e Destinatário não habilitado a operar na UF
            // 306   : Uso Denegado : Inscrição Estadual do Destinatário não informada ou não vinculada ao CNPJ
            //         informado e Destinatário não habilitado a operar na UF
            if (cstat == 100 || cstat.IsIn(110, 301, 302, 303, 304, 305, 306))
            {
                XDocument xDocSendProcess = null;
                if (correctSendProcess == null)
                {
                    // The stored request whose signature DigestValue equals this digVal is taken
                    // as the one the protocol answers.
                    string digValProtCTe = protCTe.FindElement("digVal").ValueOrDefault();

                    foreach (var sendProcess in sendProcessList)
                    {
                        // Processo corrigido do pedido original
                        sendProcess.ProcessData = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessDataService.GetById(sendProcess.ProcessDataId));
                        // Candidates' ProcessData is loaded in turn until one matches; candidates
                        // after the match are not loaded.
                        xDocSendProcess = XDocument.Parse(_xmlHelperCTe.RemoveNamespaceFromXml(sendProcess.ProcessData.DocumentLegacy));
                        string digValueLegacy = xDocSendProcess.FindElement("DigestValue").ValueOrDefault();

                        if (digValueLegacy == digValProtCTe)
                        {
                            correctSendProcess = sendProcess;
                            break;
                        }
                    }
                }
                else
                {
                    // A ref parameter cannot be used inside a lambda, so the id is copied to a
                    // local first.
                    long processDataId = correctSendProcess.ProcessDataId;
                    correctSendProcess.ProcessData = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessDataService.GetById(processDataId));
                    xDocSendProcess = XDocument.Parse(_xmlHelperCTe.RemoveNamespaceFromXml(correctSendProcess.ProcessData.DocumentLegacy));
                }

                // With no match, correctSendProcess stays null, so ProcessReturn also skips the
                // event step.
                if (correctSendProcess == null)
                {
                    _changeAllowDelete = false;
                    _log.DebugFormat("Não foi encontrado na base de processamento um processo de envio com o com DigestValue correspondente ao digVal da consulta para o documento {0}. Será integrado 999", _processorDTO.DocumentKey);
                    _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(process, process.LogDocument, MessageKindEnum.Geral, StatusMessages.Erro, (int)Messages.DivergenceInTheDocumentDigestValue, null, MessageType.Geral));
                }
                else
                {
                    // Outputs are built before statuses are written; both steps read statusList as
                    // it was loaded at the start of the run.
                    VerifyAndCreateColdAndFormsProcess(statusList, process, protCTe, cstat, correctSendProcess, xDocSendProcess);

                    VerifyAndHandleProt(connection, statusList, protCTe, cstat, correctSendProcess, xDocSendProcess);
                }

                // Runs the writes queued by both calls above.
                _transactionManager.Invoke(FlushMode.Auto);
            }
            else
            { 
                _log.Debug("O protCTe retornado não estava com o status de autorizado/denegado");
            }
        }

        /// <summary>
        /// Writes the outcome of an accepted protocol for a document that is not yet authorized,
        /// pending or denied. For cStat 100 it stores files, B2B, statistics, the Authorized
        /// status, RetXml and the integration, and marks a referenced voided or replaced document.
        /// Other accepted codes are written as a denial.
        /// </summary>
        private void VerifyAndHandleProt(CteConnectionVO connection, List<LogDocumentStatusEnum> statusList, XDocument protCTe, int cstat, ProcessVO correctSendProcess, XDocument xDocSendProcess)
        {
            //Documento consta na base de processamento
            if (statusList.Contains(LogDocumentStatusEnum.Authorized, LogDocumentStatusEnum.ReturnPendency, LogDocumentStatusEnum.Forbidden))
            {
                _log.DebugFormat("O documento {0} já está autorizado ou denegado na base de processamento.", _processorDTO.DocumentKey);

                return;
            }

            _updatedStatus = true;

            // The CTe element of the matched request is stored as "<key>-cte.xml" for both
            // authorization and denial.
            string docFile = xDocSendProcess.FindElement("CTe").ToString();
            string fileName = _processorDTO.DocumentKey + "-cte.xml";
            _repositoryHelper.AddFile(docFile, fileName, _processorDTO.TorrelioJob.Id, _processorDTO.DocumentKey, correctSendProcess.LogDocument.Id);

            // The other accepted codes (110 and 301 to 306) take the denial branch.
            if (cstat == 100)
            {
                // tpCTe from the request's ide element decides whether a referenced document must
                // be marked cancelled or replaced.
                CTeTypeEnum tpCTe = (CTeTypeEnum)Convert.ToInt32(xDocSendProcess.FindElement("ide").FindChild("tpCTe").ValueOrDefault());
                _b2bHelper.CreateB2BProcess(correctSendProcess.ProcessData.DocumentLegacy, correctSendProcess.ProcessData.ExtraDoc, correctSendProcess, _log, _transactionManager);

                StatisticsVO statisticItem = _statisticsHelperCTe.CreateStatisticsItem(correctSendProcess.ProcessData.DocumentLegacy, _processorDTO.DocumentKey, StatisticsStatusEnum.Authorized,
                                                                                                       StatisticsDocumentTypeEnum.Saida,
                                                                                                       _processorDTO.TorrelioJob,
                                                                                                       connection.AmbientType, 0);
                _transactionManager.AddMethod(() => _servicesPool.StatisticsService.InsertOrUpdateStatisticsItem(statisticItem));

                // Logmessage de autorizado
                _transactionManager.AddMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(correctSendProcess, correctSendProcess.LogDocument, MessageKindEnum.CTe, StatusMessages.Sucesso, cstat, null, MessageType.Geral));
                // logstatus de autorizado
                _transactionManager.AddMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(correctSendProcess, correctSendProcess.LogDocument, cstat, LogDocumentStatusEnum.Authorized));

                fileName = _processorDTO.DocumentKey + "-aut.xml";
                _repositoryHelper.AddFile(protCTe.ToString(), fileName, _processorDTO.TorrelioJob.Id, _processorDTO.DocumentKey, correctSendProcess.LogDocument.Id);

                if (!string.IsNullOrEmpty(correctSendProcess.ProcessData.ExtraDoc))
                {
                    fileName = _processorDTO.DocumentKey + "-extradoc.xml";
                    _repositoryHelper.AddFile(correctSendProcess.ProcessData.ExtraDoc, fileName, _processorDTO.TorrelioJob.Id, _processorDTO.DocumentKey, correctSendProcess.LogDocument.Id);
                }

                // RetXml becomes the infProt element of the namespace-free protocol.
                correctSendProcess.ProcessData.RetXml = protCTe.FindElement("infProt").ToString();
                _transactionManager.AddMethod(() => _servicesPool.ProcessDataService.UpdateById(correctSendProcess.ProcessData, correctSendProcess.ProcessData.GetPropertyInfo(() => correctSendProcess.ProcessData.RetXml)));

                correctSendProcess.ProcessStatus = ProcessStatusEnum.Processed;
                _transactionManager.AddMethod(() => _servicesPool.ProcessService.UpdateById(correctSendProcess, correctSendProcess.GetPropertyInfo(() => correctSendProcess.ProcessStatus)));

                _integrationHelper.CreateIntegrationProcess(correctSendProcess.Job, correctSendProcess, ProcessorEnum.SendIntegrationAut, _transactionManager);

                // se for tipo cancelamento ou substituiçao integrar o relacionado
                if (tpCTe.IsEqualsAny(CTeTypeEnum.Anulacao, CTeTypeEnum.Substituto))
                {
                    // Defaults only: tpCTe is one of the two types here, and each branch
                    // overwrites both values.
                    LogDocumentStatusEnum status = LogDocumentStatusEnum.Voided;
                    Messages message = Messages.AtualizadoAutomaticamente;

                    LogDocumentVO voidedOrReplacedLogDocument = null;

                    if (tpCTe == CTeTypeEnum.Anulacao)
                    {
                        // For Anulacao the referenced key is read from infCteAnu/chCte; for
                        // Substituto it comes from infCTeNorm/infCteSub/chCte.
                        string voidedCTeKey = xDocSendProcess.FindElement("infCteAnu").FindChild("chCte").ValueOrDefault();
                        voidedOrReplacedLogDocument = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.FindLogDocumentByKey(_processorDTO.TorrelioJob.Id, voidedCTeKey));
                        message = Messages.CTeAnulado;
                        status = LogDocumentStatusEnum.Cancelled;
                    }
                    else if (tpCTe == CTeTypeEnum.Substituto)
                    {
                        string replacedCTeKey = xDocSendProcess.FindElement("infCTeNorm").FindChild("infCteSub").FindChild("chCte").ValueOrDefault();
                        voidedOrReplacedLogDocument = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.FindLogDocumentByKey(_processorDTO.TorrelioJob.Id, replacedCTeKey));
                        message = Messages.CTeSubstituido;
                        status = LogDocumentStatusEnum.Replaced;
                    }

                    // If the referenced document is not found in this job, nothing is recorded for
                    // it.
                    if (voidedOrReplacedLogDocument != null)
                    {
                        ProcessVO voidedOrReplacedProcess = null;
                        // The referenced document is made non-deletable, and its send process,
                        // when found, receives the message and status.
                        voidedOrReplacedLogDocument.AllowDelete = false;
                        _transactionManager.AddMethod(() => _servicesPool.LogDocumentService.UpdateById(voidedOrReplacedLogDocument, voidedOrReplacedLogDocument.GetPropertyInfo(() => voidedOrReplacedLogDocument.AllowDelete)));

                        voidedOrReplacedProcess = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.GetProcess(voidedOrReplacedLogDocument.Id, ProcessorEnum.SendProcessor));

                        if (voidedOrReplacedProcess != null)
                        {
                            // logmessage 
                            _transactionManager.AddMethod(() => _servicesPool.LogDocumentMessageService.Create(voidedOrReplacedProcess.Id, voidedOrReplacedLogDocument.Id, MessageKindEnum.Geral, StatusMessages.Sucesso, (int)message, null, MessageType.Geral, voidedOrReplacedProcess));
                            // logstatus
                            _transactionManager.AddMethod(() => _servicesPool.LogDocumentStatusService.Create(voidedOrReplacedProcess.Id, voidedOrReplacedLogDocument.Id, null, status, voidedOrReplacedProcess));
                        }
                    }
                }
            }
            else
            {
                // Denial path: the protocol is saved as "<key>-den.xml", the Forbidden status is
                // recorded, and a SendIntegrationDen process and a Forbidden statistics item are
                // added.
                fileName = _processorDTO.DocumentKey + "-den.xml";
                _repositoryHelper.AddFile(protCTe.ToString(), fileName, _processorDTO.TorrelioJob.Id, _processorDTO.DocumentKey, correctSendProcess.LogDocument.Id);

                if (!string.IsNullOrEmpty(correctSendProcess.ProcessData.ExtraDoc))
                {
                    fileName = _processorDTO.DocumentKey + "-extradoc.xml";
                    _repositoryHelper.AddFile(correctSendProcess.ProcessData.ExtraDoc, fileName, _processorDTO.TorrelioJob.Id, _processorDTO.DocumentKey, correctSendProcess.LogDocument.Id);
                }

                _transactionManager.AddMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(correctSendProcess, correctSendProcess.LogDocument, MessageKindEnum.CTe, StatusMessages.Sucesso, cstat, null, MessageType.Geral));
                _transactionManager.AddMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(correctSendProcess, correctSendProcess.LogDocument, cstat, LogDocumentStatusEnum.Forbidden));
                _integrationHelper.CreateIntegrationProcess(correctSendProcess.Job, correctSendProcess, ProcessorEnum.SendIntegrationDen, _transactionManager);

                #region Statistics
                StatisticsVO statisticItem = _statisticsHelperCTe.CreateStatisticsItem(
                                                                        correctSendProcess.ProcessData.DocumentLegacy,                                                                                              
                                                                        _processorDTO.DocumentKey,
                                                                        StatisticsStatusEnum.Forbidden, 
                                                                        StatisticsDocumentTypeEnum.Saida, 
                                                                        _processorDTO.TorrelioJob, 
                                                                        connection.AmbientType, 0);

                _transactionManager.AddMethod(() => _servicesPool.StatisticsService.InsertOrUpdateStatisticsItem(statisticItem));
                #endregion Statistics
            }

            // Common to both branches: the automatic-update message and the
            // ConsultWaitingProtocolReceived status.
            _transactionManager.AddMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(correctSendProcess, correctSendProcess.LogDocument, MessageKindEnum.Geral, StatusMessages.Sucesso, (int)Messages.AtualizadoAutomaticamente, null, MessageType.Geral));
            _transactionManager.AddMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(correctSendProcess, correctSendProcess.LogDocument, (int?)null, LogDocumentStatusEnum.ConsultWaitingProtocolReceived));
        }

        /// <summary>
        /// Copies ids, job, document XML, ExtraDoc and key from a ProcessVO into a new
        /// ProcessorDTO. ProcessData and LogDocument must already be loaded, because their fields
        /// are read without null checks.
        /// </summary>
        private ProcessorDTO ConvertProcessorDTO(ProcessVO originalProcess)
        {
            ProcessorDTO convertedProcess = new ProcessorDTO();
            convertedProcess.TorrelioJob = originalProcess.Job;
            convertedProcess.ProcessDataID = originalProcess.ProcessDataId;
            convertedProcess.eXml = originalProcess.ProcessData.DocumentLegacy;
            convertedProcess.LogDocID = originalProcess.LogDocId;
            convertedProcess.PrinterId = originalProcess.PrinterId;
            convertedProcess.DocumentKey = originalProcess.LogDocument.DocumentKey;
            convertedProcess.ProcessID = originalProcess.Id;
            convertedProcess.ProcessType = originalProcess.Kind;
            convertedProcess.RegistryProcessID = originalProcess.RegistryProcessId;
            convertedProcess.ExtraDoc = originalProcess.ProcessData.ExtraDoc;

            return convertedProcess;
        }

        /// <summary>
        /// For an authorization found by the adjust (cStat 100) on a document not yet marked authorized, queues the
        /// outputs the return would have made: a print per direct-print forms child (unless printing is blocked by
        /// FSDA or by the ERP), a cold insert per cold child, and for a cancellation or replacement CT-e the cold
        /// update of the document it refers to.
        /// </summary>
        private void VerifyAndCreateColdAndFormsProcess(List<LogDocumentStatusEnum> statusList, ProcessVO process, XDocument protCTe, int cstat, ProcessVO correctSendProcess, XDocument xDocSendProcess)
        {
            // Only a fresh authorization gets outputs: denials and documents already marked
            // Authorized return here.
            if (cstat != 100 || statusList.Contains(LogDocumentStatusEnum.Authorized))
                return;

            // Jobs with no link group, or with no children, have no outputs.
            if (!(_processorDTO.TorrelioJob.TorrelioLinkComponent is TorrelioLinkGroupVO) || ((TorrelioLinkGroupVO)_processorDTO.TorrelioJob.TorrelioLinkComponent).Children.Count == 0)
                return;

            // Unlike the event path, a blocked print here records no message or status; forms
            // children are simply skipped.
            bool needToPrint = FSDAPrintBlockerManager.Instance.CanPrint(_processorDTO.TorrelioJob.Id)
                && !_servicesPool.LogDocumentStatusService.HasStatus(_processorDTO.LogDocID, LogDocumentStatusEnum.PrintBlockedByERP);
            string autXml = protCTe.ToString();

            foreach (var child in ((TorrelioLinkGroupVO)_processorDTO.TorrelioJob.TorrelioLinkComponent).Children.OrderBy(x => x.OutputConnection.ConnectionType))
            {
                switch (child.OutputConnection.ConnectionType)
                {
                    case OutputConnectionType.Form:
                        if (needToPrint)
                            CreateFormsAuthProcess(process, autXml, correctSendProcess, (FormConnectionVO)child.OutputConnection);
                        break;

                    case OutputConnectionType.Cold:
                        var proc = (IProcessorDTO)_processorHelper.GetProcessorDTO(this);
                        // The per-child DTO carries the authorized document and the whole protocol
                        // XML.
                        proc.eXml = correctSendProcess.ProcessData.DocumentLegacy;
                        proc.eAutXml = autXml;
                        // A fresh data buffer for each cold child.
                        string coldData = string.Empty;
                        ColdProcessorDTO coldProcessorDTO = (ColdProcessorDTO)_processorHelper.GetColdProcessorDTO(proc, child.OutputConnection, ref coldData, false, false);
                        var coldProcess = _processorHelper.GetProcessVO(child.OutputConnection, ProcessorEnum.ColdInserter, proc, correctSendProcess.ProcessData, correctSendProcess.LogDocument, correctSendProcess.RegistryProcess);

                        _transactionManager.AddMethod(() => CreateColdProcess(coldProcessorDTO, coldProcess));

                        IProcessor coldProcessor = (IProcessor)SpringContextManager.Instance.GetObject(SpringObjectsConstants.GetProcessorNameByType(ProcessorEnum.ColdInserter, correctSendProcess.Job), new object[] { coldProcessorDTO });
                        _coldAndFormsProcessors.Add(coldProcessor);

                        CTeTypeEnum tpCTe = (CTeTypeEnum)Convert.ToInt32(xDocSendProcess.FindElement("ide").FindChild("tpCTe").ValueOrDefault());
                        // For Anulacao or Substituto, each cold insert is followed by a cold
                        // update of the referenced document on the same connection.
                        if (tpCTe == CTeTypeEnum.Anulacao || tpCTe == CTeTypeEnum.Substituto)
                            CreateColdUpdateProcess(correctSendProcess, xDocSendProcess, child, tpCTe, coldProcessor);
                        break;
                }
            }
        }

        /// <summary>
        /// Builds a forms print processor for an authorized document on one forms child, using the
        /// send process's XML, ExtraDoc and ids.
        /// </summary>
        private void CreateFormsAuthProcess(ProcessVO process, string autXml, ProcessVO correctSendProcess, FormConnectionVO formsConnection)
        {
            IProcessorDTO proc = (IProcessorDTO)_processorHelper.GetProcessorDTO(this);
            proc.eAutXml = autXml;
            proc.eXml = correctSendProcess.ProcessData.DocumentLegacy;
            // A null ExtraDoc becomes an empty string, so the print-server lookup below receives a
            // string.
            proc.ExtraDoc = !string.IsNullOrEmpty(correctSendProcess.ProcessData.ExtraDoc) ? correctSendProcess.ProcessData.ExtraDoc : string.Empty;
            proc.InputFileName = correctSendProcess.ProcessData.ProcessFileName;
            proc.RegistryProcessID = correctSendProcess.RegistryProcess.Id;
            proc.ProcessDataID = correctSendProcess.ProcessDataId;

            // A forms connection found through a print server address in ExtraDoc takes
            // precedence; otherwise the child's own connection is used.
            FormConnectionVO formsConnectionFromXml = _databaseFacade.InvokeSingleMethod(() => _servicesPool.FormsConnectionService.GetFormsConnectionByPrintServerAddressInExtraDoc(proc.ExtraDoc) ?? formsConnection);

            if (formsConnectionFromXml.PrintDirect)
            {
                string documents = string.Empty;
                // The contingency flag is derived from the DTO's TpEmis.
                FormsProcessorDTO formsProcessorDTO = (FormsProcessorDTO)_processorHelper.GetFormsProcessorDTO(proc, formsConnectionFromXml, ref documents, true, _xmlHelperCTe.IsCTeContingencyEmis(_processorDTO.TpEmis), false);

                if (formsProcessorDTO != null)
                {
                    // The process record is built on the child's connection, while the DTO above
                    // was built from formsConnectionFromXml.
                    var formsProcess = _processorHelper.GetProcessVO(formsConnection, ProcessorEnum.FormsPrinter, proc, correctSendProcess.ProcessData, correctSendProcess.LogDocument, correctSendProcess.RegistryProcess);
                    if (formsProcessorDTO.PrinterId > 0)
                    {
                        if (formsProcess.Printer == null) 
                            formsProcess.Printer = new PrinterVO();
                        formsProcess.Printer.Id = formsProcessorDTO.PrinterId;
                    }

                    _transactionManager.AddMethod(() => CreateFormsProcess(formsProcessorDTO, formsProcess));
                    IProcessor formsProcessor = (IProcessor)SpringContextManager.Instance.GetObject(SpringObjectsConstants.GetProcessorNameByType(ProcessorEnum.FormsPrinter, process.Job), new object[] { formsProcessorDTO });
                    
                    _coldAndFormsProcessors.Add(formsProcessor);
                }
            }
        }

        /// <summary>
        /// Queues a cold update of the document a cancellation or replacement CT-e refers to, with
        /// NewStatus set to Cancelled or Replaced. The DTO is derived from the new document's cold
        /// processor. If the referenced log document is not found in this job, nothing is queued.
        /// </summary>
        private void CreateColdUpdateProcess(ProcessVO correctSendProcess, XDocument xDocSendProcess, TorrelioLinkComponentVO child, CTeTypeEnum tpCTe, IProcessor newProcessor)
        {
            ColdUpdateProcessorDTO coldUpdateProcessorDTO = null;
            ProcessVO coldUpdateProcess = new ProcessVO();
            // The ProcessData is created with the job's EncodeCompressType.
            coldUpdateProcess.ProcessData = new ProcessDataVO(_processorDTO.TorrelioJob.JobConfigXmlObject.Fields.EncodeCompressType);
            coldUpdateProcess.RegistryProcess = new ProcessVO();

            // Caso o tp_CTe for cancelamento ou substituição, é necessário atualizar o cold do CTe que está sendo cancelado ou substituído.
            LogDocumentVO voidedOrReplacedLogDocument = null;
            if (tpCTe == CTeTypeEnum.Anulacao)
            {
                var voidedCTeKey = xDocSendProcess.FindElement("infCteAnu").FindChild("chCte").ValueOrDefault();
                voidedOrReplacedLogDocument = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.FindLogDocumentByKey(_processorDTO.TorrelioJob.Id, voidedCTeKey));
                if (voidedOrReplacedLogDocument != null)
                {
                    coldUpdateProcessorDTO = (ColdUpdateProcessorDTO)_processorHelper.GetColdUpdateProcessorDTO(newProcessor, child.OutputConnection, voidedCTeKey, voidedOrReplacedLogDocument.Id);
                    coldUpdateProcessorDTO.NewStatus = LogDocumentStatusEnum.Cancelled;
                }
                coldUpdateProcess.Kind = ProcessorEnum.ColdCancelUpdater;
            }
            else if (tpCTe == CTeTypeEnum.Substituto)
            {
                var replacedCTeKey = xDocSendProcess.FindElement("infCteSub").FindChild("chCte").ValueOrDefault();
                voidedOrReplacedLogDocument = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.FindLogDocumentByKey(_processorDTO.TorrelioJob.Id, replacedCTeKey));
                if (voidedOrReplacedLogDocument != null)
                {
                    coldUpdateProcessorDTO = (ColdUpdateProcessorDTO)_processorHelper.GetColdUpdateProcessorDTO(newProcessor, child.OutputConnection, replacedCTeKey, voidedOrReplacedLogDocument.Id);
                    coldUpdateProcessorDTO.NewStatus = LogDocumentStatusEnum.Replaced;
                }
                coldUpdateProcess.Kind = ProcessorEnum.ColdReplacementUpdater;
            }

            if (voidedOrReplacedLogDocument == null)
            {
                _log.DebugFormat("Não foi encontrado logdocument referente ao processo de anulação ou substituição. Não será gerado Cold Para este CTe.");
                return;
            }

            coldUpdateProcess.Connection = child.OutputConnection;
            // DocumentLegacy holds the referenced document key, not an XML document.
            coldUpdateProcess.ProcessData.DocumentLegacy = coldUpdateProcessorDTO.ReferencedDocumentKey;
            coldUpdateProcess.ProcessData.ProcessFileName = _processorDTO.InputFileName;
            coldUpdateProcess.Job = coldUpdateProcessorDTO.TorrelioJob;
            coldUpdateProcess.ProcessStatus = ProcessStatusEnum.InProcessing;
            coldUpdateProcess.RegistryProcess = correctSendProcess.RegistryProcess;
            coldUpdateProcess.LogDocument = voidedOrReplacedLogDocument;
            // The referenced log document's key is overwritten with the DTO's DocumentKey before
            // the process row is created.
            coldUpdateProcess.LogDocument.DocumentKey = coldUpdateProcessorDTO.DocumentKey;

            _transactionManager.AddMethod(() => CreateColdProcess(coldUpdateProcessorDTO, coldUpdateProcess));

            IProcessor coldUpdateProcessor = (IProcessor)SpringContextManager.Instance.GetObject(SpringObjectsConstants.GetProcessorNameByType(ProcessorEnum.ColdUpdateDocument, _processorDTO.TorrelioJob), new object[] { coldUpdateProcessorDTO });
            _coldAndFormsProcessors.Add(coldUpdateProcessor);
        }

        /// <summary>
        /// Ends an adjust that has no usable answer. sendProcessList must hold at least one item,
        /// which AdjustCTe's check guarantees. Finalization runs before the integration is created,
        /// and the integration gets no transaction manager.
        /// </summary>
        private void FinalizeWithNoReturnSefazAdjust(ProcessVO process, IList<ProcessVO> sendProcessList)
        {
            _log.DebugFormat("Não foi possível obter retorno do WS de consulta para o documento {0}", _processorDTO.DocumentKey);
            _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(sendProcessList[0], sendProcessList[0].LogDocument, 999, LogDocumentStatusEnum.SefazDocumentNotFound)); // 999 - Erro durante a inclusão do CT-e no evento de consulta
            FinalizeProcess(process);
            _integrationHelper.CreateIntegrationProcess(sendProcessList[0].Job, sendProcessList[0], ProcessorEnum.SendIntegration, null);
        }

        /// <summary>
        /// Ends an adjust for a document with no log document or no send process, then creates a
        /// RejectInputWithNoCorrectSendProcess integration from the DTO.
        /// </summary>
        private void FinalizeWithNoSendDocumentAdjust(ProcessVO process)
        {
            FinalizeProcess(process);
            _integrationHelper.CreateIntegrationProcess(_processorDTO, ProcessorEnum.RejectInputWithNoCorrectSendProcess, null);
        }
        
        /// <summary>
        /// Ends an adjust for a nullified document. It finds the earlier process that recorded
        /// Nullify and, when the XML asks for final-status integration, creates the integration for
        /// it before finalizing.
        /// </summary>
        private void FinalizeWithNullifyAdjust(ProcessVO process)
        {
            _log.Debug("O processo será finalizado pois este documento já possui o status de inutilizado.");

            ProcessVO prevProcess = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.GetProcess(_processorDTO.LogDocID, LogDocumentStatusEnum.Nullify));

            if (NeedToIntegrateFinalStatus())
            {
                // A previous XmlReceiver process gets SendProcessorRejectionFinal; any other kind
                // gets RejectionInputIntegrationProcessor. prevProcess is dereferenced only inside
                // this branch.
                ProcessorEnum processorType = (prevProcess.Kind == ProcessorEnum.XmlReceiver ? ProcessorEnum.SendProcessorRejectionFinal : ProcessorEnum.RejectionInputIntegrationProcessor);
                _processorHelper.CreateIntegrationProcessAndFinalizeProcess(processorType, prevProcess, _processorDTO);
            }            

            FinalizeProcess(process);
        }

        /// <summary>
        /// Runs inside a queued transaction method. It creates the ProcessData row when that row
        /// has no id yet (ProcessDataId 0 or below), then the process. It then copies the new
        /// process id into the DTO so the dispatched processor can reference its record.
        /// </summary>
        private void CreateColdProcess(ProcessorDTO coldProcessor, ProcessVO coldProcess)
        {
            if (coldProcess.ProcessData != null && coldProcess.ProcessDataId <= 0)
                _servicesPool.ProcessDataService.Create(coldProcess.ProcessData);
            _servicesPool.ProcessService.Create(coldProcess);

            coldProcessor.ProcessID = coldProcess.Id;
        }

        /// <summary>
        /// Same steps as CreateColdProcess, for forms print processes.
        /// </summary>
        private void CreateFormsProcess(ProcessorDTO formsProcessor, ProcessVO formsProcess)
        {
            if (formsProcess.ProcessData != null && formsProcess.ProcessDataId <= 0)
                _servicesPool.ProcessDataService.Create(formsProcess.ProcessData);
            _servicesPool.ProcessService.Create(formsProcess);

            formsProcessor.ProcessID = formsProcess.Id;
        }

        /// <summary>
        /// Function used to check when the XSL file the needs to integrate de final status.
        /// </summary>
        /// <returns> True when the XSL needs to integrate de final status, false if not.</returns>
        private bool NeedToIntegrateFinalStatus()
        {
            // eXml must be well-formed XML; Parse throws otherwise, and Process's catch turns that
            // into an Error status.
            XDocument Xdoc = XDocument.Parse(_processorDTO.eXml);

            // Example: <integrarStatusFinal>1</integrarStatusFinal> gives true; "0", "true" or a
            // missing tag gives false.
            string integrarStatusFinal = Xdoc.FindElement("integrarStatusFinal").ValueOrDefault();
            return (string.IsNullOrEmpty(integrarStatusFinal) ? false : integrarStatusFinal == "1");
        }

        /// <summary>
        /// Function used to finish a process, updates the status.
        /// </summary>
        /// <param name="process"> The process that will be finished.</param>
        private void FinalizeProcess(ProcessVO process)
        {
            if (process.LogDocument != null)
            {
                // The same DocumentStatus value that Process's catch writes.
                process.LogDocument.DocumentStatus = 2;
                _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.UpdateById(process.LogDocument, process.LogDocument.GetPropertyInfo(() => process.LogDocument.DocumentStatus)));
            }

            // The process is set to Processed immediately through _databaseFacade, and then the
            // queued writes are flushed.
            process.ProcessStatus = ProcessStatusEnum.Processed;
            _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.UpdateById(process, process.GetPropertyInfo(() => process.ProcessStatus)));
            _transactionManager.Invoke(FlushMode.Auto);
        }
    }
}
