/*
 * Runs one queued entry-document process. It asks the SEFAZ consult service for the events of a
 * CTe document, or builds a fake reply, and records each new received event found in the reply.
 * Process limits how often a run may happen and re-enqueues itself when it is too early, on
 * database errors, on connection alerts and on tolerated returns. SearchEvent chooses the
 * connection, performs the consult and then re-enqueues, finalizes with error or passes each event
 * to EventAuthorized, which checks it and builds the event row, follow-up processes and messages.
 * Status, message, event and follow-up-process writes are appended to one list of DAO invocations
 * that SearchEvent hands to ProcessService.InvokeDAOMethods at the end; a few calls, such as the
 * registry-event AddProcess and the InsertLogMessage calls, write at once.
 */
using log4net;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.Services.Business.EntryDocuments;
using JalvaTec.eForms.Services.Business.EntryDocuments.EntryConsultAlert;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.LogDocument;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.Process;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Business.Statistics;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.Util;
using JalvaTec.eForms.VO;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using Oblato.Parser;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using JalvaTec.Services.Business.OutputConnection;

namespace JalvaTec.Services.Business.Processor.Impl
{
    /// <summary>
    /// One instance is built around one ProcessorVO and re-enqueues itself, so the fields below
    /// persist across its repeated runs and are partly reset by SearchEvent.
    /// </summary>
    public class EntryCTeOSEventSearchProcessor : AbstractProcessor, IProcessor
    {
        /// <summary>
        /// Resolved from the service factory when the instance is created; it is used only for the
        /// duplicate-event check in EventAuthorized.
        /// </summary>
        private IEventService _eventService = (IEventService)ServiceFactory.Instance.Factory.GetService(ServiceConst.EventsService);
        private ILog log = LogFactory.Instance.GetLogger(LogFactory.EntryEventsSearch);
        /// <summary>
        /// Cast of the base _processorVO, assigned at the start of every Process call; the other
        /// methods read the document key, XML, ids and counters from it, so they depend on Process
        /// having set it first.
        /// </summary>
        private EntryProcessorVO processor;
        /// <summary>
        /// Reply of the latest consult. SearchEvent replaces it on every run, and
        /// VerifyAndInsertSEFAZConsultAlert, EventAuthorized and FinalizeProcessWithError read its
        /// cStat, which is set to 999 locally when the consult fails.
        /// </summary>
        private RetConsult _retConsult = new RetConsult();
        private TorrelioEntryCTeOSJobVO _job;
        /// <summary>
        /// Reset to false at the start of SearchEvent and set by VerifyTagsXml when the XML held an
        /// AutoRecebimento tag; EventAuthorized then adds one extra log message for each registered
        /// event.
        /// </summary>
        private bool _autoRecebimento;
        /// <summary>
        /// Connection used for the consult; it is also the key for the alert manager and supplies
        /// NumberCstatTolerated, the limit on tolerated returns.
        /// </summary>
        private CteConnectionVO _connection = new CteConnectionVO();

        public EntryCTeOSEventSearchProcessor(ProcessorVO processorVO) : base(processorVO) { }

        /// <summary>
        /// Entry point for the process manager. A call that comes too soon only pauses and goes
        /// back to the end of the queue; otherwise the search runs, and a database error sends the
        /// process to the front of the queue.
        /// </summary>
        public void Process()
        {
            try
            {
                processor = (EntryProcessorVO)_processorVO;
                _job = (TorrelioEntryCTeOSJobVO)processor.TorrelioJob;

                if (AllowProcess())
                {
                    // Stamped before SearchEvent, even if the search then re-enqueues or fails, so
                    // the wait in AllowProcess counts from the latest attempt.
                    processor.LastExecution = DateTime.Now;
                    try
                    {
                        SearchEvent();
                    }
                    catch (JalvaTec.eForms.Core.DataBaseException)
                    {
                        // Database errors are rethrown unchanged so the outer handler can
                        // re-enqueue the process at the top instead of turning the error into an
                        // EntryException.
                        throw;
                    }
                    catch (Exception ex)
                    {
                        // Any other failure is wrapped in an EntryException, which this method
                        // does not catch; Recovery reacts only to that type, by setting the
                        // process status to Error.
                        string errorMsg = string.Format("Erro confirmando autorização para o documento {0}", processor.DocumentKey);

                        throw new EntryException(errorMsg, ex);
                    }
                }
                else
                {
                    // A 10 ms pause before the process goes back to the end of the queue to wait
                    // out the AllowProcess interval.
                    Thread.Sleep(10);
                    _job.ProcessManager.Enqueue(this);
                }

            }
            catch (JalvaTec.eForms.Core.DataBaseException ex)
            {
                // The exception is kept on ProcessorData and the process is put at the front of
                // the queue, so it is retried before the rest of the queue.
                ProcessorData.DBException = ex;
                _job.ProcessManager.EnqueueOnTop(this);
            }
        }

