/*
 * Filters converted fiscal documents through an abstract base processor. Subclasses implement
 * ProcessFilter and call the protected helpers here: CreateSpecificProcess builds a NewProcessVO
 * for each document, a chain of validations checks it, and SignXMLAndValidateCertificate prepares
 * its XML for sending. Every validation that rejects a document records log messages or statuses
 * through MessagesManager, usually creates an ERP integration process with a rule-specific
 * processor type, and returns false so the caller drops that document. The helpers share
 * _filterProcessor, which Process assigns before ProcessFilter runs, and _filterProcessID, under
 * which log entries are written. A separate path reads print-request files and turns their entries
 * into newline-separated "key;printer;serverprinter" lines.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Remoting;
using JalvaTec.Services.Util;
using Oblato.Parser;
using log4net;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using JalvaTec.Security;
using JalvaTec.eFormsMessages;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.DataServices.Extensions.Helper;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.Services.Parser;
using Parser = JalvaTec.Services.Parser.Parser;
using ParserType = JalvaTec.Services.Parser.ParserType;


namespace JalvaTec.Services.Business.Processor.Impl
{
    using Parser = JalvaTec.Services.Parser.Parser;

    /// <summary>
    /// Subclasses supply ProcessFilter, GetNewProcessStatus, Recovery and Name; the protected
    /// members below are the building blocks their ProcessFilter combines.
    /// </summary>
    public abstract class FilterProcessor : AbstractProcessor, IProcessor
    {
        /// <summary>
        /// Every debug line of the validations and of the print-request path goes to the filter log
        /// obtained here.
        /// </summary>
        protected ILog _log = LogFactory.Instance.GetLogger(LogFactory.FilterLog);
        /// <summary>
        /// Used only by SeparateExtraDoc, to put each extracted fragment into canonical form before
        /// it is appended to the extradoc.
        /// </summary>
        protected XmlManipulation _xmap = new XmlManipulation();
        /// <summary>
        /// Typed view of _processorVO. It is null until Process assigns it, and most helpers below
        /// dereference it, so they must run inside ProcessFilter or after Process has started.
        /// </summary>
        protected FilterProcessorVO _filterProcessor;
        /// <summary>
        /// Process id passed to MessagesManager for log messages and statuses; this class only
        /// reads it.
        /// </summary>
        protected long _filterProcessID;
        /// <summary>
        /// Guards the QR code step in AddQRCodeLink; it is shared by all processor instances.
        /// </summary>
        private static object lockObject = new object();

        public FilterProcessor(ProcessorVO processorVO) : base(processorVO)
        {
        }

        /// <summary>
        /// Runs ProcessFilter inside two handlers. A DataBaseException puts the processor back at
        /// the head of the queue, while any other exception leaves as a FilterException.
        /// </summary>
        public void Process()
        {
            try
            {
                // The cast must come before ProcessFilter, since every helper reads the job,
                // services and input file name through _filterProcessor.
                _filterProcessor = (FilterProcessorVO)_processorVO;
                ProcessFilter();
            }
            catch (DataBaseException exDB)
            {
                // The exception is stored on ProcessorData before the processor is re-queued on
                // top, so the queue side can see why it came back; the run is retried instead of
                // failing the document.
                ProcessorData.DBException = exDB;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
            catch (Exception ex)
            {
                FilterProcessorVO filterProcessorVO = (FilterProcessorVO)_processorVO;
                // EFormsException messages pass through unchanged. Any other exception gets a
                // generic message naming the input file, with the original kept as the inner
                // exception.
                String message = ex is EFormsException ? ex.Message : "Erro fatal na execução do processo de filtro do documento: " + filterProcessorVO.InputFileName;
                throw new FilterException(message, ex);
            }
        }

        protected abstract void ProcessFilter();

        /// <summary>
        /// Called only in the central ambient. Strips routing and tracking elements from the
        /// document before it is stored, and returns XDocument.ToString, which gives indented XML
        /// without the XML declaration.
        /// </summary>
        private string RemoveTagsXmlDocument(string fullXml)
        {
            XDocument xDocument = XDocument.Parse(fullXml);
            // The loop runs until neither nomeArquivo nor codigoRastreamento is left, so every
            // occurrence of both is removed, not only the first.
            while(xDocument.ElementExists("nomeArquivo") || xDocument.ElementExists("codigoRastreamento"))
            {
                xDocument.FindElement("nomeArquivo")?.Remove();
                xDocument.FindElement("codigoRastreamento")?.Remove();
            }

            // These three checks test the raw input text, not the parsed document, and each
            // removes at most the one element FindElement returns.
            if (fullXml.IndexOf("<origem") != -1)
            {
                xDocument.FindElement("origem")?.Remove();
            }

            if (fullXml.IndexOf("<protocoloEnvio") != -1)
            {
                xDocument.FindElement("protocoloEnvio")?.Remove();
            }

            if (fullXml.IndexOf("NaoDisponibilizarEmailParceiroNegocio") != -1)
            {
                xDocument.FindElement("NaoDisponibilizarEmailParceiroNegocio")?.Remove();
            }

            return xDocument.ToString();
        }

        /// <summary>
        /// CreateSpecificProcess calls this last, after key, LogDocId and LogDoc are filled, so
        /// implementations can rely on them. The connection passed in is the caller's argument and
        /// may be null even when ConnectionID came from the job's link.
        /// </summary>
        protected abstract NewProcessStatus GetNewProcessStatus(NewProcessVO process, OutputConnectionVO outConn);

        /// <summary>
        /// Builds the specific process of one converted document, not yet stored: its extradoc split
        /// off, the key and the log document already kept for that key in the job (LogDocId), and a
        /// log document built from the XML (LogDoc, inserted later only where LogDocId stays below
        /// 1). Events keep the generic type (NFeEvent, CTeEvent, MDFeEvent) and give the specific
        /// one through eventProcessType; other documents give their own type there.
        /// </summary>
        protected NewProcessVO CreateSpecificProcess(string eXml, out ProcessorEnum eventProcessType, IParser parser, OutputConnectionVO connection)
        {
            NewProcessVO process = new NewProcessVO();
            process.ProcessorType = parser.ProcessorType;
            process.JobID = _filterProcessor.TorrelioJob.id;
            // An explicit connection wins. Otherwise the job's link output connection is used, and
            // if both are null ConnectionID keeps its default.
            OutputConnectionVO outConn = connection ?? _filterProcessor.TorrelioJob.TORRELIOLinkComponent?.OutputConnection;
            if (outConn != null) process.ConnectionID = outConn.id;
            process.InputFileName = _filterProcessor.InputFileName;
            // This must run before the central tag removal and the key lookup. SeparateExtraDoc
            // takes eXml by ref, so the extra fragments are cut out of the stored document; a null
            // result is stored as an empty string.
            process.ExtraDoc = SeparateExtraDoc(ref eXml, _filterProcessor.InputFileName) ?? string.Empty;
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                eXml = RemoveTagsXmlDocument(eXml);
            process.DocumentDeCompressed = eXml;
            // With false GetIdentifyRegister yields the key, and with true the document number
            // used for LogDoc below.
            process.DocumentKey = HelperXml.GetIdentifyRegister(eXml, false).Value;

            // Starts equal to the processor type, so non-event documents report their own type and
            // only the three generic event types are refined below.
            eventProcessType = process.ProcessorType;
            if (process.ProcessorType.IsEqualsAny(ProcessorEnum.NFeEvent, ProcessorEnum.CTeEvent, ProcessorEnum.MDFeEvent))
            {
                // MDFe events have codes of their own (110112 closing, 110114 driver...), and their 110111 is the MDFe cancellation.
                eventProcessType = process.ProcessorType == ProcessorEnum.MDFeEvent
                    ? JalvaTec.eForms.Services.Business.Events.EventsHelper.GetMDFeSpecificEventProcessType(eXml)
                    : JalvaTec.eForms.Services.Business.Events.EventsHelper.GetSpecificEventProcessType(eXml);
                process.EventType = JalvaTec.eForms.Services.Business.Events.EventsHelper.GetEventTypeByProcessType(eventProcessType);
                process.EventSequentialNumber = JalvaTec.eForms.Services.Business.Events.EventsHelper.GetEventSequentialNumber(eXml);
            }

            // Only an access key can be looked up (a form's identify register is none).
            if (process.DocumentKey.RemoveDocumentKeyPrefix().Length == 44)
                process.LogDocId = _filterProcessor.LogDocumentService.FindLogDocumentIDByKey(process.JobID, process.DocumentKey);
            // The second argument is true only for NFeSend. DateTime.MinValue means no date was
            // found, and the log document then takes the current time as emission date.
            DateTime emissionDate = HelperXml.GetEmissionDate(eXml, process.ProcessorType == ProcessorEnum.NFeSend);
            process.LogDoc = new LogDocumentVO
            {
                DocumentDate = DateTime.Now,
                EmissionDate = emissionDate != DateTime.MinValue ? emissionDate : DateTime.Now,
                DocumentKey = process.DocumentKey,
                DocumentNumber = HelperXml.GetIdentifyRegister(eXml, true).Value,
                JobId = process.JobID,
                PendingStatus = LogDocumentPendingStatusEnum.SendPending,
                FileName = _filterProcessor.InputFileName
            };

            // Receives the caller's connection argument, not the resolved outConn.
            process.Status = GetNewProcessStatus(process, connection);
            return process;
        }

        public abstract void Recovery(Exception ex);

        public abstract string Name { get; }

        /// <summary>
        /// Makes sure an event's log document exists and carries ProcessedEvent. With no log
        /// document yet (LogDocId below 1), it inserts process.LogDoc with SendPendency, copies the
        /// generated id back and adds ProcessedEvent; that path needs LogDoc to be set, as
        /// CreateSpecificProcess does. With an existing one, it adds ProcessedEvent only if
        /// missing. Blocking callers pass true so a newly inserted document is stored already
        /// finalized.
        /// </summary>
        protected void VerifyEventProcessLogDocIdAndStatus(NewProcessVO eventProcess, bool finalizeLogDocument)
        {
            if (eventProcess.LogDocId < 1L)
            {
                // PendingStatus is set before the insert so the new row is written as Finalized in
                // one step.
                if (finalizeLogDocument)
                    eventProcess.LogDoc.PendingStatus = LogDocumentPendingStatusEnum.Finalized;

                _processorVO.LogDocumentService.InsertLogDocument(eventProcess.LogDoc, true, LogDocumentStatusEnum.SendPendency);
                // The id is read after the insert, so the status written next and any later
                // message attach to the row just created.
                eventProcess.LogDocId = eventProcess.LogDoc.DocumentId;
                MessagesManager.InsertLogStatus(_filterProcessID, eventProcess.LogDocId, LogDocumentStatusEnum.ProcessedEvent);
            }
            else if (!_processorVO.LogDocumentService.HasStatus(eventProcess.LogDocId, LogDocumentStatusEnum.ProcessedEvent))
            {
                // In the central ambient a log document that already holds RejectedEvent does not
                // also get ProcessedEvent; elsewhere ProcessedEvent is added whenever it is
                // missing.
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                {
                    if (!_processorVO.LogDocumentService.HasStatus(eventProcess.LogDocId, LogDocumentStatusEnum.RejectedEvent))
                        MessagesManager.InsertLogStatus(_filterProcessID, eventProcess.LogDocId, LogDocumentStatusEnum.ProcessedEvent);
                }
                else
                    MessagesManager.InsertLogStatus(_filterProcessID, eventProcess.LogDocId, LogDocumentStatusEnum.ProcessedEvent);
            }
        }

        /// <summary>
        /// Chooses a parser from the file extension and the job type. An unknown extension returns
        /// null, so callers must handle a missing parser.
        /// </summary>
        protected IParser GetParser(string fileExt, TorrelioJobVO torrelioJob)
        {
            IParser parser = null;

            // Lower-casing and removing every dot lets ".XML", "xml" and ".Xml" all reach the xml
            // case.
            switch (fileExt.ToLower().Replace(".", string.Empty))
            {
                case "spl":
                    parser = Parser.GetParser(ParserType.SPLParser);
                    break;
                case "txt":
                    // Form jobs read .txt files with the SPL parser; every other job uses the TXT
                    // parser.
                    if (torrelioJob is TorrelioFormJobVO)
                        parser = Parser.GetParser(ParserType.SPLParser);
                    else
                        parser = Parser.GetParser(ParserType.TXTParser);
                    break;
                case "xml":
                    // The type tests run in this order and the first match wins; a job matching
                    // none of them gets the NFe parser.
                    if (torrelioJob is TorrelioCteJobVO)
                        parser = Parser.GetParser(ParserType.CTeParser);
                    else if (torrelioJob is TorrelioMDFeJobVO)
                        parser = Parser.GetParser(ParserType.MDFeParser);
                    else if (torrelioJob is TorrelioFilterJobVO)
                        parser = Parser.GetParser(ParserType.XMLParser);
                    else if (torrelioJob is TorrelioEntryJobVO)
                        parser = Parser.GetParser(ParserType.EntryXMLParser);
                    else
                        parser = Parser.GetParser(ParserType.NFeParser);
                    break;
                default:
                    break;
            }

            return parser;
        }

        /// <summary>
        /// Blocks an event that the job or connection cannot send. Entry jobs with ProcessEvents
        /// off are blocked first, without looking at the connection. NFe connections without an
        /// NFeEvents URL and CTe connections without a cteReceiptEvents URL are blocked too, and
        /// other connection types always pass. A blocked event gets a finalized log document, an
        /// integration process for rule 28 and an EventRegisteredError message, and the method
        /// returns false.
        /// </summary>
        protected bool ValidateEventRegistered(OutputConnectionVO connection, NewProcessVO process, ProcessorEnum eventProcessType)
        {
            bool isEventBlocked = false;

            if (_filterProcessor.TorrelioJob is TorrelioEntryJobVO && !((TorrelioEntryJobVO)_filterProcessor.TorrelioJob).ProcessEvents)
            {
                isEventBlocked = true;
                _log.DebugFormat("Evento de {0} do arquivo {1} será bloqueado por evento não cadastrado, pois o job {2} não está configurado para processar eventos",
                                 eventProcessType, _filterProcessor.InputFileName, _filterProcessor.TorrelioJob.jobName);
            }
            else if (connection is NfeConnectionVO)
            {
                if (string.IsNullOrEmpty((connection as NfeConnectionVO).NFeEvents))
                {
                    isEventBlocked = true;
                    _log.DebugFormat("Evento de {0} do arquivo {1} será bloqueado por evento não cadastrado, pois a URL do WS de recepção de eventos da conexão {2} não está preenchida",
                                     eventProcessType, _filterProcessor.InputFileName, connection.name);
                }
            }
            else if (connection is CteConnectionVO)
            {
                if (string.IsNullOrEmpty((connection as CteConnectionVO).cteReceiptEvents))
                {
                    isEventBlocked = true;
                    _log.DebugFormat("Evento de {0} do arquivo {1} será bloqueado por evento não cadastrado, pois a URL do WS de recepção de eventos da conexão {2} não está preenchida",
                                     eventProcessType, _filterProcessor.InputFileName, connection.name);
                }
            }

            if (isEventBlocked)
            {
                // Runs before the integration process and the message, so both are linked to a
                // real LogDocId even when the event had no log document yet.
                VerifyEventProcessLogDocIdAndStatus(process, true);

                ProcessorEnum integrationProcessor = ProcessorEnum.IntegrationEventRule28;
                // Only NFe jobs with IntegrateCancEventsAsCanc turn a blocked NFe cancel event
                // into the cancel variant of rule 28.
                if (_filterProcessor.TorrelioJob is TorrelioNfeJobVO && eventProcessType == ProcessorEnum.NFeCancelEvent && ((TorrelioNfeJobVO)_filterProcessor.TorrelioJob).IntegrateCancEventsAsCanc)
                    integrationProcessor = ProcessorEnum.IntegrationCancelRule28;

                ERPManager.CreateIntegrationProcess(_filterProcessor.TorrelioJob, process, integrationProcessor, NewProcessStatus.NotProcessed);

                MessagesManager.InsertLogMessage(_filterProcessID, process.LogDocId, Messages.EventRegisteredError, StatusMessages.Erro, null);

                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Applies only to MDFe conductor inclusion, DF-e inclusion and transport payment events;
        /// every other type returns true at once. The authorized MDFeSend process of the same log
        /// document must exist, or the log document is finalized and a rule 24 integration process
        /// is created. The event is then blocked under rule 30 if the log document is already
        /// Cancelled or Closed, or if the authorized document's ide/modal is not "1".
        /// </summary>
        protected bool ValidateMDFeEvent(NewProcessVO process, ProcessorEnum eventProcessType)
        {
            if (eventProcessType.IsIn(ProcessorEnum.MDFeConductorInclusionEvent, ProcessorEnum.MDFeDFeInclusionEvent, ProcessorEnum.MDFeTransportPaymentEvent))
            {
                NewProcessVO parentProcess = _filterProcessor.ProcessService.GetProcess(process.LogDocId, ProcessorEnum.MDFeSend, LogDocumentStatusEnum.Authorized);

                XDocument doc = null;

                if (parentProcess != null)
                {
                    // The authorized document is parsed only to read ide/modal below.
                    doc = XDocument.Parse(parentProcess.Document);
                }
                else
                {
                    _log.DebugFormat("MDF-e de autorização não consta na base de processamento.");
                    _filterProcessor.LogDocumentService.SetDocumentStatus(process.LogDocId, LogDocumentPendingStatusEnum.Finalized);

                    ERPManager.CreateIntegrationProcess(_filterProcessor.TorrelioJob, process, ProcessorEnum.IntegrationEventRule24, NewProcessStatus.NotProcessed);
                    return false;
                }

                // The modal test applies to all three event types, and it is skipped when the
                // authorized document has no ide element. Only the conductor case adds the modal
                // wording to the debug text.
                if ((_filterProcessor.LogDocumentService.HasStatus(process.LogDocId, LogDocumentStatusEnum.Cancelled, LogDocumentStatusEnum.Closed) ||
                   (doc.FindElement("ide") != null && doc.FindElement("ide").FindChild("modal").ValueOrDefault() != "1")))
                {
                    string errodoc = eventProcessType == ProcessorEnum.MDFeConductorInclusionEvent ? " ou o modal diverge de Rodoviário" : string.Empty;
                    _log.DebugFormat("Evento de {0} do arquivo {1} será bloqueado devido o documento já estar cancelado, ou encerrado{2}.", eventProcessType, _filterProcessor.InputFileName, errodoc);
                    ERPManager.CreateIntegrationProcess(_filterProcessor.TorrelioJob, process, ProcessorEnum.IntegrationEventRule30, NewProcessStatus.NotProcessed);

                    MessagesManager.InsertLogMessage(_filterProcessID, process.LogDocId, Messages.EventMDFError, StatusMessages.Erro, MessageType.InfringementOfRule, null);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Checks the event's sequential number against a range chosen by event type: 1 to 20, 1 to
        /// 99, exactly 1, or 1 to 999. Types in none of the lists accept any number. For example, a
        /// CCe with sequence 21 or an MDFe close event with sequence 2 is blocked, while an NFe CCe
        /// with 20 passes. A blocked event gets a finalized log document, a rule 29 integration
        /// process and an error message.
        /// </summary>
        protected bool ValidateEventSequentialNumber(NewProcessVO process, ProcessorEnum eventProcessType)
        {
            bool isWrongEventSeqNumber = false;

            if (eventProcessType.IsEqualsAny(ProcessorEnum.NFeCCe, ProcessorEnum.CTeServiceDeliveryInDisagreementEvent, ProcessorEnum.CTeCancelServiceDeliveryInDisagreementEvent))
            {
                if (process.EventSequentialNumber < 1 || process.EventSequentialNumber > 20)
                    isWrongEventSeqNumber = true;
            }
            else if (eventProcessType.IsEqualsAny(ProcessorEnum.CTeCCeEvent, ProcessorEnum.NFeRequestOfExtensionFirstTimeEvent, ProcessorEnum.NFeRequestOfExtensionSecondTimeEvent, ProcessorEnum.NFeCancelOfRequestOfExtensionFirstTimeEvent, ProcessorEnum.NFeCancelOfRequestOfExtensionSecondTimeEvent,
                ProcessorEnum.NFeDeliveryReceiptEvent, ProcessorEnum.NFeCancelOfDeliveryReceiptEvent, ProcessorEnum.NFeInsuccessEvent, ProcessorEnum.NFeCancelInsuccessEvent, ProcessorEnum.NFeOperationConfirmEvent, ProcessorEnum.NFeOperationNotConfirmedEvent, ProcessorEnum.NFeOperationUnknownEvent, 
                ProcessorEnum.NFeFinancialConciliationEvent, ProcessorEnum.NFeCancelFinancialConciliationEvent, ProcessorEnum.CTePaymentLinkEvent, ProcessorEnum.CTeCancelPaymentLinkEvent, ProcessorEnum.NFePaymentLinkEvent))
            {
                if (process.EventSequentialNumber < 1 || process.EventSequentialNumber > 99)
                    isWrongEventSeqNumber = true;
            }
            else if (eventProcessType.IsEqualsAny(ProcessorEnum.NFeCancelEvent, ProcessorEnum.NFeOperationKnowledgeEvent, ProcessorEnum.MDFeCancelEvent, ProcessorEnum.MDFeCloseEvent, 
                ProcessorEnum.CTeCancEvent, ProcessorEnum.CTeMultimodalEvent, ProcessorEnum.CTeInsuccessEvent, ProcessorEnum.CTeCancelInsuccessEvent))
            {
                if (process.EventSequentialNumber != 1)
                    isWrongEventSeqNumber = true;
            }
            else if (eventProcessType.IsEqualsAny(ProcessorEnum.MDFeConductorInclusionEvent, ProcessorEnum.MDFeTransportPaymentEvent, ProcessorEnum.MDFeDFeInclusionEvent, ProcessorEnum.MDFeOperationConfirmEvent))
            {
                if (process.EventSequentialNumber < 1 || process.EventSequentialNumber > 999)
                    isWrongEventSeqNumber = true;
            }

            if (isWrongEventSeqNumber)
            {
                _log.DebugFormat("Evento de {0} do arquivo {1} será bloqueado por Sequencial do evento não permitido. Sequencial informado: {2}", eventProcessType, _filterProcessor.InputFileName, process.EventSequentialNumber);
                VerifyEventProcessLogDocIdAndStatus(process, true);

                ProcessorEnum integrationProcessor = ProcessorEnum.IntegrationEventRule29;
                // The cancel variant of rule 29 is chosen for NFe and CTe cancel events only when
                // the matching job type has IntegrateCancEventsAsCanc set.
                if (_filterProcessor.TorrelioJob is TorrelioNfeJobVO && eventProcessType == ProcessorEnum.NFeCancelEvent && ((TorrelioNfeJobVO)_filterProcessor.TorrelioJob).IntegrateCancEventsAsCanc)
                    integrationProcessor = ProcessorEnum.IntegrationCancelRule29;
                else if (_filterProcessor.TorrelioJob is TorrelioCteJobVO && eventProcessType == ProcessorEnum.CTeCancEvent && ((TorrelioCteJobVO)_filterProcessor.TorrelioJob).IntegrateCancEventsAsCanc)
                    integrationProcessor = ProcessorEnum.IntegrationCancelRule29;

                ERPManager.CreateIntegrationProcess(_filterProcessor.TorrelioJob, process, integrationProcessor, NewProcessStatus.NotProcessed);

                MessagesManager.InsertLogMessage(_filterProcessID, process.LogDocId, Messages.EventEventSequentialNumberError, StatusMessages.Erro, MessageType.InfringementOfRule, null);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Compares the document with earlier log documents for the same job and key. It may accept
        /// it, move the earlier log document to the new key, or block it and point the process back
        /// to the earlier key. Returns false only when the document is blocked.
        /// hasChangeProcessByPreviousDocument tells the caller that ChangeProcessByPreviousDocument
        /// has rewritten the process, which also happens on the accepting path for NFe and MDFe
        /// sends.
        /// </summary>
        protected bool ValidatePreviousDocumentKey(NewProcessVO process, ProcessorEnum eventProcessType, ref bool hasChangeProcessByPreviousDocument)
        {
            // The service from the factory is used only for FindLatestLogDocumentStatus; every
            // other lookup goes through _filterProcessor.LogDocumentService.
            ILogDocumentService logDocService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);

            // CTe-OS entry jobs skip this check entirely.
            if (_filterProcessor.TorrelioJob is TorrelioEntryCTeOSJobVO)
                return true;

            IProcessService processService = _filterProcessor.ProcessService;

            List<LogDocumentVO> logDocuments = _filterProcessor.LogDocumentService.FindAllLogDocumentBySemanticKey(process.JobID, process.DocumentKey, true);
            // The document's own log entry and earlier entries already blocked for a key change
            // are left out, so they never count as the previous document.
            logDocuments.RemoveAll(doc =>
            {
                if (doc.DocumentId == process.LogDocId)
                    return true;
                else if (_filterProcessor.LogDocumentService.HasStatus(doc.DocumentId, LogDocumentStatusEnum.BlockedDocumentKey))
                    return true;
                else
                    return false;
            });
            if (logDocuments.Count > 0)
            {
                bool isAborted = false;
                // If any remaining earlier document has SendAborted, the document is accepted as
                // it is, with no key comparison.
                foreach (LogDocumentVO logDocument in logDocuments)
                {
                    if (_filterProcessor.LogDocumentService.HasStatus(logDocument.DocumentId, LogDocumentStatusEnum.SendAborted))
                    {
                        isAborted = true;
                        break;
                    }
                }
                if (!isAborted)
                {
                    bool ignoreAccessKeyChanges = false;

                    // The last element of the filtered list is taken as the previous document;
                    // which one that is depends on the order FindAllLogDocumentBySemanticKey
                    // returns.
                    LogDocumentVO lastLogDocument = logDocuments[logDocuments.Count - 1];
                    
                    // True when the previous document already has a final status. It prevents the
                    // key update below and is also needed by entry jobs to reach the comparison at
                    // all.
                    var skipValidation = _filterProcessor.LogDocumentService.HasStatus(lastLogDocument.DocumentId, LogDocumentStatusEnum.Authorized, LogDocumentStatusEnum.Cancelled, LogDocumentStatusEnum.Nullify, LogDocumentStatusEnum.Blocked, LogDocumentStatusEnum.Forbidden, LogDocumentStatusEnum.Closed, LogDocumentStatusEnum.EntryAuthorized);

                    string indVerProc = string.Empty;

                    if (!(_filterProcessor.TorrelioJob is TorrelioEntryJobVO))
                    {
                        ignoreAccessKeyChanges = ((TORRELIOEletronicJobVO)_filterProcessor.TorrelioJob).IgnoreAccessKeyChanges;
                    }
                    else if (!(GetTpEmis(lastLogDocument.DocumentKey).Equals(GetTpEmis(process.DocumentKey)) && skipValidation))
                    {
                        return true;
                    }
                    else
                    {
                        ignoreAccessKeyChanges = ((TorrelioEntryJobVO)_filterProcessor.TorrelioJob).IgnoreAccessKeyChanges;
                    }

                    bool existsRelatedDocumentId = _filterProcessor.LogDocumentService.GetRelatedDocumentId(lastLogDocument.DocumentId) > 0;

                    LogDocumentStatusEnum ultimoStatus = logDocService.FindLatestLogDocumentStatus(lastLogDocument.DocumentId);
                    bool hasPendency = _filterProcessor.LogDocumentService.IsPendingDocument(lastLogDocument.DocumentId);

                    // Key update path: the keys differ, the previous document has no final status,
                    // the job ignores key changes, the new document has no log entry yet, nothing
                    // is related to the previous one, the job is not an entry job, and the
                    // previous document is neither in return or send pendency nor pending. Only
                    // NFeSend and MDFeSend actually rewrite the earlier log document; other types
                    // log success and return true unchanged.
                    if (process.DocumentKey != lastLogDocument.DocumentKey && !skipValidation && ignoreAccessKeyChanges
                        && process.LogDocId <= 0 && !existsRelatedDocumentId && !(_filterProcessor.TorrelioJob is TorrelioEntryJobVO)
                        && !ultimoStatus.IsEqualsAny(LogDocumentStatusEnum.ReturnPendency, LogDocumentStatusEnum.SendPendency) && !hasPendency)
                    {
                        _log.DebugFormat("Realizando atualização da chave {0} para chave {1}.", lastLogDocument.DocumentKey, process.DocumentKey);
                        string originalDocumentDecompressed = uUtil.RemoveNamespaceFromXml(process.DocumentDeCompressed);

                        XDocument doc = XDocument.Parse(originalDocumentDecompressed);

                        if (process.ProcessorType == ProcessorEnum.NFeSend)
                        {
                            string cabReceipt = string.Empty;
                            cabReceipt = ((NfeConnectionVO)_processorVO.TorrelioJob.TORRELIOLinkComponent.OutputConnection).CabReceipt;
                            // Both versions are parsed with en-US culture so "3.10" and "4.00"
                            // read the same on any server culture. A CabReceipt of 3.10 or more
                            // reads dhEmi; older versions read dEmi.
                            decimal versionCab = Convert.ToDecimal(cabReceipt, new CultureInfo("en-US"));
                            decimal _310Version = Convert.ToDecimal("3.10", new CultureInfo("en-US"));
                            string emissionDateTagReceipt = versionCab >= _310Version ? "dhEmi" : "dEmi";
                            string originalEmissionDate = doc.FindElement(emissionDateTagReceipt).ValueOrDefault();

                            lastLogDocument.DocumentKey = process.DocumentKey;
                            lastLogDocument.EmissionDate = Convert.ToDateTime(originalEmissionDate);

                            // The earlier log document takes the new key and emission date, and
                            // the process then reuses it as its LogDoc instead of creating a new
                            // row.
                            _filterProcessor.LogDocumentService.UpdateDocumentKeyAndEmissionDate(lastLogDocument.DocumentId, process.DocumentKey, lastLogDocument.EmissionDate);

                            process.LogDoc = lastLogDocument;
                        }
                        else if (process.ProcessorType == ProcessorEnum.MDFeSend)
                        {
                            string originalEmissionDate = doc.FindElement("dhEmi").ValueOrDefault();

                            lastLogDocument.DocumentKey = process.DocumentKey;
                            lastLogDocument.EmissionDate = Convert.ToDateTime(originalEmissionDate);

                            _filterProcessor.LogDocumentService.UpdateDocumentKeyAndEmissionDate(lastLogDocument.DocumentId, process.DocumentKey, lastLogDocument.EmissionDate);

                            process.LogDoc = lastLogDocument;
                        }

                        _log.DebugFormat("Atualização realizada com sucesso.");
                        return true;
                    }

                    // Blocking path, taken whenever the job does not ignore key changes. It also
                    // covers entry jobs that got past the tpEmis test.
                    if (!ignoreAccessKeyChanges)
                    {
                        _log.DebugFormat("Documento bloqueado {0} - Chave de acesso diverge da chave anterior: {1}", process.DocumentKey, lastLogDocument.DocumentKey);

                        ProcessorEnum sendIntegrationProcessor = ProcessorEnum.IntegrationSendRule22;

                        // Input files whose name contains "-ped-evt" are handled as events: the
                        // process is stored as an error process with no log document, plus a
                        // filter message.
                        if (process.InputFileName.Contains("-ped-evt"))
                        {
                            sendIntegrationProcessor = ProcessorEnum.IntegrationEventRule22;
                            // LogDocId -1 and Error status are set before AddProcess, so the
                            // stored process is not linked to any log document.
                            process.LogDocId = -1;
                            process.Status = NewProcessStatus.Error;

                            if (_filterProcessor.TorrelioJob is TorrelioNfeJobVO)
                            {
                                // Matching needs the exact text "<tpEvento>code</tpEvento>". An
                                // unmatched code, or a job other than NFe or CTe, keeps the
                                // generic processor type.
                                if (process.DocumentDeCompressed.Contains("<tpEvento>110111</tpEvento>"))
                                {
                                    process.ProcessorType = ProcessorEnum.NFeCancelEvent;
                                }
                                else if (process.DocumentDeCompressed.Contains("<tpEvento>110110</tpEvento>"))
                                {
                                    process.ProcessorType = ProcessorEnum.NFeCCe;
                                }
                                else if (process.DocumentDeCompressed.Contains("<tpEvento>111500</tpEvento>"))
                                {
                                    process.ProcessorType = ProcessorEnum.NFeRequestOfExtensionFirstTimeEvent;
                                }
                                else if (process.DocumentDeCompressed.Contains("<tpEvento>111501</tpEvento>"))
                                {
                                    process.ProcessorType = ProcessorEnum.NFeRequestOfExtensionSecondTimeEvent;
                                }
                                else if (process.DocumentDeCompressed.Contains("<tpEvento>111502</tpEvento>"))
                                {
                                    process.ProcessorType = ProcessorEnum.NFeCancelOfRequestOfExtensionFirstTimeEvent;
                                }
                                else if (process.DocumentDeCompressed.Contains("<tpEvento>111503</tpEvento>"))
                                {
                                    process.ProcessorType = ProcessorEnum.NFeCancelOfRequestOfExtensionSecondTimeEvent;
                                }
                            }

                            if (_filterProcessor.TorrelioJob is TorrelioCteJobVO)
                            {
                                if (process.DocumentDeCompressed.Contains("<tpEvento>110111</tpEvento>"))
                                {
                                    process.ProcessorType = ProcessorEnum.CTeCancEvent;
                                }
                                else if (process.DocumentDeCompressed.Contains("<tpEvento>110110</tpEvento>"))
                                {
                                    process.ProcessorType = ProcessorEnum.CTeCCeEvent;
                                }
                            }
                            
                            processService.AddProcess(process);

                            // Number and series are cut from the prefix-free key. Blank values are
                            // stored as null in the filter message instead of being converted.
                            string documentNumber = DocKeyHelper.GetDocumentNumberFromDocumentKey(process.DocumentKey.RemoveDocumentKeyPrefix());
                            string serie = DocKeyHelper.GetSerieFromDocumentKey(process.DocumentKey.RemoveDocumentKeyPrefix());

                            LogFilterDocumentVO logFilterDocumentVO = new LogFilterDocumentVO()
                            {
                                Jobid = process.JobID,
                                Process = process,
                                ProcessId = process.ProcessID,
                                FileName = _filterProcessor.InputFileName,
                                FilterDate = DateTime.Now,
                                Message = "Chave de acesso diverge da chave anterior",
                                DocumentNumber = !string.IsNullOrWhiteSpace(documentNumber) ? Convert.ToInt32(documentNumber) : (int?)null,
                                Serie = !string.IsNullOrWhiteSpace(serie) ? Convert.ToInt16(serie) : (short?)null
                            };

                            _filterProcessor.LogDocumentService.InsertLogFilterMessage(logFilterDocumentVO, _filterProcessor.TorrelioJob.kind);
                        }
                        else
                        {
                            if (process.LogDocId < 1)
                            {
                                string cNF = string.Empty;
                                 // cNF is taken as 9 characters of DocumentKey as it stands, from
                                 // index 29 for MDFe jobs and 28 for the others.
                                 if(_filterProcessor.TorrelioJob is TorrelioMDFeJobVO)
                                    cNF = process.DocumentKey.Substring(29, 9);
                                 else
                                    cNF = process.DocumentKey.Substring(28, 9);

                                DateTime issueDate = HelperXml.GetEmissionDate(process.DocumentDeCompressed, process.ProcessorType == ProcessorEnum.NFeSend);

                                // A blocked document with no log entry still gets one, created
                                // already Finalized, so the message and statuses below have a
                                // LogDocId.
                                process.LogDocId = MessagesManager.InsertLogDocument(process.DocumentKey, cNF, process.JobID, issueDate, LogDocumentPendingStatusEnum.Finalized);
                            }
                            else
                            {
                                _filterProcessor.LogDocumentService.SetDocumentStatus(process.LogDocId, LogDocumentPendingStatusEnum.Finalized);
                            }
                            MessagesManager.InsertLogMessage(_filterProcessID, process.LogDocId, Messages.DocumentBlocked, StatusMessages.Erro);

                            // Outside the central ambient the log document gets Blocked and
                            // BlockedDocumentKey. Since the filter at the top drops documents that
                            // carry BlockedDocumentKey, in the central ambient this entry stays a
                            // candidate in later runs.
                            if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                            {
                                MessagesManager.InsertLogStatus(_filterProcessID, process.LogDocId, LogDocumentStatusEnum.Blocked);
                                MessagesManager.InsertLogStatus(_filterProcessID, process.LogDocId, LogDocumentStatusEnum.BlockedDocumentKey);
                            }

                            if (process.ProcessorType.IsEqualsAny(ProcessorEnum.NFeEvent, ProcessorEnum.CTeEvent))
                            {
                                VerifyEventProcessLogDocIdAndStatus(process, true);
                                sendIntegrationProcessor = ProcessorEnum.IntegrationEventRule22;
                            }

                            // Cancel types and cancel events integrated as cancels take the cancel
                            // variant of rule 22. The casts assume an NFe cancel event only comes
                            // from an NFe job and a CTe one from a CTe job.
                            if (process.ProcessorType.IsEqualsAny(ProcessorEnum.NFeCancel, ProcessorEnum.CTeCancel, ProcessorEnum.MDFeCancelEvent, ProcessorEnum.NFeCancelOrInut, ProcessorEnum.CTeCancelOrInut)
                            || (eventProcessType == ProcessorEnum.NFeCancelEvent && ((TorrelioNfeJobVO)_filterProcessor.TorrelioJob).IntegrateCancEventsAsCanc)
                            || (eventProcessType == ProcessorEnum.CTeCancEvent && ((TorrelioCteJobVO)_filterProcessor.TorrelioJob).IntegrateCancEventsAsCanc))
                            {
                                sendIntegrationProcessor = ProcessorEnum.IntegrationCancelRule22;
                            }

                           // This check runs last, so entry jobs always get the entry reject rule,
                           // whatever was chosen above.
                           if(_filterProcessor.TorrelioJob is TorrelioEntryJobVO)
                            {
                                sendIntegrationProcessor = ProcessorEnum.EntryERPIntegrationRejectRule22;
                            }
                        }

                        // The integration process is created before the key swap, so it still
                        // carries the rejected key.
                        ERPManager.CreateIntegrationProcess(_filterProcessor.TorrelioJob, process, sendIntegrationProcessor, NewProcessStatus.NotProcessed);

                        _log.DebugFormat("Realizando troca da chave {0} por {1}", process.DocumentKey, lastLogDocument.DocumentKey);
                        // After the swap the process holds the previous key and the previous
                        // LogDocId; the caller learns of it through the ref flag.
                        ChangeProcessByPreviousDocument(process, lastLogDocument);
                        hasChangeProcessByPreviousDocument = true;

                        return false;
                    }
                    else if (process.ProcessorType.IsEqualsAny(ProcessorEnum.NFeSend, ProcessorEnum.MDFeSend))
                    {
                        _log.DebugFormat("Atualizando os dados do processo do documento {0} com base no logDocument anterior {1}", process.DocumentKey, lastLogDocument.DocumentKey);
                        ChangeProcessByPreviousDocument(process, lastLogDocument);
                        hasChangeProcessByPreviousDocument = true;
                    }
                }
            }
            return true;
        }

        private string GetTpEmis(string documentKey)
        {
            // Returns the single character at index 34 of the prefix-free key; it is used only to
            // compare two keys.
            return documentKey.RemoveDocumentKeyPrefix().Substring(34, 1);
        }

        /// <summary>
        /// Rewrites a process so it carries the previous log document's key. For NFeSend, CTeSend
        /// and MDFeSend it first copies every differing key part into the XML tags and, for .txt
        /// input, into the txt lines, then writes the changed document back into the filter VO's
        /// OriginalDocument. For every type it then replaces the key digits in the text, points
        /// LogDocId at the previous document and clears LogDoc, so no new log document is inserted
        /// later.
        /// </summary>
        protected void ChangeProcessByPreviousDocument(NewProcessVO process, LogDocumentVO previousLogDocument)
        {
            string firstOriginalDoc = string.Empty;
            int beginFindDocIndex;
            int endFindDocIndex;

            if(process.ProcessorType.IsEqualsAny(ProcessorEnum.NFeSend, ProcessorEnum.CTeSend, ProcessorEnum.MDFeSend))
            {
                XmlDocument originalDocCompress = new XmlDocument();
                originalDocCompress.LoadXml(process.DocumentDeCompressed);
                // LoadXml and OuterXml re-serialize the XML without insignificant whitespace. The
                // fragment taken below and the one searched for later then share one
                // serialization, so the string Replace calls can match.
                process.DocumentDeCompressed = originalDocCompress.OuterXml;

                if (_processorVO.InputFileName.ToLower().EndsWith(".xml"))
                {
                    // For .xml input the VO's OriginalDocument is normalized the same way, since
                    // the changed fragment is later replaced inside it.
                    originalDocCompress.LoadXml(((FilterProcessorVO)_processorVO).OriginalDocument);
                    ((FilterProcessorVO)_processorVO).OriginalDocument = originalDocCompress.OuterXml;
                }

                string originalValueUF, originalValueAA, originalValueMM, originalValueCNPJ, originalValueMod, originalValueSerie,
                    originalValueNF, originalValueCNF, originalValueCDV;
                // Both tpEmis values start as null because the CTe "1.03" overload does not return
                // one; they then stay equal and the tpEmis step is skipped.
                string originalValueTpEmis = null;

                string previousValueUF, previousValueAA, previousValueMM, previousValueCNPJ, previousValueMod, previousValueSerie,
                    previousValueNF, previousValueCNF, previousValueCDV;
                string previousValueTpEmis = null;


                if (process.ProcessorType == ProcessorEnum.NFeSend)
                {
                    HelperXml.SplitAccessKeyNFe(process.DocumentKey, out originalValueUF, out originalValueAA, out originalValueMM,
                                    out originalValueCNPJ, out originalValueMod, out originalValueSerie, out originalValueNF,
                                    out originalValueTpEmis, out originalValueCNF, out originalValueCDV);

                    HelperXml.SplitAccessKeyNFe(previousLogDocument.DocumentKey, out previousValueUF, out previousValueAA, out previousValueMM,
                                    out previousValueCNPJ, out previousValueMod, out previousValueSerie, out previousValueNF,
                                    out previousValueTpEmis, out previousValueCNF, out previousValueCDV);
                }
                else if (process.ProcessorType == ProcessorEnum.MDFeSend)
                {
                    HelperXml.SplitAccessKeyMDFe(process.DocumentKey, out originalValueUF, out originalValueAA, out originalValueMM,
                                   out originalValueCNPJ, out originalValueMod, out originalValueSerie, out originalValueNF,
                                   out originalValueTpEmis, out originalValueCNF, out originalValueCDV);

                    HelperXml.SplitAccessKeyMDFe(previousLogDocument.DocumentKey, out previousValueUF, out previousValueAA, out previousValueMM,
                                    out previousValueCNPJ, out previousValueMod, out previousValueSerie, out previousValueNF,
                                    out previousValueTpEmis, out previousValueCNF, out previousValueCDV);
                }
                else
                {
                    var cabSynchronous = ((CteConnectionVO)_processorVO.TorrelioJob.TORRELIOLinkComponent.OutputConnection).CabSynchronous;
                    // The exact string "1.03" selects the overload without tpEmis; every other CTe
                    // version splits the key with it.
                    if (cabSynchronous != "1.03")
                    {
                        HelperXml.SplitAccessKeyCTe(process.DocumentKey, out originalValueUF, out originalValueAA, out originalValueMM,
                                    out originalValueCNPJ, out originalValueMod, out originalValueSerie, out originalValueNF,
                                    out originalValueTpEmis, out originalValueCNF, out originalValueCDV);

                        HelperXml.SplitAccessKeyCTe(previousLogDocument.DocumentKey, out previousValueUF, out previousValueAA, out previousValueMM,
                                    out previousValueCNPJ, out previousValueMod, out previousValueSerie, out previousValueNF,
                                    out previousValueTpEmis, out previousValueCNF, out previousValueCDV);
                    }
                    else
                    {
                        HelperXml.SplitAccessKeyCTe(process.DocumentKey, out originalValueUF, out originalValueAA, out originalValueMM,
                                    out originalValueCNPJ, out originalValueMod, out originalValueSerie, out originalValueNF,
                                    out originalValueCNF, out originalValueCDV);

                        HelperXml.SplitAccessKeyCTe(previousLogDocument.DocumentKey, out previousValueUF, out previousValueAA, out previousValueMM,
                                    out previousValueCNPJ, out previousValueMod, out previousValueSerie, out previousValueNF,
                                    out previousValueCNF, out previousValueCDV);
                    }
                }

                // The transform engine is used only to extract a single document from .txt input.
                // It is chosen by connection version: NFe "4.00", MDFe "3.00", and for CTe the
                // 3.00 engine unless the version is "4.00".
                AbstractTransformToXmlEngine transformConvert = null;
                string cabReceipt = string.Empty;

                switch (process.ProcessorType)
                {
                    case ProcessorEnum.NFeSend:
                        cabReceipt = ((NfeConnectionVO)_processorVO.TorrelioJob.TORRELIOLinkComponent.OutputConnection).CabReceipt;
                        if (cabReceipt == "4.00")
                            transformConvert = new JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.TransformToXmlEngineNFe400();
                        break;
                    case ProcessorEnum.MDFeSend:
                        cabReceipt = ((MdfeConnectionVO)_processorVO.TorrelioJob.TORRELIOLinkComponent.OutputConnection).CabSynchronous;
                        if (cabReceipt == "3.00")
                            transformConvert = new JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe.TransformToXmlEngineMDFe300();
                        break;
                    default:
                        cabReceipt = ((CteConnectionVO)_processorVO.TorrelioJob.TORRELIOLinkComponent.OutputConnection).CabSynchronous;
                        transformConvert = new JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe.TransformToXmlEngineCTe300();
                        if (cabReceipt == "4.00")
                        {
                            // For CTe 4.00 the compressed OriginalDocument is decompressed and
                            // searched for "ENVIOSIMP", which selects the simplified engine.
                            if (Compression.DeCompress(process.OriginalDocument).Contains("ENVIOSIMP"))
                            {
                                transformConvert = new JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp.TransformToXmlEngineCTeSimp400();
                            }
                            else
                            {
                                transformConvert = new JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe.TransformToXmlEngineCTe400();
                            }
                        }
                        break;
                }
                if (_processorVO.InputFileName.ToLower().EndsWith(".txt"))
                {
                    // retira o indicador de form. ex. <NFe, <Ped, etc
                    process.OriginalDocument = transformConvert.ExtractDocumentFromTxtEnv(((FilterProcessorVO)_processorVO).OriginalDocument, process.DocumentKey, GeneralSettings.Instance.ConversionParametersConfig.DigitVerifierEnabled);
                    if (process.OriginalDocument.EndsWith("\r\n")) // SE O ARUQIVO DA CONEXÃO TIVER QUE QUEBRAR LINHA, ENTÃO RETIRA POIS EXISTE A POSSIBILIDADE DE ENVIAR VÁRIOS TXT NO MSM ARQUIVO.
                        process.OriginalDocument = process.OriginalDocument.Substring(0, process.OriginalDocument.Length - 2);

                    firstOriginalDoc = process.OriginalDocument;
                }
                else
                {
                    
                    switch (process.ProcessorType)
                    {
                        case ProcessorEnum.NFeSend:
                            // For XML the fragment runs from the first <infNFe, <infMDFe or
                            // <infCte up to, but not including, <verProc. For example, markers at
                            // 100 and 900 give an 800-character fragment; the default branch
                            // covers CTeSend.
                            beginFindDocIndex = process.DocumentDeCompressed.IndexOf("<infNFe");
                            break;
                        case ProcessorEnum.MDFeSend:
                            beginFindDocIndex = process.DocumentDeCompressed.IndexOf("<infMDFe");
                            break;
                        default:
                            beginFindDocIndex = process.DocumentDeCompressed.IndexOf("<infCte");
                            break;
                    }

                    endFindDocIndex = process.DocumentDeCompressed.IndexOf("<verProc");
                    firstOriginalDoc = process.DocumentDeCompressed.Substring(beginFindDocIndex, endFindDocIndex - beginFindDocIndex);
                }

                if (originalValueUF != previousValueUF)
                {
                    // The replacement includes the opening tag, so "<cUF>12" becomes "<cUF>34"
                    // wherever that text occurs, without touching the same digits elsewhere.
                    process.DocumentDeCompressed = process.DocumentDeCompressed.Replace("<cUF>" + originalValueUF, "<cUF>" + previousValueUF);

                    if (_processorVO.InputFileName.ToLower().EndsWith(".txt"))
                    {
                        switch (process.ProcessorType)
                        {
                            case ProcessorEnum.NFeSend:
                                // For .txt input the same value is written into the txt layout.
                                // The two numbers select the line type and the field for each
                                // document type and are passed to HelperXml as they stand.
                                process.OriginalDocument = HelperXml.ReplaceValuesInTxtLine(process.OriginalDocument, 2100, 1, previousValueUF);
                                break;
                            case ProcessorEnum.MDFeSend:
                                process.OriginalDocument = HelperXml.ReplaceValuesInTxtLine(process.OriginalDocument, 12000, 1, previousValueUF);
                                break;
                            default:
                                process.OriginalDocument = HelperXml.ReplaceValuesInTxtLine(process.OriginalDocument, 11100, 1, previousValueUF);
                                break;
                        }
                    }
                }
                if (originalValueTpEmis != previousValueTpEmis)
                {
                    process.DocumentDeCompressed = process.DocumentDeCompressed.Replace("<tpEmis>" + originalValueTpEmis, "<tpEmis>" + previousValueTpEmis);

                    if (_processorVO.InputFileName.ToLower().EndsWith(".txt"))
                    {
                        switch (process.ProcessorType)
                        {
                            case ProcessorEnum.NFeSend:
                                process.OriginalDocument = HelperXml.ReplaceValuesInTxtLine(process.OriginalDocument, 2100, 14, previousValueTpEmis);
                                break;
                            case ProcessorEnum.MDFeSend:
                                process.OriginalDocument = HelperXml.ReplaceValuesInTxtLine(process.OriginalDocument, 12000, 11, previousValueTpEmis);
                                break;
                            default:
                                process.OriginalDocument = HelperXml.ReplaceValuesInTxtLine(process.OriginalDocument, 11100, 11, previousValueTpEmis);
                                break;
                        }
                    }
                }
                if (originalValueCNF != previousValueCNF)
                {
                    // The numeric-code tag differs by type: cNF for NFe, cMDF for MDFe and cCT
                    // otherwise, each with its own txt field.
                    switch (process.ProcessorType)
                    {
                        case ProcessorEnum.NFeSend:
                            process.DocumentDeCompressed = process.DocumentDeCompressed.Replace("<cNF>" + originalValueCNF, "<cNF>" + previousValueCNF);

                            if (_processorVO.InputFileName.ToLower().EndsWith(".txt"))
                                process.OriginalDocument = HelperXml.ReplaceValuesInTxtLine(process.OriginalDocument, 2100, 2, previousValueCNF);
                            break;
                        case ProcessorEnum.MDFeSend:
                            process.DocumentDeCompressed = process.DocumentDeCompressed.Replace("<cMDF>" + originalValueCNF, "<cMDF>" + previousValueCNF);

                            if (_processorVO.InputFileName.ToLower().EndsWith(".txt"))
                                process.OriginalDocument = HelperXml.ReplaceValuesInTxtLine(process.OriginalDocument, 12000, 7, previousValueCNF);
                            break;
                        default:
                            process.DocumentDeCompressed = process.DocumentDeCompressed.Replace("<cCT>" + originalValueCNF, "<cCT>" + previousValueCNF);

                            if (_processorVO.InputFileName.ToLower().EndsWith(".txt"))
                                process.OriginalDocument = HelperXml.ReplaceValuesInTxtLine(process.OriginalDocument, 11100, 2, previousValueCNF);
                            break;
                    }
                }
                if (originalValueCDV != previousValueCDV)
                {
                    process.DocumentDeCompressed = process.DocumentDeCompressed.Replace("<cDV>" + originalValueCDV, "<cDV>" + previousValueCDV);

                    if (_processorVO.InputFileName.ToLower().EndsWith(".txt"))
                    {
                        switch (process.ProcessorType)
                        {
                            case ProcessorEnum.NFeSend:
                                process.OriginalDocument = HelperXml.ReplaceValuesInTxtLine(process.OriginalDocument, 2100, 15, previousValueCDV);
                                break;
                            case ProcessorEnum.MDFeSend:
                                process.OriginalDocument = HelperXml.ReplaceValuesInTxtLine(process.OriginalDocument, 12000, 8, previousValueCDV);
                                break;
                            default:
                                process.OriginalDocument = HelperXml.ReplaceValuesInTxtLine(process.OriginalDocument, 11100, 12, previousValueCDV);
                                break;
                        }
                    }
                }

                // The emission date is rebuilt when year or month differ. From a value shaped
                // "YYYY-MM-DD…", the first two characters are kept, AA replaces the next two, then
                // "-", MM, and everything from index 7 on. Only NFeSend and MDFeSend rewrite the
                // XML.
                if (originalValueMM != previousValueMM || originalValueAA != previousValueAA)
                {
                    string newEmissionDate = string.Empty;
                    if (process.ProcessorType == ProcessorEnum.NFeSend)
                    {
                        // cabReceipt still holds the NFe CabReceipt read in the engine switch
                        // above, so the dhEmi/dEmi choice matches the one made when the key was
                        // updated.
                        decimal versionCab = Convert.ToDecimal(cabReceipt, new CultureInfo("en-US"));
                        decimal _310Version = Convert.ToDecimal("3.10", new CultureInfo("en-US"));
                        string emissionDateTagReceipt = versionCab >= _310Version ? "dhEmi" : "dEmi";
                        string oldEmissionDate = XDocument.Parse(uUtil.RemoveNamespaceFromXml(process.DocumentDeCompressed)).FindElement(emissionDateTagReceipt).ValueOrDefault();
                        newEmissionDate = oldEmissionDate.Substring(0, 2) + previousValueAA + "-" + previousValueMM + oldEmissionDate.Substring(7);
                        process.DocumentDeCompressed = process.DocumentDeCompressed.Replace("<" + emissionDateTagReceipt + ">" + oldEmissionDate, "<" + emissionDateTagReceipt + ">" + newEmissionDate);
                    }
                    else if (process.ProcessorType == ProcessorEnum.MDFeSend)
                    {
                        string oldEmissionDate = XDocument.Parse(uUtil.RemoveNamespaceFromXml(process.DocumentDeCompressed)).FindElement("dhEmi").ValueOrDefault();
                        newEmissionDate = oldEmissionDate.Substring(0, 2) + previousValueAA + "-" + previousValueMM + oldEmissionDate.Substring(7);
                        process.DocumentDeCompressed = process.DocumentDeCompressed.Replace("<dhEmi>" + oldEmissionDate, "<dhEmi>" + newEmissionDate);
                    }

                    if (_processorVO.InputFileName.ToLower().EndsWith(".txt"))
                    {
                        switch (process.ProcessorType)
                        {
                            case ProcessorEnum.NFeSend:
                                process.OriginalDocument = HelperXml.ReplaceValuesInTxtLine(process.OriginalDocument, 2100, 8, newEmissionDate);
                                break;
                            case ProcessorEnum.MDFeSend:
                                process.OriginalDocument = HelperXml.ReplaceValuesInTxtLine(process.OriginalDocument, 12000, 10, newEmissionDate);
                                break;
                            default:
                                process.OriginalDocument = HelperXml.ReplaceValuesInTxtLine(process.OriginalDocument, 11100, 9, newEmissionDate);
                                break;
                        }
                    }
                }
            }

            // Both keys lose their prefix, so the bare digits are replaced everywhere they occur
            // as text in the decompressed XML and in OriginalDocument.
            string originalDocumentKeyOnlyNumber = process.DocumentKey.RemoveDocumentKeyPrefix();
            string previousDocumentKeyOnlyNumber = previousLogDocument.DocumentKey.RemoveDocumentKeyPrefix();

            process.DocumentKey = previousLogDocument.DocumentKey;
            process.DocumentDeCompressed = process.DocumentDeCompressed.Replace(originalDocumentKeyOnlyNumber, previousDocumentKeyOnlyNumber);

            if (!string.IsNullOrEmpty(process.OriginalDocument))
                process.OriginalDocument = process.OriginalDocument.Replace(originalDocumentKeyOnlyNumber, previousDocumentKeyOnlyNumber);

            // Txt input, and NFeEvent from .xml input, write the changed process text back over
            // firstOriginalDoc. For types outside the three send types firstOriginalDoc stays
            // empty, so nothing is replaced.
            if (_processorVO.InputFileName.ToLower().EndsWith(".txt") || (process.ProcessorType == ProcessorEnum.NFeEvent && process.InputFileName.ToLower().EndsWith(".xml")))
            {
                if (!string.IsNullOrEmpty(firstOriginalDoc))
                    ((FilterProcessorVO)_processorVO).OriginalDocument = ((FilterProcessorVO)_processorVO).OriginalDocument.Replace(firstOriginalDoc, process.OriginalDocument);
            }
            else
            {
                // For XML sends the fragment is cut again from the rewritten XML, with the same
                // markers used for firstOriginalDoc, and swapped into the VO's OriginalDocument.
                switch (process.ProcessorType)
                {
                    case ProcessorEnum.NFeSend:
                        beginFindDocIndex = process.DocumentDeCompressed.IndexOf("<infNFe");
                        break;
                    case ProcessorEnum.MDFeSend:
                        beginFindDocIndex = process.DocumentDeCompressed.IndexOf("<infMDFe");
                        break;
                    default:
                        beginFindDocIndex = process.DocumentDeCompressed.IndexOf("<infCte");
                        break;
                }
                if (beginFindDocIndex > -1)
                {
                    endFindDocIndex = process.DocumentDeCompressed.IndexOf("<verProc");
                    string changedOriginalDocumentDecompressed = process.DocumentDeCompressed.Substring(beginFindDocIndex, endFindDocIndex - beginFindDocIndex);
                    if (!string.IsNullOrEmpty(changedOriginalDocumentDecompressed))
                        ((FilterProcessorVO)_processorVO).OriginalDocument = ((FilterProcessorVO)_processorVO).OriginalDocument.Replace(firstOriginalDoc, changedOriginalDocumentDecompressed);
                }
            }

            // Clearing LogDoc makes the CreateCode110 and CreateCode56 helpers skip their insert,
            // because they insert only when LogDoc is set.
            process.LogDocId = previousLogDocument.DocumentId;
            process.LogDoc = null;
        }

        /// <summary>
        /// Runs only for documents that already have a log entry. A pending log document, or one
        /// registered to generate a new document, usually blocks the new one under rule 18.
        /// Exceptions are NFe cancel/inut and nullify on synchronous jobs and financial
        /// conciliation events. Afterwards MDFe events under automatic reprocessing are held back,
        /// and some types have their log document set back to SendPending.
        /// </summary>
        protected bool ValidatePendingDocument(NewProcessVO process, ProcessorEnum eventProcessType)
        {
            if (process.LogDocId > 0)
            {
                bool hasRegisterToGenerateNewDoc = _filterProcessor.LogDocumentService.HasRegisterToGenerateNewDoc(process.LogDocId);
                if (_filterProcessor.LogDocumentService.IsPendingDocument(process.LogDocId) || hasRegisterToGenerateNewDoc)
                {
                    // On synchronous NFe jobs a cancel/inut or nullify wins over the pending send.
                    // The NFeSend process of the same key is deferred, the log document finalized
                    // and any lot still in Created status for that process aborted.
                    if (process.ProcessorType.IsEqualsAny(ProcessorEnum.NFeCancelOrInut, ProcessorEnum.NFeNullify) && ((TorrelioNfeJobVO)_filterProcessor.TorrelioJob).UseSyncWS)
                    {
                        NewProcessVO processToAbortLot = _filterProcessor.ProcessService.GetProcess(process.DocumentKey, ProcessorEnum.NFeSend);
                        _filterProcessor.ProcessService.SetProcessStatus(processToAbortLot.ProcessID, NewProcessStatus.Deferred);
                        _filterProcessor.LogDocumentService.SetDocumentStatus(process.LogDocId, LogDocumentPendingStatusEnum.Finalized);

                        long lotId = _filterProcessor.LogService.GetLotByProcessID(LotStatus.Created, processToAbortLot.ProcessID);
                        if (lotId > 0)
                            _filterProcessor.LogService.SetLotStatus(lotId, LotStatus.Aborted);

                        return true;
                    }
                    //Permite que a mensagem seja processada caso seja um evento de conciliação, com o objetivo de envio de distribuição.
                    if (eventProcessType.IsEqualsAny(ProcessorEnum.NFeFinancialConciliationEvent, ProcessorEnum.NFeCancelFinancialConciliationEvent))
                    {
                        _log.DebugFormat("Evento de conciliação financeira {0} não será bloqueado por documento em processamento. Documento {1}", eventProcessType, process.DocumentKey);
                        _filterProcessor.LogDocumentService.SetDocumentStatus(process.LogDocId, LogDocumentPendingStatusEnum.SendPending);
                        return true;
                    }
                    else if (hasRegisterToGenerateNewDoc || _filterProcessor.ProcessService.HasPendingProcessesForLogDocument(process.LogDocId)
                        || process.ProcessorType.IsEqualsAny(ProcessorEnum.NFeSend, ProcessorEnum.MDFeSend, ProcessorEnum.NFeEvent))
                    {
                        ProcessorEnum sendIntegrationProcessor = ProcessorEnum.IntegrationSendRule18;

                        if (process.ProcessorType.IsEqualsAny(ProcessorEnum.NFeEvent, ProcessorEnum.CTeEvent, ProcessorEnum.MDFeEvent))
                        {
                            // With false the event's new log document is not finalized, since the
                            // event is only held back while its document is in processing.
                            VerifyEventProcessLogDocIdAndStatus(process, false);
                            sendIntegrationProcessor = ProcessorEnum.IntegrationEventRule18;

                            //Caso documento do evento MDFe esteja sendo processado, aguardar próximo lote para enviar o evento.
                            if(process.ProcessorType == ProcessorEnum.MDFeEvent)
                            {
                                return false;
                            }
                        }

                        if (process.ProcessorType.IsEqualsAny(ProcessorEnum.NFeCancel, ProcessorEnum.CTeCancel, ProcessorEnum.NFeCancelOrInut, ProcessorEnum.CTeCancelOrInut)
                        || (eventProcessType == ProcessorEnum.NFeCancelEvent && ((TorrelioNfeJobVO)_filterProcessor.TorrelioJob).IntegrateCancEventsAsCanc)
                        || (eventProcessType == ProcessorEnum.CTeCancEvent && ((TorrelioCteJobVO)_filterProcessor.TorrelioJob).IntegrateCancEventsAsCanc))
                        {
                            sendIntegrationProcessor = ProcessorEnum.IntegrationCancelRule18;
                        }
                        else if (process.ProcessorType == ProcessorEnum.NFeNullify || process.ProcessorType == ProcessorEnum.CTeNullify)
                        {
                            sendIntegrationProcessor = ProcessorEnum.IntegrationNullifyRule18;
                        }

                        _log.DebugFormat("Documento em processamento: {0}", process.DocumentKey);

                        ERPManager.CreateIntegrationProcess(_filterProcessor.TorrelioJob, process, sendIntegrationProcessor, NewProcessStatus.NotProcessed);

                        // In the central ambient event messages are recorded as rule
                        // infringements; otherwise the message is written without a message type.
                        if (process.ProcessorType.IsEqualsAny(ProcessorEnum.NFeEvent,
                                                              ProcessorEnum.CTeEvent,
                                                              ProcessorEnum.MDFeEvent) && GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                            MessagesManager.InsertLogMessage(_filterProcessID, process.LogDocId, Messages.BlockedDocumentInProcess, StatusMessages.Erro, MessageType.InfringementOfRule, null);
                        else
                            MessagesManager.InsertLogMessage(_filterProcessID, process.LogDocId, Messages.BlockedDocumentInProcess, StatusMessages.Erro, null);

                        return false;
                    }

                    _filterProcessor.LogDocumentService.SetDocumentStatus(process.LogDocId, LogDocumentPendingStatusEnum.Finalized);
                }

                // MDFe events whose document carries AutoReprocess or AutoCancReprocess return
                // false with no message or integration process.
                if (process.ProcessorType.IsEqualsAny(ProcessorEnum.MDFeEvent))
                {
                    if (_filterProcessor.LogDocumentService.HasStatus(process.LogDocId, LogDocumentStatusEnum.AutoReprocess, LogDocumentStatusEnum.AutoCancReprocess))
                    {
                        return false;
                    }
                }

                // The condition is true for types outside the send, cancel, nullify, inut and
                // adjust list that are also neither NFeEvent nor CTeEvent, and for MDFeEvent. For
                // example, NFeConsult and MDFeEvent reach SendPending, while NFeSend and NFeEvent
                // keep their status.
                if (!(!process.ProcessorType.IsEqualsAny(ProcessorEnum.NFeSend, ProcessorEnum.CTeSend, ProcessorEnum.MDFeSend, ProcessorEnum.NFeAdjust,
                                                   ProcessorEnum.MDFeAdjust, ProcessorEnum.NFeCancel, ProcessorEnum.CTeCancel, ProcessorEnum.NFeNullify, ProcessorEnum.CTeNullify, ProcessorEnum.NFeCancelOrInut, ProcessorEnum.CTeCancelOrInut)
                && process.ProcessorType != ProcessorEnum.NFeEvent && process.ProcessorType != ProcessorEnum.CTeEvent) || process.ProcessorType == ProcessorEnum.MDFeEvent)
                {
                    _filterProcessor.LogDocumentService.SetDocumentStatus(process.LogDocId, LogDocumentPendingStatusEnum.SendPending);
                }
            }
            return true;
        }

        /// <summary>
        /// Prepares the document for sending. Send types get technical manager tags and a signature
        /// whose online flag comes from the connection status manager. Cancels, nullifications and
        /// events are signed with that flag false. Consult, inut and adjust types are not changed
        /// and only return the certificate check. Types not listed return true unchanged.
        /// BusinessException and MissingCertificateException give false, cancellation is rethrown,
        /// and other exceptions propagate.
        /// </summary>
        protected bool SignXMLAndValidateCertificate(NewProcessVO process)
        {
            try
            {
                var helper = new TechnicalManagerHelper();

                switch (process.ProcessorType)
                {
                    case ProcessorEnum.NFeSend:
                        // In the central ambient an NFe that already contains a Signature element
                        // is left as it is.
                        if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient && process.DocumentDeCompressed.Contains("<Signature"))
                        {
                            break;
                        }
                        // For NFe the UF code given to the technical manager helper is the first
                        // two digits of the prefix-free key; CTe and MDFe take it from the
                        // connection.
                        process.DocumentDeCompressed = helper.AddTechnicalManagerTags(process.DocumentDeCompressed, TorrelioJobType.NFe, int.Parse(process.DocumentKey.RemoveDocumentKeyPrefix().Substring(0, 2)), _log, true);
                        process.DocumentDeCompressed = HelperXml.SignXML(process.DocumentDeCompressed, _filterProcessor.TorrelioJob.CertName,
                            SettingsNFeOutputConnectionStatusManager.Instance.IsOnline(_filterProcessor.TorrelioJob.CertName, _filterProcessor.TorrelioJob.TORRELIOLinkComponent.OutputConnection.id),
                            HelperXml.SignNFe);
                        break;
                    case ProcessorEnum.NFeCancel:
                        process.DocumentDeCompressed = HelperXml.SignXML(process.DocumentDeCompressed, _filterProcessor.TorrelioJob.CertName, false, HelperXml.SignXmlCancNFe);
                        break;
                    case ProcessorEnum.NFeNullify:
                        process.DocumentDeCompressed = HelperXml.SignXML(process.DocumentDeCompressed, _filterProcessor.TorrelioJob.CertName, false, HelperXml.SignXmlNullifyNFe);
                        break;
                    case ProcessorEnum.NFeEvent:
                        // Both adjustments change the event text, so they must run before signing.
                        // Cancellation (110111) gets its dhEvento adjusted and 110130 gets its
                        // delivery hash; both tests need the exact tpEvento text.
                        if (process.DocumentDeCompressed.Contains("<tpEvento>110111</tpEvento>"))
                            SetDateWithTimeZone(process);
                        if (process.DocumentDeCompressed.Contains("<tpEvento>110130</tpEvento>"))
                            CalculateHashEntrega(process);

                        process.DocumentDeCompressed = HelperXml.SignXML(process.DocumentDeCompressed, _filterProcessor.TorrelioJob.CertName, false, HelperXml.SignXmlEventNFe);
                        break;
                    case ProcessorEnum.CTeEvent:
                        // The CTe connection is looked up by the process ConnectionID set in
                        // CreateSpecificProcess, and its RemoveEventNamespaces setting controls
                        // the namespace insertion done before signing.
                        var cteOutConn = (CteConnectionVO)OutputConnectionManager.Instance.GetOutputConnection(process.ConnectionID);
                        process.DocumentDeCompressed = HelperXml.InsertXmlnsCTeTags(process.DocumentDeCompressed, cteOutConn.RemoveEventNamespaces);
                        process.DocumentDeCompressed = HelperXml.SignXML(process.DocumentDeCompressed, _filterProcessor.TorrelioJob.CertName, false, HelperXml.SignXmlEventCTe);
                        break;
                    case ProcessorEnum.CTeSend:
                        process.DocumentDeCompressed = helper.AddTechnicalManagerTags(process.DocumentDeCompressed, TorrelioJobType.CTe, ((CteConnectionVO)_filterProcessor.TorrelioJob.TORRELIOLinkComponent.OutputConnection).uf, _log, true);
                        process.DocumentDeCompressed = HelperXml.SignXML(process.DocumentDeCompressed, _filterProcessor.TorrelioJob.CertName,
                            SettingsCTeOutputConnectionStatusManager.Instance.IsOnline(_filterProcessor.TorrelioJob.CertName, _filterProcessor.TorrelioJob.TORRELIOLinkComponent.OutputConnection.id), HelperXml.SignCTe);
                        break;
                    case ProcessorEnum.CTeCancel:
                        process.DocumentDeCompressed = HelperXml.SignXML(process.DocumentDeCompressed, _filterProcessor.TorrelioJob.CertName, false,
                                                                      HelperXml.SignXmlCancCTe);
                        break;
                    case ProcessorEnum.CTeNullify:
                        process.DocumentDeCompressed = HelperXml.SignXML(process.DocumentDeCompressed, _filterProcessor.TorrelioJob.CertName, false,
                                                                      HelperXml.SignXmlNullifyCTe);
                        break;
                    case ProcessorEnum.MDFeSend:
                        process.DocumentDeCompressed = helper.AddTechnicalManagerTags(process.DocumentDeCompressed, TorrelioJobType.MDFe, ((MdfeConnectionVO)_filterProcessor.TorrelioJob.TORRELIOLinkComponent.OutputConnection).Uf, _log, true);
                        // The QR code link is added after the technical tags and before signing,
                        // so the signature covers it.
                        AddQRCodeLink(process);
                        
                        process.DocumentDeCompressed =   HelperXml.SignXML(process.DocumentDeCompressed, _filterProcessor.TorrelioJob.CertName,
                            MDFeConnectionStatusManager.Instance.IsOnline(_filterProcessor.TorrelioJob.CertName, _filterProcessor.TorrelioJob.TORRELIOLinkComponent.OutputConnection.id), HelperXml.SignMDFe);
                        break;
                    case ProcessorEnum.MDFeEvent:
                        process.DocumentDeCompressed = HelperXml.SignXML(process.DocumentDeCompressed, _filterProcessor.TorrelioJob.CertName, false,
                                                                      HelperXml.SignXmlEventMDFe);
                        break;
                    case ProcessorEnum.NFeConsult:
                    case ProcessorEnum.NFeCancelOrInut:
                    case ProcessorEnum.CTeCancelOrInut:
                    case ProcessorEnum.CTeConsult:
                    case ProcessorEnum.NFeAdjust:
                    case ProcessorEnum.MDFeConsultDocNotClosed:
                    case ProcessorEnum.MDFeAdjust:
                    case ProcessorEnum.MDFeConsult:
                        return HelperXml.IsValidCertificate(_filterProcessor.TorrelioJob.CertName);
                }
            }
            catch (OperationCanceledException ex)
            {
                throw ex;
            }
            catch (BusinessException)
            {
                return false;
            }
            catch (MissingCertificateException)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs only when the MDFe job has AddValueQRCode set. It adjusts the QR code tags, then
        /// has HelperXml generate the QR code link from the key without prefix, the ide tpAmb and
        /// tpEmis values, the connection's QR code URL and the certificate name.
        /// </summary>
        private void AddQRCodeLink(NewProcessVO process)
        {
            TorrelioMDFeJobVO job = (TorrelioMDFeJobVO)_filterProcessor.TorrelioJob;
            if (job.AddValueQRCode)
            {
                // HelperXml.QrCodeMDFeURL is assigned here and used by GenerateQRCodeForMDFe, so
                // setting and use stay under one lock. lockObject is a static field, so calls
                // through every processor are serialized.
                lock (lockObject)
                {
                    XDocument doc = new XDocument();
                    doc = XDocument.Parse(process.DocumentDeCompressed);
                    process.DocumentDeCompressed = HelperXml.AdjustMDFeQRCodeTags(doc);

                    MdfeConnectionVO connection = (MdfeConnectionVO)job.TORRELIOLinkComponent.OutputConnection;

                    HelperXml.QrCodeMDFeURL = connection.MdfeQrcode;

                    // tpAmb and tpEmis are read from the ide element of the document as parsed
                    // before AdjustMDFeQRCodeTags.
                    string tpAmb = doc.FindElement("ide").FindChild("tpAmb")?.ValueOrDefault();
                    string tpEmis = doc.FindElement("ide").FindChild("tpEmis")?.ValueOrDefault();

                    _log.DebugFormat("Adicionando link do QRCode no documento: {0}", process.DocumentKey);
                    process.DocumentDeCompressed = HelperXml.GenerateQRCodeForMDFe(process.DocumentDeCompressed, process.DocumentKey.RemoveDocumentKeyPrefix(), tpAmb, doc, tpEmis != "1", job._certName);
                    _log.DebugFormat("Link QRCode adicionado no documento: {0}", process.DocumentKey);
                }
            }
        }

        /// <summary>
        /// Shifts dhEvento of an NFe cancellation event by a number of minutes. The value comes
        /// from tempoLimite in ExtraDoc, falls back to the connection TimeZone, and is skipped
        /// entirely when tempoLimite is "n" in any case. For example, "-60" moves dhEvento one hour
        /// back, while "200", "abc" or no tempoLimite at all use the connection TimeZone.
        /// </summary>
        private void SetDateWithTimeZone(NewProcessVO _process)
        {
            NfeConnectionVO outputConnection = (NfeConnectionVO)_filterProcessor.TorrelioJob.TORRELIOLinkComponent.OutputConnection;

            string tempoLimite = string.Empty;
            // 999 lies outside the accepted range, so a tempoLimite that is missing or does not
            // parse ends up using the connection TimeZone.
            int timeZone = 999;
            if (_process.ExtraDoc != null && _process.ExtraDoc.Contains("<tempoLimite>"))
            {
                XDocument doc = XDocument.Parse(uUtil.RemoveNamespaceFromXml(_process.ExtraDoc));
                tempoLimite = doc.FindElement("tempoLimite").ValueOrDefault();
            }

            if (tempoLimite.ToLower() != "n")
            {
                try
                {
                    timeZone = int.Parse(tempoLimite);
                }
                catch { }

                // Only offsets from -120 to 120 minutes are taken from tempoLimite.
                if (timeZone < -120 || timeZone > 120)
                {
                    timeZone = outputConnection.TimeZone;
                }
                XDocument docProc = XDocument.Parse(uUtil.RemoveNamespaceFromXml(_process.DocumentDeCompressed));
                string dhEvento = docProc.FindElement("dhEvento").ValueOrDefault();
                string newDhEvento;
                if (timeZone != 0)
                {
                    // Convert.ToDateTime turns a value with an offset into server local time, so
                    // the rewritten value carries the server's offset through the K specifier.
                    DateTime newDate = Convert.ToDateTime(dhEvento);
                    newDate = newDate.AddMinutes(timeZone);
                    newDhEvento = newDate.ToString("yyyy-MM-ddTHH:mm:ssK");
                    // The pattern includes "</dhEvento", so only the complete element value is
                    // replaced.
                    _process.DocumentDeCompressed = _process.DocumentDeCompressed.Replace("<dhEvento>" + dhEvento + "</dhEvento", "<dhEvento>" + newDhEvento + "</dhEvento");
                    // dhEvento is updated so the daylight-saving step below finds the text just
                    // written.
                    dhEvento = newDhEvento;
                }

                bool changeDate;
                // Only for the two uf codes listed, and only while the server's current local time
                // is in daylight saving, DataServiceHelper.ChangeDate rewrites dhEvento once more.
                if (outputConnection.uf.Equals(23) || outputConnection.uf.Equals(29))
                    changeDate = DateTime.Now.IsDaylightSavingTime();
                else
                    changeDate = false;
                if (changeDate)
                {
                    string oldDhEvento = DataServiceHelper.ChangeDate(Convert.ToDateTime(dhEvento), outputConnection.uf);
                    _process.DocumentDeCompressed = _process.DocumentDeCompressed.Replace("<dhEvento>" + dhEvento + "</dhEvento", "<dhEvento>" + oldDhEvento + "</dhEvento");
                }
            }
        }

        /// <summary>
        /// Rejects a document under rule 27. A missing LogDocId is taken from LogDoc.DocumentId;
        /// nothing is inserted here, unlike the 110 and 56 helpers. The log document is finalized
        /// when an id is known. The rule variant is chosen in order: NFeEvent gets the event
        /// variant, then cancels override it, else nullifications, else entry jobs get the entry
        /// reject rule.
        /// </summary>
        protected void CreateCode27IntegrationProcessor(NewProcessVO process, ProcessorEnum eventProcessType)
        {
            if (process.LogDocId < 1 && process.LogDoc != null)
            {
                process.LogDocId = process.LogDoc.DocumentId;
            }
            if (process.LogDocId > 0)
            {
                _filterProcessor.LogDocumentService.SetDocumentStatus(process.LogDocId, LogDocumentPendingStatusEnum.Finalized);
            }

            ProcessorEnum sendIntegrationProcessor = ProcessorEnum.IntegrationSendRule27; 

            if (process.ProcessorType == ProcessorEnum.NFeEvent)
            {
                // For NFe events a log document that still has no id is inserted finalized, with
                // ProcessedEvent.
                VerifyEventProcessLogDocIdAndStatus(process, true);
                sendIntegrationProcessor = ProcessorEnum.IntegrationEventRule27;
            }

            if (process.ProcessorType.IsEqualsAny(ProcessorEnum.NFeCancel, ProcessorEnum.CTeCancel, ProcessorEnum.NFeCancelOrInut, ProcessorEnum.CTeCancelOrInut)
                || (eventProcessType == ProcessorEnum.NFeCancelEvent && ((TorrelioNfeJobVO)_filterProcessor.TorrelioJob).IntegrateCancEventsAsCanc)
                || (eventProcessType == ProcessorEnum.CTeCancEvent && ((TorrelioCteJobVO)_filterProcessor.TorrelioJob).IntegrateCancEventsAsCanc))
            {
                sendIntegrationProcessor = ProcessorEnum.IntegrationCancelRule27;
            }

            else if (process.ProcessorType == ProcessorEnum.NFeNullify || process.ProcessorType == ProcessorEnum.CTeNullify)
            {
                sendIntegrationProcessor = ProcessorEnum.IntegrationNullifyRule27;
            }

            else if(_filterProcessor.TorrelioJob is TorrelioEntryJobVO)
            {
                sendIntegrationProcessor = ProcessorEnum.EntryERPIntegrationRejectRule27;
            }

            ERPManager.CreateIntegrationProcess(_filterProcessor.TorrelioJob, process, sendIntegrationProcessor, NewProcessStatus.NotProcessed);
        }

        /// <summary>
        /// Rejects a document under license rule 110. When LogDoc is set it is inserted first, so
        /// the Blocked status and the BlockedLicense message have a log document to attach to.
        /// </summary>
        protected void CreateCode110IntegrationProcessor(NewProcessVO process, ProcessorEnum eventProcessType)
        {
            if (process.LogDocId < 1 && process.LogDoc != null)
            {
                _filterProcessor.LogDocumentService.InsertLogDocument(process.LogDoc, true, LogDocumentStatusEnum.SendPendency);
                process.LogDocId = process.LogDoc.DocumentId;
            }
            if (process.LogDocId > 0)
            {
                _filterProcessor.LogDocumentService.SetDocumentStatus(process.LogDocId, LogDocumentPendingStatusEnum.Finalized);
                MessagesManager.InsertLogMessageAndStatus(_filterProcessID, process.LogDocId, LogDocumentStatusEnum.Blocked, Messages.BlockedLicense, StatusMessages.Erro);
            }

            ProcessorEnum sendIntegrationProcessor = ProcessorEnum.IntegrationLicenseRejectRule110;

            ERPManager.CreateIntegrationProcess(_filterProcessor.TorrelioJob, process, sendIntegrationProcessor, NewProcessStatus.NotProcessed);
        }

        /// <summary>
        /// Same sequence as the rule 110 helper, but with the RequestRefused message and license
        /// reject rule 56.
        /// </summary>
        protected void CreateCode56IntegrationProcessor(NewProcessVO process, ProcessorEnum eventProcessType)
        {
            if (process.LogDocId < 1 && process.LogDoc != null)
            {
                _filterProcessor.LogDocumentService.InsertLogDocument(process.LogDoc, true, LogDocumentStatusEnum.SendPendency);
                process.LogDocId = process.LogDoc.DocumentId;
            }
            if (process.LogDocId > 0)
            {
                _filterProcessor.LogDocumentService.SetDocumentStatus(process.LogDocId, LogDocumentPendingStatusEnum.Finalized);
                MessagesManager.InsertLogMessageAndStatus(_filterProcessID, process.LogDocId, LogDocumentStatusEnum.Blocked, Messages.RequestRefused, StatusMessages.Erro);
            }

            ProcessorEnum sendIntegrationProcessor = ProcessorEnum.IntegrationLicenseRejectRule56;

            ERPManager.CreateIntegrationProcess(_filterProcessor.TorrelioJob, process, sendIntegrationProcessor, NewProcessStatus.NotProcessed);
        }

        /// <summary>
        /// Cuts optional data blocks out of the document and returns them wrapped in
        /// &lt;extradoc&gt;, or null when none was found. The candidates, in order, are dadosAdic,
        /// boleto (not for file names containing "-ped-bol."), pix, documentos, itensDinamicos,
        /// impressaoControlada and tempoLimite. For example, a document with pix and tempoLimite
        /// yields "&lt;extradoc&gt;" + canonical pix + canonical tempoLimite + "&lt;/extradoc&gt;".
        /// SetDateWithTimeZone and the delivery receipt helpers later read tempoLimite and
        /// ComprovanteEntrega from this result.
        /// </summary>
        protected string SeparateExtraDoc(ref string fullXml, string fileName)
        {
            string dadosAdic = string.Empty;
            // The namespace-free copy is parsed once, before any cut, and every fragment is read
            // from it. Each TagIsValid check, though, runs on fullXml as already cut by the
            // previous steps.
            XDocument doc = XDocument.Parse(uUtil.RemoveNamespaceFromXml(fullXml), LoadOptions.PreserveWhitespace);
            //Se não tiver essa validação, ocorre um erro de documento já processado quando enviado somente dados de boleto.
            if (HelperXml.TagIsValid(fullXml, "dadosAdic"))
            {
                string dadosAdicString = doc.FindElement("dadosAdic").ToString(SaveOptions.DisableFormatting);
                dadosAdicString = _xmap.MakeXmlCanonical(dadosAdicString);
                if (dadosAdicString.Length > 0)
                {
                    dadosAdic += dadosAdicString;
                    // The lazy pattern ends each match at the first closing tag and removes every
                    // occurrence, across newlines. It only matches the plain opening tag without
                    // attributes or prefix.
                    fullXml = Regex.Replace(fullXml, "<dadosAdic>(.|\n)*?</dadosAdic>", string.Empty);
                }
            }
            if (HelperXml.TagIsValid(fullXml, "boleto") && !fileName.Contains("-ped-bol."))
            {
                string boletoString = doc.FindElement("boleto").ToString(SaveOptions.DisableFormatting);
                boletoString = _xmap.MakeXmlCanonical(boletoString);
                if (boletoString.Length > 0)
                {
                    dadosAdic += boletoString;
                    fullXml = Regex.Replace(fullXml, "<boleto>(.|\n)*?</boleto>", string.Empty);
                }
            }
            if (HelperXml.TagIsValid(fullXml, "pix"))
            {
                string pixString = doc.FindElement("pix").ToString(SaveOptions.DisableFormatting);
                pixString = _xmap.MakeXmlCanonical(pixString);
                if (pixString.Length > 0)
                {
                    dadosAdic += pixString;
                    fullXml = Regex.Replace(fullXml, "<pix>(.|\n)*?</pix>", string.Empty);
                }
            }
            if (HelperXml.TagIsValid(fullXml, "documentos"))
            {
                string documentosString = doc.FindElement("documentos").ToString(SaveOptions.DisableFormatting);
                documentosString = _xmap.MakeXmlCanonical(documentosString);
                if (documentosString.Length > 0)
                {
                    dadosAdic += documentosString;
                    fullXml = Regex.Replace(fullXml, "<documentos>(.|\n)*?</documentos>", string.Empty);
                }
            }
            if (HelperXml.TagIsValid(fullXml, "itensDinamicos"))
            {
                string itemDinamico = doc.FindElement("itensDinamicos").ToString(SaveOptions.DisableFormatting);
                itemDinamico = _xmap.MakeXmlCanonical(itemDinamico);
                if (itemDinamico.Length > 0)
                {
                    dadosAdic += itemDinamico;
                    fullXml = Regex.Replace(fullXml, "<itensDinamicos>(.|\n)*?</itensDinamicos>", string.Empty);
                }
            }
            if (HelperXml.TagIsValid(fullXml, "impressaoControlada"))
            {
                string impressaoControladaString = doc.FindElement("impressaoControlada").ToString(SaveOptions.DisableFormatting);
                impressaoControladaString = _xmap.MakeXmlCanonical(impressaoControladaString);
                if (impressaoControladaString.Length > 0)
                {
                    dadosAdic += impressaoControladaString;
                    fullXml = Regex.Replace(fullXml, "<impressaoControlada>(.|\n)*?</impressaoControlada>", string.Empty);
                }
            }
            if (HelperXml.TagIsValid(fullXml, "tempoLimite"))
            {
                string tempoLimiteString = doc.FindElement("tempoLimite").ToString(SaveOptions.DisableFormatting);
                tempoLimiteString = _xmap.MakeXmlCanonical(tempoLimiteString);
                if (tempoLimiteString.Length > 0)
                {
                    dadosAdic += tempoLimiteString;
                    fullXml = Regex.Replace(fullXml, "<tempoLimite>(.|\n)*?</tempoLimite>", string.Empty);
                }
            }

            // In multiline mode this removes lines holding only whitespace, with their line
            // breaks, which the cuts above leave behind.
            fullXml = Regex.Replace(fullXml, @"^\s+$[\r\n]*", "", RegexOptions.Multiline);
            return string.IsNullOrEmpty(dadosAdic) ? null : "<extradoc>" + dadosAdic + "</extradoc>";
        }

        /// <summary>
        /// Reads a print-request file and returns one "key;printer;serverprinter" line for each
        /// document found. The format is chosen by whether _filterProcessor.InputFileName contains
        /// ".xml". Any exception is only logged and the method then returns an empty string, losing
        /// lines already built.
        /// </summary>
        protected string ProcessPedPrint(string inputFileName, bool integrateError)
        {

            bool fromXML = _filterProcessor.InputFileName.ToLower().Contains(".xml");

            string outputMessage = string.Empty;

            try
            {
                if (fromXML)
                    outputMessage = ProcessPedPrintXml(_filterProcessor, integrateError);
                else
                    outputMessage = ProcessPedPrintTxt(_filterProcessor, integrateError);
            }
            catch (Exception ex)
            { _log.DebugFormat("Ocorreu um erro durante a leitura do arquivo ped-print: {0}", ex.Message); }

            return outputMessage;
        }

        private string ProcessPedPrintXml(FilterProcessorVO filterProcessor, bool integrateError)
        {
            // More than 500 impressionitem elements only logs a debug message, and the result is
            // empty.
            int maxPrintQuantity = 500;
            
            StringBuilder sb = new StringBuilder();
            bool first = true;
            
            XDocument doc = XDocument.Parse(filterProcessor.OriginalDocument);
            var imptItems = doc.FindElements("impressionitem");

            if (imptItems.Count() > maxPrintQuantity)
            {
                var error = string.Format("Não é permitido o envio de mais de {0} documentos no intervalo do pedido de impressão", maxPrintQuantity);
                _log.DebugFormat(error);
            }
            else
            {
                foreach (XElement item in imptItems)
                {
                    string docNumber = item.FindChild("invoice").ValueOrDefault();
                    string serie = string.Empty;
                    string printer = string.Empty;
                    string serverPrinter = string.Empty;

                    string documentKey = null;

                    // An item without invoice must have a 44-character documentkey. Series is cut
                    // from index 22 (3 characters) and number from index 25 (9 characters); for
                    // example "001" and "000000123" become series 1 and number 123. Any other
                    // length reports an error and skips the item.
                    if (string.IsNullOrEmpty(docNumber))
                    {
                        documentKey = item.FindChild("documentkey").ValueOrDefault();
                        if (documentKey.Length == 44)
                        {
                            docNumber = documentKey.Substring(25, 9);
                            serie = documentKey.Substring(22, 3);

                        }
                        else
                        {
                            var msg = "Impressão: Chave com formato inválido";
                            if (integrateError)
                                CreateDirectErrorDetailsIntegrationPedPrint(msg); //Integra o erro por chave
                            else
                                _log.DebugFormat(msg);

                            continue;
                        }
                    }
                    else
                    {
                        serie = item.FindChild("serie").ValueOrDefault();
                    }

                    printer = item.FindChild("printer").ValueOrDefault();
                    serverPrinter = item.FindChild("serverprinter").ValueOrDefault();

                    // A non-numeric number or series throws here, and ProcessPedPrint then returns
                    // an empty result for the whole file.
                    var docNum = Convert.ToInt64(docNumber);
                    var docSerie = Convert.ToInt32(serie);

                    // Only keys that FindDocumentKeyForPrint finds for this job, number and series
                    // produce an output line.
                    var key = filterProcessor.LogDocumentService.FindDocumentKeyForPrint(filterProcessor.TorrelioJob.id, docNum, docSerie);

                    if (!string.IsNullOrWhiteSpace(key))
                    {
                        GenerateERPPrintDocument(key, ref first, sb, printer, serverPrinter);
                    }
                    else
                    {
                        if (integrateError)
                            CreateDirectErrorDetailsIntegrationPedPrint(String.Format("Impressão: Chave não encontrada para o documento {0} - Série {1}", docNumber, serie), documentKey); //Integra o erro por chave
                        else
                            _log.DebugFormat("Impressão: Chave não encontrada para o documento {0} - Série {1}", docNumber, serie);

                    }
                }
            }
            
            return sb.ToString();
        }

        private string ProcessPedPrintTxt(FilterProcessorVO filterProcessor, bool integrateError)
        {
            int maxPrintQuantity = 500;


            StringBuilder sb = new StringBuilder();
            bool first = true;

            // Only lines starting with "1000;", "10000;", "2000;" or "20000;" are counted. Zero
            // such lines or more than 500 only logs a message and returns empty.
            List<string> lines = ToLineArray(filterProcessor.OriginalDocument).ToList();
            int qtd = lines.Count(line => line.StartsWith("1000;") || line.StartsWith("10000;") || line.StartsWith("2000;") || line.StartsWith("20000;"));

            if (qtd > maxPrintQuantity)
            {
                var error = string.Format("Não é permitido o envio de mais de {0} documentos no intervalo do pedido de impressão", maxPrintQuantity);
                _log.DebugFormat(error);
            }
            else if (qtd == 0)
            {
                var error = "Ocorreu um erro durante a leitura do arquivo ped-print: Conteúdo inválido";
                _log.DebugFormat(error);
            }
            else
            {
                foreach (string item in lines)
                {
                    string docNumber = string.Empty;
                    string serie = string.Empty;
                    string printer = string.Empty;
                    string serverPrinter = string.Empty;


                    // Number-based records have the form "1000;number;series[;printer[;server]]".
                    // For example, "1000;123;1;P1;SRV" looks up number 123, series 1 and writes
                    // "key;P1;SRV".
                    if (item.StartsWith("1000;") || item.StartsWith("10000;"))
                    {
                        String[] itemSplitted = item.Split(';');
                        docNumber = itemSplitted[1];
                        serie = itemSplitted[2];
                        printer = itemSplitted.Length > 3 ? itemSplitted[3] : string.Empty;
                        serverPrinter = itemSplitted.Length > 4 ? itemSplitted[4] : string.Empty;
                    }

                    if (item.StartsWith("2000;") || item.StartsWith("20000;"))
                    {
                        String[] itemSplitted = item.Split(';');
                        string itemChave = itemSplitted[1];

                        // Key-based records have the form "2000;key[;printer[;server]]" and need a
                        // 44-character key, cut the same way as in the XML path. An invalid key
                        // leaves docNumber empty, so the line is skipped below after the error is
                        // reported.
                        if (itemChave.Length == 44)
                        {
                            docNumber = itemChave.Substring(25, 9);
                            serie = itemChave.Substring(22, 3);
                        }
                        else
                        {
                            var msg = "Impressão: Chave com formato inválido";
                            if (integrateError)
                                CreateDirectErrorDetailsIntegrationPedPrint(msg); //Integra o erro por chave
                            else
                                _log.DebugFormat(msg);


                        }

                        printer = itemSplitted.Length > 2 ? itemSplitted[2] : string.Empty;
                        serverPrinter = itemSplitted.Length > 3 ? itemSplitted[3] : string.Empty;

                    }

                    // Lines of any other record type leave number and series empty and are
                    // ignored.
                    if (!string.IsNullOrEmpty(docNumber) && !string.IsNullOrEmpty(serie))
                    {
                        var docNum = Convert.ToInt64(docNumber);
                        var docSerie = Convert.ToInt32(serie);

                        var key = filterProcessor.LogDocumentService.FindDocumentKeyForPrint(filterProcessor.TorrelioJob.id, docNum, docSerie);

                        if (!string.IsNullOrWhiteSpace(key))
                        {
                            GenerateERPPrintDocument(key, ref first, sb, printer, serverPrinter);

                        }
                        else
                        {
                            if (integrateError)
                                CreateDirectErrorDetailsIntegrationPedPrint(string.Format("Impressão: Chave não encontrada para o documento {0} - Série {1}", docNumber, serie)); //Integra o erro por chave
                            else
                                _log.DebugFormat("Impressão: Chave não encontrada para o documento {0} - Série {1}", docNumber, serie);
                        }
                    }
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Deletes the input file from disk unless the input came from the database, then marks the
        /// filter process as Processed.
        /// </summary>
        protected void EndPedPrintProcess(string _inputFileName)
        {
            if (!_filterProcessor.FromDBInput)
            {
                if (File.Exists(_inputFileName))
                    File.Delete(_inputFileName);
            }

            _log.DebugFormat("Alterando status do processo de filtro para Processado. Documento {0}", _filterProcessor.InputFileName);
            _filterProcessor.ProcessService.SetProcessStatus(_filterProcessor.ProcessID, NewProcessStatus.Processed);
        }

        /// <summary>
        /// The ref flag puts Environment.NewLine only between entries. Two keys give "K1;P;S", a
        /// newline, then "K2;P;S", with no trailing newline.
        /// </summary>
        private void GenerateERPPrintDocument(string key, ref bool first, StringBuilder sb, string printer, string serverprinter)
        {
            if (first)
            {
                first = false;
            }
            else
            {
                sb.Append(Environment.NewLine);
            }
            sb.Append(String.Format("{0};{1};{2}", key, printer, serverprinter));
        }

        /// <summary>
        /// Sends a print error to the job's ERP file integration as a ReturnError line. Only entry
        /// jobs and electronic jobs that have a FileIntegration and an Integration id above zero
        /// send anything; for other jobs the line is built and dropped.
        /// </summary>
        private void CreateDirectErrorDetailsIntegrationPedPrint(string message, string documentKey = null)
        {
            var key = "00000000000000000000000000000000000000000000";

            if (!string.IsNullOrEmpty(documentKey)) {
                key = documentKey;
            }

            // The template has four placeholders: a fixed "1", the key, the local timestamp and
            // the message prefixed with "Erro no processamento - ". The other fields are fixed
            // text, copied as they stand.
            string errorLine = "ID000000000;{0};E-FORMS JALVATEC;{1};{2};000000000000000;YznhNlbhqGNzcijME65Vnbt3vyg=;010;{3};1;;";
            var line = string.Format(errorLine, "1", key, DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss"), "Erro no processamento - " + message);
        
                        
            if (_filterProcessor.TorrelioJob is TorrelioEntryJobVO)
            {
                var entryJob = (TorrelioEntryJobVO)_filterProcessor.TorrelioJob;
                if (entryJob.FileIntegration != null && entryJob.Integration.Id > 0)
                    ERPManager.Integrate(entryJob, entryJob.FileIntegration, line, ERPCall.ReturnError, entryJob.Integration.Id, _log);
            }
            else if (_filterProcessor.TorrelioJob is TORRELIOEletronicJobVO)
            {
                var eletronicJob = (TORRELIOEletronicJobVO)_filterProcessor.TorrelioJob;
                if (eletronicJob.FileIntegration != null && eletronicJob.Integration.Id > 0)
                    ERPManager.Integrate(eletronicJob, eletronicJob.FileIntegration, line, ERPCall.ReturnError, eletronicJob.Integration.Id, _log);
            }
        }

        /// <summary>
        /// Adds the delivery receipt hash to an NFe 110130 event before signing. The image is read
        /// from dadosAdic/ComprovanteEntrega in ExtraDoc, which SeparateExtraDoc produced. A
        /// non-empty image goes to CalcImgHash; otherwise AddDhHash is called with an empty string.
        /// Both take the parsed document and return the new text.
        /// </summary>
        private void CalculateHashEntrega(NewProcessVO process)
        {
            string imgBase64 = string.Empty;
            XDocument outDocument = XDocument.Parse(process.DocumentDeCompressed);

            if (!string.IsNullOrEmpty(process?.ExtraDoc))
            {
                XDocument extraDoc = XDocument.Parse(process?.ExtraDoc);
                imgBase64 = extraDoc.FindElement("dadosAdic").FindChild("ComprovanteEntrega")?.ValueOrDefault();
            }

            if (!string.IsNullOrEmpty(imgBase64))
            {
                process.DocumentDeCompressed = HelperXml.CalcImgHash(outDocument, imgBase64);          
            } else
            {
                process.DocumentDeCompressed = HelperXml.AddDhHash(outDocument, imgBase64);
            }
        }

        /// <summary>
        /// Accepts a delivery receipt event when either detEvento/hashComprovante or the ExtraDoc
        /// dadosAdic/ComprovanteEntrega has a non-empty value. For example, an empty hash with a
        /// non-empty image passes. Otherwise the event's log document is finalized with
        /// ProcessedEvent, an EventWithoutHashAndImageError message is written, and the method
        /// returns false.
        /// </summary>
        public bool ValidateContentDeliveryReceiptEvent(NewProcessVO process)
        {
            _log.DebugFormat("Validando evento comprovante de entrega Documento {0}", process.DocumentKey);
            bool hasHashTag = false;
            bool hasImageTag = false;
            string imgBase64 = string.Empty;
            string hash = string.Empty;
            XDocument doc = XDocument.Parse(process.DocumentDeCompressed);

            if (!string.IsNullOrWhiteSpace(process?.ExtraDoc))
            {
                XDocument extraDoc = XDocument.Parse(process?.ExtraDoc);
                // Presence is tested anywhere in ExtraDoc, but the value is read only from the
                // dadosAdic child, and the hash likewise only from the detEvento child.
                hasImageTag = extraDoc.ElementExists("ComprovanteEntrega");

                if(hasImageTag)
                    imgBase64 = extraDoc.FindElement("dadosAdic").FindChild("ComprovanteEntrega")?.ValueOrDefault();
            }

            hasHashTag = doc.ElementExists("hashComprovante");
            if (hasHashTag)
                hash = doc.FindElement("detEvento").FindChild("hashComprovante")?.ValueOrDefault();
            

            //Without hash and comprovanteEntrega (both tag exist, but with blank bytes)
            if((hasHashTag && !string.IsNullOrEmpty(hash)) || (hasImageTag && !string.IsNullOrEmpty(imgBase64)))
            {
                _log.DebugFormat("Evento válido Documento {0}", process.DocumentKey);
                return true;
            }
            else
            {
                _log.DebugFormat("Evento sem hash da entrega e sem imagem {0}", process.DocumentKey);
                VerifyEventProcessLogDocIdAndStatus(process, true);
                MessagesManager.InsertLogMessage(_filterProcessor.ProcessID, process.LogDocId, Messages.EventWithoutHashAndImageError, StatusMessages.Erro);
                return false;
            }
        }

        private string[] ToLineArray(string source)
        {
            // "\r\n" is listed first so a CRLF counts as one break, and empty entries are dropped.
            // For example, "a\r\n\r\nb" gives ["a", "b"]; lines of only spaces are kept.
            return source.Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
