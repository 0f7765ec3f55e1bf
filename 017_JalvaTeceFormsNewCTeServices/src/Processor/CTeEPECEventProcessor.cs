/*
 * Sends one CTe EPEC event for a stored document, reads the web service's reply and records the
 * outcome against the process, log document and event rows. ProcessEPECEvent sets the shared
 * fields _connection, _process, _logDocument and _eventId. It then runs SendEPEC,
 * ProcessAllowedReturn, ProcessReturn and either ReceivedEvent or RejectEvent, and those later
 * methods read the shared fields, so they only work after that setup. Most database writes are
 * queued on _transactionManager and committed together at the end, while some log messages and
 * status changes are written at once through InvokeSingleMethod. Tolerated replies re-enqueue the
 * processor through the base class instead of finishing it, and successful events also queue
 * follow-up cold processors.
 */
using JalvaTec.eForms.New.Core;
using JalvaTec.eForms.New.Core.Business.Constants;
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Event;
using JalvaTec.eForms.New.Core.Business.Impl.Cache;
using JalvaTec.eForms.New.Core.Business.Impl.Manager;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.FSDA;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Integration;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.NFeUtil;
using JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Event;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Business.Model.VO.UF;
using JalvaTec.eForms.New.Core.Exceptions;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Transaction;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Process;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Interfaces;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.CTeServices.Manager;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Util;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.eForms.New.SpringFactory.Core.Factory;
using JalvaTec.eForms.Remoting;
using JalvaTec.eForms.ServicesManager;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Util;
using NHibernate;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using StatusMessages = JalvaTec.eForms.New.Core.Business.Model.Enum.StatusMessages;
using MessageType = JalvaTec.eForms.New.Core.Business.Model.Enum.MessageType;
using Extension = JalvaTec.eForms.New.Core.Util.Extension;

namespace JalvaTec.eForms.New.CTeServices.Processor
{
    /// <summary>
    /// The helper and manager fields below start as null and are dereferenced without checks, so
    /// they must be assigned before ProcessEPECEvent runs.
    /// </summary>
    public class CTeEPECEventProcessor : AbstractEPECEventProcessor
    {
        public override string Code => "110113";
        public override string Name => "EPEC CTe";

        private IXmlHelperCTe _xmlHelperCTe = null;
        private IEventsHelperCTe _eventsHelperCTe = null;
        private IIntegrationHelper _integrationHelper = null;
        private IProcessorHelperCTe _processorHelperCTe = null;
        private IProcessService _processorServiceCTe = null;
        private IContingencyHelper _contingencyHelper = null;
        private ITransactionMethodsManager _transactionManager = null;
        /// <summary>
        /// Status codes that ProcessReturn retries inside a time window. This is a different list
        /// from SendManager.cStatsCTe, which ProcessAllowedReturn checks first and which has its
        /// own retry count.
        /// </summary>
        private List<int> _cstatTolerated = new List<int> { 215, 238, 284, 402, 404, 409, 412 };
        private IB2BHelper _b2bHelper = null;

        private ProcessVO _process;
        private LogDocumentVO _logDocument;
        private CteConnectionVO _connection;
        /// <summary>
        /// Filled by CreateColdEventProcess in ReceivedEvent. Each key later gets the ids of its
        /// paired ProcessVO and becomes a processor on the cold queue.
        /// </summary>
        private Dictionary<ProcessorDTO, ProcessVO> coldAndFormsProcessDic;
        /// <summary>
        /// Event identifier built in ProcessEPECEvent. It is used in log lines and to pick the
        /// matching event out of a consulted authorization XML in HandleDuplicityStatus.
        /// </summary>
        private string _eventId;

        protected byte _countReSend = 0;

        public CTeEPECEventProcessor(EventProcessorDTO processorDTO) : base(processorDTO)
        {
            // Created here so ReceivedEvent can iterate the dictionary even when
            // CreateColdEventProcess adds nothing.
            coldAndFormsProcessDic = new Dictionary<ProcessorDTO, ProcessVO>();
        }
        /// <summary>
        /// Order matters. The XML must be loaded before the sequence number is derived from it, the
        /// resend check runs before the document lock, and the lock is released in the finally
        /// block only once it has been obtained.
        /// </summary>
        protected override void ProcessEPECEvent()
        {
            _connection = _processorHelperCTe.GetConnection(this.EventProcessor);
            // FillProcessVO only copies ids and the DTO's DocumentsXml, so _process.ProcessData
            // stays a shallow object unless it is reloaded below.
            _process = FillProcessVO(this.EventProcessor);

            // _logDocument is needed right away, because the resend branch logs its DocumentKey
            // and every status write uses its Id.
            _logDocument = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.GetById(EventProcessor.LogDocID));

