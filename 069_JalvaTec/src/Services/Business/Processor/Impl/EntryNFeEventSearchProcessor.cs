/*
 * Queries the tax authority service (SEFAZ in the logs) for the events registered against an
 * incoming NF-e, records each event it accepts, and queues follow-up processes for it. Process
 * runs a search only after enough time has passed since the last run. SearchEvent then picks a
 * connection and consults the service, and either re-enqueues the processor, finalizes it with an
 * error, or hands each returned event to EventAuthorized. Most database changes of a run are
 * collected in one list of DAO invocations, which the exit paths that end the run apply in a
 * single InvokeDAOMethods call. MessagesManager Insert calls and the AddProcess call for the event
 * record act at once, outside that list. The same instance is enqueued again and again, so
 * counters on the processor data and the _retConsult field carry state from one run to the next.
 */
using log4net;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.PowerBI.Enum;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.Services.Business.ColdUpdateReport;
using JalvaTec.eForms.Services.Business.EntryDocuments;
using JalvaTec.eForms.Services.Business.EntryDocuments.EntryConsultAlert;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.PowerBI;
using JalvaTec.eForms.Services.Business.PowerBI.NFe;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Business.Statistics;
using JalvaTec.eForms.Services.ConciliacaoFiscalFinanceira;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Util;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Manager;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using Oblato.Parser;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Linq;

namespace JalvaTec.Services.Business.Processor.Impl
{
    /// <summary>
    /// A queued processor. The queue calls Process, and Recovery handles the EntryException that
    /// Process throws. When the processor is not finished, it puts itself back on its job's
    /// ProcessManager, either at the end of the queue or, after a database error, at the top.
    /// </summary>
    public class EntryNFeEventSearchProcessor : AbstractProcessor, IProcessor
    {
        /// <summary>
        /// Typed view of the inherited _processorVO, assigned at the start of every Process call.
        /// SearchEvent, EventAuthorized, the helpers and Recovery all read it, so they rely on
        /// Process having run at least once on this instance.
        /// </summary>
        private EntryProcessorVO processor;
        /// <summary>
        /// The job that owns this processor. Its ProcessManager is the queue used for every
        /// re-enqueue. Its XMLConfig holds the switches read throughout: skipping validation,
        /// ignoring 217, the cold connection, notifications and analytics.
        /// </summary>
        private TorrelioEntryNFeJobVO _job;
        /// <summary>
        /// Set by VerifyTagsXml when the input XML carried an AutoRecebimento element. SearchEvent
        /// resets it at the start of each run, so one run's flag does not leak into the next.
        /// EventAuthorized reads it to add one extra log message for each event it records.
        /// </summary>
        private bool _autoRecebimento;
        private IEventService _eventService = (IEventService)ServiceFactory.Instance.Factory.GetService(ServiceConst.EventsService);
        private readonly ILog log = LogFactory.Instance.GetLogger(LogFactory.EntryEventsSearch);
        /// <summary>
        /// Result of the last consult. Because it is a field, it survives re-enqueues: a run whose
        /// consult returned null leaves it null for the next run. That is why the alert-limit
        /// branch checks for null before it finalizes. FinalizeProcessWithError reads its cStat.
        /// </summary>
        private RetConsult _retConsult = new RetConsult();
        /// <summary>
        /// Output connection chosen for the current run. It is passed to the alert manager, so
        /// alerts are tracked per connection, and its NumberCstatTolerated sets how many tolerated
        /// returns end the process.
        /// </summary>
        private NfeConnectionVO _connection = new NfeConnectionVO();

        /// <summary>
        /// Used only when the global cold setting asks for update reports; it then records an
        /// ERP-integration entry for each event recorded.
        /// </summary>
        protected IColdUpdateReportManagerService _coldUpdateManagerService = (IColdUpdateReportManagerService)ConnectorServiceFactory.Instance.GetService(ServiceConst.MonitorColdUpdateReportService);
        /// <summary>
        /// Only stores the processor data in the base class; the typed fields are filled later, by
        /// Process.
        /// </summary>
        public EntryNFeEventSearchProcessor(ProcessorVO processorVO) : base(processorVO) { }

        /// <summary>
        /// Entry point called by the queue. SearchEvent runs only when AllowProcess reports that
        /// enough time has passed; otherwise the processor goes back to the end of the queue. A
        /// DataBaseException from any step lands in the outer catch, is stored on ProcessorData,
        /// and sends the processor to the top of the queue. Any other failure inside SearchEvent
        /// leaves Process as an EntryException carrying the document key, which is the exception
        /// type Recovery acts on.
        /// </summary>
        public void Process()
        {
            try
            {
                // A failed cast here is outside the inner try and is not a DataBaseException, so
                // the InvalidCastException leaves Process unwrapped.
                processor = (EntryProcessorVO)this._processorVO;
                _job = (TorrelioEntryNFeJobVO)processor.TorrelioJob;

                if (AllowProcess())
                {
                    // Stamped before the search, so that after any re-enqueue the next
                    // AllowProcess check measures from this run. The next run then comes at least
                    // 2 minutes later, or 60 minutes once a tolerated return has been seen.
                    processor.LastExecution = DateTime.Now;
                    try
                    {
                        // Everything SearchEvent throws passes through the two handlers below:
                        // database errors keep their type, and all other errors are wrapped.
                        SearchEvent();
                    }
                    catch (DataBaseException)
                    {
                        // Rethrown unchanged, so the outer handler treats it as retryable instead
                        // of wrapping it as a processing error.
                        throw;
                    }
                    catch (Exception ex)
                    {
                        string errorMessage = string.Format("Erro confirmando autorização para o documento {0}", processor.DocumentKey);
                        // The original exception is kept as the inner exception, and the message
                        // names the document key for the logs.
                        throw new EntryException(errorMessage, ex);
                    }
                }
                else
                {
                    //Caso o sistema ainda não tenha chegado até o da chave de 2 minutos entra no else e demora 10 milissegundos
                    //antes de voltar para o enqueue. O milissegundos foi para garantir que outros process não sejam prejudicados
                    //pois esse precisa estar sempre no fim da fila do Netuno para satisfazer o if de cima.
                    Thread.Sleep(10);
                    // LastExecution is not touched on this path, so the processor keeps cycling
                    // through the queue, about every 10 ms of its own turn, until the wait in
                    // AllowProcess has passed.
                    _job.ProcessManager.Enqueue(this);
                }
            }
            catch (DataBaseException ex)
            {
                // The exception is kept on the processor data, and EnqueueOnTop puts the processor
                // at the head of the queue rather than the end, so it is retried before other
                // waiting work.
                ProcessorData.DBException = ex;
                _job.ProcessManager.EnqueueOnTop(this);
            }
        }

        /// <summary>
        /// Runs one consult for the document and settles the run. It re-enqueues while the
        /// connection is in alert (up to the tenth time), when the consult returns null, when the
        /// status is on the alert list, and after a tolerated status below the limit. It finalizes
        /// with an error on a missing connection, on the tenth alert run, on reaching the tolerated
        /// limit, and when no event was accepted and the status is not "100". The alert re-enqueue,
        /// the null-result path and the alert-list path return without invoking the DAO list.
        /// </summary>
        private void SearchEvent()
        {
            _autoRecebimento = false;
            // Collects the deferred database changes of this run, including those added by
            // EventAuthorized and FinalizeProcessWithError, so that one InvokeDAOMethods call
            // applies them together.
            List<DAOMethodInvocationItem> sameTransactionDAOMethods = new List<DAOMethodInvocationItem>();
            log.DebugFormat("Iniciando o processo de busca de evento para o documento {0} processID {1}", processor.DocumentKey, processor.ProcessID);

            // In a central environment the input XML is normalized first. A document that has no
            // log document yet (LogDocID below 1) is also handed to EventsHelper before the
            // consult.
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                VerifyTagsXml();

                // LogDocID is read after VerifyTagsXml, which may already have written a status
                // for it.
                if (ProcessorData.LogDocID < 1)
                    EventsHelper.ProcessEventWithoutAutorizationInBase(ProcessorData, ProcessorData.DocumentKey, _processorVO.TorrelioJob.id, log);
            }

            // Both counters are zero only on a first attempt, so the start message is written once
            // and not again after re-enqueues caused by alerts or tolerated returns.
            if (processor.CountReprocessConsultInAlert == 0 && processor.CountReprocessTolerated == 0)
                MessagesManager.InsertLogMessage(this, Messages.EVENTO_PROCESS_START, StatusMessages.Sucesso);


