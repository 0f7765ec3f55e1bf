/*
 * Runs a background loop that, every five minutes, asks the DF-e distribution service for new
 * documents for each CNPJ of the executor's jobs, and turns each returned event into recorded
 * processes. For each job and CNPJ it loads or creates a consult item that holds the last NSU,
 * queries from that NSU, and skips results whose document key is not already in the log base or
 * whose event is already pending or received. A new event gets a processed event process with log
 * messages and statuses, an event record, an ERP integration process and one cold-send process per
 * cold connection of the job. After a CNPJ's pass finishes without an exception, the consult item
 * is saved with the highest NSU returned. The central setting widens the query with MDFe jobs and
 * extra return kinds, and changes the file names, messages and statuses used.
 */
using log4net;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.EntryDocuments.ERPIntegration;
using JalvaTec.eForms.Services.Business.DFeService.Helper;
using JalvaTec.eForms.Services.Business.EntryDestConsult.DestConsultManager;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.VO.DFeService;
using JalvaTec.eForms.VO.EntryDestConsult.DFeConsult;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TORRELIOLinkComponent;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace JalvaTec.eForms.Services.Business.DFeService.Manager
{
    /// <summary>
    /// Owns one worker thread per instance; all state it needs between passes lives in the consult
    /// items kept by the consult service, not in this object.
    /// </summary>
    public class DFeOutputManager
    {
        /// <summary>
        /// Source of the thread name, the job list read on every pass and the queue manager that
        /// receives cold-send processors.
        /// </summary>
        private ThreadJob _executorManager;

        /// <summary>
        /// The four service fields are resolved through the service factory when the object is
        /// built, before the constructor body runs, so each instance holds its own references for
        /// the whole loop.
        /// </summary>
        private IEntryDestConsultService _consultService =
         (IEntryDestConsultService) ServiceFactory.Instance.Factory.GetService(ServiceConst.EntryDestConsultService);

        private JalvaTec.Services.Business.LogDocument.ILogDocumentService _logDocumentService =
            (JalvaTec.Services.Business.LogDocument.ILogDocumentService) ServiceFactory.Instance.Factory.GetService(ServiceConst.LogDocument);

        private JalvaTec.eForms.Services.Business.Events.IEventService _eventService =
            (JalvaTec.eForms.Services.Business.Events.IEventService)ServiceFactory.Instance.Factory.GetService(ServiceConst.EventsService);

        private JalvaTec.Services.Business.Process.IProcessService _processService =
            (JalvaTec.Services.Business.Process.IProcessService) ServiceFactory.Instance.Factory.GetService(ServiceConst.Process);

        /// <summary>
        /// Each Start call creates a new thread and replaces this reference.
        /// </summary>
        private Thread _dfeThread;

        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.DFeManager);

        /// <summary>
        /// Only stores the executor; no thread starts until Start is called.
        /// </summary>
        public DFeOutputManager(ThreadJob executorManager)
        {
            _executorManager = executorManager;
        }

        /// <summary>
        /// Returns at once; the loop runs on the new thread.
        /// </summary>
        public void Start()
        {
            _dfeThread = new Thread(Process);
            // A background thread does not keep the process alive, so the application can exit
            // while the loop is sleeping.
            _dfeThread.IsBackground = true;
            // With an ExecuterID of 3 the thread is named "DFE_E3".
            _dfeThread.Name = "DFE_E" + _executorManager.ExecuterID;
            _dfeThread.Priority = ThreadPriority.Normal;
            _dfeThread.Start();
        }

        /// <summary>
        /// Thread body: builds the requested return kinds once, then repeats query passes until the
        /// manager instance stops.
        /// </summary>
        private void Process()
        {
            _log.Debug("Iniciando gerenciador de DF-e de saída...");
            // Return kinds sent with every query; the list is built once per thread run, so a
            // later change to the central setting does not alter it, although the job selection
            // below re-reads that setting on each pass.
            var dfeReturnItens = new List<DFeReturnKindEnum>()
            {
                DFeReturnKindEnum.resNFe,
                DFeReturnKindEnum.resNFe,
                DFeReturnKindEnum.procNFe,
                DFeReturnKindEnum.procNFe,
                DFeReturnKindEnum.resNFe
            };
            var centralDfeReturnItens = new List<DFeReturnKindEnum>()
            {
                DFeReturnKindEnum.MDFeClosingEvent,
                DFeReturnKindEnum.MDFeClosingEvent,
                DFeReturnKindEnum.MDFeConductorInclusionEvent,
                DFeReturnKindEnum.MDFeConductorInclusionEvent,
                DFeReturnKindEnum.procMDFe,
                DFeReturnKindEnum.procMDFe,
                DFeReturnKindEnum.MDFeCancelEvent,
                DFeReturnKindEnum.MDFeCancelEvent,
                DFeReturnKindEnum.procMDFe,
                DFeReturnKindEnum.procMDFe,
                DFeReturnKindEnum.NFeOperationConfirmEvent,
                DFeReturnKindEnum.NFeOperationKnowledgeEvent,
                DFeReturnKindEnum.NFeOperationUnknownEvent,
                DFeReturnKindEnum.NFeOperationNotConfirmedEvent,
                DFeReturnKindEnum.NFeCancEvent,
                DFeReturnKindEnum.NFeCancEvent,
                DFeReturnKindEnum.NFeResponseOfRequestOfExtensionFirstTime,
                DFeReturnKindEnum.NFeResponseOfRequestOfExtensionSecondTime,
                DFeReturnKindEnum.NFeResponseOfCancelOfRequestOfExtensionFirstTime,
                DFeReturnKindEnum.NFeResponseOfCancelOfRequestOfExtensionSecondTime,
                DFeReturnKindEnum.procNFe,
                DFeReturnKindEnum.procNFe,
                DFeReturnKindEnum.procNFe,
                DFeReturnKindEnum.procNFe,
                DFeReturnKindEnum.NFeOperationKnowledgeEvent,
                DFeReturnKindEnum.NFeOperationKnowledgeEvent,
                DFeReturnKindEnum.MDFeConductorInclusionEvent,
                DFeReturnKindEnum.MDFeConductorInclusionEvent,
                DFeReturnKindEnum.procNFe,
                DFeReturnKindEnum.procNFe,
                DFeReturnKindEnum.procNFe,
                DFeReturnKindEnum.procNFe
            };

            // In central mode the extra kinds are appended, so the query array holds both lists.
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                dfeReturnItens.AddRange(centralDfeReturnItens);
            // The alive flag is read only at the top of each pass, so stopping can take up to one
            // full sleep plus the running pass.
            while (JalvaTec.Services.Manager.Manager.InstanceIsAlive)
            {
                // When this setting is off the pass does nothing but sleep, and it is read again
                // on the next pass.
                if (GeneralSettings.Instance.DFeConfig.UseDFeServiceToConsultDFe)
                {
                    // Only jobs that list at least one DF-e CNPJ take part.
                    var sefazJobs = _executorManager.TORRELIOJobs.OfType<TorrelioNfeJobVO>()
                                        .Where(x => x.DFeCNPJs.Any());

                    // Stays empty outside central mode, so MDFe jobs are queried only there.
                    var mdfeJobs = Enumerable.Empty<TORRELIOEletronicJobVO>();

                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        mdfeJobs = _executorManager.TORRELIOJobs.OfType<TorrelioMDFeJobVO>()
                                    .Where(x => x.DFeCNPJs.Any());

                    // The as cast is widened to the base job type so both sequences can be
                    // concatenated; a null result falls back to an empty sequence.
                    var jobs = sefazJobs as IEnumerable<TORRELIOEletronicJobVO> ?? Enumerable.Empty<TORRELIOEletronicJobVO>();
                    jobs = jobs.Concat(mdfeJobs);

                    // jobs is a lazy query over TORRELIOJobs. Any, Select and ForEach each
                    // enumerate it again and re-run the filters.
                    if (jobs.Any())
                    {
                        // Consult items for all selected job ids are loaded once per pass;
                        // GetConsultItem adds any item it creates to this same list so later
                        // lookups in the pass find it.
                        var consultList = _consultService.GetEntryConsultItems(jobs.Select(x => x.id).ToList(), WSConsultKindEnum.WSDFeConsult)
                                                                                        as List<DFeConsultVO>;
                        // Jobs run in parallel and each job's CNPJs run in parallel inside it;
                        // Parallel.ForEach returns only when every CNPJ is done, so the sleep
                        // starts after the whole pass.
                        Parallel.ForEach(jobs, job =>
                        {
                            Parallel.ForEach(job.DFeCNPJs, cnpj =>
                            {
                                // Each CNPJ has its own try, so a failure for one CNPJ does not
                                // stop the others.
                                try
                                {
                                    // A job kind of 1 selects NFe; any other kind selects MDFe.
                                    var documentKind = job.kind == 1 ? DFeDocumentKindEnum.NFe : DFeDocumentKindEnum.MDFe;
                                    _log.DebugFormat("Consultando CNPJ '{0}' do Job '{1}'.", cnpj, job.jobName);
                                    var consultItem = GetConsultItem(consultList, job.id, cnpj, job.TORRELIOLinkComponent.OutputConnection.id);
                                    // The query starts from the stored NSU, which is 0 for a
                                    // consult item just created.
                                    var result = DFeHelper.GetDFeResultDocuments(cnpj, documentKind, consultItem.Nsu,
                                        DFeConsultTypeEnum.ultNSU, dfeReturnItens.ToArray());

                                    // Results are handled only if some NSU is above the stored
                                    // one; for example a stored NSU of 100 and results topping out
                                    // at 100 go to the not-found branch.
                                    if (result.Any() && result.Max(x => x.NSU) > consultItem.Nsu)
                                    {
                                        _log.DebugFormat("Foram encontrados {0} itens de DF-e para serem processados para o CNPJ '{1}' do Job '{2}'.", result.Count, cnpj, job.jobName);
                                        foreach (var dfeResult in result)
                                        {
                                            // Only documents this job already logged are handled;
                                            // the lookup is by job id and the result's document
                                            // key.
                                            var documentLogData = _logDocumentService.FindLogDocumentByKey(job.id, dfeResult.DocumentKey);

                                            if (documentLogData != null)
                                            {
                                                // Any parse or conversion failure from here on jumps
                                                // to the catch below, which skips UpdateConsultItem,
                                                // so the stored NSU stays and the next pass queries
                                                // from the same point.
                                                var procEventoXml = XDocument.Parse(dfeResult.Document);
                                                var tpEvento = procEventoXml.FindElement("tpEvento").ValueOrDefault();
                                                var nSeqEvento = Convert.ToInt16(procEventoXml.FindElement("nSeqEvento").ValueOrZero());
                                                var eventEnum = EventsHelper.GetEventTypeByTpEventoCode(tpEvento);

                                                // Guards against recording the same event twice: the
                                                // check is by logged document id, event type and
                                                // sequence number.
                                                if (!_eventService.HasPendingOrReceivedEvent(documentLogData.DocumentId, eventEnum, nSeqEvento))
                                                {
                                                    NewProcessVO specificProcess;
                                                    EventsVO eVO;

                                                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                                                    {
                                                        // The prefix follows the document kind chosen from
                                                        // the job kind above.
                                                        var docModel = documentKind == DFeDocumentKindEnum.NFe ? "NFe" : "MDFe";
                                                        // The suffix depends on whether the XML text starts
                                                        // with a resEvento element; with key 123, tpEvento
                                                        // 999 and sequence 2 an NFe procEvento becomes
                                                        // "NFe123_999_2_procEvento.xml".
                                                        var eventFileName = dfeResult.Document.StartsWith("<resEvento") ? $"{docModel}{dfeResult.DocumentKey}_{tpEvento}_{nSeqEvento}_resEvento.xml"
                                                                                                                        : $"{docModel}{dfeResult.DocumentKey}_{tpEvento}_{nSeqEvento}_procEvento.xml";

                                                        // A process data id of 0 makes CreateSpecificProcess
                                                        // store the event XML and file name on the process
                                                        // itself; the process is created already in the
                                                        // processed status.
                                                        specificProcess = CreateSpecificProcess(EventsHelper.GetEventProcessorTypeByEventType(eventEnum), NewProcessStatus.Processed, job.id,
                                                                                           documentLogData.DocumentId, 0, job.TORRELIOLinkComponent.OutputConnection.id,
                                                                                           dfeResult.Document, eventFileName);

                                                        // The first message comes from GetMessageByEventType
                                                        // and depends on the event type and the central
                                                        // setting; the second reports the event as linked.
                                                        MessagesManager.InsertLogMessage(specificProcess.ProcessID, specificProcess.LogDocId, GetMessageByEventType(eventEnum), JalvaTec.eFormsMessages.StatusMessages.Informativo, JalvaTec.eFormsMessages.MessageType.Informative);
                                                        MessagesManager.InsertLogMessage(specificProcess.ProcessID, specificProcess.LogDocId, JalvaTec.eFormsMessages.Messages.EventoVinculadoComSucesso, JalvaTec.eFormsMessages.StatusMessages.Informativo, JalvaTec.eFormsMessages.MessageType.Informative);

                                                        //Seta o status correspondente de acordo com o evento recebido
                                                        MessagesManager.InsertLogStatus(specificProcess.ProcessID, specificProcess.LogDocId, LogDocumentStatusEnum.ProcessedEvent);

                                                        // The MDFe close processor gets a closed status in
                                                        // addition to the processed-event status.
                                                        if (specificProcess.ProcessorType == ProcessorEnum.MDFeCloseEvent)
                                                        {
                                                            MessagesManager.InsertLogStatus(specificProcess.ProcessID, specificProcess.LogDocId, LogDocumentStatusEnum.Closed);
                                                        }

                                                        // The document key is set on the returned process
                                                        // only in central mode, after it was saved and its
                                                        // messages were written.
                                                        specificProcess.DocumentKey = dfeResult.DocumentKey;
                                                    }
                                                    else
                                                    {
                                                        // Outside central mode the file name always starts
                                                        // with NFe and ends in procEventoNFe, whatever the
                                                        // document kind.
                                                        var eventFileName = $"NFe{dfeResult.DocumentKey}_{tpEvento}_{nSeqEvento}_procEventoNFe.xml";
                                                        specificProcess = CreateSpecificProcess(EventsHelper.GetEventProcessorTypeByEventType(eventEnum), NewProcessStatus.Processed, job.id,
                                                                                           documentLogData.DocumentId, 0, job.TORRELIOLinkComponent.OutputConnection.id,
                                                                                           dfeResult.Document, eventFileName);

                                                        MessagesManager.InsertLogMessage(specificProcess.ProcessID, specificProcess.LogDocId, GetMessageByEventType(eventEnum), JalvaTec.eFormsMessages.StatusMessages.Informativo, JalvaTec.eFormsMessages.MessageType.Informative);
                                                        MessagesManager.InsertLogMessage(specificProcess.ProcessID, specificProcess.LogDocId, JalvaTec.eFormsMessages.Messages.EventoVinculadoComSucesso, JalvaTec.eFormsMessages.StatusMessages.Informativo, JalvaTec.eFormsMessages.MessageType.Informative);

                                                        //Seta o status correspondente de acordo com o evento recebido
                                                        var daoMethods = new List<DAOMethodInvocationItem>();
                                                        // Here the status is chosen by
                                                        // GetSuccessLogDocumentStatus and collected as a DAO
                                                        // call instead of being written at once; the next
                                                        // line runs the collected calls.
                                                        MessagesManager.AddLogStatus(specificProcess.ProcessID, specificProcess.LogDocId, GetSuccessLogDocumentStatus(eventEnum), daoMethods);
                                                            _processService.InvokeDAOMethods(daoMethods);
                                                    }


                                                    // The event record is written after the process and
                                                    // its statuses, because it reads the log document id
                                                    // and process data id from that process.
                                                    eVO = CreateEvent(eventEnum, nSeqEvento, procEventoXml, specificProcess);

                                                    // The ERP integration process starts in the
                                                    // not-processed status and is tied to the event
                                                    // process just created.
                                                    ERPManager.CreateIntegrationProcess(job, specificProcess, ProcessorEnum.IntegrationEventFromEventProcessProcXml, NewProcessStatus.NotProcessed);

                                                    // The cold processes take the event process's data
                                                    // id and event id, so they must be created after
                                                    // both exist.
                                                    CreateColdEventProcess(job, documentLogData, specificProcess.ProcessDataID, procEventoXml.ToString(), eVO.EventID, nSeqEvento, eventEnum);
                                                }
                                                else
                                                {
                                                    _log.DebugFormat("O documento {0} já foi processado anteriormente e não será processado novamente.", dfeResult.DocumentKey);
                                                }
                                            }
                                            else
                                            {
                                                _log.DebugFormat("O documento {0} não será processado, pois não encontra-se na base de processamento.", dfeResult.DocumentKey);
                                            }
                                        }
                                        _log.DebugFormat("Finalizado processamento dos {0} itens de DF-e encontrados para o CNPJ '{1}' do Job '{2}'.", result.Count, cnpj, job.jobName);
                                    }
                                    else
                                    {
                                        _log.DebugFormat("Não foram encontrados itens de DF-e para serem processados para o CNPJ '{0}' do Job '{1}'.", cnpj, job.jobName);
                                    }

                                    // Runs for both branches above, so a pass with results at or
                                    // below the stored NSU still refreshes the last consultation
                                    // time.
                                    UpdateConsultItem(consultItem, result);
                                }
                                catch (Exception e)
                                {
                                    // The exception is logged at debug level only, with its inner
                                    // exceptions, and the loop carries on with the other CNPJs.
                                    _log.DebugFormat("Erro ao tentar consultar itens de DF-e para o CNPJ '{0}' do Job '{1}'. Detalhes: ", cnpj, job.jobName);
                                    JalvaTec.Util.uUtil.LogAllInnerException(e, _log, false);
                                }
                            });
                        });
                    }
                }

                // Waits 300 seconds (five minutes) between passes, also when the setting is off or
                // no job qualifies.
                Thread.Sleep(300 * 1000);
            }
            _log.Debug("Finalizando gerenciador de DF-e de saída...");
        }

        /// <summary>
        /// Creates one cold-send process per cold connection of the job and queues a processor for
        /// each; nothing is queued when the job has no cold connections.
        /// </summary>
        private void CreateColdEventProcess(TORRELIOEletronicJobVO job, LogDocumentVO logDocument, long processDataId, string procEventoXml, long eventId, short nSeq, EventEnum eventType)
        {
            var coldConnections = GetColdConnections(job);
            // A null list means the job's link component is not a group or the group is empty; an
            // empty list just makes the loop below do nothing.
            if (coldConnections == null) return;

            coldConnections.ForEach(coldConnection =>
            {
                // The process starts in the not-processed status; with a non-zero process data id
                // it points at the event's stored data instead of holding the XML.
                var process = CreateSpecificProcess(ProcessorEnum.ColdSendEvent, NewProcessStatus.NotProcessed, job.id, logDocument.DocumentId,
                                          processDataId, ((ConnectionVO)coldConnection).id);
                // Carries what the cold processor needs: the event XML, target connection, the new
                // process's ids, the queue manager and the event's identity.
                var vo = new EventProcessorVO()
                {
                    eXml = procEventoXml,
                    OutputConnection = coldConnection,
                    LogDocID = process.LogDocId,
                    ProcessID = process.ProcessID,
                    ProcessDataID = process.ProcessDataID,
                    QueueManager = _executorManager.QueueManager,
                    DocumentKey = logDocument.DocumentKey,
                    TorrelioJob = job,
                    EventID = eventId,
                    EventSequentialNumber = nSeq,
                    EventType = eventType
                };
                var processor = JalvaTec.Services.Business.Processor.Core.ProcessorFactory.Instance.CreateProcessor(process.ProcessorType, vo);
                // Processors go on the executor's cold queue, which is where they are run from.
                _executorManager.QueueManager.ColdQueue.Enqueue(processor);
                _log.DebugFormat("Criando processo de inserção do evento {0} no Cold com status '{1}' para o documento {2}", eventType.GetDescription(), process.Status.GetDescription(), logDocument.DocumentKey);
            });
        }

        /// <summary>
        /// Only group link components are searched; a single component returns null even if its
        /// connection is cold.
        /// </summary>
        private List<ColdConnectionVO> GetColdConnections(TORRELIOEletronicJobVO job)
        {
            if (job.TORRELIOLinkComponent is TORRELIOLinkGroupVO && ((TORRELIOLinkGroupVO)job.TORRELIOLinkComponent).TORRELIOLinkComponent.Count > 0)
            {
                // Keeps the members whose output connection is of the cold type and casts each one
                // to the cold connection class.
                return ((TORRELIOLinkGroupVO)job.TORRELIOLinkComponent).TORRELIOLinkComponent
                    .Where(component => component.OutputConnection.ConnectionType == JalvaTec.eForms.VO.Connection.OutputConnection.OutputConnectionType.Cold)
                    .Select(component => (ColdConnectionVO)component.OutputConnection).ToList();
            }

            return null;
        }

        /// <summary>
        /// Records when the CNPJ was last queried and saves the item whether or not any result was
        /// handled.
        /// </summary>
        private void UpdateConsultItem(DFeConsultVO consultItem, List<DFeResultVO> dfeResultList)
        {
            // Stores local time, not UTC.
            consultItem.LastConsultation = DateTime.Now;
            // An empty result keeps the stored NSU, so the next pass asks from the same point. Otherwise the
            // highest NSU seen is kept whether or not its events were recorded. For example,
            // results with NSUs 101, 105 and 103 store 105.
            consultItem.Nsu = dfeResultList.Count <= 0 ? consultItem.Nsu : dfeResultList.Max(x => x.NSU);
            // Persists the item so the NSU survives restarts and is read again at the start of the
            // next pass.
            _consultService.UpdateDestConsultItem(consultItem);
        }

        /// <summary>
        /// Finds the consult item for a job and CNPJ, creating and saving one when none exists.
        /// </summary>
        private DFeConsultVO GetConsultItem(List<DFeConsultVO> consultList, long jobId, string cnpj, int connectionId)
        {
            // Matching needs both the job id and the CNPJ, so the same CNPJ on two jobs keeps two
            // separate NSU positions.
            var consultItem = consultList.FirstOrDefault(x => x.JobId.Equals(jobId) && x.CnpjDest.Equals(cnpj));
            if (consultItem == null)
            {
                // A new item starts at NSU 0 and is marked automatic, so its first query asks from
                // the start.
                consultItem = new DFeConsultVO();
                consultItem.JobId = jobId;
                consultItem.CnpjDest = cnpj;
                consultItem.ConnectionId = connectionId;
                consultItem.Nsu = 0;
                consultItem.ManualConsult = false;
                // Saved before it is added to the list, so the list only gains items that went
                // through the insert call.
                _consultService.InsertDestConsultItem(consultItem);
                consultList.Add(consultItem);
            }

            return consultItem;
        }

        /// <summary>
        /// Chooses the informative message logged first for a new event; most cases give their
        /// message only in central mode and give the empty message otherwise.
        /// </summary>
        private JalvaTec.eFormsMessages.Messages GetMessageByEventType(EventEnum eventEnum)
        {
            var isCentralAmbient = GeneralSettings.Instance.CentralConfig.IsCentralAmbient;
            switch (eventEnum)
            {
                case EventEnum.NFeCTeCanc:
                    return isCentralAmbient ? JalvaTec.eFormsMessages.Messages.ProcessandoEventoNFeCancelamentoCTe : JalvaTec.eFormsMessages.Messages.MensagemVazia;
                case EventEnum.NFeMDFeCanc:
                    return isCentralAmbient ? JalvaTec.eFormsMessages.Messages.ProcessandoEventoNFeCancelamentoMDFe : JalvaTec.eFormsMessages.Messages.MensagemVazia;
                case EventEnum.NFeSuframaSurvey:
                    return isCentralAmbient ? JalvaTec.eFormsMessages.Messages.ProcessandoEventoNFeVistoriaSuframa : JalvaTec.eFormsMessages.Messages.MensagemVazia;
                case EventEnum.NFeCTeAuthorization:
                    return isCentralAmbient ? JalvaTec.eFormsMessages.Messages.ProcessandoEventoNFeAutorizacaoCTe : JalvaTec.eFormsMessages.Messages.MensagemVazia;
                case EventEnum.NFeMDFeAuthorization:
                    return isCentralAmbient ? JalvaTec.eFormsMessages.Messages.ProcessandoEventoNFeAutorizacaoMDFe : JalvaTec.eFormsMessages.Messages.MensagemVazia;

                // These event types keep their message in both modes.
                case EventEnum.NFeAverbationForExport:
                    return JalvaTec.eFormsMessages.Messages.ProcessandoEventoAverbacaoParaExportacao;
                case EventEnum.NFeSuframaInternalization:
                    return isCentralAmbient ? JalvaTec.eFormsMessages.Messages.ProcessandoEventoNFeInternalizacaoSuframa : JalvaTec.eFormsMessages.Messages.MensagemVazia;
                case EventEnum.NFeRequestOfExtensionFirstTime:
                    return JalvaTec.eFormsMessages.Messages.ProcessandoEventoRespostaDePedidoDeProrrogacaoPrimeiroPrazo;
                case EventEnum.NFeRequestOfExtensionSecondTime:
                    return JalvaTec.eFormsMessages.Messages.ProcessandoEventoRespostaDePedidoDeProrrogacaoSegundoPrazo;
                case EventEnum.NFeCancelOfRequestOfExtensionFirstTime:
                    return JalvaTec.eFormsMessages.Messages.ProcessandoEventoRespostaDeCancelamentoDePedidoDeProrrogacaoPrimeiroPrazo;
                case EventEnum.NFeCancelOfRequestOfExtensionSecondTime:
                    return JalvaTec.eFormsMessages.Messages.ProcessandoEventoRespostaDeCancelamentoDePedidoDeProrrogacaoSegundoPrazo;

                case EventEnum.NFePassRecord:
                    return isCentralAmbient ? JalvaTec.eFormsMessages.Messages.ProcessandoResumoDeRegistroDePassagemNFe : JalvaTec.eFormsMessages.Messages.MensagemVazia;
                case EventEnum.NFePassRecordBRID:
                    return isCentralAmbient ? JalvaTec.eFormsMessages.Messages.ProcessandoResumoDeRegistroDePassagemNFeComBRID : JalvaTec.eFormsMessages.Messages.MensagemVazia;
                case EventEnum.NFePassRecordCancel:
                    return isCentralAmbient ? JalvaTec.eFormsMessages.Messages.ProcessandoResumoDeCancelamentoDeRegistroDePassagemNFe : JalvaTec.eFormsMessages.Messages.MensagemVazia;
                case EventEnum.NFePassRecordMDFe:
                    return isCentralAmbient ? JalvaTec.eFormsMessages.Messages.ProcessandoResumoDeRegistroDePassagemMDFeParaNFe : JalvaTec.eFormsMessages.Messages.MensagemVazia;
                case EventEnum.NFePassRecordMDFeWithCTe:
                    return isCentralAmbient ? JalvaTec.eFormsMessages.Messages.ProcessandoResumoDeRegistroDePassagemMDFeComCTe : JalvaTec.eFormsMessages.Messages.MensagemVazia;
                case EventEnum.NFeCancPassRecordMDFeWithCTe:
                    return isCentralAmbient ? JalvaTec.eFormsMessages.Messages.ProcessandoResumoDeCancelamentoDeRegistroDePassagemMDFeComCTe : JalvaTec.eFormsMessages.Messages.MensagemVazia;
                case EventEnum.NFeAutomaticPassRecordMDFe:
                    return isCentralAmbient ? JalvaTec.eFormsMessages.Messages.ProcessandoResumoDeRegistroDePassagemAutomaticoMDFeParaNFe : JalvaTec.eFormsMessages.Messages.MensagemVazia;
                case EventEnum.NFeAutomaticPassRecordMDFeWithCTe:
                    return isCentralAmbient ? JalvaTec.eFormsMessages.Messages.ProcessandoResumoDeRegistroDePassagemAutomaticoMDFeParaCTe : JalvaTec.eFormsMessages.Messages.MensagemVazia;
                case EventEnum.CTePassRecord:
                    return isCentralAmbient ? JalvaTec.eFormsMessages.Messages.ProcessandoResumoDeRegistroDePassagemCTe : JalvaTec.eFormsMessages.Messages.MensagemVazia;
                case EventEnum.CTeAutomaticPassRecord:
                    return isCentralAmbient ? JalvaTec.eFormsMessages.Messages.ProcessandoResumoDeRegistroDePassagemAutomaticoCTe : JalvaTec.eFormsMessages.Messages.MensagemVazia;
                case EventEnum.NFeMDFeAuthorizationWithCTe:
                    return isCentralAmbient ? JalvaTec.eFormsMessages.Messages.ProcessandoResumoDeMDFeAutorizadoComCTe : JalvaTec.eFormsMessages.Messages.MensagemVazia;
                case EventEnum.NFeCancMDFeAuthorizationWithCTe:
                    return isCentralAmbient ? JalvaTec.eFormsMessages.Messages.ProcessandoResumoDeMDFeCanceladoComCTe : JalvaTec.eFormsMessages.Messages.MensagemVazia;

                case EventEnum.NFeInsuccess:
                    return JalvaTec.eFormsMessages.Messages.ProcessandoEventoInsucessoEntrega;
                case EventEnum.NFeCancelInsuccess:
                    return JalvaTec.eFormsMessages.Messages.ProcessandoEventoCancInsucessoEntrega;

                case EventEnum.NFeCanc:
                    return JalvaTec.eFormsMessages.Messages.ProcessandoEventoConfirmacaoDaOperacao;
                case EventEnum.NFeOperationKnowledge:
                    return JalvaTec.eFormsMessages.Messages.ProcessandoEventoCienciaDaOperacao;
                case EventEnum.NFeCCe:
                    return JalvaTec.eFormsMessages.Messages.ProcessandoEventoDesconhecimentoDaOperacao;
                case EventEnum.NFeInterestedPlayer:
                    return JalvaTec.eFormsMessages.Messages.ProcessandoEventoOperacaoNaoRealizada;

                case EventEnum.NFeDeliveryReceipt:
                    return isCentralAmbient ? JalvaTec.eFormsMessages.Messages.ProcessandoEventoComprovanteEntrega : JalvaTec.eFormsMessages.Messages.MensagemVazia;
                case EventEnum.NFeCancDeliveryReceipt:
                    return isCentralAmbient ? JalvaTec.eFormsMessages.Messages.ProcessandoEventoCancComprovanteEntrega : JalvaTec.eFormsMessages.Messages.MensagemVazia;

                case EventEnum.MDFeClosingFisco:
                    return isCentralAmbient ? JalvaTec.eFormsMessages.Messages.ProcessandoEventoEncerramentoFisco : JalvaTec.eFormsMessages.Messages.MensagemVazia;

                // Any event type not listed gets the empty message.
                default:
                    return JalvaTec.eFormsMessages.Messages.MensagemVazia;
            }
        }

        /// <summary>
        /// Chooses the log document status for a new event; its only caller here is the non-central
        /// branch, where the central arms apply only if the setting changes between the two reads.
        /// </summary>
        protected LogDocumentStatusEnum GetSuccessLogDocumentStatus(EventEnum eventEnum)
        {
            var isCentralAmbient = GeneralSettings.Instance.CentralConfig.IsCentralAmbient;
            switch (eventEnum)
            {
                // The first six cases give a specific status in central mode and the
                // processed-event status otherwise.
                case EventEnum.NFeCTeAuthorization:
                    return isCentralAmbient ? LogDocumentStatusEnum.CTeRejectedCanceled : LogDocumentStatusEnum.ProcessedEvent;
                case EventEnum.NFeCTeCanc:
                    return isCentralAmbient ? LogDocumentStatusEnum.MDFeEventClosureRejected : LogDocumentStatusEnum.ProcessedEvent;
                case EventEnum.NFeSuframaSurvey:
                    return isCentralAmbient ? LogDocumentStatusEnum.AcceptedMDFeCancellation : LogDocumentStatusEnum.ProcessedEvent;
                case EventEnum.NFeSuframaInternalization:
                    return isCentralAmbient ? LogDocumentStatusEnum.MDFeChronologicalCancellationAccepted : LogDocumentStatusEnum.ProcessedEvent;
                case EventEnum.NFeMDFeCanc:
                    return isCentralAmbient ? LogDocumentStatusEnum.MDFeEventClosureAccepted : LogDocumentStatusEnum.ProcessedEvent;
                case EventEnum.NFeMDFeAuthorization:
                    return isCentralAmbient ? LogDocumentStatusEnum.MDFeDriverRejected : LogDocumentStatusEnum.ProcessedEvent;
                // Extension, averbation and insuccess events get their own status in both modes.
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
                case EventEnum.NFeCancelInsuccess:
                    return LogDocumentStatusEnum.CancelInsuccess;
                case EventEnum.NFeInsuccess:
                    return LogDocumentStatusEnum.Insuccess;
                // Every other event type falls through to the All status.
                default:
                    return LogDocumentStatusEnum.All;
            }
        }


        /// <summary>
        /// Builds the event record from the evento element and the infEvento child of retEvento,
        /// then saves it through the event service.
        /// </summary>
        private EventsVO CreateEvent(EventEnum eventEnum, short nSeq, XDocument procEventoXml, JalvaTec.Services.Business.Process.NewProcessVO specificProcess)
        {
            var evento = procEventoXml.FindElement("evento");
            var retEvento = procEventoXml.FindElement("retEvento").FindChild("infEvento");
            EventsVO eVO = new EventsVO();
            // The type number is converted from the enum value's hash code.
            eVO.TpEvento = Convert.ToInt16(eventEnum.GetHashCode());
            eVO.NSeq = nSeq;
            // Protocol number, status code and registration date come from the response part; the
            // event date comes from the request part.
            eVO.NProt = Convert.ToInt64(retEvento.FindChild("nProt").ValueOrDefault());
            eVO.EventDate = Convert.ToDateTime(evento.FindChild("dhEvento").ValueOrDefault());
            eVO.LogDocid = specificProcess.LogDocId;
            eVO.ProcessDataID = specificProcess.ProcessDataID;
            eVO.CStat = Convert.ToInt16(retEvento.FindChild("cStat").ValueOrDefault());
            eVO.DHRegEvento = Convert.ToDateTime(retEvento.FindChild("dhRegEvento").ValueOrDefault());

            // Saved before returning, so the caller can pass the new event's id on to the cold
            // processes.
            _eventService.InsertEvent(eVO);
            return eVO;
        }


        /// <summary>
        /// Builds a process for one job, log document and connection and saves it through the
        /// process service.
        /// </summary>
        private NewProcessVO CreateSpecificProcess(ProcessorEnum kind, NewProcessStatus processStatus, int jobId, long logDocId, long processDataId, int connectionId, string documentLegacy = "", string fileName = "")
        {
            var newProcessItem = new NewProcessVO();
            newProcessItem.JobID = jobId;
            newProcessItem.LogDocId = logDocId;
            newProcessItem.ProcessorType = kind;
            newProcessItem.Status = processStatus;
            newProcessItem.ConnectionID = connectionId;

            // A positive data id links the process to data stored elsewhere; otherwise the
            // document text and file name are kept on the process, and they default to empty
            // strings when the caller passes none.
            if (processDataId > 0)
            {
                newProcessItem.ProcessDataID = processDataId;
            }
            else
            {
                newProcessItem.DocumentDeCompressed = documentLegacy;
                newProcessItem.InputFileName = fileName;
            }

            // This method does not set ProcessID, which callers read from the returned object
            // after this call.
            _processService.AddProcess(newProcessItem);
            return newProcessItem;
        }
    }
}