            // When the DTO arrives without XML, the stored process data replaces the shallow
            // ProcessData, and its DocumentLegacy becomes the event XML. ExtraDoc is copied only
            // when present, so an existing DTO value is not overwritten with an empty one.
            if (string.IsNullOrEmpty(EventProcessor.eXml))
            {
                _process.ProcessData = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessDataService.GetById(_process.ProcessDataId));
                EventProcessor.eXml = _process.ProcessData.DocumentLegacy;

                if (!string.IsNullOrEmpty(_process.ProcessData.ExtraDoc))
                    EventProcessor.ExtraDoc = _process.ProcessData.ExtraDoc;
            }

            // A sequence below 1 means none was supplied, so it is read from the event XML. This
            // is why it runs after the XML fallback above.
            if (EventProcessor.EventSequentialNumber < 1)
            {
                EventProcessor.EventSequentialNumber = _eventsHelperCTe.GetEventSequentialNumber(this.EventProcessor.eXml);
            }

            // verifica se documento está sendo reenviado pelo ERP, caso seja evento EPEC, a base de dados não é verificada
            if (!ValidateReSentDocument())
            {
                // Reached when ValidateReSentDocument returns false. The error message is written
                // immediately and the method returns without taking the document lock or sending
                // anything.
                _log.DebugFormat("Evento de EPEC CTe reenviado pelo ERP: Documento: {0} - Sequencial: {1}", _logDocument.DocumentKey, EventProcessor.EventSequentialNumber);
                _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(_process, _logDocument, MessageKindEnum.NFe, StatusMessages.Erro,
                                                                                                                Messages.ErroDocumentoReenviadoPeloERP.GetHashCode()));