            // When the input already is a full nfeProc, the connection is derived from the XML
            // itself: the versao attribute of infNFe, the tpAmb element, and the two characters
            // after the key's three-character prefix. For a key "NFe35…", Substring(3, 2) gives
            // "35", and int.Parse turns it into the UF argument 35. Otherwise the output
            // connection configured on the processor is used.
            if (!string.IsNullOrEmpty(processor.eXml) && processor.eXml.Contains("<nfeProc"))
            {
                var doc = XDocument.Parse(processor.eXml);
                processor.versao = doc.FindElement("infNFe").Attribute("versao").Value;
                processor.tpAmb = doc.FindElement("tpAmb").ValueOrDefault();

                string uf = processor.DocumentKey.Substring(3, 2);

                // Both int.Parse calls throw on non-numeric text. Such a failure reaches Process
                // as an ordinary exception and is wrapped as an EntryException.
                _connection = WSEntryHelper.GetNFeConnection(processor.tpEmis, processor.versao, int.Parse(uf), int.Parse(processor.tpAmb), processor, processor.DocumentKey, log);
            }
            else
                _connection = (NfeConnectionVO)OutputConnectionManager.Instance.GetOutputConnection(processor.ConnectionID);

            // With validation switched off and an input XML present, GetRetConsultFake builds the
            // result from the processor and its connection. This skips the whole else branch,
            // including alert handling and the consult exceptions. The result still goes through
            // the tolerated-status check and the event parsing below.
            if (_job.XMLConfig.DontValidateDocumentOnSefaz && !string.IsNullOrEmpty(processor.eXml))
            {
                log.DebugFormat("O documento {0} não será validado na SEFAZ.", processor.DocumentKey);
                _retConsult = WSEntryHelper.GetRetConsultFake(processor, _connection);
            }
            else
            {
                try
                {
                    // When the alert manager already holds this connection and certificate, no
                    // consult is made. CountReprocessConsultInAlert rises on every such run: runs
                    // 1 to 9 re-enqueue at the end of the queue, and the tenth finalizes with an
                    // error.
                    if (NFeEntryConsultAlertManager.Instance.HaveConsultInAlert(_connection, _processorVO.TorrelioJob.CertName))
                    {
                        log.Debug("A conexão de saída está indisponível, o processo voltará ao final da fila");
                        // The counter lives on the processor data, so it accumulates across
                        // re-enqueues and is never reset in this method.
                        processor.CountReprocessConsultInAlert++;

                        if (processor.CountReprocessConsultInAlert < 10)
                        {
                            _job.ProcessManager.Enqueue(this);
                        }
                        else
                        {
                            // _retConsult can be null here when an earlier run of this instance
                            // got null from the consult. A result with cStat 999 is then created,
                            // so FinalizeProcessWithError has a status to report. A non-null value
                            // keeps the cStat of the previous run.
                            if (_retConsult == null)
                            {
                                _retConsult = new RetConsult();
                                _retConsult.cStat = 999;
                            }
                            log.DebugFormat("Processo {0} atingiu o limite de 10 tentativa para saída indisponível", processor.ProcessID);
                            FinalizeProcessWithError(sameTransactionDAOMethods);
                            // FinalizeProcessWithError only queues its changes, so the list must
                            // be invoked here, before the return.
                            processor.ProcessService.InvokeDAOMethods(sameTransactionDAOMethods);
                        }

                        return;
                    }

                    // The helper performs the consult. A null result is possible and is handled
                    // below, after the exception handlers.
                    _retConsult = WSEntryHelper.GetRetConsultWithSVRSFallback(processor, log, _connection);

                    // The response is cleaned by RemoveTagNamespace and FixProcXmlNamespaceError
                    // before the TagSeek calls and the procEventoNFe reader below look for plain
                    // tag names.
                    if (_retConsult != null && !string.IsNullOrEmpty(_retConsult.RetXml))
                        _retConsult.RetXml = HelperXml.FixProcXmlNamespaceError(uUtil.RemoveTagNamespace(_retConsult.RetXml));
                }
                catch (ConnectionNotFoundException)
                {
                    // A missing connection is final: the process is rejected at once with cStat
                    // 999 instead of being re-enqueued.
                    _retConsult = new RetConsult();
                    _retConsult.cStat = 999;
                    FinalizeProcessWithError(sameTransactionDAOMethods);
                    processor.ProcessService.InvokeDAOMethods(sameTransactionDAOMethods);
                    return;
                }
                catch (SEFAZConsultException ex)
                {
                    // An unavailable web service is not final here. cStat 999 is set and the run
                    // goes on, so the alert list, the tolerated check and the parsing below decide
                    // what happens.
                    log.DebugFormat("Webservice indisponível. Motivo: {0} ", ex.Message);
                    _retConsult = new RetConsult();
                    _retConsult.cStat = 999;
                }

                // A null result re-enqueues without raising any counter, and _retConsult stays
                // null for the next run. According to the log message, it means DocSearch has not
                // handled the document yet.
                if (_retConsult == null)
                {
                    log.DebugFormat("O documento {0} ainda não foi processado pelo DocSearch e seu processo voltará ao final da fila.", processor.DocumentKey);
                    _job.ProcessManager.Enqueue(this);
                    return;
                }

                // A status on the alert list puts the connection into alert and re-enqueues. The
                // next runs then enter the HaveConsultInAlert branch above and count toward its
                // limit of 10. RetConsultXml is cleared so no earlier response stays on the
                // processor.
                if (_retConsult.cStat.IsIn(NFeEntryConsultAlertManager.Instance.CStatsToAlert.ToArray()))
                {
                    log.Debug("A conexão de saída está indisponível, o processo voltará ao final da fila");
                    processor.RetConsultXml = string.Empty;
                    NFeEntryConsultAlertManager.Instance.AddConsultToAlert(processor, _connection);
                    _job.ProcessManager.Enqueue(this);
                    return;
                }

                // Any other status means the connection answered, so any alert held for it is
                // lifted.
                NFeEntryConsultAlertManager.Instance.RemoveConsultToAlert(processor, _connection);

            }

            // The second argument tells the helper whether the key contains "NFe". A tolerated
            // status sets HasToleratedReturn, which makes AllowProcess wait 60 minutes instead of
            // 2 before the next run.
            if (WSEntryHelper.ToleratedError(_retConsult.cStat, processor.DocumentKey.Contains("NFe")))
            {
                processor.HasToleratedReturn = true;
                processor.CountReprocessTolerated++;

                // The limit check is an equality test on the count. With NumberCstatTolerated at
                // 3, runs 1 and 2 re-enqueue and run 3 finalizes with an error.
                if (processor.CountReprocessTolerated == _connection.NumberCstatTolerated)
                {
                    log.DebugFormat("Processo {0} atingiu o limite de 3 tentativa para erro tolerado", processor.ProcessID);
                    FinalizeProcessWithError(sameTransactionDAOMethods);
                }
                else
                {
                    log.DebugFormat("Retorno tolerado, reenfileirando processo {0} para tentativa posterior", processor.ProcessID);
                    MessagesManager.InsertLogMessage(this, Messages.NFE_ID_TAG_ATTRIBUTE_NOT_FOUND, StatusMessages.Informativo);

                    _job.ProcessManager.Enqueue(this);
                }

                // On the re-enqueue branch nothing was added to the list, so this call matters
                // only after FinalizeProcessWithError.
                processor.ProcessService.InvokeDAOMethods(sameTransactionDAOMethods);
                return;
            }
            bool authorized = false;
            bool finalizedWithError = false;

            // Reads each procEventoNFe element of the response in turn. An element counts only
            // when its own cStat equals the EventReceived or EventCanceledOutOfDate value. Every
            // matching element goes to EventAuthorized, so one run can record several events, and
            // authorized becomes true if any of them is recorded.
            XmlManipulation xml = new XmlManipulation();
            xml.ExecuteXMLReader(_retConsult.RetXml, "procEventoNFe", "procEventoNFe", true);

            while (xml.Read())
            {
                // A non-numeric cStat makes ToInt16 throw. The run then ends through Process as an
                // EntryException.
                int cStat = System.Convert.ToInt16(xml.TagSeek(xml.XMLResult, "cStat"));

                if (cStat == cStats.EventReceived.GetHashCode()
                    || cStat == cStats.EventCanceledOutOfDate.GetHashCode())
                {
                    if (EventAuthorized(xml.XMLResult, sameTransactionDAOMethods, cStat))
                        authorized = true;
                }
            }

