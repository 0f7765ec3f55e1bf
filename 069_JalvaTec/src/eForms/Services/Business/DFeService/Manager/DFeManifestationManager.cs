/*
 * Runs a background worker for one connector instance that takes NFe recipient manifestation
 * results from the DF-e result service and turns each one into processes, log entries, an event
 * record and follow-up work. Start launches the worker. It first loops until it holds a remoting
 * proxy to the instance's local port, which CreateColdEventProcess needs later. Then, every three
 * minutes while DF-e consultation is enabled in the settings, it drains result batches and handles
 * up to 20 items in parallel. Each item is matched to authorized log documents of cached NFe
 * output jobs. It is removed when handled, or marked Error if anything throws.
 */
#region

using JalvaTec.eForms.Remoting;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using log4net;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.Services.Business.EntryDestConsult.DestConsultManager;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.PowerBI;
using JalvaTec.eForms.Services.Business.PowerBI.Context.NFe;
using JalvaTec.eForms.Services.Cache.OutDocuments;
using JalvaTec.Services.Util;
using JalvaTec.eForms.VO.ConnectorInstance;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.DFeService;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.TORRELIOLinkComponent;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Manager;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using TORRELIOMessages = JalvaTec.eFormsMessages.Messages;

#endregion

namespace JalvaTec.eForms.Services.Business.DFeService.Manager
{
    public class DFeManifestationManager
    {
        /// <summary>
        /// Services are resolved once, when the manager is constructed. The same instances are
        /// shared by every parallel item in ProcessManifestations.
        /// </summary>
        private IDFeResultService _dfeResultService = (IDFeResultService)ServiceFactory.Instance.Factory.GetService(ServiceConst.DFeResultService);
        private IEntryDestConsultService _consultService = (IEntryDestConsultService)ServiceFactory.Instance.Factory.GetService(ServiceConst.EntryDestConsultService);
        private JalvaTec.Services.Business.LogDocument.ILogDocumentService _logDocumentService = (JalvaTec.Services.Business.LogDocument.ILogDocumentService)ServiceFactory.Instance.Factory.GetService(ServiceConst.LogDocument);
        private IEventService _eventService = (IEventService)ServiceFactory.Instance.Factory.GetService(ServiceConst.EventsService);
        private IProcessService _processService = (IProcessService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Process);
        private JalvaTec.Services.Business.TorrelioJob.ITorrelioJobService _jobService = (JalvaTec.Services.Business.TorrelioJob.ITorrelioJobService)ServiceFactory.Instance.Factory.GetService(ServiceConst.TorrelioJob);
        /// <summary>
        /// Logger shared by the worker thread and every parallel iteration.
        /// </summary>
        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.DFeManager);
        /// <summary>
        /// Supplies the Id used for the thread name and every result-service call, and the
        /// RemotingPort used to build the proxy URL.
        /// </summary>
        private ConnectorInstanceVO _instance;

        private Thread _dfeThread;
        /// <summary>
        /// Assigned by the worker thread before its main loop starts. CreateColdEventProcess reads
        /// it from parallel iterations to enqueue cold-send work.
        /// </summary>
        private IRemoting _remoting;

        /// <summary>
        /// Only stores the instance. No thread or remoting work happens until Start is called.
        /// </summary>
        public DFeManifestationManager(ConnectorInstanceVO instance)
        {
            _instance = instance;
        }

        /// <summary>
        /// Each call creates a new thread and overwrites _dfeThread. Because the thread is a
        /// background thread, it does not keep the process alive at shutdown.
        /// </summary>
        public void Start()
        {
            _dfeThread = new Thread(ProcessManifestations);
            _dfeThread.IsBackground = true;
            // For example, instance Id 7 gives the thread name "DFEM_I7".
            _dfeThread.Name = "DFEM_I" + _instance.Id;
            _dfeThread.Priority = ThreadPriority.Normal;
            _dfeThread.Start();
        }