                // In a central ambient only the error message is recorded. Otherwise the job
                // setting chooses between creating an authorization-consult process and finalizing
                // the document with a resend-integration process.
                if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                {
                    if (_process.Job.JobConfigXmlObject.Fields.HandleResentDocumentAsStatusFinalIntegration)
                    {
                        _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.SetProcessStatus(_process.Id, ProcessStatusEnum.Error));

                        // This local variable hides the field of the same name and takes its
                        // instance from the Spring context.
                        IProcessorHelperCTe _processorHelperCTe = (IProcessorHelperCTe)SpringContextManager.Instance.GetObject(SpringObjectsConstants.ProcessorHelperCTe);
                        _processorHelperCTe.CreateConsultProcess(EventProcessor, _process, ProcessorEnum.GetAuthFile, "1");

                        _log.DebugFormat("Processo de consulta na base de processamento criado com sucesso para o documento {0}", _logDocument.DocumentKey);
                    }
                    else
                    {
                        // These status changes go through InvokeSingleMethod directly instead of
                        // the transaction manager, so they do not wait for a later commit.
                        _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.SetDocumentStatus(_logDocument.Id, LogDocumentPendingStatusEnum.Finalized));
                        _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.SetProcessStatus(_process.Id, ProcessStatusEnum.Error));

                        _integrationHelper.CreateIntegrationProcess(this.EventProcessor, ProcessorEnum.IntegrationReSendingPreviouslySentEpec, _process.ProcessData, _logDocument,
                                                                    _process, _transactionManager, ProcessStatusEnum.NotProcessed);
                    }
                }
                return;
            }

            // Checks the EPEC document lock at most three times, sleeping one second after each
            // failure. Three failed checks (trys 1, 2, 3) re-enqueue the processor and return
            // before the try block, so LiberateDocument is not called for a lock this run never
            // got.
            int trys = 0;
            do
            {
                if (EPECDocumentManager.CanManipulateDocument(EventProcessor.LogDocID))
                    break;

                trys++;
                Thread.Sleep(1000);

                if (trys >= 3)
                {
                    _log.DebugFormat("O LogDocID de EPEC {0} está sendo abortado, então o envio do lote não será realizado no momento", EventProcessor.LogDocID);
                    base.Enqueue();
                    return;
                }
            } while (trys < 3);

            // Everything from here on runs while the document is held, and the finally block
            // releases it whether the send succeeds, is rejected or throws.
            try
            {
                // A document already marked EPEC aborted is finalized with an error process
                // status, and those queued writes are committed at once because the method returns
                // before the commit at the end.
                if (_databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.HasStatus(_logDocument.Id, LogDocumentStatusEnum.EPECAborted)))
                {
                    _log.DebugFormat("Evento {0} não será processado, pois já possui status de EPEC Abortado. Document: {1} - Sequencial {2}", Name, EventProcessor.DocumentKey, EventProcessor.EventSequentialNumber);

                    _transactionManager.AddMethod(() => _servicesPool.LogDocumentService.SetDocumentStatus(_logDocument.Id, LogDocumentPendingStatusEnum.Finalized));
                    _transactionManager.AddMethod(() => _servicesPool.ProcessService.SetProcessStatus(_process.Id, ProcessStatusEnum.Error));
                    _databaseFacade.InvokeTransactionMethods(_transactionManager);

                    return;
                }

                // The event row is created only when no EventId exists yet. A re-enqueued run that
                // already has an id reuses that row, and UpdateEvent later fills in its reply
                // fields.
                if (EventProcessor.EventId < 1)
                {
                    //criar registro de evento na base do sefaz
                    EventProcessor.Event.EventDate = DateTime.Now;
                    EventProcessor.Event.ProcessDataId = EventProcessor.ProcessDataID;
                    EventProcessor.Event.LogDocument = _logDocument;
                    EventProcessor.Event.NSeq = EventProcessor.EventSequentialNumber;
                    EventProcessor.Event.Colded = false;
                    EventProcessor.Event.TpEvento = EventEnum.CTeEPEC;

                    EventProcessor.Event = _databaseFacade.InvokeSingleMethod(() => _servicesPool.EventService.Create(EventProcessor.Event));
                    EventProcessor.EventId = Convert.ToInt32(EventProcessor.Event.Id);

                    _log.DebugFormat("Evento {3} sequencial {0} para o documento {1} inserido na base. EVENTID: {2}",
                                     EventProcessor.EventSequentialNumber, EventProcessor.DocumentKey, EventProcessor.EventId, this.Name);
                }

                // The format is "ID", then the event type code, then the document key, then a
                // literal "0", then the sequence. For example, sequence 1 ends the id with "01"
                // and sequence 12 ends it with "012".
                _eventId = string.Format("ID{0}{1}0{2}", _eventsHelperCTe.GetTpEventoCode(this.EventProcessor.Event.TpEvento), EventProcessor.DocumentKey, EventProcessor.EventSequentialNumber);

                var xml = EventProcessor.eXml;

                // The XML is passed by ref, and the signed text is stored back into the DTO only
                // when signing reports success.
                var signed = _xmlHelperCTe.ValidateAndSignXml(ref xml,
                                                              _log,
                                                              EventProcessor,
                                                              _xmlHelperCTe.SignEPECCTe);

                if (signed)
                {
                    EventProcessor.eXml = xml;

                    _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(_process, _logDocument, MessageKindEnum.NFe, StatusMessages.Sucesso,
                                                                                                                Messages.EPECCriado.GetHashCode()));

                    SendEPEC(xml);
                }
                else
                {
                    _log.DebugFormat("Ocorreu um erro ao assinar o evento de {0} para o documento {1}. O processo {2} será finalizado.", this.Name, EventProcessor.DocumentKey, _process.Id);
                    // A signing failure is rejected with code 999 and no reply XML, so RejectEvent
                    // falls back to the message factory text and the current time.
                    RejectEvent(999, null);
                }

                // Commits whatever SendEPEC, ReceivedEvent, RejectEvent or HandleDuplicityStatus
                // queued. On the re-enqueue paths the log message was already written directly.
                _databaseFacade.InvokeTransactionMethods(_transactionManager);
            }
            finally
            {
                EPECDocumentManager.LiberateDocument(EventProcessor.LogDocID);
            }
        }

        #region Metodos de verificacao de envio do evento

        /// <summary>
        /// Returns false, meaning the document counts as already sent, in two cases. The first is
        /// when no event id exists yet and the event service reports a pending or received CTe EPEC
        /// event for the same document and sequence. The second is when the log document already
        /// has any of the listed EPEC statuses. These calls use _servicesPool directly rather than
        /// _databaseFacade.
        /// </summary>
        private bool ValidateReSentDocument()
        {
            // verifica se documento é resent, caso aprovado não gera erro e se não foi enviado anteriormente
            List<LogDocumentStatusEnum> logDocumentStatusEnum = _servicesPool.LogDocumentStatusService.FindAllLogDocumentStatusEnum(EventProcessor.LogDocID);

            if ((!(EventProcessor.EventId >= 1) &&
                    _servicesPool.EventService.HasPendingOrReceivedEvent(EventProcessor.LogDocID, EventEnum.CTeEPEC, EventProcessor.EventSequentialNumber)) ||
                        logDocumentStatusEnum.Any(x => x.Equals(LogDocumentStatusEnum.EPECAuthorized) || x.Equals(LogDocumentStatusEnum.EPEC_TREATED) ||
                                            x.Equals(LogDocumentStatusEnum.EPEC_CAN_RESEND) || x.Equals(LogDocumentStatusEnum.EPECCreated) ||
                                            x.Equals(LogDocumentStatusEnum.EPECPendingSync) || x.Equals(LogDocumentStatusEnum.EPEC_STORED_OFFLINE_TORRELIO)))
                return false;
            else
                return true;
        }

        #endregion

        #region Métodos para envio do EPEC

        /// <summary>
        /// A communication exception does not propagate. It is turned into code 999 with an empty
        /// reply, which ProcessAllowedReturn uses to skip XML parsing.
        /// </summary>
        private void SendEPEC(string xml)
        {
            int cStat = 0;
            string xmlReturned = string.Empty;

            try
            {
                // The certificate name comes from the job cast to TorrelioEletronicJobVO, so a job
                // of another type makes this cast yield null and the call throws inside the try
                // block.
                var webService = Manager.WSManager.WSCTeManager.GetWsRecepEPECSynchronous((EventProcessor.TorrelioJob as TorrelioEletronicJobVO).CertficateName, _connection);
                xmlReturned = Manager.WSManager.WSCTeManager.ReturnRecepcaoEventoAndGenerateCTe<object>(xml, webService);
                
                _log.DebugFormat("Retorno de envio de evento do processo {0} - Retorno {1}", _process.Id, xmlReturned);
            }
            catch (Exception ex)
            {
                _log.DebugFormat("Erro ao enviar evento para o documento {0} - Detalhes: {1}", EventProcessor.DocumentKey, ExceptionHelper.FormatExceptionMsg(ex));

                _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(_process, _logDocument, MessageKindEnum.NFe, StatusMessages.Erro,
                                                                                                                Messages.ErroComunicacaoWSEPEC.GetHashCode()));
                cStat = 999;
            }

            // A false result means the reply was already handled by a re-enqueue or a rejection,
            // so ProcessReturn runs only for replies outside SendManager.cStatsCTe.
            var retCast = ProcessAllowedReturn(cStat, xmlReturned);
            if (retCast)
                ProcessReturn(xmlReturned);
        }

        /// <summary>
        /// Parses cStat from the reply unless it is the 999 communication-failure marker. For codes
        /// in SendManager.cStatsCTe, CountReSend allows two re-enqueues, for example 0 to 1 and 1
        /// to 2, and a third tolerated reply with CountReSend at 2 adds the key to the abort list
        /// and rejects.
        /// </summary>
        private bool ProcessAllowedReturn(int cStat, string xmlReturned)
        {
            if (cStat != 999)
            {
                XDocument xml = XDocument.Parse(xmlReturned);
                cStat = int.Parse(Extension.ValueOrDefault(Extension.FindElement(xml, JalvaTec.Util.uUtil.GetEnumDescription(SefazTags.cStat))));
            }

            if (SendManager.cStatsCTe.Contains(cStat))
            {
                _log.DebugFormat("CSTAT tolerado");
                if (_processorDTO.CountReSend < 2)
                {
                    _processorDTO.CountReSend = (byte)(_processorDTO.CountReSend + 1);

                    // Written directly rather than queued, because the method returns false and
                    // the caller commits only the transaction manager.
                    _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(_process, _logDocument, MessageKindEnum.CTe, StatusMessages.Erro, cStat));
                    base.Enqueue();
                }
                else
                {
                    _log.DebugFormat("Adicionando chave {0} epec para abortar", Extension.RemoveDocumentKeyPrefix(_processorDTO.DocumentKey));
                    // The abort list receives the document key with its prefix removed.
                    UnstableConnectionManager.Instance.AddToAbort(_processorDTO.DocumentKey.RemoveDocumentKeyPrefix());

                    // Rejected without reply XML, so the message text comes from the message
                    // factory for this cStat.
                    RejectEvent(cStat, null);

                    _log.DebugFormat("Terminou de processar o retorno do evento de {0}: {1}", JalvaTec.Util.uUtil.GetEnumDescription(this.EventProcessor.Event.TpEvento), _process.Id);
                }

                return false;
            }
            return true;
        }

        /// <summary>
        /// Parses the reply again to read cStat. HandleDuplicityStatus may replace both the parsed
        /// document and the code before the final success or rejection choice.
        /// </summary>
        private void ProcessReturn(string xmlReturned)
        {
            XDocument xml = XDocument.Parse(xmlReturned);

            int cStat = int.Parse(Extension.ValueOrDefault(Extension.FindElement(xml, JalvaTec.Util.uUtil.GetEnumDescription(SefazTags.cStat))));

            if (_cstatTolerated.Contains(cStat))
            {
                // The retry window is SendTimeOut plus one minute when SendTimeOut is positive,
                // and 10 minutes otherwise. For example, with SendTimeOut 5 a tolerated code 4.5
                // minutes after FirstTimeExecution is re-enqueued, but at 7 minutes it goes on to
                // the rejection logic.
                double maxTimeToRejected = ((TorrelioCteJobVO)EventProcessor.TorrelioJob).SendTimeOut > 0 ? ((TorrelioCteJobVO)EventProcessor.TorrelioJob).SendTimeOut + 1 : 10;

                if (DateTime.Now.Subtract(_processorDTO.FirstTimeExecution).TotalMinutes < maxTimeToRejected)
                {
                    //republicar o processo para reenviar novamente a mesma mensagem
                    _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(_process, _logDocument, MessageKindEnum.CTe, StatusMessages.Erro, cStat));
                    base.Enqueue();
                    return;
                }
            }

            // Code 631 is always checked for duplicity, while 485 is checked only in a central
            // ambient. The returned code replaces cStat for the success test below.
            if (cStat == 631 || (cStat == 485 && GeneralSettings.Instance.CentralConfig.IsCentralAmbient))
                cStat = HandleDuplicityStatus(ref xml, cStat);

            // Only the two success codes lead to ReceivedEvent, and every other code, including an
            // expired tolerated one, is rejected.
            if (Extension.IsEqualsAny<int>(cStat, new[]
            {
                (int)TpStat.Sucess,
                (int)TpStat.SucesswihrejeicaotagforaArrayCTe
            }))
            {
                ReceivedEvent(cStat, xml);
            }
            else
            {
                RejectEvent(cStat, xml);
            }
        }

        /// <summary>
        /// In a central ambient it queues a rejection and a success message, then returns a success
        /// code, so ProcessReturn also calls ReceivedEvent. Otherwise it fetches the authorization
        /// XML and, if the event with _eventId is found there, replaces xml and cStat with that
        /// event's values.
        /// </summary>
        private int HandleDuplicityStatus(ref XDocument xml, int cStat)
        {
            try
            {
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                {
                    RejectEvent(cStat, xml);
                    _transactionManager.AddMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(_process, _logDocument, MessageKindEnum.CTe, StatusMessages.Sucesso, cStat, null, MessageType.Geral));
                    return (int)TpStat.SucesswihrejeicaotagforaArrayCTe;
                }
                else
                {
                    _transactionManager.AddMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(_process, _logDocument, MessageKindEnum.CTe, StatusMessages.Sucesso, cStat, null, MessageType.Geral));

                    string xmlReturned = string.Empty;

                    // With document search enabled, the lookup repeats every 500 ms until it
                    // returns a non-empty result. A result containing a cStat of 000 throws with
                    // its xMotivo text.
                    if (GeneralSettingsCache.GeneralSettingsConfig.XmlObject.UseEformsDocSearch)
                    {
                        while (string.IsNullOrEmpty(xmlReturned))
                        {
                            xmlReturned = Manager.WSManager.WSCTeManager.GetAutXmlFromDocSearch((this.EventProcessor as ProcessorDTO), false, false, true);

                            if (xmlReturned != null &&
                                xmlReturned.Contains(string.Format("<{0}>000</{0}>", JalvaTec.Util.uUtil.GetEnumDescription(SefazTags.cStat))))
                                throw new JalvaTec.eForms.VO.SEFAZConsultException(Extension.ValueOrDefault(Extension.FindElement(XDocument.Parse(xmlReturned), JalvaTec.Util.uUtil.GetEnumDescription(SefazTags.xMotivo))));

                            if (string.IsNullOrEmpty(xmlReturned))
                                Thread.Sleep(500);
                        }
                    }
                    else
                    {
                        xmlReturned = Manager.WSManager.WSCTeManager.GetAutXml(EventProcessor.DocumentKey, this, _connection, false, false);
                    }

                    // Only an authorization XML that passes this success-status check is scanned
                    // for the matching event. Otherwise cStat keeps the duplicity code and the
                    // event is rejected.
                    if (!string.IsNullOrEmpty(xmlReturned) && xmlReturned.Contains(string.Format("<{0}>{1}</{0}>", JalvaTec.Util.uUtil.GetEnumDescription(SefazTags.cStat), (int)TpStat.Sucess),
                                                                                   string.Format("<{0}>{1}</{0}>", JalvaTec.Util.uUtil.GetEnumDescription(SefazTags.cStat), (int)TpStat.SucesswihrejeicaotagforaArrayCTe)))
                    {
                        var retXmls = _xmlHelperCTe.GetRetEventXmls(xmlReturned);

                        foreach (string eventRet in retXmls)
                        {
                            //busca a key do evento
                            var chNFe = _eventsHelperCTe.GetEventIdAttribute(eventRet, 2);

                            // Matches the id attribute of each returned event against the
                            // identifier built in ProcessEPECEvent. The first match supplies the
                            // new XML and status, and the loop stops there.
                            if (chNFe == _eventId)
                            {
                                xml = XDocument.Parse(eventRet);
                                cStat = Convert.ToInt32(Extension.ValueOrDefault(Extension.FindElement(xml, JalvaTec.Util.uUtil.GetEnumDescription(SefazTags.cStat))));
                                break;
                            }
                        }
                    }
                }
            }
            catch
            {
            }

            // The empty catch means any failure above, including the 000 exception, returns cStat
            // as last assigned. That is usually the original duplicity code, which then leads to
            // rejection.
            return cStat;
        }

        /// <summary>
        /// Queues the authorized messages and statuses, builds the B2B event XML and the cold
        /// processes, and stores infEvento as the authorization XML. The event and process updates
        /// are all queued for the commit in ProcessEPECEvent.
        /// </summary>
        private void ReceivedEvent(int cStat, XDocument xml)
        {
            FSDAPrintBlockerManager.Instance.InformComunicationsOnline(EventProcessor.TorrelioJob.Id, _process, _b2bHelper);

            _log.DebugFormat("Evento de {0}: {1} - RECEBIDO", Name, _eventId);

            _transactionManager.AddMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(_process, _logDocument, MessageKindEnum.NFe, StatusMessages.Informativo, Messages.EPECAutorizado.GetHashCode()));

            _transactionManager.AddMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(_process, _logDocument, cStat, LogDocumentStatusEnum.EPECPendingSync));
            _transactionManager.AddMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(_process, _logDocument, cStat, LogDocumentStatusEnum.CTeEPEC));
            _transactionManager.AddMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(_process, _logDocument, cStat, LogDocumentStatusEnum.EPECAuthorized));

            var infEvento = Extension.FindElement(xml, $"{JalvaTec.Util.uUtil.GetEnumDescription(SefazTags.infEvento)}");
            var epecB2BXml = _xmlHelperCTe.GetXmlEventB2B(EventProcessor.eXml, infEvento.ToString(), this._connection.CabVersionEvent);
            
            // Fills coldAndFormsProcessDic, which is read at the end of this method.
            CreateColdEventProcess(epecB2BXml, coldAndFormsProcessDic);

            EventProcessor.eAutXml = infEvento.ToString();

            _process.ProcessData.RetXml = EventProcessor.eAutXml;

            // Only the CompressedRetXml property of ProcessData is sent in this update.
            _transactionManager.AddMethod(() => _servicesPool.ProcessDataService.UpdateById(_process.ProcessData, _process.ProcessData.GetPropertyInfo(() => _process.ProcessData.CompressedRetXml)));
            _transactionManager.AddMethod(() => _servicesPool.ProcessService.SetProcessStatus(_process.Id, ProcessStatusEnum.Processed));

            // When the contingency helper says the document should wait for authorization, the
            // awaiting-integration record is reset to not processed as part of the same commit.
            if (_contingencyHelper.ShouldAwaitAuthorizationOrForbidden(this.EventProcessor.TorrelioJob as TorrelioCteJobVO, _logDocument.Id))
            {
                _transactionManager.AddMethod(() => AwaitingIntegrationManager.UpdateAwaitingIntegration(_logDocument.Id, ProcessStatusEnum.NotProcessed));
            }

            // The registration date comes from the authorization XML and the protocol number from
            // the nProt child of infEvento.
            UpdateEvent(_eventsHelperCTe.GetDHRegEvento(EventProcessor.eAutXml), cStat, Convert.ToInt64(Extension.ValueOrDefault(Extension.FindChild(infEvento, JalvaTec.Util.uUtil.GetEnumDescription(SefazTags.nProt)))));

            // In a central ambient no integration process is created and the cold processes in the
            // dictionary are not enqueued.
            if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                _integrationHelper.CreateIntegrationProcess(EventProcessor, ProcessorEnum.IntegrationNewColded, _process.ProcessData, _logDocument, _process, _transactionManager);

                foreach (ProcessorDTO coldDTO in coldAndFormsProcessDic.Keys)
                {
                    // Each DTO receives the process and process data ids of its paired ProcessVO
                    // before it is passed as the constructor argument of the processor resolved by
                    // process kind and job.
                    coldDTO.ProcessID = coldAndFormsProcessDic[coldDTO].Id;
                    coldDTO.ProcessDataID = coldAndFormsProcessDic[coldDTO].ProcessData.Id;
                    IProcessor processor = (IProcessor)SpringContextManager.Instance.GetObject(SpringObjectsConstants.GetProcessorNameByType(coldAndFormsProcessDic[coldDTO].Kind, this._processorDTO.TorrelioJob), new object[] { coldDTO });

                    this._processorDTO.QueueManager.ColdQueue.Enqueue(processor);
                }
            }
        }

        /// <summary>
        /// Each of the three XML fields is compressed as UTF-8 when it has content and is set to
        /// null when it is null or empty.
        /// </summary>
        private void CompressProcessDataXmls(ProcessVO fdfProcess)
        {
            fdfProcess.ProcessData.CompressedDocumentLegacy = !string.IsNullOrEmpty(fdfProcess.ProcessData.DocumentLegacy) ? CompressionHelper.Compress(fdfProcess.ProcessData.DocumentLegacy, Encoding.UTF8) : null;
            fdfProcess.ProcessData.CompressedExtraDoc = !string.IsNullOrEmpty(fdfProcess.ProcessData.ExtraDoc) ? CompressionHelper.Compress(fdfProcess.ProcessData.ExtraDoc, Encoding.UTF8) : null;
            fdfProcess.ProcessData.CompressedRetXml = !string.IsNullOrEmpty(fdfProcess.ProcessData.RetXml) ? CompressionHelper.Compress(fdfProcess.ProcessData.RetXml, Encoding.UTF8) : null;
        }

        /// <summary>
        /// Copies the identifying fields of a loaded process into a new ProcessorDTO. It
        /// dereferences ProcessData and LogDocument, so both must be loaded.
        /// </summary>
        private ProcessorDTO ConvertProcessorDTO(ProcessVO originalProcess)
        {
            ProcessorDTO processorAux = new ProcessorDTO
            {
                TorrelioJob = originalProcess.Job,
                ProcessDataID = originalProcess.ProcessDataId,
                eXml = originalProcess.ProcessData.DocumentLegacy,
                LogDocID = originalProcess.LogDocId,
                PrinterId = originalProcess.PrinterId,
                DocumentKey = originalProcess.LogDocument.DocumentKey,
                ProcessID = originalProcess.Id,
                ProcessType = originalProcess.Kind,
                RegistryProcessID = originalProcess.RegistryProcessId,
                ExtraDoc = originalProcess.ProcessData.ExtraDoc
            };
            return processorAux;
        }

        /// <summary>
        /// The rejection status, finalization and error process status are queued. The integration
        /// kind depends on whether the contingency helper says to await authorization. The error
        /// message is written immediately rather than queued.
        /// </summary>
        private void RejectEvent(int cStat, XDocument xml)
        {
            _log.DebugFormat("Evento de {0}: {1} - REJEITADO", Name, _eventId);

            _transactionManager.AddMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(_process, _logDocument, cStat, LogDocumentStatusEnum.EPECRejected, MessageKindEnum.CTe));
            _transactionManager.AddMethod(() => _servicesPool.LogDocumentService.SetDocumentStatus(_logDocument.Id, LogDocumentPendingStatusEnum.Finalized));
            _transactionManager.AddMethod(() => _servicesPool.ProcessService.SetProcessStatus(_process.Id, ProcessStatusEnum.Error));

            if (_contingencyHelper.ShouldAwaitAuthorizationOrForbidden(this.EventProcessor.TorrelioJob as TorrelioCteJobVO, _logDocument.Id))
            {
                _integrationHelper.CreateIntegrationProcess(EventProcessor, ProcessorEnum.IntegrationReturnEventRejectionCteContingencyWait, _transactionManager);
            }
            else
            {
                _integrationHelper.CreateIntegrationProcess(EventProcessor, ProcessorEnum.IntegrationReturnEventRejection, _transactionManager);
            }

            // Null xml means there was no usable reply, as on signing failure, the abort path or
            // code 999. In that case the current time and the message factory text are used
            // instead of the reply's registration date and xMotivo.
            DateTime? dateTime = (xml == null) ? DateTime.Now : _eventsHelperCTe.GetDHRegEvento(Extension.FindElement(xml, $"{JalvaTec.Util.uUtil.GetEnumDescription(SefazTags.infEvento)}").ToString());
            string message = (xml == null) ? MessageFactory.CTe200.GetMessage(cStat) : Extension.ValueOrDefault(Extension.FindElement(xml, JalvaTec.Util.uUtil.GetEnumDescription(SefazTags.xMotivo)));
            string msgDescription = _xmlHelperCTe.GetDynamicMessage(cStat, message);

            _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(_process, _logDocument, MessageKindEnum.CTe, StatusMessages.Erro, cStat, msgDescription));

            UpdateEvent(dateTime, cStat, null);
        }

        /// <summary>
        /// Sets the reply fields on the in-memory event and queues an update limited to CStat,
        /// DHRegEvento and NProt. Rejections pass a null protocol number.
        /// </summary>
        private void UpdateEvent(DateTime? dhRegEvento, int cStat, long? nProt)
        {
            this.EventProcessor.Event.DHRegEvento = dhRegEvento;
            this.EventProcessor.Event.CStat = cStat;
            this.EventProcessor.Event.NProt = nProt;

            _transactionManager.AddMethod(() => _servicesPool.EventService.UpdateById(this.EventProcessor.Event, this.EventProcessor.Event.GetPropertyInfo(() => EventProcessor.Event.CStat), this.EventProcessor.Event.GetPropertyInfo(() => EventProcessor.Event.DHRegEvento), this.EventProcessor.Event.GetPropertyInfo(() => EventProcessor.Event.NProt)));
        }

        /// <summary>
        /// Builds a shallow ProcessVO from the DTO's ids. RegistryProcess carries only its id, and
        /// ProcessData carries only its id and the DTO's DocumentsXml until ProcessEPECEvent
        /// reloads it.
        /// </summary>
        private ProcessVO FillProcessVO(EventProcessorDTO eventProcessor)
        {
            ProcessVO proc = new ProcessVO();

            proc.Id = eventProcessor.ProcessID;
            proc.ProcessDataId = eventProcessor.ProcessDataID;
            proc.LogDocId = eventProcessor.LogDocID;
            proc.Job = eventProcessor.TorrelioJob;

            proc.RegistryProcess = new ProcessVO();
            proc.RegistryProcess.Id = eventProcessor.RegistryProcessID;

            proc.ProcessData = new ProcessDataVO();
            proc.ProcessData.Id = eventProcessor.ProcessDataID;
            proc.ProcessData.DocumentLegacy = eventProcessor.DocumentsXml;
            return proc;
        }

        #endregion
    }
}
