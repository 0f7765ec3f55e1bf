/*
 * Sends a CT-e event XML to the event-reception web service and records the outcome in the
 * process, log-document and event tables. ProcessEvent loads the connection, process, log document
 * and event XML, stores the event row when it is new, signs the XML unless running in the central
 * environment, and hands it to TryToSend. TryToSend makes up to three attempts and calls
 * FinishProcessWithCstat999 when the last one ended in an exception. A non-empty reply goes to
 * ProcessReturn, which reads cStat, resolves 573 through ConsultDuplicateEvent, records
 * authorisation or rejection, queues cold processes and flushes the queued transaction methods.
 * The helper fields and _connection, _processVO and _logDocument are shared state, so the helpers
 * must be assigned before ProcessEvent runs.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

using NHibernate;

using JalvaTec.Services.Util;
using JalvaTec.eFormsMessages;

using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.Core.Exceptions;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.New.Core.Business.Impl.Cache;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.FSDA;
using JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract;
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Event;
using JalvaTec.eForms.New.Core.Business.Constants;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Transaction;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Util;
using JalvaTec.eForms.New.CTeServices.Manager.WSManager;
using JalvaTec.eForms.New.SpringFactory;
using StatusMessages = JalvaTec.eForms.New.Core.Business.Model.Enum.StatusMessages;
using WSCTeManager = JalvaTec.eForms.New.CTeServices.Manager.WSManager.WSCTeManager;

namespace JalvaTec.eForms.New.CTeServices.Processor.Abstract
{

    public abstract partial class AbstractCTeEventProcessor : AbstractEventProcessor, IAbstractEventProcessor
    {

        /// <summary>
        /// Supplies the message logged with status Aguardando before each send attempt, so each
        /// concrete event kind can report its own sending text.
        /// </summary>
        public abstract eFormsMessages.Messages GetSendingEventMessage();

        /// <summary>
        /// Filled by CreateColdEventProcess after an authorised event. ProcessReturn then turns
        /// each key into a cold processor once the matching ProcessVO has been saved.
        /// </summary>
        protected Dictionary<ProcessorDTO, ProcessVO> coldProcessDic;

        /// <summary>
        /// Set by ProcessEvent and read by TryToSend, ProcessReturn and ConsultDuplicateEvent, so
        /// those methods depend on ProcessEvent having run first in the same instance.
        /// </summary>
        protected CteConnectionVO _connection;
        protected ProcessVO _processVO;
        protected LogDocumentVO _logDocument;

        /// <summary>
        /// These start as null and are dereferenced without checks, so a subclass or its factory
        /// has to assign them before ProcessEvent is called.
        /// </summary>
        protected IXmlHelperCTe _xmlHelperCTe = null;
        protected IProcessorHelperCTe _processorHelperCTe = null;
        protected IEventsHelperCTe _eventsHelperCTe = null;
        protected IB2BHelperCTe _b2bHelperCTe = null;
        protected IIntegrationHelper _integrationHelper = null;
        protected ITransactionMethodsManager _transactionManager = null;

        public AbstractCTeEventProcessor(Core.Business.DTO.Processor.Event.EventProcessorDTO processorDTO) : base(processorDTO)
        {
            coldProcessDic = new Dictionary<ProcessorDTO, ProcessVO>();
        }

        public override void ProcessEvent()
        {
            // The connection is resolved first because both the send and the duplicate-event
            // lookup need it.
            _connection = _processorHelperCTe.GetConnection(_processorDTO);

            _processVO = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.GetById(_processorDTO.ProcessID));
            _logDocument = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.GetById(_processorDTO.LogDocID));

            // When the DTO carries no event XML, the stored legacy document of the process data is
            // used instead. This also leaves _processVO.ProcessData loaded for this case.
            if (string.IsNullOrEmpty(_processorDTO.eXml))
            {
                _processVO.ProcessData = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessDataService.GetById(_processVO.ProcessDataId));
                _processorDTO.eXml = _processVO.ProcessData.DocumentLegacy;
            }
            
            // A sequence number below 1 means none was supplied, so it is read from the event XML
            // itself.
            if (_processorDTO.EventSequentialNumber < 1)
                _processorDTO.EventSequentialNumber = _eventsHelperCTe.GetEventSequentialNumber(_processorDTO.eXml);

            if (!IsAValidProcess()) return;

            // An EventId below 1 means no event row exists yet. The row is created once, with the
            // current time and sequence number, and later updates target the returned entity.
            if (_processorDTO.EventId < 1)
            {
                _processorDTO.Event.EventDate = DateTime.Now;
                _processorDTO.Event.ProcessDataId = _processorDTO.ProcessDataID;
                _processorDTO.Event.LogDocument = _logDocument;
                _processorDTO.Event.NSeq = _processorDTO.EventSequentialNumber;

                _processorDTO.Event = _databaseFacade.InvokeSingleMethod(() => _servicesPool.EventService.Create(_processorDTO.Event));
                _log.DebugFormat("Evento {3} sequencial {0} para o documento {1} inserido na base. EVENTID: {2}", _processorDTO.EventSequentialNumber, _processorDTO.DocumentKey, _processorDTO.EventId, Name);
            }

            // A copy is passed by ref so that the DTO is only overwritten with the signed XML
            // after validation and signing succeed.
            var eventXmlSign = ProcessorData.eXml;

            // In the central environment the XML is sent as it is, and the || short-circuits so no
            // validation or signing happens. Elsewhere a failed validation or signature ends
            // processing without any send.
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient || _xmlHelperCTe.ValidateAndSignXml(ref eventXmlSign, _log, _processorDTO, _xmlHelperCTe.SignXmlEventCTe))
            {
                ProcessorData.eXml = eventXmlSign;

                var returnEvent = TryToSend(eventXmlSign);

                // An empty reply means nothing usable came back, so ProcessReturn is skipped and
                // only what TryToSend already logged remains.
                if (!string.IsNullOrEmpty(returnEvent))
                    ProcessReturn(returnEvent);
            }
        }

        /// <summary>
        /// Returns the raw reply of the last attempt. The loop runs at most three times: each pass
        /// decrements maxAttempts before ProcessAllowedReturn is consulted, so on the third pass
        /// the counter reaches 0, the check is short-circuited and processed stays false. Example:
        /// a tolerated cStat on passes 1 and 2 and any reply on pass 3 ends the loop with that
        /// third reply returned.
        /// </summary>
        private string TryToSend(string xmlEvent)
        {

            var strRetorno = string.Empty;
            var processed = false;
            var maxAttempts = 3;
            var cStat = 0;

            // cStat is reset per pass so that only an exception in this pass marks it as 999.
            while (maxAttempts > 0 && !processed)
            {
                cStat = 0;

                try
                {
                    _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(_processVO, _logDocument, MessageKindEnum.Geral, StatusMessages.Aguardando, GetSendingEventMessage().GetHashCode()));

                    // The certificate name comes from the job cast to TorrelioEletronicJobVO. If
                    // the job is another type the cast yields null, and the resulting exception is
                    // handled like a failed send.
                    var wsRecepEvento = Manager.WSManager.WSCTeManager.GetWsRecepEventoSynchronous((_processorDTO.TorrelioJob as TorrelioEletronicJobVO).CertficateName, _connection);
                    _log.Debug("EVENTO SENDO ENVIADO: " + xmlEvent);

                    strRetorno = Manager.WSManager.WSCTeManager.ReturnRecepcaoEventoAndGenerateCTe(xmlEvent, wsRecepEvento);
                    _log.DebugFormat("Retorno de envio de evento do processo {0} - retorno {1}", _processorDTO.ProcessID, strRetorno);
                }
                catch (Exception e)
                {
                    _log.DebugFormat("Erro ao enviar evento para o documento {0} - Detalhes: {1}", _processorDTO.DocumentKey, ExceptionHelper.FormatExceptionMsg(e));
                    // A failed send waits 1 s here and, if another pass follows, 4 s more below.
                    System.Threading.Thread.Sleep(1000);

                    // 999 marks that the server gave no reply. ProcessAllowedReturn then skips XML
                    // parsing, and the post-loop check uses it to pick the 999 finish.
                    cStat = 999;

                    _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(_processVO, _logDocument, MessageKindEnum.Geral, StatusMessages.Erro, Messages.ErroArquivoMalFormado.GetHashCode()));

                    // Only on the last pass is the 999 status also logged as a CTe message.
                    if (maxAttempts == 1)
                    {
                        _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(_processVO, _logDocument, MessageKindEnum.CTe, StatusMessages.Sucesso, cStat));
                    }
                }

                maxAttempts--;

                // The reply counts as final only while attempts remain and its cStat is not in the
                // tolerated list.
                if (maxAttempts > 0 && ProcessAllowedReturn(cStat, strRetorno))
                    processed = true;
                else
                    processed = false;

                if (maxAttempts > 0 && !processed)
                    System.Threading.Thread.Sleep(4000);
            }

            // All three passes were used and the last one threw, so the document is finished as
            // 999 without a protocol. strRetorno may still hold an earlier pass's reply and is
            // returned regardless.
            if (!processed && maxAttempts == 0 && cStat == 999)
            {
                _log.DebugFormat("Erro ao enviar evento para o documento {0} - O Servidor não respondeu. Será integrado erro 999", _processorDTO.DocumentKey);
                FinishProcessWithCstat999(_processorDTO);
            }

            return strRetorno;
        }

        /// <summary>
        /// Returns false, meaning retry, when cStat is one of SendManager.cStatsCTe, and logs it as
        /// a CTe message. Any other code is accepted as final.
        /// </summary>
        private bool ProcessAllowedReturn(int cStat, string xmlReturned)
        {
            if (cStat != 999)
            {
                // The cStat parameter is replaced by the code found in the reply, so callers
                // passing 0 get the parsed value checked.
                var docReturned = XDocument.Parse(xmlReturned);
                cStat = int.Parse(docReturned.FindElement("cStat").ValueOrDefault());
            }

            if (SendManager.cStatsCTe.Contains(cStat))
            {
                _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(_processVO, _logDocument, MessageKindEnum.CTe, StatusMessages.Sucesso, cStat));
                _log.DebugFormat("CSTAT tolerado para lote de eventos de {0}", Name);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Closes a document whose event never reached the server: the process is marked Error, the
        /// log document Finalized, and the event row carries cStat 999 with no protocol. In the
        /// central environment a single Processed status is written. Elsewhere
        /// FinalizadoSemProtocoloERP and RetornoCanceladoERP are written, so the ERP is informed.
        /// </summary>
        private void FinishProcessWithCstat999(EventProcessorDTO processor)
        {
            // Process and log document are reloaded by id for the status inserts rather than
            // reusing the instance fields.
            var proc = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.GetById(processor.ProcessID));
            var logDoc = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.GetById(processor.LogDocID));

            _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.SetProcessStatus(processor.ProcessID, ProcessStatusEnum.Error));
            _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.SetDocumentStatus(processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));

            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(proc, logDoc, 999, LogDocumentStatusEnum.Processed));
            else
                _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(proc, logDoc, 999, LogDocumentStatusEnum.FinalizadoSemProtocoloERP));

            // The event is re-read by id and its result fields set before saving, so values held
            // in the DTO are not written back.
            var eventVO = _databaseFacade.InvokeSingleMethod(() => _servicesPool.EventService.GetById(processor.Event.Id));
            eventVO.CStat = Convert.ToInt32(999);
            eventVO.DHRegEvento = DateTime.Now;
            eventVO.NProt = null;

            _databaseFacade.InvokeSingleMethod(() => _servicesPool.EventService.Create(eventVO));

            if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(proc, logDoc, 999, LogDocumentStatusEnum.RetornoCanceladoERP));

            // An output-processing integration process is created in NotProcessed state with no
            // transaction manager, so it is written immediately.
            _integrationHelper.CreateIntegrationProcess(processor, ProcessorEnum.ProcessamentoSaidaDocumento, null, ProcessStatusEnum.NotProcessed);
        }

        /// <summary>
        /// Interprets the service reply. cStat 135 means authorised and anything else is handled as
        /// a rejection, after a 573 has first been checked against the already registered events.
        /// Database calls through InvokeSingleMethod run at once, while
        /// _transactionManager.AddMethod calls are deferred until the final
        /// InvokeTransactionMethods.
        /// </summary>
        private void ProcessReturn(string xmlReturned)
        {
            var xmlCanc = XDocument.Parse(xmlReturned);

            _processVO = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.GetById(_processorDTO.ProcessID));
            _processVO.Event = _processorDTO.Event;
            
            _log.DebugFormat("Processando o retorno do evento de {1} LogDocId: {0}", _processVO.LogDocument.Id, Name);

            // Only the infEvento part of retEventoCTe is kept. It becomes eAutXml and the event's
            // stored return, and its cStat is the one that decides the outcome.
            var infEventoXml = xmlCanc.FindElement("retEventoCTe").FindChild("infEvento").ToString();
            
            string nSeqEvento = xmlCanc.FindElement("nSeqEvento").ValueOrDefault();
            var retVersion = xmlCanc.FindElement("retEventoCTe").FindAttribute("versao").ValueOrDefault();

            // A reply without nSeqEvento is treated as sequence 1.
            if (String.IsNullOrWhiteSpace(nSeqEvento))
                nSeqEvento = "1";

            // The id is rebuilt so it can be compared with registered events. With nSeqEvento "1",
            // version 4.00 gives ID + tpEvento code + key + "001", and other versions give ID +
            // code + key + "01".
            string eventIdAttr;
            if (retVersion.Equals("4.00"))
            {
                eventIdAttr = "ID" + _eventsHelperCTe.GetTpEventoCode(_processorDTO.Event.TpEvento) + _processorDTO.DocumentKey + "00" + nSeqEvento;
            }
            else
            {
                eventIdAttr = "ID" + _eventsHelperCTe.GetTpEventoCode(_processorDTO.Event.TpEvento) + _processorDTO.DocumentKey + "0" + nSeqEvento;
            }

            int cStat = int.Parse(XDocument.Parse(infEventoXml).FindElement("cStat").ValueOrDefault());

            var motivo = xmlCanc.FindElement("xMotivo").ValueOrDefault();

            _log.DebugFormat("Evento de {1}: {0} - CSTAT: {2} - Motivo: {3}", eventIdAttr, Name, cStat, motivo);

            // Tratamento de evento já recebido
            if (cStat == 573)
            {
                // May replace cStat with 135 and infEventoXml with the registered event when a
                // matching one is found, so the 135 branch below also covers duplicates.
                ConsultDuplicateEvent(_processorDTO, eventIdAttr, ref cStat, ref infEventoXml);
            }

            // Process data is reloaded here because the RetXml update below is keyed on it.
            _processVO.ProcessData = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessDataService.GetById(_processVO.ProcessDataId));

            if (cStat == 135)
            {
                // Reports to FSDAPrintBlockerManager that communication with the service works for
                // this job.
                FSDAPrintBlockerManager.Instance.InformComunicationsOnline(_processorDTO.TorrelioJob.Id, _processVO, _b2bHelperCTe);

                _log.DebugFormat("Evento de {1}: {0} RECEBIDO", eventIdAttr, Name);

                _processorDTO.eAutXml = infEventoXml;

                // Merges the sent event and the returned infEvento into the B2B event XML, using
                // the connection's event header version.
                var eventoB2BXml = _xmlHelperCTe.GetXmlEventB2B(_processorDTO.eXml, infEventoXml, _connection.CabVersionEvent);

                SaveProcEvent(eventoB2BXml);
                _b2bHelperCTe.CreateB2BProcess(_processorDTO.eXml, _processorDTO.AddDataXml, _processVO, true, _log);
                // Fills coldProcessDic, which is consumed after both branches by the loop that
                // enqueues cold processors.
                CreateColdEventProcess(eventoB2BXml, coldProcessDic);

                _integrationHelper.CreateIntegrationProcess(_processorDTO, ProcessorEnum.ProccessRetornoEventoCTe, _processVO.ProcessData, _logDocument, _processVO.RegistryProcess, null, ProcessStatusEnum.NotProcessed);

                // The protocol number must be numeric, because Convert.ToInt64 is applied to it
                // below.
                var nProt = XDocument.Parse(infEventoXml).FindElement("nProt").ValueOrDefault();

                _processVO.Event.DHRegEvento = _eventsHelperCTe.GetDHRegEvento(infEventoXml);
                _processVO.Event.NProt = Convert.ToInt64(nProt);
                _processVO.Event.CStat = cStat;

                // Only the named properties are updated, so the rest of ProcessData and Event are
                // left untouched.
                _transactionManager.AddMethod(() => _servicesPool.ProcessDataService.UpdateById(_processVO.ProcessData, _processVO.ProcessData.GetPropertyInfo(() => _processVO.ProcessData.RetXml)));
                _transactionManager.AddMethod(() => _servicesPool.EventService.UpdateById(_processVO.Event,
                                                                                  _processVO.Event.GetPropertyInfo(() => _processVO.Event.DHRegEvento),
                                                                                  _processVO.Event.GetPropertyInfo(() => _processVO.Event.NProt),
                                                                                  _processVO.Event.GetPropertyInfo(() => _processVO.Event.CStat)));
                // The success message is written immediately, while the Authorized status joins
                // the deferred transaction.
                _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(_processVO, _logDocument, MessageKindEnum.CTe, StatusMessages.Sucesso, cStat));
                _transactionManager.AddMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(_processVO, _logDocument, cStat, LogDocumentStatusEnum.Authorized));

                // Adds the status for the specific event kind (cancel, nullify, CCe, EPEC) after
                // Authorized, in the same transaction.
                AddSpecificStatus(cStat);
            }
            else
            {
                _log.DebugFormat("Evento de {0}: {1} - REJEITADO", Name, eventIdAttr);

                // The process is re-read before its status is set to Error, and the event from the
                // DTO is reattached to it.
                _processVO = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.GetById(_processorDTO.ProcessID));
                _processVO.Event = _processorDTO.Event;

                // Without a returned infEvento, the current time stands in for the registration
                // time.
                _processVO.Event.DHRegEvento = string.IsNullOrEmpty(infEventoXml) ? DateTime.Now : _eventsHelperCTe.GetDHRegEvento(infEventoXml);
                _processVO.Event.CStat = cStat;
                _processVO.ProcessStatus = ProcessStatusEnum.Error;

                // Builds the user message from cStat and the service's xMotivo.
                var msgDescription = _xmlHelperCTe.GetDynamicMessage(cStat, motivo, null);

                _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(_processVO, _logDocument, MessageKindEnum.CTe, StatusMessages.Erro, cStat, msgDescription));

                // Central environment records a single Processed status. Otherwise the ERP
                // receives both the cancelled-return and the finished-without-protocol statuses.
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                {
                    _transactionManager.AddMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(_processVO, _processVO.LogDocument, cStat, LogDocumentStatusEnum.Processed));
                }
                else
                {
                    _transactionManager.AddMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(_processVO, _processVO.LogDocument, cStat, LogDocumentStatusEnum.RetornoCanceladoERP));
                    _transactionManager.AddMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(_processVO, _processVO.LogDocument, cStat, LogDocumentStatusEnum.FinalizadoSemProtocoloERP));
                }

                _transactionManager.AddMethod(() => _servicesPool.ProcessService.UpdateById(_processVO, _processVO.GetPropertyInfo(() => _processVO.ProcessStatus)));
                // Passing _transactionManager puts the integration process into the same deferred
                // transaction as the status updates.
                _integrationHelper.CreateIntegrationProcess(_processorDTO, ProcessorEnum.ProcessamentoSaidaDocumento, _processVO.ProcessData, _logDocument, _processVO.RegistryProcess, _transactionManager);
                _transactionManager.AddMethod(() => _servicesPool.EventService.UpdateById(_processVO.Event, _processVO.Event.GetPropertyInfo(() => _processVO.Event.CStat), _processVO.Event.GetPropertyInfo(() => _processVO.Event.DHRegEvento)));

            }

            _log.DebugFormat("Terminou de processar o retorno do evento de {0}: {1}", Name, _processorDTO.ProcessID);

            // Files prepared through the repository helper are written before cold processors are
            // enqueued and the transaction is flushed.
            _repositoryHelper.WriteFiles();

            // Each cold ProcessorDTO gets the ids of the ProcessVO created for it and the ExtraDoc
            // of this event before a processor is built from the Spring context for the job.
            foreach (var p in coldProcessDic.Keys)
            {
                p.ProcessID = coldProcessDic[p].Id;
                p.ProcessDataID = coldProcessDic[p].ProcessData.Id;
                p.ExtraDoc = _processorDTO.ExtraDoc;

                var coldProcessor = (IProcessor)SpringContextManager.Instance.GetObject(SpringObjectsConstants.GetProcessorNameByType(ProcessorEnum.ColdProccess, _processorDTO.TorrelioJob), new object[] { p });
                _processorDTO.QueueManager.ColdQueue.Enqueue(coldProcessor);
            }

            // Only an authorised event marks the process Processado; a rejection keeps the Erro its
            // branch queued above.
            if (cStat == 135)
            {
                _processVO.ProcessStatus = ProcessStatusEnum.Processed;
                _transactionManager.AddMethod(() => _servicesPool.ProcessService.UpdateById(_processVO, _processVO.GetPropertyInfo(() => _processVO.ProcessStatus)));
            }
            // The log document is finalised immediately in both outcomes, ahead of the deferred
            // transaction.
            _processVO.LogDocument.DocumentStatus = (int)LogDocumentPendingStatusEnum.Finalized;
            _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.UpdateById(_processVO.LogDocument, _processVO.LogDocument.GetPropertyInfo(() => _processVO.LogDocument.DocumentStatus)));

            // Runs every method queued on _transactionManager in this call, with FlushMode.Auto.
            _databaseFacade.InvokeTransactionMethods(_transactionManager, FlushMode.Auto);
        }

        /// <summary>
        /// Maps the process kind to an extra log-document status. Kinds not listed in the switch
        /// add nothing.
        /// </summary>
        private void AddSpecificStatus(int cStat)
        {
            LogDocumentStatusEnum? statusEnum = null;

            switch (_processVO.Kind)
            {
                case ProcessorEnum.ProcessamentoCancelamentoCTe:
                    statusEnum = LogDocumentStatusEnum.Cancelled;
                    break;
                case ProcessorEnum.ProcessamentoInutilizacaoCTe:
                    statusEnum = LogDocumentStatusEnum.Nullify;
                    break;
                case ProcessorEnum.ProcessamentoCartaCorrecaoCTE:
                    statusEnum = LogDocumentStatusEnum.CCe;
                    break;
                case ProcessorEnum.ProcessamentoEventoEPEC:
                    statusEnum = LogDocumentStatusEnum.EPECAuthorized;
                    break;
            }

            if (statusEnum != null)
            {
                _transactionManager.AddMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(_processVO, _logDocument, cStat, (LogDocumentStatusEnum)statusEnum));
            }
        }

        /// <summary>
        /// Looks for an already registered event whose id equals eventIdAttr. On a match it sets
        /// cStat to 135 and infEventoXml to that event's return XML, and otherwise leaves both
        /// unchanged, so the caller proceeds as a rejection with 573.
        /// </summary>
        protected void ConsultDuplicateEvent(IProcessorDTO eventProcessor, string eventIdAttr, ref int cStat, ref string infEventoXml)
        {
            string cteConsultXml = String.Empty;

            if (GeneralSettingsCache.GeneralSettingsConfig.XmlObject.UseEformsDocSearch)
            {
                // With document search enabled, this keeps polling every 500 ms until a reply
                // arrives. A reply containing cStat 000 ends the wait by throwing
                // JalvaTec.eForms.VO.SEFAZConsultException with its xMotivo.
                while (string.IsNullOrEmpty(cteConsultXml))
                {
                    cteConsultXml = WSCTeManager.GetAutXmlFromDocSearch(_processorDTO, false, false, true);

                    if (cteConsultXml != null && cteConsultXml.Contains("<cStat>000</cStat>"))
                        throw new JalvaTec.eForms.VO.SEFAZConsultException(XDocument.Parse(cteConsultXml).FindElement("xMotivo").Value);

                    if (string.IsNullOrEmpty(cteConsultXml))
                        System.Threading.Thread.Sleep(500);
                }
            }
            else
            {
                // Without document search, the authorisation XML is fetched once for the document
                // key through the CT-e service.
                cteConsultXml = WSCTeManager.GetAutXml(eventProcessor.DocumentKey, this, _connection);
            }

            // IndexOf must be above 0, so a 135 found at the very start of the string is not
            // accepted.
            if (!string.IsNullOrEmpty(cteConsultXml) && cteConsultXml.IndexOf("<cStat>135</cStat>") > 0)
            {
                var infEventRetList = _xmlHelperCTe.GetRetEventXmls(cteConsultXml);

                foreach (var it in infEventRetList)
                {
                    if (it.Contains("<cStat>135</cStat>"))
                    {
                        // Only sequence numbers 2 and 3 are tried when rebuilding each registered
                        // event's id. A duplicate whose id matches only with another sequence
                        // number stays unmatched.
                        foreach (var nSeqEvento in new int[] { 2, 3 })
                        {
                            var id = _eventsHelperCTe.GetEventIdAttribute(it, nSeqEvento);

                            if (id == eventIdAttr)
                            {
                                cStat = 135;
                                infEventoXml = it;
                                break;
                            }
                        }
                        // Leaves the outer loop at the first matching registered event.
                        if (cStat == 135)
                        {
                            break;
                        }
                    }
                }
            }
        }

    }
}