            // No event was recorded. From here on, the status is the cStat read from the whole
            // response rather than from a single event.
            if (!authorized)
            {
                string stringCstat = xml.TagSeek(_retConsult.RetXml, "cStat");
                // An empty or missing value becomes 999; otherwise the text must parse as an int.
                _retConsult.cStat = string.IsNullOrEmpty(stringCstat) ? 999 : int.Parse(stringCstat);

                // With IgnoreCstat217 on, the statuses "217" and "526" do not reject the process
                // as long as an input XML exists. The input XML itself is handed to
                // EventAuthorized as the event, with its own cStat. Its return value is ignored,
                // so the process still ends as Processed below.
                if (_job.XMLConfig.IgnoreCstat217 && stringCstat.IsEqualsAny("217", "526") && !string.IsNullOrEmpty(processor.eXml))
                {
                    MessagesManager.AddLogMessage(this, Messages.EVENT_ZERO_IGNORE, StatusMessages.Sucesso, sameTransactionDAOMethods);
                    log.DebugFormat("Não foi possível encontrar eventos na SEFAZ para o documento {0}. Motivo: {1}. Será adicionado o procEvento sem as verificações.",
                        processor.DocumentKey, MessageFactory.NFe.GetMessage(_retConsult.cStat));

                    // The cStat here is read from the input XML, not from the response, and is the
                    // status EventAuthorized uses for the out-of-date cancellation choice.
                    int cStat = Convert.ToInt32(xml.TagSeek(processor.eXml, "cStat"));
                    EventAuthorized(processor.eXml, sameTransactionDAOMethods, cStat);
                }
                else
                {
                    // Status "100" without any accepted event is not an error: only the message
                    // below is queued, and the process still ends as Processed. Any other status
                    // rejects the process.
                    if (!stringCstat.IsEqualsAny("100"))
                    {
                        FinalizeProcessWithError(sameTransactionDAOMethods);
                        finalizedWithError = true;
                    }

                    MessagesManager.AddLogMessage(this, Messages.EVENT_NOT_SELECT_FROM_SEFAZ, StatusMessages.Sucesso, sameTransactionDAOMethods);
                }
            }
            else
            {
                // ProcessedEvent is queued only when the log document does not already have it.
                if (!processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.ProcessedEvent))
                    MessagesManager.AddLogStatus(_processorVO.ProcessID, _processorVO.LogDocID, LogDocumentStatusEnum.ProcessedEvent, sameTransactionDAOMethods);
            }