        private void ProcessManifestations()
        {
            _log.Debug("Iniciando gerenciador DF-e de Manifestações de Destinatários...");

            // True at first so the first enabled pass resets pending results. It is set back to
            // true whenever the feature is seen disabled, so turning it on again triggers another
            // reset. It only becomes false after ResetPendingDFeManifestations returns without
            // throwing.
            bool resetPendings = true;
            bool remotingIsAlive = false;
            // Retries once per second until Activator.GetObject returns without throwing. Nothing
            // below runs before _remoting is set.
            do
            {
                try
                {
                    _log.Debug(string.Format("Gerenciador DF-e de Manifestações de Destinatários: Tentando obter o canal remoting da instância {0}:", _instance.Id));
                    this._remoting = (IRemoting)Activator.GetObject(typeof(IRemoting), string.Format("tcp://localhost:{0}/RemotingImpl", _instance.RemotingPort));
                    _log.Debug(string.Format("Gerenciador DF-e de Manifestações de Destinatários: Canal remoting da instância {0} obtido com sucesso", _instance.Id));

                    remotingIsAlive = true;
                }
                catch
                {
                    Thread.Sleep(1000);
                }
            } while (!remotingIsAlive);

            // Logs only when the flag is explicitly false. A missing DFeConfig makes the
            // comparison false, so nothing is logged, although the loop below still treats that
            // case as disabled.
            if (GeneralSettings.Instance.DFeConfig?.UseDFeServiceToConsultDFe == false)
                _log.Debug("Não será verificado a tabela de resultados do DF-e, pois não está habiliado para utilizar o serviço de DF-e para realizar as consultas");
            
            // InstanceIsAlive is checked only between cycles, so shutdown can wait up to a full
            // sleep period.
            while (JalvaTec.Services.Manager.Manager.InstanceIsAlive)
            {
                // A null DFeConfig counts as disabled through the ?? false fallback.
                if (GeneralSettings.Instance.DFeConfig?.UseDFeServiceToConsultDFe ?? false)
                {
                    var manifestationResults = new List<DFeManifestationResultVO>();
                    try
                    {
                        if (resetPendings)
                        {
                            _log.Debug(string.Format("Reiniciando retornos de Manifestação de Destinatário via DF-e pendentes para a instância {0}", _instance.Id));
                            _dfeResultService.ResetPendingDFeManifestations(_instance.Id);
                            resetPendings = false;
                        }

                        _log.Debug("Consultando retornos de Manifestação de Destinatário via DF-e");
                        // Batches are fetched again and again, and the loop ends only when a fetch
                        // returns no results. An exception outside the per-item handler leaves
                        // this loop and goes to the outer catch.
                        do
                        {
                            manifestationResults = _dfeResultService.FindNFeManifestationResults(_instance.Id);

                            if (manifestationResults.Any())
                            {
                                _log.DebugFormat("Foram encontradas {0} Manifestações de destinatário consultadas via DF-e para serem processadas.", manifestationResults.Count);
                                // At most 20 results are handled at once. Everything inside this
                                // lambda shares the class fields and _remoting across threads.
                                Parallel.ForEach(manifestationResults, new ParallelOptions { MaxDegreeOfParallelism = 20 }, item =>
                                {
                                    // Any exception inside this block marks only this result as
                                    // Error and skips its removal. Other results in the batch go
                                    // on.
                                    try
                                    {
                                        // The log-document lookup is limited to the ids of the NFe
                                        // output jobs currently in the cache, cast to long, and
                                        // matched on the result's document key.
                                        var logDocuments = _logDocumentService.FindLogDocumentsByKey(OutCacheManager.Instance.GetAllNFeOutJobs().Select(x => (long)x.id).ToList(), item.DocumentKey);

                                        // When no log document matches, the result is only logged.
                                        // It is still removed below.
                                        if (logDocuments.Count > 0)
                                        {
                                            foreach (var logDocument in logDocuments)
                                            {
                                                // Log documents without the Authorized status are
                                                // skipped silently, and the result is still removed
                                                // once the loop finishes.
                                                if (_logDocumentService.HasStatus(logDocument.DocumentId, LogDocumentStatusEnum.Authorized))
                                                {
                                                    // The XML is parsed once for each authorized log
                                                    // document. Malformed XML throws, and the per-item
                                                    // catch then marks the result as Error.
                                                    var xEvento = XDocument.Parse(item.Document);

                                                    // The job is taken from the cache by the log
                                                    // document's JobId. If it is missing, continue skips
                                                    // only this log document, and the result can still
                                                    // be removed.
                                                    var job = (TorrelioNfeJobVO)OutCacheManager.Instance.GetAllNFeOutJobs().Where(x => x.id == logDocument.JobId).FirstOrDefault();

                                                    if (job == null)
                                                    {
                                                        _log.Debug($"Job de id {logDocument.JobId} não localizado. Esta manifestação não será processada.");
                                                        continue;
                                                    }

                                                    string tpEvento = xEvento.FindElement("tpEvento").ValueOrDefault();
                                                    // Convert.ToInt16 throws for text that is not a
                                                    // number or is above 32767, which ends in an Error
                                                    // status for the result.
                                                    short nSeqEvento = Convert.ToInt16(xEvento.FindElement("nSeqEvento").ValueOrZero());
                                                    EventEnum eventType = EventsHelper.GetEventTypeByTpEventoCode(tpEvento);

                                                    _log.Debug("Manifestação de destinatário reconhecida como sendo do tipo: " + tpEvento + " - " + eventType.GetDescription());
                                                    //Garanto que ainda não existe o evento na database
                                                    if (!_eventService.HasPendingOrReceivedEvent(logDocument.DocumentId, eventType, nSeqEvento))
                                                    {
                                                        // For example, key K, tpEvento T and sequence 1 give
                                                        // "NFeK_T_1_procEventoNFe.xml".
                                                        string fileName = $"NFe{item.DocumentKey}_{tpEvento}_{nSeqEvento}_procEventoNFe.xml";
                                                        // processDataId is passed as 0, so
                                                        // CreateSpecificProcess stores the raw event XML and
                                                        // the file name on the process itself. The
                                                        // connection is the output connection of the job's
                                                        // link component, and the status starts as
                                                        // Processed.
                                                        var specific = CreateSpecificProcess(EventsHelper.GetEventProcessorTypeByEventType(eventType), NewProcessStatus.Processed, job.id, logDocument.DocumentId, 0, job.TORRELIOLinkComponent.OutputConnection.id, eventType, item.Document, fileName);

                                                        //Salva Log de Evento Recebido
                                                        MessagesManager.InsertLogMessage(specific.ProcessID, specific.LogDocId, GetMessageByEventType(eventType), JalvaTec.eFormsMessages.StatusMessages.Informativo, JalvaTec.eFormsMessages.MessageType.Sefaz, null);
                                                        
                                                        //Salva Log de Log Document
                                                        MessagesManager.InsertLogMessage(specific.ProcessID, specific.LogDocId, TORRELIOMessages.NFeEventReceivedInDestEventsInputFolderBecauseChanged, JalvaTec.eFormsMessages.StatusMessages.Informativo, JalvaTec.eFormsMessages.MessageType.Sefaz, null);
                                                        // AddLogStatus adds its work to this list, and
                                                        // InvokeDAOMethods runs it. The list has to be
                                                        // invoked, or the status change is never applied.
                                                        var daoMethodInvocationItens = new List<DAOMethodInvocationItem>();
                                                        MessagesManager.AddLogStatus(specific.ProcessID, specific.LogDocId, GetSuccessLogDocumentStatus(eventType), daoMethodInvocationItens);
                                                        _processService.InvokeDAOMethods(daoMethodInvocationItens);

                                                        //Cria o processo de inserir o evento na tabela EVENTO
                                                        var eventVO = CreateEvent(eventType, nSeqEvento, xEvento, specific);

                                                        //Se a integração ERP estiver marcada para integrar Eventos, cria o processo para integração
                                                        if (item.Integrate)
                                                            ERPManager.CreateIntegrationProcess(job, specific, ProcessorEnum.IntegrationEventFromEventProcessProcXml, NewProcessStatus.NotProcessed);

                                                        // specific.ProcessDataID is read after AddProcess.
                                                        // CreateSpecificProcess left it unset here because
                                                        // processDataId was 0, so any value it has comes
                                                        // from AddProcess. The cold-send processes then
                                                        // point at that data instead of carrying the XML
                                                        // again.
                                                        CreateColdEventProcess(job, logDocument, specific.ProcessDataID, xEvento.ToString(), eventVO.EventID, nSeqEvento, eventType);

                                                        // Analytics run only for jobs with
                                                        // TORRELIOSpaceDataAnalysis set. Its inputs are the
                                                        // evento element and the infEvento element of
                                                        // retEvento.
                                                        if (job.TORRELIOSpaceDataAnalysis)
                                                        {
                                                            // FindElement and FindChild are chained without null
                                                            // checks, so a missing evento or retEvento element
                                                            // throws into the per-item catch.
                                                            string nFeXML = xEvento.FindElement("evento").ToString();
                                                            string retEventoXml = xEvento.FindElement("retEvento").FindChild("infEvento").ToString();

                                                            // The context holds the job, the key, the evento
                                                            // XML, the infEvento XML and the event code, and is
                                                            // tagged with the Documento document type.
                                                            var powerBIContext = new NFeEmissionContext()
                                                            {
                                                                Job = job,
                                                                DocumentKey = item.DocumentKey,
                                                                DocumentLegacy = nFeXML,
                                                                RetXml = retEventoXml,                                                                                                                               
                                                                EventType = tpEvento,
                                                                DocumentType = VO.PowerBI.Enum.DocumentTypeEnum.Documento
                                                            };

                                                            _log.DebugFormat("Iniciando processo de Análise de dados para o documento {0}", powerBIContext.DocumentKey);
                                                            PowerBIManager.InsertNFeEmission(powerBIContext);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // An event of this type and sequence already pending
                                                        // or received is not duplicated. The result is still
                                                        // removed afterwards.
                                                        _log.DebugFormat("O documento {0} já foi processado anteriormente e não será processado novamente.", item.DocumentKey);
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            _log.DebugFormat("O documento {0} não será processado, pois não encontra-se na base de processamento.", item.DocumentKey);
                                        }
                                        // Reached only when every matching log document was
                                        // handled without an exception, so a result is either
                                        // removed here or marked Error below.
                                        _dfeResultService.RemoveDFeMAnifestation(item.Id);
                                    }
                                    catch (Exception ex)
                                    {
                                        _log.Error(string.Format("Erro ao tentar processar a Manifestação de destinatário ID: {0} - Chave: {1} via DF-e. Detalhes: ", item.Id, item.DocumentKey));
                                        uUtil.LogAllInnerException(ex, _log);
                                        // The status update runs inside the catch. If it throws as
                                        // well, the exception escapes the parallel loop and ends
                                        // the whole batch in the outer catch.
                                        _dfeResultService.UpdateDFeManifestationStatus(item.Id, DFeManifestationStatusEnum.Error);
                                    }                                    
                                });                               
                                // The count is the batch size, including items that ended in
                                // Error.
                                _log.DebugFormat("Processadas {0} Manifestações de destinatário via DF-e.", manifestationResults.Count);
                            }
                        } while (manifestationResults.Any());
                    }
                    catch (Exception ex)
                    {
                        // Catches failures in the reset, the fetch, or an error that escaped the
                        // parallel loop. The cycle then sleeps and tries again. If the reset
                        // itself threw, resetPendings stays true and the reset is retried.
                        _log.Error("Erro ao tentar processar Manifestações de destinatário via DF-e. Detalhes: ");
                        uUtil.LogAllInnerException(ex, _log);
                    }
                }
                else
                {
                    // Arms a fresh reset for the next time the feature is enabled.
                    resetPendings = true;
                }
                
                // 180000 ms is three minutes between cycles, whether or not there was work.
                Thread.Sleep(180000);
            }

            _log.Debug("Finalizando gerenciador DF-e de Manifestações de Destinatários...");
        }


        /// <summary>
        /// Creates one NotProcessed ColdSendEvent process for each cold connection of the job. Each
        /// process is linked to processDataId instead of a copy of the XML, and is queued through
        /// _remoting with the event type's enum value, the sequence and the event id. The
        /// procEventoXml argument is not read here.
        /// </summary>
        private void CreateColdEventProcess(TorrelioNfeJobVO job, LogDocumentVO logDocument, long processDataId, string procEventoXml, long eventId, short nSeq, EventEnum eventType)
        {
            var coldConnections = GetColdConnections(job);

            // Null means the job's link component is not a group or the group is empty. A group
            // with no cold connections returns an empty list, and the loop then does nothing.
            if (coldConnections == null) return;

            foreach (var item in coldConnections)
            {
                var specificProcess = CreateSpecificProcess(ProcessorEnum.ColdSendEvent, NewProcessStatus.NotProcessed, job.id, logDocument.DocumentId, processDataId, item.id, eventType);
                _remoting.EnqueueColdSendEventProcess(specificProcess.ProcessID, eventType.GetHashCode(), nSeq, eventId);
            }
        }
        /// <summary>
        /// Keeps only group members whose output connection type is Cold and casts each connection
        /// to ColdConnectionVO. A group with members but no Cold ones gives an empty list, not
        /// null.
        /// </summary>
        private List<ColdConnectionVO> GetColdConnections(TorrelioNfeJobVO job)
        {
            if (job.TORRELIOLinkComponent is TORRELIOLinkGroupVO result && result.TORRELIOLinkComponent.Count > 0)
            {
                return result.TORRELIOLinkComponent.Where(component => component.OutputConnection.ConnectionType == OutputConnectionType.Cold).Select((TORRELIOLinkComponentVO component) => (ColdConnectionVO)component.OutputConnection).ToList();
            }

            return null;
        }
        /// <summary>
        /// Maps an event type to the log message inserted for the received event. Any type not
        /// listed falls back to NFeProcessedEvent.
        /// </summary>
        private TORRELIOMessages GetMessageByEventType(EventEnum eventEnum)
        {
            switch (eventEnum)
            {
                case EventEnum.NFeRequestOfExtensionFirstTime:
                    return TORRELIOMessages.NFeEventReceivedInDestEventsInputFirstTimeExtensionRequest;
                case EventEnum.NFeCancelOfRequestOfExtensionFirstTime:
                    return TORRELIOMessages.NFeEventReceivedInDestEventsInputFirstTimeExtensionCancelRequest;
                case EventEnum.NFeRequestOfExtensionSecondTime:
                    return TORRELIOMessages.NFeEventReceivedInDestEventsInputSecondTimeExtensionRequest;
                case EventEnum.NFeCancelOfRequestOfExtensionSecondTime:
                    return TORRELIOMessages.NFeEventReceivedInDestEventsInputSecondTimeExtensionCancelRequest;
                case EventEnum.NFeAverbationForExport:
                    return TORRELIOMessages.NFeEventReceivedInDestEventsInputNFeAverbationForExport;
                case EventEnum.NFeOperationConfirm:
                    return TORRELIOMessages.NFeEventReceivedInDestEventsInputOperationConfirm;
                case EventEnum.NFeOperationKnowledge:
                    return TORRELIOMessages.NFeEventReceivedInDestEventsInputKnowledge;
                case EventEnum.NFeOperationUnknown:
                    return TORRELIOMessages.NFeEventReceivedInDestEventsInputNotRealized;
                case EventEnum.NFeOperationNotConfirmed:
                    return TORRELIOMessages.NFeEventReceivedInDestEventsInputUnknown;
            }

            return TORRELIOMessages.NFeProcessedEvent;
        }
        /// <summary>
        /// Maps an event type to the log document status recorded after it is received. Any type
        /// not listed falls back to LogDocumentStatusEnum.All.
        /// </summary>
        protected LogDocumentStatusEnum GetSuccessLogDocumentStatus(EventEnum eventEnum)
        {
            switch (eventEnum)
            {
                case EventEnum.NFeRequestOfExtensionFirstTime:
                    return LogDocumentStatusEnum.ExtensionFirstTimeRealized;
                case EventEnum.NFeRequestOfExtensionSecondTime:
                    return LogDocumentStatusEnum.ExtensionSecondTimeRealized;
                case EventEnum.NFeCancelOfRequestOfExtensionFirstTime:
                    return LogDocumentStatusEnum.CancelOfExtensionFirstTimeRealized;
                case EventEnum.NFeCancelOfRequestOfExtensionSecondTime:
                    return LogDocumentStatusEnum.CancelOfExtensionSecondTimeRealized;
                case EventEnum.NFeAverbationForExport:
                    return LogDocumentStatusEnum.NFeAverbationForExportProcessed;
                case EventEnum.NFeOperationConfirm:
                    return LogDocumentStatusEnum.OperationConfirm;
                case EventEnum.NFeOperationKnowledge:
                    return LogDocumentStatusEnum.OperationKnowledge;
                case EventEnum.NFeOperationUnknown:
                    return LogDocumentStatusEnum.OperationUnknown;
                case EventEnum.NFeOperationNotConfirmed:
                    return LogDocumentStatusEnum.OperationNotConfirmed;
            }

            return LogDocumentStatusEnum.All;
        }
        /// <summary>
        /// Builds and inserts the event row from the procEvento XML. The event date comes from
        /// evento/dhEvento, and the protocol, cStat and registration date come from
        /// retEvento/infEvento. Convert.ToInt64, Convert.ToInt16 and Convert.ToDateTime throw on
        /// text they cannot parse, and the caller's per-item catch handles that.
        /// </summary>
        private EventsVO CreateEvent(EventEnum eventEnum, short nSeq, XDocument procEventoXml, NewProcessVO specificProcess)
        {
            var evento = procEventoXml.FindElement("evento");
            var retEvento = procEventoXml.FindElement("retEvento").FindChild("infEvento");

            var newEvent = new EventsVO();

            // For an enum, GetHashCode returns its underlying value, so this stores the event code
            // as a short. A value above 32767 throws OverflowException.
            newEvent.TpEvento = Convert.ToInt16(eventEnum.GetHashCode());
            newEvent.NSeq = nSeq;
            newEvent.NProt = Convert.ToInt64(retEvento.FindChild("nProt").ValueOrDefault());
            newEvent.EventDate = Convert.ToDateTime(evento.FindChild("dhEvento").ValueOrDefault());
            newEvent.LogDocid = specificProcess.LogDocId;
            // Links the event to the process's log document and to the ProcessDataID that
            // AddProcess set on it.
            newEvent.ProcessDataID = specificProcess.ProcessDataID;

            newEvent.CStat = Convert.ToInt16(retEvento.FindChild("cStat").ValueOrDefault());
            newEvent.DHRegEvento = Convert.ToDateTime(retEvento.FindChild("dhRegEvento").ValueOrDefault());

            // The caller reads EventID from the returned object afterwards, so any id it holds
            // comes from InsertEvent.
            _eventService.InsertEvent(newEvent);

            return newEvent;
        }
        /// <summary>
        /// Creates and persists one process. When processDataId is positive, the process points to
        /// existing data. Otherwise the document and file name are stored on it, and they default
        /// to empty strings when not given. For example, the received-event process passes 0 plus
        /// the XML, and the cold-send processes pass the received process's ProcessDataID and no
        /// XML.
        /// </summary>
        private NewProcessVO CreateSpecificProcess(ProcessorEnum kind, NewProcessStatus processStatus, int jobId, long logDocId, long processDataId, int connectionId, EventEnum eventType, string documentLegacy = "", string fileName = "")
        {
            var specificProcess = new NewProcessVO();

            specificProcess.JobID = jobId;
            specificProcess.LogDocId = logDocId;
            specificProcess.ProcessorType = kind;
            specificProcess.Status = processStatus;
            specificProcess.ConnectionID = connectionId;
            specificProcess.EventType = eventType;

            if (processDataId > 0)
            {
                specificProcess.ProcessDataID = processDataId;
            }
            else
            {
                specificProcess.DocumentDeCompressed = documentLegacy;
                specificProcess.InputFileName = fileName;
            }

            // Callers read ProcessID and ProcessDataID from this object after the call, so any
            // values in those fields come from AddProcess.
            _processService.AddProcess(specificProcess);

            return specificProcess;
        }
    }
}
