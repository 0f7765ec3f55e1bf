/*
 * Handles one recipient-manifest event (operation knowledge, confirm, not confirmed or unknown)
 * for an NFe entry document taken from a processing queue. Process limits runs to one per 30
 * seconds per processor object and re-queues itself otherwise. ProcessEvent then loads the event
 * XML, maps the process type to an event type, and stops early if any entry-job log document with
 * the same key already has that event pending or received. Otherwise the event is stored and
 * handed to EntryEventsLotsManager, unless a confirm event is blocked because the consult reports
 * the document cancelled. Each early stop sets log document and process statuses and creates an
 * ERP integration process.
 */
using log4net;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using JalvaTec.eForms.Services.Util;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Services.Business;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.Services.Business.Process;
using System.Threading;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Manager;
using JalvaTec.eForms.DataServices.XmlData;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eFormsMessages;
using JalvaTec.eForms.Core;
using Oblato.Parser;
using JalvaTec.eForms.VO.Connection.OutputConnection;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    public abstract class AbstractNFeDestManifestEventProcessor : AbstractProcessor, IProcessor
    {
        /// <summary>
        /// Cast from _processorVO at the start of Process; the private methods read it, so they are
        /// only valid after that cast.
        /// </summary>
        EventProcessorVO _processor;
        /// <summary>
        /// Set by the switch in ProcessEvent and read by the duplicate check; a process type
        /// outside the four cases leaves the value from an earlier run or the default.
        /// </summary>
        private EventEnum eventType;
        /// <summary>
        /// Identifies the concrete event in log lines and in the error message thrown by Process.
        /// </summary>
        public abstract string Name { get; }
        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.SendEventLog);

        public AbstractNFeDestManifestEventProcessor(ProcessorVO processorVO) : base(processorVO) { }

        public void Process()
        {
            try
            {
                _processor = (EventProcessorVO)_processorVO;

                // LastExecution lives on the shared processor object, so the 30-second gap applies
                // across queue passes. E.g. if the last run was 12 s ago, TotalSeconds is 12, so
                // the processor sleeps 10 ms and goes back to the end of the queue.
                TimeSpan t = DateTime.Now.Subtract(_processor.LastExecution);

                if (t.TotalSeconds > 30)
                {
                    // Stamped before ProcessEvent runs, so a failing run still counts as an
                    // execution and the next one waits another 30 seconds.
                    _processor.LastExecution = DateTime.Now;

                    ProcessEvent();
                }
                else
                {
                    Thread.Sleep(10);
                    _processor.QueueManager.Enqueue(this);
                }
            }
            catch (DataBaseException ex)
            {
                // Database failures are not rethrown: the exception is kept on ProcessorData and
                // the processor goes to the front of the queue so it is retried first.
                ProcessorData.DBException = ex;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
            catch (Exception ex)
            {
                // Other failures are wrapped in EntryException with the event name and ProcessID;
                // in a central ambient a central-log alert is also recorded before the throw.
                var msg = string.Format("Erro executando processo de evento de {0}, ProcessID {1}", Name, _processor.ProcessID);
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient) MessagesManager.InsertLogMessage(_processor, Messages.CentralLog_AlertProcessEventExecutionError, StatusMessages.Erro);
                throw new EntryException(msg, ex);
            }
        }

        private void ProcessEvent()
        {
            // Collects the DAO calls queued by the MessagesManager helpers so that they run
            // together through InvokeDAOMethods.
            var lstDao = new List<DAOMethodInvocationItem>();

            _log.DebugFormat("Inicio de processamento de evento. ProcessID: {0}, DocumentKey {1}", _processor.ProcessID, _processor.DocumentKey);

            // The event XML and optional ExtraDoc are loaded from the stored process only when not
            // already present, so a re-queued run reuses them.
            if (string.IsNullOrEmpty(_processor.eXml))
            {
                var process = _processor.ProcessService.GetProcess(_processor.ProcessID);
                _processor.eXml = process.Document;
                if (!string.IsNullOrEmpty(process.ExtraDoc)) _processor.ExtraDoc = process.ExtraDoc;
            }

            // A sequential number below 1 means unset, so it is read from the event XML.
            if (_processor.EventSequentialNumber < 1) _processor.EventSequentialNumber = EventsHelper.GetEventSequentialNumber(_processor.eXml);

            switch (_processor.ProcessType)
            {
                case ProcessorEnum.NFeOperationKnowledgeEvent:
                    eventType = EventEnum.NFeOperationKnowledge;
                    break;
                case ProcessorEnum.NFeOperationConfirmEvent:
                    eventType = EventEnum.NFeOperationConfirm;
                    break;
                case ProcessorEnum.NFeOperationNotConfirmedEvent:
                    eventType = EventEnum.NFeOperationUnknown;
                    break;
                case ProcessorEnum.NFeOperationUnknownEvent:
                    eventType = EventEnum.NFeOperationNotConfirmed;
                    break;
            }

            // The negated conjunction is true for Knowledge, Confirm and NotConfirmed, and the
            // second operand adds Unknown, so the duplicate check runs for all four manifest types
            // and is skipped for any other.
            if (!(_processor.ProcessType != ProcessorEnum.NFeOperationKnowledgeEvent && _processor.ProcessType != ProcessorEnum.NFeOperationConfirmEvent && _processor.ProcessType != ProcessorEnum.NFeOperationNotConfirmedEvent)
				|| _processor.ProcessType == ProcessorEnum.NFeOperationUnknownEvent)
            {
                // The prefix is stripped before searching, so log documents stored under the bare
                // key are matched.
                var documentKey = _processor.DocumentKey.RemoveDocumentKeyPrefix();
                List<long> logDocIds = _processor.LogDocumentService.FindAllLogDocIdByDocumentKeyInEntryJobs(documentKey);
                foreach (long logDocId in logDocIds)
                {
                    // The first log document that already has this event type and sequential
                    // number pending or received ends the run; later ones are not checked.
                    if (_processor.EventService.HasPendingOrReceivedEvent(logDocId, eventType, _processor.EventSequentialNumber))
                    {
                        _log.DebugFormat("Evento {0} sequencial {1} para o documento {2} já está finalizado na base de processamento e não será processado novamente.", Name, _processor.EventSequentialNumber, _processor.DocumentKey);

                        _processor.LogDocumentService.SetDocumentStatus(_processor.LogDocID, LogDocumentPendingStatusEnum.Finalized);
                        _processor.ProcessService.SetProcessStatus(_processor.ProcessID, NewProcessStatus.Processed);
                        // In this duplicate case the current log document is finalized, the
                        // process is marked processed and its AutoReprocess statuses are removed.
                        _processor.LogDocumentService.RemoveAllLogStatusByLogDocId(_processor.LogDocID, LogDocumentStatusEnum.AutoReprocess);
						if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient) MessagesManager.AddLogMessageAndStatus(_processor.ProcessID, _processor.LogDocID, LogDocumentStatusEnum.Failed, eFormsMessages.MessageFactoryType.Geral, eFormsMessages.StatusMessages.Erro, -1, (int)Messages.PendingEventAlreadyReceived, lstDao, null, MessageType.Log);
						else MessagesManager.AddLogMessage(_processor, Messages.PendingEventAlreadyReceived, StatusMessages.Erro, lstDao, null);

						// Runs the message DAO calls collected just above.
						_processor.ProcessService.InvokeDAOMethods(lstDao);

						if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
						{
                            // Outside a central ambient the ERP receives an integration process;
                            // the job's IntegrateManifestResend flag selects
                            // IntegrationEventRule16 instead of IntegrationEventRule15.
                            var process = _processor.ProcessService.GetProcess(_processor.ProcessID);
                            var torrelioJob = (TorrelioEntryNFeJobVO)_processor.TorrelioJob;
                            if (torrelioJob.IntegrateManifestResend)
							    ERPManager.CreateIntegrationProcess(_processor.TorrelioJob, process, ProcessorEnum.IntegrationEventRule16, NewProcessStatus.NotProcessed);
							else
							    ERPManager.CreateIntegrationProcess(_processor.TorrelioJob, process, ProcessorEnum.IntegrationEventRule15, NewProcessStatus.NotProcessed);
						}

						return;
                    }
                }
            }

            // An EventID below 1 means the event has no database row yet; re-queued runs that
            // already have an ID skip the insert.
            if (_processor.EventID < 1)
            {
                _processor.EventService.InsertEvent(_processor);
                _log.DebugFormat("Evento {0} sequencial {1} para o documento {2} inserido na base. EVENTID: {3}", Name, _processor.EventSequentialNumber, _processor.DocumentKey, _processor.EventID);
            }

            // Executes any DAO calls held in lstDao before the event is handed on.
            _processor.ProcessService.InvokeDAOMethods(lstDao);

            // Bloqueia o processamento do evento de confirmação da operação caso o documento relacionado tenha sido cancelado
            if (_processor.ProcessType == ProcessorEnum.NFeOperationConfirmEvent
                && (_processor.TorrelioJob as TorrelioEntryNFeJobVO).XMLConfig.BlockOperationConfirmEvent)
            {
                // A true result means the event was already finalized inside
                // BlockOperationConfirmEvent, so it is not added to a lot.
                if (BlockOperationConfirmEvent())
                {
                    return;
                }
            }

            // Handing this processor to EntryEventsLotsManager is the normal end of the run.
            EntryEventsLotsManager.Instance.AddEventProcessor(this);

            _log.DebugFormat("Fim de processamento de evento. ProcessID: {0}, DocumentKey {1}", _processor.ProcessID, _processor.DocumentKey);
        }

        /// <summary>
        /// Returns true when the confirm event must stop and false when it may go on. Each stop
        /// path finalizes the log document, marks the process processed and creates an
        /// IntegrationEventRule35 process, each with its own message code. The stop paths are a
        /// parse failure (handled inside TryParseNFeXmlData), a missing output connection, a
        /// cancelled document and any exception. A check that cannot complete therefore blocks the
        /// event rather than letting it through.
        /// </summary>
        private bool BlockOperationConfirmEvent()
        {
            _log.DebugFormat("Início - Processo BlockOperationConfirmEvent. Chave: {0}", _processor.DocumentKey);

            try
            {
                if (!TryParseNFeXmlData(out string documentKey, out string version, out string uf, out int tpAmb))
                {
                    return true;
                }

                var connection = GetNfeConnection(version, uf, tpAmb);
                if (connection == null)
                {
                    _log.DebugFormat("Conexão de saída inexistente. versão: {0}, tpAmb: {1}, UF: {2}, documento: {3}", version, tpAmb, uf, documentKey);

                    // Message code 225 separates a missing connection from the cancelled (38) and
                    // error (47) paths.
                    FinalizeAndIntegrate(
                                _processor,
                                ProcessorEnum.IntegrationEventRule35, 
                                225, 
                                LogDocumentPendingStatusEnum.Finalized, 
                                NewProcessStatus.Processed
                            );
                    return true;
                }

                if (IsDocumentAlreadyCancelled(connection, documentKey))
                {
                    _log.DebugFormat("Evento de confirmação bloqueado - documento cancelado na SEFAZ. Chave: {0}", documentKey);

                    FinalizeAndIntegrate(
                        _processor,
                        ProcessorEnum.IntegrationEventRule35,
                        38,
                        LogDocumentPendingStatusEnum.Finalized,
                        NewProcessStatus.Processed
                    );
                    return true;
                }

                _log.DebugFormat("Fim - Processo BlockOperationConfirmEvent. Chave: {0}", _processor.DocumentKey);
                return false;
            }
            catch (Exception ex)
            {
                // Exceptions from the lookup or the consult land here and block the event with
                // message code 47. One example is a non-numeric UF failing int.Parse in
                // GetNfeConnection.
                _log.Error("Erro ao verificar cancelamento na SEFAZ durante o BlockOperationConfirmEvent", ex);

                FinalizeAndIntegrate(
                            _processor, 
                            ProcessorEnum.IntegrationEventRule35, 
                            47, 
                            LogDocumentPendingStatusEnum.Finalized, 
                            NewProcessStatus.Processed
                );
                return true;
            }
        }

        /// <summary>
        /// Reads chNFe, the versao attribute of evento, and tpAmb from the event XML. On failure it
        /// already finalizes and integrates, so the caller only returns; uf and tpAmb get defaults
        /// because out parameters must be assigned.
        /// </summary>
        private bool TryParseNFeXmlData(out string documentKey, out string version, out string uf, out int tpAmb)
        {
            var xmlParser = new XmlManipulation();

            documentKey = xmlParser.TagSeek(_processor.eXml, "chNFe");
            version = xmlParser.TagSeekAttribute(_processor.eXml, "evento", "versao");
            string tpAmbStr = xmlParser.TagSeek(_processor.eXml, "tpAmb");

            // The key needs at least two characters because the UF is taken from its first two.
            if (string.IsNullOrWhiteSpace(documentKey) || documentKey.Length < 2  
                || string.IsNullOrWhiteSpace(version) || !int.TryParse(tpAmbStr, out tpAmb))
            {
                _log.Error("Falha na extração dos dados da NFe.");

                FinalizeAndIntegrate(
                            _processor, 
                            ProcessorEnum.IntegrationEventRule35, 
                            47, 
                            LogDocumentPendingStatusEnum.Finalized, 
                            NewProcessStatus.Processed
                );

                uf = default;
                tpAmb = default;
                return false;
            }

            // E.g. a key starting with "35" gives uf "35", which GetNfeConnection then parses to
            // 35.
            uf = documentKey.Substring(0, 2);
            return true;
        }

        private NfeConnectionVO GetNfeConnection(string version, string uf, int tpAmb)
        {
            // The service is resolved from ServiceFactory on each call rather than cached.
            var outputConnectionService = (IOutputConnectionService)ServiceFactory.Instance.Factory.GetService(ServiceConst.OutputConnection);
            
            // Finds the output connection by event version, numeric UF and environment for the
            // NFeEvent processor type; the caller treats a null result as a missing connection.
            return outputConnectionService.FindNfeByCabUFAmbient(version, int.Parse(uf), tpAmb, ProcessorEnum.NFeEvent);
        }

        private bool IsDocumentAlreadyCancelled(NfeConnectionVO connection, string documentKey)
        {
            // Runs a synchronous situation consult for the key with the job's certificate and the
            // connection's UF.
            var consultXml = WSNFeManager.CallConsult(
                    connection,
                    _processor.TorrelioJob.CertName,
                    connection.uf,
                    HelperXml.CreateXmlConsult(connection, documentKey),
                    false
            );

            // The raw response is searched as text: it counts as cancelled only when it is
            // non-empty and contains a cStat element starting with 101 or 151. A null or empty
            // response returns false, so the event proceeds.
            return !string.IsNullOrEmpty(consultXml) && (consultXml.Contains("<cStat>101") || consultXml.Contains("<cStat>151"));
        }

        private void FinalizeAndIntegrate(
            ProcessorVO processor, 
            ProcessorEnum integrationProcessType, 
            int msgCode, 
            LogDocumentPendingStatusEnum newStatusLogDocument, 
            NewProcessStatus newStatusProcess)
        {
            // The message is written only for an existing log document (LogDocID > 0); the status
            // changes and the integration process are applied either way.
            if (processor.LogDocID > 0)
            {
                MessagesManager.InsertLogMessage(processor, MessageFactoryType.Central, StatusMessages.Erro, msgCode);
            }
            processor.LogDocumentService.SetDocumentStatus(processor.LogDocID, newStatusLogDocument);
            processor.ProcessService.SetProcessStatus(processor.ProcessID, newStatusProcess);
            
            // The integration process is created in NotProcessed status with the type the caller
            // chose, which is IntegrationEventRule35 in every call here.
            ERPManager.CreateIntegrationProcess(processor, integrationProcessType, NewProcessStatus.NotProcessed);
        }

        /// <summary>
        /// Takes no recovery action; Process itself re-queues database failures and rethrows the
        /// rest as EntryException.
        /// </summary>
        public void Recovery(Exception ex) { }

    }
}