            // A process finalized with error above keeps the Error status queued there.
            if (!finalizedWithError)
                sameTransactionDAOMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processor.ProcessID, NewProcessStatus.Processed));

            // The single point where this run's deferred changes are applied, including everything
            // EventAuthorized queued for each recorded event.
            processor.ProcessService.InvokeDAOMethods(sameTransactionDAOMethods);
        }

        /// <summary>
        /// Normalizes the input XML in a central environment. An AutoRecebimento element directly
        /// under the root is removed and remembered in _autoRecebimento. The text test matches the
        /// tag anywhere, but removal looks only at children of the root. An "&lt;origem&gt;10"
        /// substring anywhere in the XML records the ImportedDocument status with the
        /// eventoImportado message at once, outside the DAO list.
        /// </summary>
        private void VerifyTagsXml()
        {
            //Remove tag do arquivo de entrada para processar como o original
            if (string.IsNullOrEmpty(ProcessorData.eXml))
                return;
            // A plain substring search, so an attribute or text containing "<AutoRecebimento"
            // would also match.
            if (ProcessorData.eXml.IndexOf("<AutoRecebimento") != -1)
            {
                _autoRecebimento = true;
                var xml = XDocument.Parse(ProcessorData.eXml);
                xml.Root.Element("AutoRecebimento")?.Remove();
                // XDocument.ToString reserializes without the XML declaration and with
                // indentation, so the stored input text changes form even when nothing was removed
                // from it.
                ProcessorData.eXml = xml.ToString();
            }

            //Marca status com evento de importação
            if (ProcessorData.eXml.IndexOf("<origem>10") != -1)
            {
                // Written immediately with the ImportedDocument status, independent of how the
                // rest of the run ends.
                MessagesManager.InsertLogMessageAndStatus(ProcessorData.ProcessID, ProcessorData.LogDocID, LogDocumentStatusEnum.ImportedDocument, MessageFactoryType.Geral, StatusMessages.Sucesso, 0, (int)Messages.eventoImportado, "Evento Importado");
            }
        }

        /// <summary>
        /// Records one event, either from the consult response or, in the ignore-217 path, from the
        /// input XML. It returns false before adding anything to sameTransactionMethods in these
        /// cases: the event's chNFe differs from the key without prefix, the type is one that is
        /// skipped, or an event of the same type and sequence already exists for the log document.
        /// Otherwise it adds the event's process, queues the event insert, follow-up processes and
        /// statuses, and returns true. cStat is the event's status and decides the out-of-date
        /// cancellation statuses.
        /// </summary>
        private bool EventAuthorized(string xmlEvent, List<DAOMethodInvocationItem> sameTransactionMethods, int cStat)
        {
            DateTime entryDate;
            string originalXmlEvent = xmlEvent;
            // Namespaces are removed only for the tag lookups. originalXmlEvent keeps the text as
            // received, and that text is what gets stored and passed on.
            xmlEvent = uUtil.RemoveNamespaceFromXml(xmlEvent);

            XmlManipulation xml = new XmlManipulation();
            string IDEvento = xml.TagSeekAttribute(xmlEvent, "infEvento", "Id");

            string chNFe = xml.TagSeek(xmlEvent, "chNFe");
            // DocKeyWithoutPrefix is compared because chNFe is taken as-is from the event, while
            // DocumentKey carries a prefix.
            string DocumentKey = processor.DocKeyWithoutPrefix;

            if (chNFe != DocumentKey)
            {
                log.DebugFormat("O evento {0} não será processado pois a chave do evento difere da chave da nota. Chave do evento: {1} - Chave da nota {2}. ProcessID {3}", IDEvento, chNFe, DocumentKey, processor.ProcessID);
                return false;
            }

            string tpEvento = xml.TagSeek(xmlEvent, "tpEvento");
            // tpEvento stays a string for the file name, the 110111 test and the analytics
            // context; eventType is the enum used for every branch below.
            EventEnum eventType = EventsHelper.GetEventTypeByTpEventoCode(tpEvento);


            // This type is skipped without any log line, unlike the other skips.
            if (eventType == EventEnum.INFO_EFETIVO_PAGAMENTO_INTEGRAL_ISENCAO_GANHO_ALTERNATIVO) return false;

            // Types on this list are skipped with a log line; according to that message, they are
            // events issued by this service itself.
            if (eventType.IsIn(
                EventEnum.CANCELAMENTO_NEOTRADER,
                EventEnum.CONFIRMACAO_OPERACAO_NEOTRADER,
                EventEnum.CONFIRMACAO_OPERACAO_OUTROS_MS,
                EventEnum.CIENCIA_OPERACAO_OUTROS_MS,
                EventEnum.DESCONHECIMENTO_OPERACAO_NEOTRADER,
                EventEnum.DESCONHECIMENTO_OPERACAO_OUTROS_MS,
                EventEnum.OPERACAO_NAO_REALIZADA_NEOTRADER,
                EventEnum.OPERACAO_NAO_REALIZADA_OUTROS_MS,
                EventEnum.CIENCIA_OPERACAO_NEOTRADER))
            {
                log.DebugFormat("O evento {0} não será processado pois é emitido pelo próprio Entry Documents Service. ProcessID {1}", IDEvento, processor.ProcessID);
                return false;
            }

            // If TagSeek returns null, Convert.ToInt16 gives 0; an empty or non-numeric string
            // throws.
            short nSgEvento = Convert.ToInt16(xml.TagSeek(xmlEvent, "nSeqEvento"));
            bool vEncontreiOTpEventoEq110111 = false;

            // For this tpEvento, the processor's tpAmb is taken from the event and processor.eXml
            // is replaced by the original event XML. InsertCancelStatistics and
            // FinalizeProcessWithError later read these processor fields, so they see the event,
            // not the earlier input. The replacement happens before the duplicate check, so it
            // holds even when false is returned.
            if (tpEvento == "110111")
            {
                processor.tpAmb = xml.TagSeek(xmlEvent, "tpAmb");
                processor.eXml = originalXmlEvent;
                vEncontreiOTpEventoEq110111 = true;
            }

            // Called before the duplicate check, so it runs for events that are then skipped as
            // duplicates. The flag passes on whether this tpEvento was the one matched above.
            HelperXml.VerifyProcessForAutoReprocess(processor.ProcessID, cStat,
                processor.LogDocID, vEncontreiOTpEventoEq110111, log, processor.TorrelioJob.kind);

            // Duplicates are detected by log document, event type and sequence number, so a re-run
            // that meets an already recorded event adds nothing for it.
            if (_eventService.HasPendingOrReceivedEvent(_processorVO.LogDocID, eventType, nSgEvento))
            {
                log.DebugFormat("O evento {0} não será processado pois já existe um evento com as mesmas caracteristicas na base de dados. ProcessID {1}", IDEvento, processor.ProcessID);
                return false;
            }

            // Captured for the EntryDate of the analytics context at the end.
            entryDate = DateTime.Now;

            // The event's own process record is added through ProcessService directly, not through
            // the DAO list, and already has status Processed. Later steps read procNFe.ProcessID
            // and ProcessDataID, so they depend on what this call leaves in procNFe. File name
            // example: with K as the key without prefix, tpEvento T and sequence 2, the name is
            // "NFeK_T_2_procEventoNFe.xml".
            NewProcessVO procNFe = new NewProcessVO();
            procNFe.JobID = this._job.id;
            procNFe.LogDocId = processor.LogDocID;
            procNFe.DocumentKey = processor.DocumentKey;
            procNFe.EventID = procNFe.EventID;
            procNFe.OriginalDocument = originalXmlEvent;
            procNFe.ProcessorType = ProcessorEnum.RegistryEvent;
            procNFe.Status = NewProcessStatus.Processed;
            procNFe.InputFileName = string.Format("NFe{0}_{1}_{2}_procEventoNFe.xml", processor.DocumentKey.RemoveDocumentKeyPrefix(), tpEvento, nSgEvento);
            processor.ProcessService.AddProcess(procNFe);

            // Insere o evento no Netuno
            EventsVO eventsVO = new EventsVO();
            // The numeric event type comes from the enum member through GetHashCode and is
            // narrowed to Int16. nProt, dhEvento, cStat and dhRegEvento are read from the event
            // XML, and a value Convert cannot parse throws, ending the run through Process.
            eventsVO.TpEvento = System.Convert.ToInt16(eventType.GetHashCode());
            eventsVO.NSeq = nSgEvento;
            eventsVO.NProt = Convert.ToInt64(xml.TagSeek(xmlEvent, "nProt"));
            eventsVO.EventDate = Convert.ToDateTime(xml.TagSeek(xmlEvent, "dhEvento"));
            eventsVO.LogDocid = _processorVO.LogDocID;
            eventsVO.ProcessDataID = procNFe.ProcessDataID;
            eventsVO.CStat = Convert.ToInt16(xml.TagSeek(xmlEvent, "cStat"));
            eventsVO.DHRegEvento = Convert.ToDateTime(xml.TagSeek(xmlEvent, "dhRegEvento"));
            // Queued, not executed: the insert is applied with the rest of the run at
            // InvokeDAOMethods. Each process built below copies eventsVO.EventID at the moment it
            // is built.
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertEvent, eventsVO));

            log.DebugFormat("Processando eventos para o documento: " + processor.DocumentKey);

            // Cancellation extras. A cold authorization-send process still in WaitingConfirm is
            // set back to NotProcessed, the validation manager checks for a process to remove for
            // the log document, and cancel statistics are queued.
            if (eventType == EventEnum.NFeCanc)
            {
                long idProcess = processor.ProcessService.GetProcess(processor.LogDocID, ProcessorEnum.EntryColdNFeCteAuthSend);
                // Only a non-negative id is fetched, and the reset is queued only when that
                // process exists and is in WaitingConfirm.
                if (idProcess > -1)
                {
                    NewProcessVO procNFeCTE = processor.ProcessService.GetProcess(idProcess);
                    if (procNFeCTE != null && procNFeCTE.Status == NewProcessStatus.WaitingConfirm)
                    {
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, idProcess, NewProcessStatus.NotProcessed));
                        log.DebugFormat("Atualizando o status do processo e envio da autorização de uso para o cold do documento {0} para pendente. ProcessID: {1}", processor.DocumentKey, idProcess);
                    }
                }

                // Receives the same list, so any removal it queues is applied together with the
                // cancellation.
                EntryValidateReceivedDocumentsManager.Instance.VerifyAndRemoveProcess(processor.LogDocID, sameTransactionMethods);

                // May load processor.eXml from the stored process when it is empty.
                InsertCancelStatistics(sameTransactionMethods);
            }
            
            // A document with the TransferDocumentDontInsertInCold status gets no cold send
            // process. The transferDoc flag also drives the message near the end of the method.
            var transferDoc = processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.TransferDocumentDontInsertInCold);
            if (!transferDoc)
            {
                // A cold connection id of 0 or less means no cold send is configured for the job.
                if (_job.XMLConfig.NFeColdConnectionID > 0)
                {
                    // The cold send process refers to the event through EventID and to the event's
                    // data through procNFe.ProcessDataID, and starts as NotProcessed.
                    NewProcessVO process = new NewProcessVO();
                    process.JobID = _job.id;
                    process.LogDocId = processor.LogDocID;
                    process.ProcessDataID = procNFe.ProcessDataID;
                    process.DocumentKey = processor.DocumentKey;
                    process.EventID = eventsVO.EventID;
                    process.ConnectionID = _job.XMLConfig.NFeColdConnectionID;

                    process.ProcessorType = ProcessorEnum.EntryColdSendEvent;
                    process.Status = NewProcessStatus.NotProcessed;
                    log.DebugFormat("Inserindo processo de envio de evento para o Cold para o documento {0}", processor.DocumentKey);
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, process));
                }
            }

            // Read once, so the choice of integration branch and the closing message below use the
            // same value.
            var dontIntegrateByTransfersFlag = processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.TransferDocumentDontIntegrate);

            // Inserted directly with code 999, outside the DAO list, so it is written ahead of,
            // and apart from, the deferred changes.
            MessagesManager.InsertLogStatus(processor.ProcessID, processor.LogDocID, 999, LogDocumentStatusEnum.Integrated);

            if (GeneralSettings.Instance.ColdConfig.UpdateReport)
            {
                // Only when the global cold setting asks for update reports; it is written
                // directly, not queued in the list.
                _coldUpdateManagerService.InsertColdUpdate(_coldUpdateManagerService.CreateColdUpdateManagerReport(_processorVO, string.Empty, false, ColdUpdateReportKindEnum.ErpIntegration));
            }

            // Outside a central environment, and unless the transfer status forbids integration,
            // an integration process is queued for the event types listed in this switch; other
            // types fall to default and get none. In a central environment, or when integration is
            // forbidden, the else branch only records messages and statuses.
            if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient && !dontIntegrateByTransfersFlag)
            {
                // Insere processo de integração de evento
                NewProcessVO eventProcVO = new NewProcessVO();
                eventProcVO.JobID = this._job.id;
                eventProcVO.LogDocId = processor.LogDocID;
                eventProcVO.ProcessDataID = procNFe.ProcessDataID;
                eventProcVO.DocumentKey = processor.DocumentKey;
                eventProcVO.EventID = eventsVO.EventID;
                eventProcVO.Status = NewProcessStatus.NotProcessed;
                log.DebugFormat("Inserindo processo de integração de evento para o documento {0}", processor.DocumentKey);

                switch (eventType)
                {
                    // Most cases follow one pattern: type EntryIntegrationEvent, the process
                    // queued, then a type-specific outbound message and a second message coded
                    // with the event's cStat.
                    case EventEnum.NFeCCe:
                        eventProcVO.ProcessorType = ProcessorEnum.EntryIntegrationEvent;
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, eventProcVO));
                        MessagesManager.AddLogMessage(this, Messages.EVENTO_ADD_DESVINCULAR_INTEGRACAO, StatusMessages.Sucesso, sameTransactionMethods, MessageType.Outbound);
                        MessagesManager.AddLogMessage(procNFe.ProcessID, procNFe.LogDocId, MessageFactoryType.Geral, StatusMessages.Sucesso, (int)Convert.ToInt16(eventsVO.CStat), sameTransactionMethods, null, MessageType.Outbound);
                        break;
                    // Cancellation differs from the rest. The process gets the processor's
                    // connection, its type depends on IntegrateCancelEventAsProcCanc, and with
                    // SendImmediatelyToERP off it starts as Waiting instead of NotProcessed.
                    case EventEnum.NFeCanc:
                        eventProcVO.ConnectionID = processor.ConnectionID;
                        eventProcVO.ProcessorType = _job.XMLConfig.IntegrateCancelEventAsProcCanc ?
                            ProcessorEnum.EntryIntegrationEventAsProcCanc :
                            ProcessorEnum.EntryIntegrationEvent;

                        eventProcVO.Status = _job.XMLConfig.SendImmediatelyToERP ?
                       NewProcessStatus.NotProcessed :
                       NewProcessStatus.Waiting;

                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, eventProcVO));
                        MessagesManager.AddLogMessage(this, Messages.EVENTO_ADD_INTEGRACAO_CANCELAMENTO, StatusMessages.Sucesso, sameTransactionMethods, MessageType.Outbound);
                        // EntryCancelled is always added here, and EntryCancelledOutOfDate is
                        // added as well when the event's cStat is the out-of-date value. The else
                        // branch below adds only one of the two.
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryCancelled, sameTransactionMethods);
                        if (cStat == cStats.EventCanceledOutOfDate.GetHashCode())
                            MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryCancelledOutOfDate, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmationOK, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmated, sameTransactionMethods);
                        // Inserted directly with the cStat, not queued in the list like the
                        // statuses just above.
                        MessagesManager.InsertLogMessage(this, MessageFactoryType.Geral, StatusMessages.Sucesso, MessageType.Outbound, cStat);
                        break;
                    case EventEnum.DESVINCULAR_PAGAMENTO:
                        eventProcVO.ProcessorType = ProcessorEnum.EntryIntegrationEvent;
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, eventProcVO));
                        MessagesManager.AddLogMessage(this, Messages.EVENTO_DESVINCULAR_PAG_INTEGRACAO, StatusMessages.Sucesso, sameTransactionMethods, MessageType.Outbound);
                        MessagesManager.AddLogMessage(procNFe.ProcessID, procNFe.LogDocId, MessageFactoryType.Geral, StatusMessages.Sucesso, (int)Convert.ToInt16(eventsVO.CStat), sameTransactionMethods, null, MessageType.Outbound);
                        break;
                    case EventEnum.VINCULAR_FATURA:
                        eventProcVO.ProcessorType = ProcessorEnum.EntryIntegrationEvent;
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, eventProcVO));
                        MessagesManager.AddLogMessage(this, Messages.EVENTO_VINCULAR_FATURA_INTEGRACAO, StatusMessages.Sucesso, sameTransactionMethods, MessageType.Outbound);
                        MessagesManager.AddLogMessage(procNFe.ProcessID, procNFe.LogDocId, MessageFactoryType.Geral, StatusMessages.Sucesso, (int)Convert.ToInt16(eventsVO.CStat), sameTransactionMethods, null, MessageType.Outbound);
                        break;
                    case EventEnum.VINCULAR_DUPLICATA:
                        eventProcVO.ProcessorType = ProcessorEnum.EntryIntegrationEvent;
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, eventProcVO));
                        MessagesManager.AddLogMessage(this, Messages.EVENTO_VINCULAR_DUPLICATA_INTEGRACAO, StatusMessages.Sucesso, sameTransactionMethods, MessageType.Outbound);
                        MessagesManager.AddLogMessage(procNFe.ProcessID, procNFe.LogDocId, MessageFactoryType.Geral, StatusMessages.Sucesso, (int)Convert.ToInt16(eventsVO.CStat), sameTransactionMethods, null, MessageType.Outbound);
                        break;
                    case EventEnum.DESVINCULAR_FATURA:
                        eventProcVO.ProcessorType = ProcessorEnum.EntryIntegrationEvent;
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, eventProcVO));
                        MessagesManager.AddLogMessage(this, Messages.EVENTO_DESVINCULAR_FATURA_INTEGRACAO, StatusMessages.Sucesso, sameTransactionMethods, MessageType.Outbound);
                        MessagesManager.AddLogMessage(procNFe.ProcessID, procNFe.LogDocId, MessageFactoryType.Geral, StatusMessages.Sucesso, (int)Convert.ToInt16(eventsVO.CStat), sameTransactionMethods, null, MessageType.Outbound);
                        break;
                    case EventEnum.NFeDeliveryReceipt:
                        eventProcVO.ProcessorType = ProcessorEnum.EntryIntegrationEvent;
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, eventProcVO));
                        MessagesManager.AddLogMessage(this, Messages.EVENTO_CEAE_ADD_INTEGRACAO, StatusMessages.Sucesso, sameTransactionMethods, MessageType.Outbound);
                        MessagesManager.AddLogMessage(procNFe.ProcessID, procNFe.LogDocId, MessageFactoryType.Geral, StatusMessages.Sucesso, (int)Convert.ToInt16(eventsVO.CStat), sameTransactionMethods, null, MessageType.Outbound);
                        break;
                    case EventEnum.NFeCancDeliveryReceipt:
                        eventProcVO.ProcessorType = ProcessorEnum.EntryIntegrationEvent;
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, eventProcVO));
                        MessagesManager.AddLogMessage(this, Messages.EVENTO_CCEAE_ADD_INTEGRACAO, StatusMessages.Sucesso, sameTransactionMethods, MessageType.Outbound);
                        MessagesManager.AddLogMessage(procNFe.ProcessID, procNFe.LogDocId, MessageFactoryType.Geral, StatusMessages.Sucesso, (int)Convert.ToInt16(eventsVO.CStat), sameTransactionMethods, null, MessageType.Outbound);
                        break;
                    case EventEnum.NFeEffectivePayment:
                        eventProcVO.ProcessorType = ProcessorEnum.EntryIntegrationEvent;
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, eventProcVO));
                        MessagesManager.AddLogMessage(this, Messages.EVENTO_EPPII_GANHO_ALIQ_ADERENTE_INTEGRACAO, StatusMessages.Sucesso, sameTransactionMethods, MessageType.Outbound);
                        MessagesManager.AddLogMessage(procNFe.ProcessID, procNFe.LogDocId, MessageFactoryType.Geral, StatusMessages.Sucesso, (int)Convert.ToInt16(eventsVO.CStat), sameTransactionMethods, null, MessageType.Outbound);
                        break;
                    case EventEnum.NFeImportALCZFM:
                        eventProcVO.ProcessorType = ProcessorEnum.EntryIntegrationEvent;
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, eventProcVO));
                        MessagesManager.AddLogMessage(this, Messages.EVENTO_IMPORTACAO_NAO_EFETIVADO_EM_ISENCAO_INTEGRACAO, StatusMessages.Sucesso, sameTransactionMethods, MessageType.Outbound);
                        MessagesManager.AddLogMessage(procNFe.ProcessID, procNFe.LogDocId, MessageFactoryType.Geral, StatusMessages.Sucesso, (int)Convert.ToInt16(eventsVO.CStat), sameTransactionMethods, null, MessageType.Outbound);
                        break;
                    case EventEnum.NFeLossOrTheftEventBySupplier:
                        eventProcVO.ProcessorType = ProcessorEnum.EntryIntegrationEvent;
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, eventProcVO));
                        MessagesManager.AddLogMessage(this, Messages.EVENTO_PERECIMENTO_PERDA_ROUBO_FURTO_TRANSP_PAG_FORN_INTEGRACAO, StatusMessages.Sucesso, sameTransactionMethods, MessageType.Outbound);
                        MessagesManager.AddLogMessage(procNFe.ProcessID, procNFe.LogDocId, MessageFactoryType.Geral, StatusMessages.Sucesso, (int)Convert.ToInt16(eventsVO.CStat), sameTransactionMethods, null, MessageType.Outbound);
                        break;
                    case EventEnum.NFeNoSupplyWithAdvancePayment:
                        eventProcVO.ProcessorType = ProcessorEnum.EntryIntegrationEvent;
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, eventProcVO));
                        MessagesManager.AddLogMessage(this, Messages.EVENTO_FNR_PAGAMENTO_ANTECIPADO_INTEGRACAO, StatusMessages.Sucesso, sameTransactionMethods, MessageType.Outbound);
                        MessagesManager.AddLogMessage(procNFe.ProcessID, procNFe.LogDocId, MessageFactoryType.Geral, StatusMessages.Sucesso, (int)Convert.ToInt16(eventsVO.CStat), sameTransactionMethods, null, MessageType.Outbound);
                        break;
                    case EventEnum.NFeGenericCancellationEvent:
                        eventProcVO.ProcessorType = ProcessorEnum.EntryIntegrationEvent;
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, eventProcVO));
                        MessagesManager.AddLogMessage(this, Messages.EVENTO_CE_ADD_INTEGRACAO, StatusMessages.Sucesso, sameTransactionMethods, MessageType.Outbound);
                        MessagesManager.AddLogMessage(procNFe.ProcessID, procNFe.LogDocId, MessageFactoryType.Geral, StatusMessages.Sucesso, (int)Convert.ToInt16(eventsVO.CStat), sameTransactionMethods, null, MessageType.Outbound);
                        break;
                    case EventEnum.NFeIBSTransfer:
                        eventProcVO.ProcessorType = ProcessorEnum.EntryIntegrationEvent;
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, eventProcVO));
                        MessagesManager.AddLogMessage(this, Messages.EVENTO_MSPTCI_INTEGRACAO, StatusMessages.Sucesso, sameTransactionMethods, MessageType.Outbound);
                        MessagesManager.AddLogMessage(procNFe.ProcessID, procNFe.LogDocId, MessageFactoryType.Geral, StatusMessages.Sucesso, (int)Convert.ToInt16(eventsVO.CStat), sameTransactionMethods, null, MessageType.Outbound);
                        break;
                    case EventEnum.NFeCBSTransfer:
                        eventProcVO.ProcessorType = ProcessorEnum.EntryIntegrationEvent;
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, eventProcVO));
                        MessagesManager.AddLogMessage(this, Messages.EVENTO_MSPTCC_INTEGRACAO, StatusMessages.Sucesso, sameTransactionMethods, MessageType.Outbound);
                        MessagesManager.AddLogMessage(procNFe.ProcessID, procNFe.LogDocId, MessageFactoryType.Geral, StatusMessages.Sucesso, (int)Convert.ToInt16(eventsVO.CStat), sameTransactionMethods, null, MessageType.Outbound);
                        break;
                    case EventEnum.NFeIBSTransferFisco:
                        eventProcVO.ProcessorType = ProcessorEnum.EntryIntegrationEvent;
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, eventProcVO));
                        MessagesManager.AddLogMessage(this, Messages.EVENTO_MFSPTCI_INTEGRACAO, StatusMessages.Sucesso, sameTransactionMethods, MessageType.Outbound);
                        MessagesManager.AddLogMessage(procNFe.ProcessID, procNFe.LogDocId, MessageFactoryType.Geral, StatusMessages.Sucesso, (int)Convert.ToInt16(eventsVO.CStat), sameTransactionMethods, null, MessageType.Outbound);
                        break;
                    case EventEnum.NFeCBSTransferFisco:
                        eventProcVO.ProcessorType = ProcessorEnum.EntryIntegrationEvent;
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, eventProcVO));
                        MessagesManager.AddLogMessage(this, Messages.EVENTO_MFSPTCC_INTEGRACAO, StatusMessages.Sucesso, sameTransactionMethods, MessageType.Outbound);
                        MessagesManager.AddLogMessage(procNFe.ProcessID, procNFe.LogDocId, MessageFactoryType.Geral, StatusMessages.Sucesso, (int)Convert.ToInt16(eventsVO.CStat), sameTransactionMethods, null, MessageType.Outbound);
                        break;
                    case EventEnum.NFePresumedCreditAppropriation:
                        eventProcVO.ProcessorType = ProcessorEnum.EntryIntegrationEvent;
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, eventProcVO));
                        MessagesManager.AddLogMessage(this, Messages.EVENTO_SAPC_INTEGRACAO, StatusMessages.Sucesso, sameTransactionMethods, MessageType.Outbound);
                        MessagesManager.AddLogMessage(procNFe.ProcessID, procNFe.LogDocId, MessageFactoryType.Geral, StatusMessages.Sucesso, (int)Convert.ToInt16(eventsVO.CStat), sameTransactionMethods, null, MessageType.Outbound);
                        break;
                    case EventEnum.NFePaymentLink:
                        eventProcVO.ProcessorType = ProcessorEnum.EntryIntegrationEvent;
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, eventProcVO));
                        MessagesManager.AddLogMessage(this, Messages.EVENTO_VdP_INTEGRACAO, StatusMessages.Sucesso, sameTransactionMethods, MessageType.Outbound);
                        MessagesManager.AddLogMessage(procNFe.ProcessID, procNFe.LogDocId, MessageFactoryType.Geral, StatusMessages.Sucesso, (int)Convert.ToInt16(eventsVO.CStat), sameTransactionMethods, null, MessageType.Outbound);
                        break;
                    // Types not listed, among them the CTe delivery receipt types handled in the
                    // else branch, queue no integration process; eventProcVO is then simply
                    // dropped.
                    default: // Nenhuma das opções acima; é o comportamento default
                        break;
                }
            }
            else
            {
                // Status-only recording. Apart from cancellation, each case adds EntryAuthorized
                // when the document lacks it, queues a type-specific message plus EVENTO_RECEBIDO,
                // then EntryConfirmationOK, EntryConfirmated and ProcessedEvent. Messages are
                // passed by numeric code through GetHashCode.
                switch (eventType)
                {
                    case EventEnum.NFeCCe:
                        log.DebugFormat("Processando evento de carta de correção para o documento: " + processor.DocumentKey);
                        if (!processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized))
                            MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized, sameTransactionMethods);

                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.EVENTO_ADD_DESVINCULAR_INTEGRACAO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.EVENTO_RECEBIDO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmationOK, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmated, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.ProcessedEvent, sameTransactionMethods);
                        break;
                    // Cancellation adds neither EntryAuthorized nor ProcessedEvent here, and picks
                    // EntryCancelledOutOfDate or EntryCancelled according to the event's cStat.
                    case EventEnum.NFeCanc:
                        log.DebugFormat("Processando evento de cancelamento para o documento: " + processor.DocumentKey);
                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.EVENTO_ADD_INTEGRACAO_CANCELAMENTO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.EVENTO_RECEBIDO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmationOK, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmated, sameTransactionMethods);

                        if (cStat == cStats.EventCanceledOutOfDate.GetHashCode())
                            MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryCancelledOutOfDate, sameTransactionMethods);
                        else
                            MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryCancelled, sameTransactionMethods);
                        break;
                    // The two CTe delivery receipt types appear only in this branch, so outside a
                    // central environment they get no integration process and no statuses from the
                    // switch.
                    case EventEnum.CTeDeliveryReceipt:
                        log.DebugFormat("Processando evento de comprovante de entrega para o documento: " + processor.DocumentKey);
                        if (!processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized))
                            MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized, sameTransactionMethods);

                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.EVENTO_CEAE_ADD_INTEGRACAO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.EVENTO_RECEBIDO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmationOK, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmated, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.ProcessedEvent, sameTransactionMethods);
                        break;
                    case EventEnum.CTeCancDeliveryReceipt:
                        log.DebugFormat("Processando evento de cancelamento do comprovante de entrega para o documento: " + processor.DocumentKey);
                        if (!processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized))
                            MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized, sameTransactionMethods);

                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.EVENTO_CCEAE_ADD_INTEGRACAO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.EVENTO_RECEBIDO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmationOK, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmated, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.ProcessedEvent, sameTransactionMethods);
                        break;
                    case EventEnum.NFeSuframaInternalization:
                        log.DebugFormat("Processando evento de internalização do SUFRAMA para o documento: " + processor.DocumentKey);
                        if (!processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized))
                            MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized, sameTransactionMethods);

                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.EVENTO_INTERNALIZACAO_SUFRAMA_RECEBIDO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.EVENTO_RECEBIDO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmationOK, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmated, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.ProcessedEvent, sameTransactionMethods);
                        break;
                    case EventEnum.NFeSuframaSurvey:
                        log.DebugFormat("Processando evento de vistoria do SUFRAMA para o documento: " + processor.DocumentKey);
                        if (!processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized))
                            MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized, sameTransactionMethods);

                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.EVENTO_VISTORIA_SUFRAMA_RECEBIDO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.EVENTO_RECEBIDO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmationOK, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmated, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.ProcessedEvent, sameTransactionMethods);
                        break;
                    case EventEnum.PRORROGACAO_PENDENTE:
                        log.DebugFormat("Processando evento de prorrogação para o documento: " + processor.DocumentKey);
                        if (!processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized))
                            MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized, sameTransactionMethods);

                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.PRORROGACAO_PENDENTE_RECEBIDO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.EVENTO_RECEBIDO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmationOK, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmated, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.ProcessedEvent, sameTransactionMethods);
                        break;
                    case EventEnum.CANCELAMENTO_PENDENTE:
                        log.DebugFormat("Processando evento para o documento: " + processor.DocumentKey);
                        if (!processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized))
                            MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized, sameTransactionMethods);

                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.CANCELAMENTO_PENDENTE_RECEBIDO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.EVENTO_RECEBIDO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmationOK, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmated, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.ProcessedEvent, sameTransactionMethods);
                        break;
                    case EventEnum.NFeOperationUnknown:
                        log.DebugFormat("Processando evento para o documento: " + processor.DocumentKey);
                        if (!processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized))
                            MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized, sameTransactionMethods);

                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.DESCONHECIMENTO_OPERACAO_RECEBIDO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.EVENTO_RECEBIDO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmationOK, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmated, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.ProcessedEvent, sameTransactionMethods);
                        break;
                    case EventEnum.CANCELAMENTO_DUPLICATA:
                        log.DebugFormat("Processando evento para o documento: " + processor.DocumentKey);
                        if (!processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized))
                            MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized, sameTransactionMethods);

                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.CANCELAMENTO_DUPLICATA_RECEBIDO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.EVENTO_RECEBIDO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmationOK, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmated, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.ProcessedEvent, sameTransactionMethods);
                        break;
                    case EventEnum.NFeOperationKnowledge:
                        log.DebugFormat("Processando evento para o documento: " + processor.DocumentKey);
                        if (!processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized))
                            MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized, sameTransactionMethods);

                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.DA_OPERACAO_RECEBIDO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.EVENTO_RECEBIDO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmationOK, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmated, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.ProcessedEvent, sameTransactionMethods);
                        break;
                    case EventEnum.NFeOperationConfirm:
                        log.DebugFormat("Processando evento para o documento: " + processor.DocumentKey);
                        if (!processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized))
                            MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized, sameTransactionMethods);

                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.CONFIRMACAO_OPERACAO_RECEBIDO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.EVENTO_RECEBIDO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmationOK, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmated, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.ProcessedEvent, sameTransactionMethods);
                        break;
                    case EventEnum.NFeOperationNotConfirmed:
                        log.DebugFormat("Processando evento para o documento: " + processor.DocumentKey);
                        if (!processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized))
                            MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized, sameTransactionMethods);

                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.OPERACAO_NAO_REALIZADA_EVENTO_RECEBIDO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.EVENTO_RECEBIDO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmationOK, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmated, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.ProcessedEvent, sameTransactionMethods);
                        break;
                    case EventEnum.CONSIGNACAO_MERCADORIA:
                        log.DebugFormat("Processando evento para o documento: " + processor.DocumentKey);
                        if (!processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized))
                            MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized, sameTransactionMethods);

                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.EVENTO_CM_RECEBIDO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.EVENTO_RECEBIDO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmationOK, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmated, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.ProcessedEvent, sameTransactionMethods);
                        break;
                    case EventEnum.VINCULAR_FATURA:
                        log.DebugFormat("Processando evento para o documento: " + processor.DocumentKey);
                        if (!processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized))
                            MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized, sameTransactionMethods);

                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.EVENTO_VINCULAR_FATURA_INTEGRACAO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.EVENTO_RECEBIDO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmationOK, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmated, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.ProcessedEvent, sameTransactionMethods);
                        break;
                    case EventEnum.VINCULAR_DUPLICATA:
                        log.DebugFormat("Processando evento para o documento: " + processor.DocumentKey);
                        if (!processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized))
                            MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized, sameTransactionMethods);

                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.EVENTO_VINCULAR_DUPLICATA_INTEGRACAO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.EVENTO_RECEBIDO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmationOK, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmated, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.ProcessedEvent, sameTransactionMethods);
                        break;
                    case EventEnum.NFeEffectivePayment:
                        log.DebugFormat("Processando evento 'Informação de efetivo pagamento integral para liberar crédito presumido do adquirente' para o documento: " + processor.DocumentKey);
                        if (!processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized))
                            MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized, sameTransactionMethods);

                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.EVENTO_EPPII_GANHO_ALIQ_ADERENTE_INTEGRACAO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.EVENTO_RECEBIDO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmationOK, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmated, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.ProcessedEvent, sameTransactionMethods);
                        break;
                    case EventEnum.NFeImportALCZFM:
                        log.DebugFormat("Processando evento 'Importação em ALC/ZFM não convertida em isenção' para o documento: " + processor.DocumentKey);
                        if (!processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized))
                            MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized, sameTransactionMethods);

                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.EVENTO_IMPORTACAO_NAO_EFETIVADO_EM_ISENCAO_INTEGRACAO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.EVENTO_RECEBIDO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmationOK, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmated, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.ProcessedEvent, sameTransactionMethods);
                        break;
                    case EventEnum.NFeLossOrTheftEventBySupplier:
                        log.DebugFormat("Processando evento 'Perecimento, perda, roubo ou furto durante o transporte contratado pelo fornecedor' para o documento: " + processor.DocumentKey);
                        if (!processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized))
                            MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized, sameTransactionMethods);

                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.EVENTO_PERECIMENTO_PERDA_ROUBO_FURTO_TRANSP_PAG_FORN_INTEGRACAO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.EVENTO_RECEBIDO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmationOK, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmated, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.ProcessedEvent, sameTransactionMethods);
                        break;
                    case EventEnum.NFeNoSupplyWithAdvancePayment:
                        log.DebugFormat("Processando evento 'Fornecimento não realizado com pagamento antecipado' para o documento: " + processor.DocumentKey);
                        if (!processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized))
                            MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized, sameTransactionMethods);

                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.EVENTO_FNR_PAGAMENTO_ANTECIPADO_INTEGRACAO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.EVENTO_RECEBIDO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmationOK, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmated, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.ProcessedEvent, sameTransactionMethods);
                        break;
                    case EventEnum.NFeGenericCancellationEvent:
                        log.DebugFormat("Processando evento 'Cancelamento de Evento' para o documento: " + processor.DocumentKey);
                        if (!processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized))
                            MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized, sameTransactionMethods);

                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.EVENTO_CE_ADD_INTEGRACAO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.EVENTO_RECEBIDO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmationOK, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmated, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.ProcessedEvent, sameTransactionMethods);
                        break;
                    case EventEnum.NFeIBSTransfer:
                        log.DebugFormat("Processando evento 'Manifestação sobre Pedido de Transferência de Crédito de IBS em Operações de Sucessão ' para o documento: " + processor.DocumentKey);
                        if (!processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized))
                            MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized, sameTransactionMethods);

                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.EVENTO_MSPTCI_INTEGRACAO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.EVENTO_RECEBIDO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmationOK, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmated, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.ProcessedEvent, sameTransactionMethods);
                        break;
                    case EventEnum.NFeCBSTransfer:
                        log.DebugFormat("Processando evento 'Manifestação sobre Pedido de Transferência de Crédito de CBS em Operações de Sucessão ' para o documento: " + processor.DocumentKey);
                        if (!processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized))
                            MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized, sameTransactionMethods);

                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.EVENTO_MSPTCC_INTEGRACAO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.EVENTO_RECEBIDO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmationOK, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmated, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.ProcessedEvent, sameTransactionMethods);
                        break;
                    case EventEnum.NFeIBSTransferFisco:
                        log.DebugFormat("Processando evento 'Manifestação do Fisco sobre Pedido de Transferência de Crédito de IBS em Operações de Sucessão' para o documento: " + processor.DocumentKey);
                        if (!processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized))
                            MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized, sameTransactionMethods);

                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.EVENTO_MFSPTCI_INTEGRACAO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.EVENTO_RECEBIDO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmationOK, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmated, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.ProcessedEvent, sameTransactionMethods);
                        break;
                    case EventEnum.NFeCBSTransferFisco:
                        log.DebugFormat("Processando evento 'Manifestação do Fisco sobre Pedido de Transferência de Crédito de CBS em Operações de Sucessão' para o documento: " + processor.DocumentKey);
                        if (!processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized))
                            MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized, sameTransactionMethods);

                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.EVENTO_MFSPTCC_INTEGRACAO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.EVENTO_RECEBIDO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmationOK, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmated, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.ProcessedEvent, sameTransactionMethods);
                        break;
                    case EventEnum.NFePresumedCreditAppropriation:
                        log.DebugFormat("Processando evento 'Solicitação de Apropriação de crédito presumido' para o documento: " + processor.DocumentKey);
                        if (!processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized))
                            MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized, sameTransactionMethods);

                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.EVENTO_SAPC_INTEGRACAO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.EVENTO_RECEBIDO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmationOK, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmated, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.ProcessedEvent, sameTransactionMethods);
                        break;
                    case EventEnum.NFePaymentLink:
                        log.DebugFormat("Processando evento 'Vinculação de Pagamento' para o documento: " + processor.DocumentKey);
                        if (!processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized))
                            MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized, sameTransactionMethods);

                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.EVENTO_VdP_INTEGRACAO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.EVENTO_RECEBIDO.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmationOK, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmated, sameTransactionMethods);
                        MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.ProcessedEvent, sameTransactionMethods);
                        break;
                    // Other types get only the common steps that follow the switch.
                    default: // Nenhuma das opções acima; é o comportamento default
                        break;
                }
            }

            // One auto-receipt message for each event recorded. The flag can be set only by
            // VerifyTagsXml, which runs only in a central environment.
            if (_autoRecebimento)
                MessagesManager.AddLogMessage(procNFe.ProcessID, processor.LogDocID, MessageFactoryType.Geral, StatusMessages.Sucesso, Messages.EventoAutoRecebimento.GetHashCode(), sameTransactionMethods, null, MessageType.Outbound);

            // Explains in the log why no cold send process was queued above.
            if (transferDoc)
            {
                MessagesManager.InsertLogMessage(_processorVO, Messages.DONT_INSERT_EVENT_TRANSFER_FOR_WRONG_DOCUMENTS, StatusMessages.Sucesso);
                log.DebugFormat("Evento não será inserido em cold devido o documento de origem " + processor.DocumentKey + " ser de transferência");
            }
            
            // Matches the integration condition above: this message is written only when that
            // branch was skipped because of the transfer status, not because of a central
            // environment. The non-short-circuit & evaluates both booleans, with the same result
            // as &&.
            if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient & dontIntegrateByTransfersFlag)
            {
                MessagesManager.InsertLogMessage(_processorVO, Messages.DONT_SEND_ERP_INTEGRATION_FOR_WRONG_TRANSFER, StatusMessages.Sucesso);
                log.DebugFormat("Chamada de integração não será realizada devido o documento de origem " + processor.DocumentKey + " ser de transferência");
            }
            
            // Every recorded event ends with the EventAuthorized status, whichever branch ran
            // above.
            MessagesManager.AddLogStatus(procNFe.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EventAuthorized, sameTransactionMethods);

            // Email notification. Each configured notification maps to NFeCanc when its EventType
            // text contains "Cancelamento", and to NFeCCe otherwise, so only those two event types
            // can match. Example: with a single notification whose text lacks "Cancelamento", it
            // maps to NFeCCe and a cancellation event sends nothing. One match is enough to queue
            // a single EmailEventNotify process.
            if (_job.XMLConfig.EventsNotificationsEmailAccountId > 0)
            {
                var sendNotification = false;
                foreach (Notifications notification in _job.XMLConfig.EventsNotifications.notifications)
                {
                    EventEnum eventType_ = notification.EventType.IndexOf("Cancelamento") != -1 ? EventEnum.NFeCanc : EventEnum.NFeCCe;
                    if (eventType == eventType_)
                    {
                        sendNotification = true;
                    }
                }
                if (sendNotification)
                {
                    NewProcessVO process = new NewProcessVO();
                    process.JobID = this._job.id;
                    process.LogDocId = processor.LogDocID;
                    process.ProcessDataID = procNFe.ProcessDataID;
                    process.DocumentKey = processor.DocumentKey;
                    process.EventID = eventsVO.EventID;

                    process.ProcessorType = ProcessorEnum.EmailEventNotify;
                    process.Status = NewProcessStatus.NotProcessed;
                    log.DebugFormat("Inserindo processo de envio de notificação de evento por email para o documento {0}", processor.DocumentKey);
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, process));
                }
            }

            // Analytics hand-off, made directly rather than through the list. The document comes
            // from the process found for the log document with EntryAuthorized, preferring
            // Document over OriginalDocument; when none is found, ProcNFe ends up null.
            if (_job.XMLConfig.TORRELIOSpaceDataAnalysis || _job.XMLConfig.TORRELIOSpaceFinancialReconciliation)
            {
                var procNFeReception = processor.ProcessService.GetProcess(processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized);
                var doc = !String.IsNullOrEmpty(procNFeReception?.Document) ? procNFeReception?.Document : procNFeReception?.OriginalDocument;
                // Origin is Email when the input file name contains "_email" or the job has no
                // input connection, and Others in every other case.
                var origin = processor.InputFileName.Contains("_email") || _job.InputConnection == null ? OriginEnum.Email : OriginEnum.Others;

                var nfeReceptionContext = new NFeReceptionContext()
                {
                    Job = this._job,
                    DocumentKey = procNFe.DocumentKey.RemoveDocumentKeyPrefix(),
                    ProcNFe = doc,
                    ProcEventoNFe = procNFe.OriginalDocument,
                    EntryDate = entryDate,
                    DocumentType = DocumentTypeEnum.Evento,
                    EventType = tpEvento,
                    Origin = origin
                };

                // Data analysis receives only cancellation and CCe events, while reconciliation
                // below receives every recorded event.
                if (_job.XMLConfig.TORRELIOSpaceDataAnalysis && (eventType == EventEnum.NFeCanc || eventType == EventEnum.NFeCCe))
                {
                    log.DebugFormat("Iniciando processo de Análise de dados para o documento {0}",nfeReceptionContext.DocumentKey);
                    PowerBIManager.InsertNFeReception(nfeReceptionContext);
                }

                if (_job.XMLConfig.TORRELIOSpaceFinancialReconciliation)
                {
                    log.DebugFormat("Iniciando processo de Conciliação Fiscal-Financeira para o documento {0}", nfeReceptionContext.DocumentKey);
                    TaxFinancialReconciliationManager.InsertNFeReceptionCFF(nfeReceptionContext);
                }
            }

            // True only when the event went through all the steps above; SearchEvent uses it only
            // to decide on the ProcessedEvent status.
            return true;
        }

        /// <summary>
        /// Queues the cancel statistics for the document. When processor.eXml is empty, it is first
        /// loaded from the stored process Document, which also changes processor.eXml for later
        /// steps. tpAmb must be numeric, because int.Parse throws otherwise.
        /// </summary>
        private void InsertCancelStatistics(List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            if (string.IsNullOrEmpty(processor.eXml))
                processor.eXml = processor.ProcessService.GetProcess(processor.ProcessID).Document;

            log.DebugFormat("Inserindo estatísticas para o documento {0}", processor.DocumentKey);
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertStatisticsCancelStatus, processor.eXml, processor.DocumentKey, true, StatisticsDocumentType.Entrada, _job, processor.LogDocID, int.Parse(processor.tpAmb)));
        }

        /// <summary>
        /// Queues the rejection of the process: the RejectedEvent status and message, an optional
        /// ERP reject process, a Rejected statistics item and the Error status. Nothing is applied
        /// until the caller invokes the list, which each caller does right after. It reads
        /// _retConsult.cStat, so _retConsult must be non-null, and every caller ensures that first.
        /// </summary>
        private void FinalizeProcessWithError(List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            // A cStat of 90 is reported as 999 in everything that follows: the messages, the
            // rejection XML, the statistics and the auto-reprocess check.
            if (_retConsult.cStat == 90)
                _retConsult.cStat = 999;

            // For 217 and 526 the generic consult message is not inserted; the rejection message
            // below still carries the code.
            if (!_retConsult.cStat.IsEqualsAny(217, 526))
                MessagesManager.InsertLogMessage(this, Messages.RGE_EVENTO_SEFAZ_CONSULTA_RETORNO, StatusMessages.Erro);

            // A key containing "NFe" uses the general message factory, and any other key uses the
            // CTe one. The rejection text below makes the same choice.
            MessagesManager.AddLogMessageAndStatus(this,
                LogDocumentStatusEnum.RejectedEvent,
                processor.DocumentKey.Contains("NFe") ? MessageFactoryType.Geral : MessageFactoryType.CTe,
                StatusMessages.Erro, _retConsult.cStat, sameTransactionMethods, null, MessageType.Inbound);

            string rejectXML = HelperXml.GetEntryDocumentRejectionXml(processor.InputFileName, processor.DocumentKey, _retConsult.cStat,
                              processor.DocumentKey.Contains("NFe") ? MessageFactory.NFe.GetMessage(_retConsult.cStat) : MessageFactory.CTe.GetMessage(_retConsult.cStat));

            // Only when the job enables error integration is the rejection XML also queued for ERP
            // integration. The cast assumes the job is a TorrelioEntryJobVO.
            if (((TorrelioEntryJobVO)processor.TorrelioJob).UseErrorIntegration)
            {
                CreateIntegrationRejectProcess(rejectXML, sameTransactionMethods);
            }


            // Convert.ToInt32 gives 0 for a null tpAmb and throws for non-numeric text.
            StatisticsItemVO stItem = new StatisticsItemVO(rejectXML, processor.DocumentKey, StatisticsStatus.Rejected, true, StatisticsDocumentType.Entrada, processor.TorrelioJob, Convert.ToInt32(processor.tpAmb));
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateStatisticsItem, stItem));

            log.DebugFormat("Finalizando processo {0} com erro", processor.ProcessID);
            // This queued Error status is the reason SearchEvent skips its own Processed status
            // after it finalizes with an error.
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processor.ProcessID, NewProcessStatus.Error));

            XmlManipulation manipulation = new XmlManipulation();
            // processor.eXml may have been replaced by an event XML in EventAuthorized; its
            // tpEvento sets the flag passed to the auto-reprocess check.
            string tpEvento = manipulation.TagSeek(uUtil.RemoveNamespaceFromXml(processor.eXml), "tpEvento");
            bool vEncontreiOTpEventoEq110111 = false;
            if (tpEvento == "110111")
            {
                vEncontreiOTpEventoEq110111 = true;
            }

            HelperXml.VerifyProcessForAutoReprocess(processor.ProcessID, _retConsult.cStat,
               processor.LogDocID, vEncontreiOTpEventoEq110111, log, processor.TorrelioJob.kind);
        }

        /// <summary>
        /// Queues an EntryERPIntegrationReject process whose document is the rejection XML, tied to
        /// the same job, log document and input file name, and starting as NotProcessed.
        /// </summary>
        private void CreateIntegrationRejectProcess(string rejectXML, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            NewProcessVO errorIntegrationVO = new NewProcessVO();

            errorIntegrationVO.Document = rejectXML;
            errorIntegrationVO.InputFileName = processor.InputFileName;
            errorIntegrationVO.JobID = processor.TorrelioJob.id;
            errorIntegrationVO.LogDocId = processor.LogDocID;
            errorIntegrationVO.ProcessorType = ProcessorEnum.EntryERPIntegrationReject;
            errorIntegrationVO.Status = NewProcessStatus.NotProcessed;

            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, errorIntegrationVO));
        }

        /// <summary>
        /// Time gate for a run: 2 minutes since LastExecution normally, 60 once a tolerated return
        /// has been seen. Example: LastExecution at 10:00 and now at 10:01:30 gives 1.5 minutes, so
        /// it returns false and Process re-enqueues; at 10:02 it gives 2.0 and returns true. With
        /// HasToleratedReturn set, the same run waits until 11:00.
        /// </summary>
        private bool AllowProcess()
        {
            // A LastExecution still at DateTime.MinValue gives a very large gap, so such a run
            // passes at once.
            TimeSpan ts = DateTime.Now.Subtract(processor.LastExecution);
      
            if (processor.HasToleratedReturn)
            {
                if (ts.TotalMinutes >= 60)
                    return true;
            }
            else
            {
                if (ts.TotalMinutes >= 2)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Only an EntryException, the wrapper Process throws, leads to marking the process as
        /// Error right away through ProcessService; other exceptions are left alone. A failure
        /// while doing so is logged to the integration log with the process id and input file name
        /// and is not rethrown. It reads processor, so it relies on Process having set that field.
        /// </summary>
        public void Recovery(Exception ex)
        {
            if (ex is EntryException)
            {
                EntryProcessorVO processorCurrent = (EntryProcessorVO)this._processorVO;
                try
                {
                    processor.ProcessService.SetProcessStatus(processor.ProcessID, NewProcessStatus.Error);
                }
                catch (Exception exRecovery)
                {
                    ILog log = LogFactory.Instance.GetLogger(LogFactory.IntegrationLog);
                    string error = string.Format("Erro no processo de recuperação do processo: {0} - documento: {1}", processorCurrent.ProcessID, processorCurrent.InputFileName);
                    log.Error(error, exRecovery);
                }
            }
        }

        /// <summary>
        /// Fixed name under which this processor identifies itself.
        /// </summary>
        public string Name
        {
            get { return "EntryEventSearch"; }
        }
    }
}