        /// <summary>
        /// Performs one consult and settles its outcome. The order matters: the connection is
        /// chosen first, then the reply is obtained (fake, real or a 999 placeholder), then
        /// tolerated returns, alerts and event registration are handled. Each path that reaches the
        /// end passes sameTransactionMethods to InvokeDAOMethods once; the early returns for alerts
        /// and missing replies leave before anything has been queued.
        /// </summary>
        private void SearchEvent()
        {

            // Reset on each run because the same instance is re-enqueued and VerifyTagsXml only
            // ever sets the flag to true.
            _autoRecebimento = false;

            // Collects the DAO invocations of this run; helper methods append to it, and it is
            // executed at the end, or at once on the ConnectionNotFoundException path.
            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();
            log.DebugFormat("Iniciando o processo de busca de evento para o documento {0} processID {1}", processor.DocumentKey, processor.ProcessID);

            // The AutoRecebimento and origem markers in the XML are handled only in a central
            // ambient.
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                VerifyTagsXml();

            MessagesManager.InsertLogMessage(this, Messages.mdfeEntryFetchdata);

            // A stored XML containing cteProc lets the version, environment and origin come from
            // the document itself; otherwise the connection configured on the process is used as
            // it is.
            if (!string.IsNullOrEmpty(processor.eXml) && processor.eXml.Contains("<cteProc"))
            {
                var xml = XDocument.Parse(processor.eXml);
                // The version comes from the versao attribute of infCte and tpAmb from the
                // document, replacing any earlier values on the processor.
                processor.versao = xml.FindElement("infCte").Attribute("versao").Value;
                processor.tpAmb = xml.FindElement("tpAmb").ValueOrDefault();

                // Two characters starting at index 3 of the key are taken as ufOrigem; for a key
                // like CTe35..., the three-character prefix is skipped and the result is 35.
                string ufOrigem = processor.DocumentKey.Substring(3, 2);

                _connection = WSEntryHelper.GetCTeOSConnection(processor, ufOrigem, false, processor.DocumentKey, log);
            }
            else
            {
                // The configured output connection is cast to CteConnectionVO, so a connection of
                // any other type makes this cast throw.
                _connection = (CteConnectionVO)OutputConnectionManager.Instance.GetOutputConnection(processor.ConnectionID);
            }

            // With DontValidateDocumentOnSefaz set and an XML present, the reply from
            // GetRetConsultFake replaces the web-service consult, and the alert checks in the else
            // branch are skipped.
            if (_job.XMLConfig.DontValidateDocumentOnSefaz && !string.IsNullOrEmpty(processor.eXml))
            {
                log.DebugFormat("O documento {0} não será validado na SEFAZ.", processor.DocumentKey);

                _retConsult = WSEntryHelper.GetRetConsultFake(processor, _connection);
            }
            else
            {
                try
                {
                    // If this connection and certificate are already in alert, no consult is
                    // attempted; the process goes to the end of the queue and returns before
                    // anything is queued.
                    if (CTeEntryConsultAlertManager.Instance.HaveConsultInAlert(_connection, processor.TorrelioJob.CertName))
                    {
                        log.Debug("A conexão de saída está indisponível, o processo voltará ao final da fila");
                        _job.ProcessManager.Enqueue(this);
                        return;
                    }

                    _retConsult = WSEntryHelper.GetRetConsultCTe(processor, log, false, _connection);

                    // The reply's namespaces are removed and corrected before the tag reads below,
                    // which use plain names such as procEventoCTe and cStat.
                    if (_retConsult != null && !string.IsNullOrEmpty(_retConsult.RetXml))
                        _retConsult.RetXml = HelperXml.FixProcXmlNamespaceError(_retConsult.RetXml.RemoveNamespaceFromXml());
                }
                catch (ConnectionNotFoundException)
                {
                    // A missing connection ends the process. The reply gets cStat 999, the error
                    // finalization is queued and executed at once, and the method returns without
                    // reaching the common InvokeDAOMethods call.
                    _retConsult = new RetConsult();
                    _retConsult.cStat = 999;
                    FinalizeProcessWithError(sameTransactionMethods);
                    processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                    return;
                }
                catch (SEFAZConsultException ex)
                {
                    log.DebugFormat("Webservice indisponível. Motivo: {0} ", ex.Message);

                    // An unavailable web service does not end the process here. cStat 999 is set
                    // and the flow goes on, so the alert check and the tolerated-error rules
                    // decide what happens next.
                    _retConsult = new RetConsult();
                    _retConsult.cStat = 999;
                }

                // A null reply from the consult means there is no result yet; the process is
                // re-enqueued and nothing is written.
                if (_retConsult == null)
                {
                    log.DebugFormat("O documento {0} ainda não foi processado pelo DocSearch e seu processo voltará ao final da fila.", processor.DocumentKey);
                    _job.ProcessManager.Enqueue(this);
                    return;
                }

                // If the reply is null or its cStat puts the connection in alert, the method has
                // already re-enqueued the process, and this run ends with nothing written.
                if (VerifyAndInsertSEFAZConsultAlert()) return;
            }

            // Tolerated returns are retried instead of being treated as a result.
            // HasToleratedReturn makes AllowProcess wait 60 minutes instead of 2, and
            // CountReprocessTolerated counts the attempts. With NumberCstatTolerated 3, the first
            // and second tolerated replies re-enqueue the process and the third finalizes it with
            // error.
            if (WSEntryHelper.ToleratedError(_retConsult.cStat, processor.DocumentKey.Contains("CTe")))
            {
                processor.HasToleratedReturn = true;
                processor.CountReprocessTolerated++;

                if (processor.CountReprocessTolerated == _connection.NumberCstatTolerated)
                {
                    log.DebugFormat("Processo {0} atingiu o limite de {1} tentativa para erro tolerado", processor.ProcessID, _connection.NumberCstatTolerated);
                    FinalizeProcessWithError(sameTransactionMethods);
                }
                else
                {
                    log.DebugFormat("Retorno tolerado, reenfileirando processo {0} para tentativa posterior", processor.ProcessID);
                    MessagesManager.InsertLogMessage(this, Messages.BusyWebService, StatusMessages.Warning);
                    // Nothing has been queued on this path, so the InvokeDAOMethods call at the
                    // end receives an empty list.
                    _job.ProcessManager.Enqueue(this);
                }
            }
            else
            {
                // authorized becomes true once any event in the reply is registered.
                // finalizedWithError keeps the Processed status from being queued after the Error
                // status for the same process.
                bool authorized = false;
                bool finalizedWithError = false;
                var xmlManipulation = new XmlManipulation();
                // The loop below reads the procEventoCTe elements of the reply and takes each
                // one's XML from XMLResult.
                xmlManipulation.ExecuteXMLReader(_retConsult.RetXml, "procEventoCTe", "procEventoCTe", true);

                while (xmlManipulation.Read())
                {
                    int cStat = Convert.ToInt16(xmlManipulation.TagSeek(xmlManipulation.XMLResult, "cStat"));

                    // Only events whose own cStat is EventReceived or EventCanceledOutOfDate go to
                    // EventAuthorized; other event statuses are passed over without a message.
                    if (cStat == (int)cStats.EventReceived || cStat == (int)cStats.EventCanceledOutOfDate)
                    {
                        if (EventAuthorized(xmlManipulation.XMLResult, sameTransactionMethods, cStat))
                            authorized = true;
                    }
                }

                if (!authorized)
                {
                    // When no event was registered, the cStat is read from the whole reply instead
                    // of one event, and an empty value is stored as 999.
                    string cStat = xmlManipulation.TagSeek(_retConsult.RetXml, "cStat");
                    _retConsult.cStat = string.IsNullOrEmpty(cStat) ? 999 : int.Parse(cStat);

                    // With IgnoreCstat217 on, a 217 or 731 reply and a stored XML, the stored XML
                    // itself is registered as the event using its own cStat. The result of that
                    // call is not checked, and the process still ends as Processed.
                    if (_job.XMLConfig.IgnoreCstat217 && cStat.IsEqualsAny("217", "731") && !string.IsNullOrEmpty(processor.eXml))
                    {
                        MessagesManager.AddLogMessage(this, Messages.EventsNotFoundInSefaz, StatusMessages.Informativo, sameTransactionMethods);
                        log.DebugFormat("Não foi possível encontrar eventos na SEFAZ para o documento {0}. Motivo: {1}. Será adicionado o procEvento sem as verificações.", processor.DocumentKey, MessageFactory.CTe200.GetMessage(_retConsult.cStat));
                        // The cStat on this path is read from the stored XML, not from the reply.
                        var cStatEvent = Convert.ToInt32(xmlManipulation.TagSeek(processor.eXml, "cStat"));
                        EventAuthorized(processor.eXml, sameTransactionMethods, cStatEvent);
                    }
                    else
                    {
                        // A reply of 100 with no registered event ends as Processed with only the
                        // informative message; any other code first finalizes the process with
                        // error.
                        if (!cStat.IsEqualsAny("100"))
                        {
                            FinalizeProcessWithError(sameTransactionMethods);
                            finalizedWithError = true;
                        }
                        MessagesManager.AddLogMessage(this, Messages.EventsNotAuthorized, StatusMessages.Informativo, sameTransactionMethods);
                    }
                }
                else
                {
                    // ProcessedEvent is added only once per log document, so later runs that
                    // register events do not add it again.
                    if (!processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.ProcessedEvent))
                        MessagesManager.AddLogStatus(_processorVO.ProcessID, _processorVO.LogDocID, LogDocumentStatusEnum.ProcessedEvent, sameTransactionMethods);
                }

                // Skipped after FinalizeProcessWithError, which has already queued the Error
                // status for this process.
                if (!finalizedWithError)
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processor.ProcessID, NewProcessStatus.Processed));
            }

            // Hands every invocation collected in this run to ProcessService in one call.
            processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
        }

        /// <summary>
        /// Acts on two markers found by plain text search in the stored XML; empty XML is left
        /// unchanged. An AutoRecebimento tag sets _autoRecebimento and is removed from the XML
        /// before later use. The text &lt;origem&gt;10 writes the ImportedDocument status and
        /// message at once, outside sameTransactionMethods.
        /// </summary>
        private void VerifyTagsXml()
        {
            if (string.IsNullOrEmpty(ProcessorData.eXml))
                return;
            if (ProcessorData.eXml.IndexOf("<AutoRecebimento") != -1)
            {
                _autoRecebimento = true;
                // Only an AutoRecebimento element that is a direct child of the root is removed,
                // while the flag is set whenever the text appears anywhere.
                var root = XDocument.Parse(ProcessorData.eXml);
                var tagAutoRecebimento = root.Root.Element("AutoRecebimento");
                tagAutoRecebimento?.Remove();

                // XDocument.ToString writes the XML back without any XML declaration.
                ProcessorData.eXml = root.ToString();
            }

            // A raw substring match on the text <origem>10; the XML is not parsed for this check.
            if (ProcessorData.eXml.IndexOf("<origem>10") != -1)
            {
                MessagesManager.InsertLogMessageAndStatus(ProcessorData.ProcessID, ProcessorData.LogDocID, LogDocumentStatusEnum.ImportedDocument, MessageFactoryType.PattanElement, StatusMessages.Informativo, 0, (int)Messages.eventoImportado, "Evento Importado");
            }
        }

        /// <summary>
        /// Public check run after a real consult. A null reply, or a cStat in the alert manager's
        /// CStatsToAlert list, clears RetConsultXml and puts the connection in alert, so later
        /// processes skip their consult at the HaveConsultInAlert check. It then re-enqueues this
        /// process and returns true, and the caller must stop. The null-conditional calls still
        /// return true when _job or its ProcessManager is unset.
        /// </summary>
        public bool VerifyAndInsertSEFAZConsultAlert()
        {
            if (_retConsult == null || _retConsult.cStat.IsIn(CTeEntryConsultAlertManager.Instance.CStatsToAlert.ToArray()))
            {
                log.Debug("A conexão de saída está indisponível, o processo voltará ao final da fila");
                processor.RetConsultXml = string.Empty;
                CTeEntryConsultAlertManager.Instance.AddConsultToAlert(processor, _connection);
                _job?.ProcessManager?.Enqueue(this);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Registers one event and returns true, or returns false before queuing anything when the
        /// event belongs to another key or is already recorded. The XML with namespaces is kept as
        /// xmlAutorizado for storage, and tags are read from a copy without namespaces. The
        /// auto-reprocess check runs before the duplicate test, so it also runs for events already
        /// recorded.
        /// </summary>
        private bool EventAuthorized(string xmlEvent, List<DAOMethodInvocationItem> sameTransactionMethods, int cStat)
        {
            var xmlAutorizado = xmlEvent;
            xmlEvent = xmlEvent.RemoveNamespaceFromXml();
            var xmlManipulation = new XmlManipulation();
            string eventId = xmlManipulation.TagSeekAttribute(xmlEvent, "infEvento", "Id");
            string chCTe = xmlManipulation.TagSeek(xmlEvent, "chCTe");
            string docKeyWithoutPrefix = processor.DocKeyWithoutPrefix;

            // The event's chCTe must equal the document key without its prefix; events for any
            // other key are skipped.
            if (chCTe != docKeyWithoutPrefix)
            {
                log.DebugFormat("O evento {0} não será processado pois a chave do evento difere da chave da nota. Chave do evento: {1} - Chave da nota {2}. ProcessID {3}", eventId, chCTe, docKeyWithoutPrefix, processor.ProcessID);
                return false;
            }

            string tpEvento = xmlManipulation.TagSeek(xmlEvent, "tpEvento");
            EventEnum eventType = EventsHelper.GetCTeEventTypeByTpEventoCode(tpEvento);
            short nSeqEvento = Convert.ToInt16(xmlManipulation.TagSeek(xmlEvent, "nSeqEvento"));
            bool cteTipo1 = false;

            // A cancellation replaces the processor's tpAmb and eXml with the event's values,
            // which InsertCancelStatistics and later code then read, and sets cteTipo1 for the
            // auto-reprocess check.
            if (tpEvento == "110111") // Cancelamento
            {
                processor.tpAmb = xmlManipulation.TagSeek(xmlEvent, "tpAmb");
                processor.eXml = xmlAutorizado;
                cteTipo1 = true;
            }

            HelperXml.VerifyProcessForAutoReprocess(processor.ProcessID, _retConsult.cStat, processor.LogDocID, cteTipo1, log, processor.TorrelioJob.kind);


            // Duplicate test on log document, event type and sequence number; a match counts as
            // not registered.
            if (_eventService.HasPendingOrReceivedEvent(_processorVO.LogDocID, eventType, nSeqEvento))
            {
                log.DebugFormat("O evento {0} não será processado pois já existe um evento com as mesmas caracteristicas na base de dados. ProcessID {1}", eventId, processor.ProcessID);

                return false;
            }

            // new process
            NewProcessVO processEvent = new NewProcessVO();
            processEvent.JobID = _job.id;
            processEvent.LogDocId = processor.LogDocID;
            processEvent.DocumentKey = processor.DocumentKey;
            processEvent.EventID = processEvent.EventID;
            processEvent.OriginalDocument = xmlAutorizado;
            processEvent.ProcessorType = ProcessorEnum.RegistryEvent;
            processEvent.Status = NewProcessStatus.Processed;
            // For tpEvento 110111 and nSeqEvento 1, the name is CTe, then the key without prefix,
            // then _110111_1_procEventoCTe.xml.
            processEvent.InputFileName = string.Format("CTe{0}_{1}_{2}_procEventoCTe.xml", processor.DocumentKey.RemoveDocumentKeyPrefix(), tpEvento, nSeqEvento);
            // This process row is added directly, not queued. Its ProcessDataID and ProcessID are
            // read afterwards for the event row, the follow-up processes and the log messages.
            processor.ProcessService.AddProcess(processEvent);

            EventsVO ev = new EventsVO();
            ev.TpEvento = Convert.ToInt16(eventType.GetHashCode());
            ev.NSeq = nSeqEvento;
            ev.NProt = Convert.ToInt64(xmlManipulation.TagSeek(xmlEvent, "nProt"));
            ev.EventDate = Convert.ToDateTime(xmlManipulation.TagSeek(xmlEvent, "dhEvento"));
            ev.LogDocid = _processorVO.LogDocID;
            ev.ProcessDataID = processEvent.ProcessDataID;
            ev.CStat = Convert.ToInt16(xmlManipulation.TagSeek(xmlEvent, "cStat"));
            ev.DHRegEvento = Convert.ToDateTime(xmlManipulation.TagSeek(xmlEvent, "dhRegEvento"));

            // The event row is only queued here; it is inserted when SearchEvent invokes the list.
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertEvent, ev));

            // For a cancellation, a cold authorization-send process still in WaitingConfirm is set
            // back to NotProcessed; an id above -1 is treated as found.
            if (eventType == EventEnum.CTeCanc)
            {
                long idProcess = processor.ProcessService.GetProcess(processor.LogDocID, ProcessorEnum.EntryColdNFeCteAuthSend);

                if (idProcess > -1)
                {
                    var process = processor.ProcessService.GetProcess(idProcess);
                    if (process != null && process.Status == NewProcessStatus.WaitingConfirm)
                    {
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, idProcess, NewProcessStatus.NotProcessed));
                        log.DebugFormat("Atualizando o status do processo e envio da autorização de uso para o cold do documento {0} para pendente. ProcessID: {1}", processor.DocumentKey, idProcess);
                    }
                }

                // The cancellation also passes through VerifyAndRemoveProcess and queues cancel
                // statistics, both in the same list.
                EntryValidateReceivedDocumentsManager.Instance.VerifyAndRemoveProcess(processor.LogDocID, sameTransactionMethods);

                InsertCancelStatistics(sameTransactionMethods);
            }

            // A positive CTeColdConnectionID adds a cold event-send process; zero or a negative
            // value skips it.
            if (_job.XMLConfig.CTeColdConnectionID > 0)
            {
                NewProcessVO coldProcess = new NewProcessVO();
                coldProcess.JobID = _job.id;
                coldProcess.LogDocId = processor.LogDocID;
                coldProcess.ProcessDataID = processEvent.ProcessDataID;
                coldProcess.DocumentKey = processor.DocumentKey;
                coldProcess.EventID = ev.EventID;
                coldProcess.ConnectionID = _job.XMLConfig.CTeColdConnectionID;
                coldProcess.ProcessorType = ProcessorEnum.EntryColdSendEvent;
                coldProcess.Status = NewProcessStatus.NotProcessed;

                log.DebugFormat("Inserindo processo de envio de evento para o Cold para o documento {0}", processor.DocumentKey);
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, coldProcess));
            }

            // Prepared for every event type, but queued only by the switch cases that add it.
            NewProcessVO integrateProcess = new NewProcessVO();
            integrateProcess.JobID = _job.id;
            integrateProcess.LogDocId = processor.LogDocID;
            integrateProcess.ProcessDataID = processEvent.ProcessDataID;
            integrateProcess.DocumentKey = processor.DocumentKey;
            integrateProcess.EventID = ev.EventID;
            integrateProcess.Status = NewProcessStatus.NotProcessed;
            log.DebugFormat("Inserindo processo de integração de evento para o documento {0}", processor.DocumentKey);

            // Each event type queues its own messages. Integration processes are added only when
            // the job has an Integration and a non-empty FileIntegration, except CTeInsuccess and
            // CTeCancelInsuccess, which always add one, and CTeCCe, which never does. Types not
            // listed go straight to the common steps after the switch.
            switch (eventType)
            {
                case EventEnum.CTeServiceDeliveryInDisagreement:
                    if (_job.Integration != null && !string.IsNullOrEmpty(_job.FileIntegration))
                    {
                        integrateProcess.ProcessorType = ProcessorEnum.EntryCTeIntegrationEvent;
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, integrateProcess));
                        log.DebugFormat("Inserindo processo de integração de evento para o documento {0}", processor.DocumentKey);
                    }
                    MessagesManager.AddLogMessage(processEvent.ProcessID, processor.LogDocID, MessageFactoryType.Processor, StatusMessages.Informativo, Messages.EventoCTeDesacordoAutorizado.GetHashCode(), sameTransactionMethods, null, MessageType.Email);
                    MessagesManager.AddLogMessage(processEvent.ProcessID, processor.LogDocID, MessageFactoryType.Processor, StatusMessages.Informativo, Messages.EntradaAutorizada.GetHashCode(), sameTransactionMethods, null, MessageType.Email);
                    // In a central ambient this case leaves out the cStat-based CTe message. The
                    // Multimodal, DeliveryReceipt, NotaTecnica, PrestadoEmbarcadorNaoInformado,
                    // OS, Insuccess and CancelInsuccess cases add it in every ambient.
                    if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        MessagesManager.AddLogMessage(this, MessageFactoryType.CTe, StatusMessages.Informativo, cStat, sameTransactionMethods, MessageType.Email, null);

                    break;
                case EventEnum.CTeCanc:

                    if (_job.Integration != null && !string.IsNullOrEmpty(_job.FileIntegration))
                    {
                        // Only the cancellation integration carries the processor's ConnectionID,
                        // and IntegrateCancelEventAsProcCanc chooses between the two integration
                        // processor types.
                        integrateProcess.ConnectionID = processor.ConnectionID;
                        integrateProcess.ProcessorType = _job.XMLConfig.IntegrateCancelEventAsProcCanc ? ProcessorEnum.EntryCTeIntegrationEventAsProcCanc : ProcessorEnum.EntryCTeIntegrationEvent;
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, integrateProcess));
                        log.DebugFormat("Inserindo processo de integração de evento para o documento {0}", processor.DocumentKey);
                    }
                    MessagesManager.AddLogMessage(processEvent.ProcessID, processor.LogDocID, MessageFactoryType.Processor, StatusMessages.Informativo, Messages.EventoCTeCanceladoAutorizado.GetHashCode(), sameTransactionMethods, null, MessageType.Email);
                    MessagesManager.AddLogMessage(processEvent.ProcessID, processor.LogDocID, MessageFactoryType.Processor, StatusMessages.Informativo, Messages.EntradaAutorizada.GetHashCode(), sameTransactionMethods, null, MessageType.Email);

                    if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        MessagesManager.AddLogMessage(this, MessageFactoryType.CTe, StatusMessages.Informativo, cStat, sameTransactionMethods, MessageType.Email, null);

                    // The cStat passed in decides the log status: EventCanceledOutOfDate gives
                    // EntryCancelledOutOfDate, and any other value gives EntryCancelled.
                    if (cStat == (int)cStats.EventCanceledOutOfDate)
                        MessagesManager.AddLogStatus(processEvent.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryCancelledOutOfDate, sameTransactionMethods);
                    else
                        MessagesManager.AddLogStatus(processEvent.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryCancelled, sameTransactionMethods);

                    break;
                case EventEnum.CTeMultimodal:

                    if (_job.Integration != null && !string.IsNullOrEmpty(_job.FileIntegration))
                    {
                        integrateProcess.ProcessorType = ProcessorEnum.EntryCTeIntegrationEvent;
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, integrateProcess));
                        log.DebugFormat("Inserindo processo de integração de evento para o documento {0}", processor.DocumentKey);
                    }

                    MessagesManager.AddLogMessage(processEvent.ProcessID, processor.LogDocID, MessageFactoryType.Processor, StatusMessages.Informativo, Messages.eventoRegistroMultimodalAutorizado.GetHashCode(), sameTransactionMethods, null, MessageType.Email);
                    MessagesManager.AddLogMessage(processEvent.ProcessID, processor.LogDocID, MessageFactoryType.Processor, StatusMessages.Informativo, Messages.EntradaAutorizada.GetHashCode(), sameTransactionMethods, null, MessageType.Email);
                    MessagesManager.AddLogMessage(this, MessageFactoryType.CTe, StatusMessages.Informativo, cStat, sameTransactionMethods, MessageType.Email, null);
                    break;
                case EventEnum.CTeDeliveryReceipt:
                    if (_job.Integration != null && !string.IsNullOrEmpty(_job.FileIntegration))
                    {
                        integrateProcess.ProcessorType = ProcessorEnum.EntryCTeIntegrationEvent;
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, integrateProcess));
                        log.DebugFormat("Inserindo processo de integração de evento para o documento {0}", processor.DocumentKey);
                    }
                    MessagesManager.AddLogMessage(processEvent.ProcessID, processor.LogDocID, MessageFactoryType.Processor, StatusMessages.Informativo, Messages.eventoEntregaAutorizado.GetHashCode(), sameTransactionMethods, null, MessageType.Email);
                    MessagesManager.AddLogMessage(processEvent.ProcessID, processor.LogDocID, MessageFactoryType.Processor, StatusMessages.Informativo, Messages.EntradaAutorizada.GetHashCode(), sameTransactionMethods, null, MessageType.Email);
                    MessagesManager.AddLogMessage(this, MessageFactoryType.CTe, StatusMessages.Informativo, cStat, sameTransactionMethods, MessageType.Email, null);
                    // This case, like NotaTecnica, PrestadoEmbarcadorNaoInformado, OS, Insuccess
                    // and CancelInsuccess, also adds ProcessedEvent for the log document.
                    MessagesManager.AddLogStatus(processEvent.ProcessID, processor.LogDocID, LogDocumentStatusEnum.ProcessedEvent, sameTransactionMethods);

                    break;
                case EventEnum.DisponibilizacaoNotaTecnicaCTe:
                    if (_job.Integration != null && !string.IsNullOrEmpty(_job.FileIntegration))
                    {
                        integrateProcess.ProcessorType = ProcessorEnum.EntryCTeIntegrationEvent;
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, integrateProcess));
                        log.DebugFormat("Inserindo processo de integração de evento para o documento {0}", processor.DocumentKey);
                    }
                    MessagesManager.AddLogMessage(processEvent.ProcessID, processor.LogDocID, MessageFactoryType.Processor, StatusMessages.Informativo, Messages.eventoNotaTecnicaAutorizado.GetHashCode(), sameTransactionMethods, null, MessageType.Email);
                    MessagesManager.AddLogMessage(processEvent.ProcessID, processor.LogDocID, MessageFactoryType.Processor, StatusMessages.Informativo, Messages.EntradaAutorizada.GetHashCode(), sameTransactionMethods, null, MessageType.Email);
                    MessagesManager.AddLogMessage(this, MessageFactoryType.CTe, StatusMessages.Informativo, cStat, sameTransactionMethods, MessageType.Email, null);
                    MessagesManager.AddLogStatus(processEvent.ProcessID, processor.LogDocID, LogDocumentStatusEnum.ProcessedEvent, sameTransactionMethods);
                    break;

                case EventEnum.CTeGTV:
                    if (_job.Integration != null && !string.IsNullOrEmpty(_job.FileIntegration))
                    {
                        integrateProcess.ProcessorType = ProcessorEnum.EntryCTeIntegrationEvent;
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, integrateProcess));
                        log.DebugFormat("Inserindo processo de integração de evento para o documento {0}", processor.DocumentKey);
                    }
                    MessagesManager.AddLogMessage(processEvent.ProcessID, processor.LogDocID, MessageFactoryType.Processor, StatusMessages.Informativo, Messages.eventoGVTAutorizado.GetHashCode(), sameTransactionMethods, null, MessageType.Email);
                    MessagesManager.AddLogMessage(processEvent.ProcessID, processor.LogDocID, MessageFactoryType.Processor, StatusMessages.Informativo, Messages.EntradaAutorizada.GetHashCode(), sameTransactionMethods, null, MessageType.Email);
                    if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        MessagesManager.AddLogMessage(this, MessageFactoryType.CTe, StatusMessages.Informativo, cStat, sameTransactionMethods, MessageType.Email, null);
                    break;

                case EventEnum.CTeAuthorizedMDFe:
                    if (_job.Integration != null && !string.IsNullOrEmpty(_job.FileIntegration))
                    {
                        integrateProcess.ProcessorType = ProcessorEnum.EntryCTeIntegrationEvent;
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, integrateProcess));
                        log.DebugFormat("Inserindo processo de integração de evento para o documento {0}", processor.DocumentKey);
                    }
                    MessagesManager.AddLogMessage(processEvent.ProcessID, processor.LogDocID, MessageFactoryType.Processor, StatusMessages.Informativo, Messages.eventoMDFeAutorizado.GetHashCode(), sameTransactionMethods, null, MessageType.Email);
                    MessagesManager.AddLogMessage(processEvent.ProcessID, processor.LogDocID, MessageFactoryType.Processor, StatusMessages.Informativo, Messages.EntradaAutorizada.GetHashCode(), sameTransactionMethods, null, MessageType.Email);
                    if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        MessagesManager.AddLogMessage(this, MessageFactoryType.CTe, StatusMessages.Informativo, cStat, sameTransactionMethods, MessageType.Email, null);
                    break;

                case EventEnum.CTeCCe:
                    MessagesManager.AddLogMessage(processEvent.ProcessID, processor.LogDocID, MessageFactoryType.Processor, StatusMessages.Informativo, Messages.eventoCartaCorrecaoAutorizado.GetHashCode(), sameTransactionMethods, null, MessageType.Email);
                    MessagesManager.AddLogMessage(processEvent.ProcessID, processor.LogDocID, MessageFactoryType.Processor, StatusMessages.Informativo, Messages.EntradaAutorizada.GetHashCode(), sameTransactionMethods, null, MessageType.Email);
                    if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        MessagesManager.AddLogMessage(this, MessageFactoryType.CTe, StatusMessages.Informativo, cStat, sameTransactionMethods, MessageType.Email, null);
                    break;

                case EventEnum.CTePrestadoEmbarcadorNaoInformado:
                    if (_job.Integration != null && !string.IsNullOrEmpty(_job.FileIntegration))
                    {
                        integrateProcess.ProcessorType = ProcessorEnum.EntryCTeIntegrationEvent;
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, integrateProcess));
                        log.DebugFormat("Inserindo processo de integração de evento para o documento {0}", processor.DocumentKey);
                    }
                    MessagesManager.AddLogMessage(processEvent.ProcessID, processor.LogDocID, MessageFactoryType.Processor, StatusMessages.Informativo, Messages.eventoDadosInsuficientes.GetHashCode(), sameTransactionMethods, null, MessageType.Email);
                    MessagesManager.AddLogMessage(processEvent.ProcessID, processor.LogDocID, MessageFactoryType.Processor, StatusMessages.Informativo, Messages.EntradaAutorizada.GetHashCode(), sameTransactionMethods, null, MessageType.Email);
                    MessagesManager.AddLogMessage(this, MessageFactoryType.CTe, StatusMessages.Informativo, cStat, sameTransactionMethods, MessageType.Email, null);
                    MessagesManager.AddLogStatus(processEvent.ProcessID, processor.LogDocID, LogDocumentStatusEnum.ProcessedEvent, sameTransactionMethods);

                    break;


                case EventEnum.CTeOS:
                    if (_job.Integration != null && !string.IsNullOrEmpty(_job.FileIntegration))
                    {
                        integrateProcess.ProcessorType = ProcessorEnum.EntryCTeIntegrationEvent;
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, integrateProcess));
                        log.DebugFormat("Inserindo processo de integração de evento para o documento {0}", processor.DocumentKey);
                    }
                    MessagesManager.AddLogMessage(processEvent.ProcessID, processor.LogDocID, MessageFactoryType.Processor, StatusMessages.Informativo, Messages.eventoPrestacaoDesacordoOSAutorizado.GetHashCode(), sameTransactionMethods, null, MessageType.Email);
                    MessagesManager.AddLogMessage(processEvent.ProcessID, processor.LogDocID, MessageFactoryType.Processor, StatusMessages.Informativo, Messages.EntradaAutorizada.GetHashCode(), sameTransactionMethods, null, MessageType.Email);
                    MessagesManager.AddLogMessage(this, MessageFactoryType.CTe, StatusMessages.Informativo, cStat, sameTransactionMethods, MessageType.Email, null);
                    MessagesManager.AddLogStatus(processEvent.ProcessID, processor.LogDocID, LogDocumentStatusEnum.ProcessedEvent, sameTransactionMethods);
                    break;

                case EventEnum.CTeInsuccess:
                    // No Integration or FileIntegration check here: this case always queues an
                    // integration process.
                    integrateProcess.ProcessorType = ProcessorEnum.EntryCTeIntegrationEvent;
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, integrateProcess));
                    MessagesManager.AddLogMessage(processEvent.ProcessID, processor.LogDocID, MessageFactoryType.Processor, StatusMessages.Informativo, Messages.eventoInsucessoEntregaAutorizado.GetHashCode(), sameTransactionMethods, null, MessageType.Email);
                    MessagesManager.AddLogMessage(processEvent.ProcessID, processor.LogDocID, MessageFactoryType.Processor, StatusMessages.Informativo, Messages.EntradaAutorizada.GetHashCode(), sameTransactionMethods, null, MessageType.Email);
                    MessagesManager.AddLogMessage(this, MessageFactoryType.CTe, StatusMessages.Informativo, cStat, sameTransactionMethods, MessageType.Email, null);
                    MessagesManager.AddLogStatus(processEvent.ProcessID, processor.LogDocID, LogDocumentStatusEnum.ProcessedEvent, sameTransactionMethods);
                    break;

                case EventEnum.CTeCancelInsuccess:
                    integrateProcess.ProcessorType = ProcessorEnum.EntryCTeIntegrationEvent;
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, integrateProcess));
                    MessagesManager.AddLogMessage(processEvent.ProcessID, processor.LogDocID, MessageFactoryType.Processor, StatusMessages.Informativo, Messages.eventoCancelamentoInsucessoEntregaAutorizado.GetHashCode(), sameTransactionMethods, null, MessageType.Email);
                    MessagesManager.AddLogMessage(processEvent.ProcessID, processor.LogDocID, MessageFactoryType.Processor, StatusMessages.Informativo, Messages.EntradaAutorizada.GetHashCode(), sameTransactionMethods, null, MessageType.Email);
                    MessagesManager.AddLogMessage(this, MessageFactoryType.CTe, StatusMessages.Informativo, cStat, sameTransactionMethods, MessageType.Email, null);
                    MessagesManager.AddLogStatus(processEvent.ProcessID, processor.LogDocID, LogDocumentStatusEnum.ProcessedEvent, sameTransactionMethods);
                    break;

                default:
                    break;
            }

            // Set by VerifyTagsXml earlier in this run; adds one more e-mail-type message for the
            // registered event.
            if (_autoRecebimento) MessagesManager.AddLogMessage(processEvent.ProcessID, processor.LogDocID, MessageFactoryType.Processor, StatusMessages.Informativo, Messages.AutorizadoOperacaoNaoRealizada.GetHashCode(), sameTransactionMethods, null, MessageType.Email);

            // Added for every registered event, whatever its type.
            MessagesManager.AddLogStatus(processEvent.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EventAuthorized, sameTransactionMethods);

            // Notification is considered only when an e-mail account id is configured. Each
            // notification maps to CTeCanc when its EventType contains Cancelamento, and to
            // CTeServiceDeliveryInDisagreement otherwise, so only those two types can match.
            // Several matches still add a single EmailEventNotify process.
            if (_job.XMLConfig.EventsNotificationsEmailAccountId > 0)
            {
                bool isContainsEvent = false;
                foreach (Notifications item in _job.XMLConfig.EventsNotifications.notifications)
                {
                    EventEnum idEvent = item.EventType.IndexOf("Cancelamento") != -1 ? EventEnum.CTeCanc : EventEnum.CTeServiceDeliveryInDisagreement;
                    if (eventType == idEvent)
                    {
                        isContainsEvent = true;
                    }
                }

                if (isContainsEvent)
                {
                    NewProcessVO notify = new NewProcessVO();
                    notify.JobID = _job.id;
                    notify.LogDocId = processor.LogDocID;
                    notify.ProcessDataID = processEvent.ProcessDataID;
                    notify.DocumentKey = processor.DocumentKey;
                    notify.EventID = ev.EventID;
                    notify.ProcessorType = ProcessorEnum.EmailEventNotify;
                    notify.Status = NewProcessStatus.NotProcessed;

                    log.DebugFormat("Inserindo processo de envio de notificação de evento por email para o documento {0}", processor.DocumentKey);
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, notify));
                }
            }


            return true;
        }

        /// <summary>
        /// Queues cancel statistics for the document. An empty eXml is first loaded from the stored
        /// process document, and tpAmb goes through int.Parse, which throws on an empty or
        /// non-numeric value.
        /// </summary>
        private void InsertCancelStatistics(List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            if (string.IsNullOrEmpty(processor.eXml))
                processor.eXml = processor.ProcessService.GetProcess(processor.ProcessID).Document;

            log.DebugFormat("Inserindo estatísticas para o documento {0}", processor.DocumentKey);
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertStatisticsCancelStatus, processor.eXml, processor.DocumentKey, false, StatisticsDocumentType.Entrada, _job, processor.LogDocID, int.Parse(processor.tpAmb)));
        }

        /// <summary>
        /// Queues the rejection outcome for the current _retConsult.cStat: the rejection message
        /// and RejectedEvent status, an optional ERP reject process, a Rejected statistics item and
        /// the Error process status. Callers use finalizedWithError or an early return so that
        /// Processed is not queued as well.
        /// </summary>
        private void FinalizeProcessWithError(List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            // cStat 90 is reported as 999 in every message, statistic and rejection XML below.
            if (_retConsult.cStat == 90)
                _retConsult.cStat = 999;

            // For 217 and 731 the immediate RejectedSEFAZConsult message is skipped, but the
            // queued RejectedEvent status and message are still added.
            if (!_retConsult.cStat.IsEqualsAny(217, 731)) MessagesManager.InsertLogMessage(this, Messages.RejectedSEFAZConsult, StatusMessages.Erro);
            MessagesManager.AddLogMessageAndStatus(this, LogDocumentStatusEnum.RejectedEvent, MessageFactoryType.PattanElement, StatusMessages.Erro, _retConsult.cStat, sameTransactionMethods);
            
            // Built once and used both for the reject integration process and for the statistics
            // item.
            var rejectionXml = HelperXml.GetEntryDocumentRejectionXml(processor.InputFileName, processor.DocumentKey, _retConsult.cStat, MessageFactory.CTe.GetMessage(_retConsult.cStat));

            // A reject integration process is created only for jobs with UseErrorIntegration. The
            // job must be a TorrelioEntryJobVO, or the cast throws.
            if (((TorrelioEntryJobVO)processor.TorrelioJob).UseErrorIntegration)
            {
                CreateIntegrationRejectProcess(rejectionXml, sameTransactionMethods);
            }
            // Convert.ToInt32 returns 0 for a null tpAmb and throws on non-numeric text.
            StatisticsItemVO itemStaticis = new StatisticsItemVO(rejectionXml, processor.DocumentKey, StatisticsStatus.Rejected, false, StatisticsDocumentType.Entrada, processor.TorrelioJob, Convert.ToInt32(processor.tpAmb), -1);
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateStatisticsItem, itemStaticis));
            log.DebugFormat("Finalizando processo {0} com erro", processor.ProcessID);
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processor.ProcessID, NewProcessStatus.Error));

            // Consulta Cancelamento CTe Tipo1
            XmlManipulation xmlManipulation = new XmlManipulation();
            // When the stored XML holds tpEvento 110111, the auto-reprocess check runs with
            // cteTipo1 set, as EventAuthorized does for cancellations.
            string tpEvento = xmlManipulation.TagSeek(processor.eXml.RemoveNamespaceFromXml(), "tpEvento");
            if (tpEvento == "110111") HelperXml.VerifyProcessForAutoReprocess(processor.ProcessID, _retConsult.cStat, processor.LogDocID, true, log, processor.TorrelioJob.kind);
        }

        /// <summary>
        /// Queues a process for the EntryERPIntegrationReject processor that carries the rejection
        /// XML as its document, under the same job, log document and input file name.
        /// </summary>
        private void CreateIntegrationRejectProcess(string rejectXML, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            NewProcessVO newProcess = new NewProcessVO();
            newProcess.Document = rejectXML;
            newProcess.InputFileName = processor.InputFileName;
            newProcess.JobID = processor.TorrelioJob.id;
            newProcess.LogDocId = processor.LogDocID;
            newProcess.ProcessorType = ProcessorEnum.EntryERPIntegrationReject;
            newProcess.Status = NewProcessStatus.NotProcessed;

            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, newProcess));
        }

        /// <summary>
        /// Limits runs by the time since LastExecution: 60 minutes after a tolerated return, 2
        /// minutes otherwise. For example, 90 seconds after the last run TotalMinutes is 1.5, so
        /// both kinds of process wait. A LastExecution in the future gives a negative span and also
        /// returns false.
        /// </summary>
        private bool AllowProcess()
        {
            TimeSpan timeSpan = DateTime.Now.Subtract(processor.LastExecution);

            if (processor.HasToleratedReturn)
            {
                if (timeSpan.TotalMinutes >= 60) return true;
            }
            else
            {
                if (timeSpan.TotalMinutes >= 2) return true;
            }

            return false;
        }

        /// <summary>
        /// Reacts only to EntryException, the wrapper thrown by Process, and ignores every other
        /// type. It writes the Error status directly instead of through the DAO list, and a failure
        /// there is logged to the integration log and not rethrown.
        /// </summary>
        public void Recovery(Exception ex)
        {
            if (ex is EntryException)
            {
                // This cast is used only for the log message; the status update goes through the
                // processor field set in Process.
                EntryProcessorVO entryProcessor = (EntryProcessorVO)this._processorVO;
                try
                {
                    processor.ProcessService.SetProcessStatus(processor.ProcessID, NewProcessStatus.Error);
                }
                catch (Exception innerEx)
                {
                    ILog logger = LogFactory.Instance.GetLogger(LogFactory.IntegrationLog);

                    string msg = string.Format("Erro no processo de recuperação do processo: {0} - documento: {1}", entryProcessor.ProcessID, entryProcessor.InputFileName);

                    logger.Error(msg, innerEx);
                }
            }
        }

        /// <summary>
        /// Fixed name of this processor.
        /// </summary>
        public string Name
        {
            get { return "EntryEventSearch"; }
        }
    }
}
