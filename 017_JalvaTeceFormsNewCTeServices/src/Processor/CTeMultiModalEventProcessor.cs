/*
 * Sends one multimodal CT-e event to the web service, retries on failure or on tolerated status
 * codes, and records the outcome in the database. ProcessMultiModalEvent loads the process, log
 * document and event record, signs the XML and hands it to TryToSend. A reply then goes to
 * ProcessReturn, and a run where all three attempts ended with an exception goes to
 * FinishProcessWithCstat999. ProcessReturn handles duplicates through ConsultDuplicateEvent and
 * splits into accepted (135) and rejected paths. Most writes are queued on a transaction manager
 * and run together at the end, while log messages and some status fields are written at once.
 */
using JalvaTec.eForms.New.Core.Business.Constants;
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Event;
using JalvaTec.eForms.New.Core.Business.Impl.Cache;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.FSDA;
using JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Event;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Exceptions;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Transaction;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.CTeServices.Manager.WSManager;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Util;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Util;
using NHibernate;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml.Linq;
using StatusMessages = JalvaTec.eForms.New.Core.Business.Model.Enum.StatusMessages;
using WSCTeManager = JalvaTec.eForms.New.CTeServices.Manager.WSManager.WSCTeManager;

namespace JalvaTec.eForms.New.CTeServices.Processor
{
    public class CTeMultiModalEventProcessor : AbstractMultiModalEventProcessor
    {
        #region [ Atributos ]

        /// <summary>
        /// Helpers for XML signing, connection lookup, event parsing, B2B process creation and
        /// integration; none of them is assigned in this class, and each is dereferenced without a
        /// null check.
        /// </summary>
        private IXmlHelperCTe _xmlHelperCTe = null;
        private IProcessorHelperCTe _processorHelperCTe = null;
        private IEventsHelperCTe _eventsHelperCTe = null;
        /// <summary>
        /// Collects the database lambdas that ProcessReturn queues and runs in a single
        /// InvokeTransactionMethods call at its end; FinishProcessWithCstat999 uses its own local
        /// manager instead.
        /// </summary>
        private ITransactionMethodsManager _transactionManager = null;
        private IB2BHelperCTe _b2bHelperCTe = null;
        private IIntegrationHelper _integrationHelper = null;

        /// <summary>
        /// Passed to CreateColdEventProcess on an accepted event; ProcessReturn then turns each key
        /// into a cold multimodal processor, using the mapped process's id and process data id.
        /// </summary>
        private Dictionary<ProcessorDTO, ProcessVO> coldProcessDic;
        private CteConnectionVO _connection;

        /// <summary>
        /// Process and log document loaded at the start of ProcessMultiModalEvent and shared by
        /// TryToSend's log messages; ProcessReturn reloads the process before changing it.
        /// </summary>
        private ProcessVO _processVO;
        private LogDocumentVO _logDocument;

        #endregion
        public CTeMultiModalEventProcessor(EventProcessorDTO processorDTO)
            : base(processorDTO)
        {
            coldProcessDic = new Dictionary<ProcessorDTO, ProcessVO>();
        }

        public override void ProcessMultiModalEvent()
        {
            // The connection is kept in a field because TryToSend and ConsultDuplicateEvent reuse
            // it for their web service calls.
            _connection = _processorHelperCTe.GetConnection(_processorDTO);

            _processVO = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.GetById(_processorDTO.ProcessID));
            _logDocument = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.GetById(_processorDTO.LogDocID));

            string retString = string.Empty;

            // When the DTO carries no XML, the stored legacy document of the process data is used
            // as the event XML.
            if (string.IsNullOrEmpty(_processorDTO.eXml))
            {
                _processVO.ProcessData = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessDataService.GetById(_processVO.ProcessDataId));
                _processorDTO.eXml = _processVO.ProcessData.DocumentLegacy;
            }

            // A sequence number below 1 means none was supplied, so it is read from the event XML;
            // it has to be set before the event record is created.
            if (_processorDTO.EventSequentialNumber < 1)
                _processorDTO.EventSequentialNumber = _eventsHelperCTe.GetEventSequentialNumber(_processorDTO.eXml);

            if (!IsAValidProcess())
                return;

            // An EventId below 1 means no event row exists yet, so one is created with the current
            // time, the log document and the sequence number, and the stored result replaces the
            // DTO's event.
            if (_processorDTO.EventId < 1)
            {
                _processorDTO.Event.EventDate = DateTime.Now;
                _processorDTO.Event.ProcessDataId = _processorDTO.ProcessDataID;
                _processorDTO.Event.LogDocument = _logDocument;
                _processorDTO.Event.NSeq = _processorDTO.EventSequentialNumber;
                _processorDTO.Event = _databaseFacade.InvokeSingleMethod(() => _servicesPool.EventService.Create(_processorDTO.Event));

                _log.DebugFormat("Evento {3} sequencial {0} para o documento {1} inserido na base. EVENTID: {2}",
                    _processorDTO.EventSequentialNumber, _processorDTO.DocumentKey, _processorDTO.EventId, Name);
            }

            string xmlMultiModal = ProcessorData.eXml;

            // In the central ambient the XML is sent as is; elsewhere it is validated and signed
            // in place, and a failed validation means nothing is sent and no return is processed.
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient ||
                _xmlHelperCTe.ValidateAndSignXml(ref xmlMultiModal, _log, _processorDTO, _xmlHelperCTe.SignXmlEventCTe))
            {
                // The signed XML is written back so that later steps, such as building the B2B
                // event XML, see the signed version.
                ProcessorData.eXml = xmlMultiModal;

                retString = TryToSend(xmlMultiModal);
                // An empty reply string means no attempt got an answer, so there is nothing to
                // parse.
                if (!String.IsNullOrEmpty(retString)) ProcessReturn(retString);
            }
        }

        /// <summary>
        /// GetHashCode turns this enum value into the numeric message code that InsertLogMessage
        /// takes.
        /// </summary>
        public Messages GetSendingEventMessage()
        {
            return Messages.EnviandoEventoMultimodal;
        }

        /// <summary>
        /// Makes up to three attempts. An attempt that throws sets cStat to 999, and cStat is never
        /// reset afterwards, so ProcessAllowedReturn skips parsing the reply on every later
        /// attempt. Trace: attempt 1 gets a non-tolerated code, counter goes 3 to 2, isOk becomes
        /// true, a 4 s pause follows and the loop ends. On attempt 3 counter reaches 0, so isOk
        /// stays false whatever the reply, and there is no pause.
        /// </summary>
        private string TryToSend(string xmlMultiModal)
        {
            string retString = string.Empty;
            bool isOk = false;
            int counter = 3;
            var cStat = 0;

            while (counter > 0 && !isOk)
            {
                try
                {
                    //Mensagem de inicio de comunicação
                    _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(
                        _processVO, _logDocument,
                        MessageKindEnum.Geral,
                        StatusMessages.Aguardando,
                        GetSendingEventMessage().GetHashCode()));

                    // The certificate comes from the job cast to TorrelioEletronicJobVO; if the
                    // job is another type the cast yields null and the property access throws,
                    // which lands in the catch like any send failure.
                    var wsEvent = WSCTeManager.GetWsRecepEventoSynchronous(
                        (_processorDTO.TorrelioJob as TorrelioEletronicJobVO).CertficateName, _connection);

                    _log.Debug("EVENTO SENDO ENVIADO: " + xmlMultiModal);
                    
                    retString = WSCTeManager.ReturnRecepcaoEventoAndGenerateCTe(xmlMultiModal, wsEvent);
                    
                    _log.DebugFormat("Retorno de envio de evento do processo {0} - retorno {1}", _processorDTO.ProcessID, retString);
                    
                }
                catch (Exception exception)
                {
                    _log.DebugFormat("Erro ao enviar evento para o documento {0} - Detalhes: {1}", _processorDTO.DocumentKey, exception.FormatExceptionMsg());

                    Thread.Sleep(1000);
                    // 999 marks "no answer from the server" for ProcessAllowedReturn and for the
                    // final check after the loop.
                    cStat = 999;

                    _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(
                        _processVO, _logDocument,
                        MessageKindEnum.Geral,
                        StatusMessages.Sucesso,
                        Messages.ProtocoloNaoRetornadoPelaSefaz.GetHashCode()));

                    // counter is decremented only after this block, so 1 here means the last
                    // attempt; only then is the 999 code also logged as a CT-e message.
                    if (counter == 1)
                        _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(
                            _processVO, _logDocument,
                            MessageKindEnum.CTe,
                            StatusMessages.Sucesso, cStat));
                }
                counter--;

                // ProcessAllowedReturn logs a tolerated code and returns false, which leads to
                // another try; any other code ends the loop. On the last pass counter is already
                // 0, so the reply is not checked at all.
                if (counter > 0 && ProcessAllowedReturn(cStat, retString))
                    isOk = true;
                else
                    isOk = false;

                if (counter > 0)
                {
                    Thread.Sleep(4000);
                }
            }

            // Because isOk can only be true while counter is above 0, this holds when all three
            // attempts ran and at least one of them threw.
            if (!isOk && counter == 0 && cStat == 999)
            {
                _log.DebugFormat("Erro ao enviar evento para o documento {0} - O Servidor não respondeu. Será integrado erro 999", _processorDTO.DocumentKey);
                FinishProcessWithCstat999(_processorDTO);
            }
            return retString;
        }

        /// <summary>
        /// Returns false for codes listed in SendManager.cStatsCTe, which causes a retry, and true
        /// for any other code. A 999 passed in is checked against the list without reading the XML.
        /// The parsed value only changes the local copy of the parameter, and a reply without a
        /// numeric cStat makes int.Parse throw.
        /// </summary>
        private bool ProcessAllowedReturn(int cStat, string xmlReturned)
        {
            if (cStat != 999)
            {
                var retXml = XDocument.Parse(xmlReturned);
                cStat = int.Parse(retXml.FindElement("cStat").ValueOrDefault());
            }
          
         
            if (SendManager.cStatsCTe.Contains(cStat))
            {
                _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(
                    _processVO, _logDocument,
                    MessageKindEnum.CTe,
                    StatusMessages.Sucesso, cStat));

                _log.DebugFormat("CSTAT tolerado para lote de eventos de {0}", Name);

                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Records a send with no server answer as a rejected event with code 999. The process is
        /// set to InProcessing and the document to ReceivePending, the event row is written with no
        /// protocol number, and an EVENT_INTEGRATION process is created in Waiting state. All of
        /// this runs in one transaction.
        /// </summary>
        private void FinishProcessWithCstat999(EventProcessorDTO processor)
        {
            // This local manager hides the field, so only the methods queued here are run by the
            // final InvokeTransactionMethods.
            ITransactionMethodsManager _transactionManager =
                (ITransactionMethodsManager)SpringContextManager.Instance.GetObject("TransactionMethodsManager");

            var process = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.GetById(processor.ProcessID));
            var logDoc = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.GetById(processor.LogDocID));

            _transactionManager.AddMethod(() => _servicesPool.ProcessService.SetProcessStatus(processor.ProcessID,
                       ProcessStatusEnum.InProcessing));

            _transactionManager.AddMethod(() => _servicesPool.LogDocumentService.SetDocumentStatus(processor.LogDocID,
                       LogDocumentPendingStatusEnum.ReceivePending));

            _transactionManager.AddMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(process, logDoc, 999, LogDocumentStatusEnum.RejectedEvent));


            // The event is reloaded by the DTO's event id and passed to Create, not UpdateById,
            // after its code, registration time and protocol are set.
            var eventVO = _databaseFacade.InvokeSingleMethod(() => _servicesPool.EventService.GetById(processor.Event.Id));
            eventVO.CStat = 999;
            eventVO.DHRegEvento = DateTime.Now;
            eventVO.NProt = default(Int64?); //Não existe protocolo

            _transactionManager.AddMethod(() => _servicesPool.EventService.Create(eventVO));

            // Outside the central ambient a second RejectedEvent status entry with 999 is queued,
            // after the one queued above.
            if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                _transactionManager.AddMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(process, logDoc, 999, LogDocumentStatusEnum.RejectedEvent));

            _integrationHelper.CreateIntegrationProcess(processor, ProcessorEnum.EVENT_INTEGRATION, _transactionManager, ProcessStatusEnum.Waiting);

            _databaseFacade.InvokeTransactionMethods(_transactionManager, FlushMode.Auto);
        }

        /// <summary>
        /// Parses the server reply and applies it. An accepted event (135) gets its protocol, B2B,
        /// cold and integration processes; any other code is recorded as a rejection and sent to
        /// EVENT_INTEGRATION. The queued lambdas read _processVO when the transaction runs at the
        /// end, not when they are queued, so they see the object as it is then.
        /// </summary>
        private void ProcessReturn(string xmlReturned)
        {
            var retXml = XDocument.Parse(xmlReturned);

            _processVO = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.GetById(_processorDTO.ProcessID));
            _processVO.Event = _processorDTO.Event;

            _log.DebugFormat("Processando o retorno do evento de {1} LogDocId: {0}", _processVO.LogDocument.Id, Name);

            //Busca idEvento pelo evento que gerou o retorno e seu no. sequencial
            var infEvento = retXml.FindElement("retEventoCTe").FindChild("infEvento").ToString();
            // A missing sequence number in the reply falls back to "1" for building the id.
            var nSeqEvento = retXml.FindElement("nSeqEvento").ValueOrDefault();
            if (String.IsNullOrWhiteSpace(nSeqEvento)) nSeqEvento = "1";
            // The id is "ID", the event type code, the document key, a literal "0" and the
            // sequence number. For example, type code 110160, key K and sequence 1 give
            // "ID110160K01"; sequence 12 gives "ID110160K012".
            var eventIdAttr = string.Format("ID{0}{1}0{2}", _eventsHelperCTe.GetTpEventoCode(_processorDTO.Event.TpEvento), _processorDTO.DocumentKey, nSeqEvento);

            // The code comes from the infEvento fragment, while xMotivo is the first one found
            // anywhere in the reply.
            var cStat = int.Parse(XDocument.Parse(infEvento).FindElement("cStat").ValueOrDefault());
            var xMotivo = retXml.FindElement("xMotivo").ValueOrDefault();

            _log.DebugFormat("Evento de {1}: {0} - CSTAT: {2} - Motivo: {3}", eventIdAttr, Name, cStat, retXml.FindElement("xMotivo"));

            //[CSTAT] - 573 - Duplicidade de Evento
            if (cStat == 573)
                ConsultDuplicateEvent(_processorDTO, eventIdAttr, ref cStat, ref infEvento);

            // The process data is loaded here because both branches use it, through the RetXml
            // update or the integration process.
            _processVO.ProcessData = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessDataService.GetById(_processVO.ProcessDataId));

            // 135 means the event was registered; it can also come from ConsultDuplicateEvent when
            // a 573 duplicate matches an already registered event.
            if (cStat == 135)
            {
                FSDAPrintBlockerManager.Instance.InformComunicationsOnline(
                    _processorDTO.TorrelioJob.Id, _processVO,
                    _b2bHelperCTe, null);

                _log.DebugFormat("Evento de {1}: {0} RECEBIDO", eventIdAttr, Name);

                // The infEvento fragment is kept as the authorized XML and combined with the sent
                // XML to build the event document that is saved and passed to the cold process.
                _processorDTO.eAutXml = infEvento;

                var eventXml = _xmlHelperCTe.GetXmlEventB2B(_processorDTO.eXml, infEvento, _connection.CabVersionEvent);

                SaveProcEvent(eventXml);

                _b2bHelperCTe.CreateB2BProcess(_processorDTO.eXml, _processorDTO.AddDataXml,
                    _processVO, true, _log);

                CreateColdEventProcess(eventXml, coldProcessDic);
                _integrationHelper.CreateIntegrationProcess(_processorDTO, ProcessorEnum.MULTIMODAL_EVENT_INTEGRATION, _processVO.ProcessData, _logDocument, _processVO.RegistryProcess, null);

                // Convert.ToInt64 throws on a non-numeric nProt; this happens before any write of
                // this branch is queued.
                var prot = XDocument.Parse(infEvento).FindElement("nProt").ValueOrDefault();
                _processVO.Event.DHRegEvento = _eventsHelperCTe.GetDHRegEvento(infEvento);
                _processVO.Event.NProt = Convert.ToInt64(prot);
                _processVO.Event.CStat = cStat;
                
                _transactionManager.AddMethod(() => _servicesPool.ProcessDataService.UpdateById(
                    _processVO.ProcessData,
                    _processVO.ProcessData.GetPropertyInfo(() => _processVO.ProcessData.RetXml)));

                _transactionManager.AddMethod(() => _servicesPool.EventService.UpdateById(
                    _processVO.Event,
                    _processVO.Event.GetPropertyInfo(() => _processVO.Event.DHRegEvento),
                    _processVO.Event.GetPropertyInfo(() => _processVO.Event.NProt),
                    _processVO.Event.GetPropertyInfo(() => _processVO.Event.CStat)));
                
                // Log messages use InvokeSingleMethod, so they are written right away and stay
                // even if the queued transaction later fails.
                _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(
                    _processVO, _logDocument,
                    MessageKindEnum.CTe,
                    StatusMessages.Sucesso, cStat));

                _transactionManager.AddMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(
                    _processVO, _logDocument,
                    cStat, LogDocumentStatusEnum.ProcessedEvent));
            }
            else
            {
                _log.DebugFormat("Evento de {0}: {1} - REJEITADO", Name, eventIdAttr);

                // The process is reloaded and the event attached again, so the rejection uses a
                // fresh process object.
                _processVO = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.GetById(_processorDTO.ProcessID));
                _processVO.Event = _processorDTO.Event;

                // With no infEvento fragment the registration time falls back to the current time.
                _processVO.Event.DHRegEvento = String.IsNullOrEmpty(infEvento) ? DateTime.Now : _eventsHelperCTe.GetDHRegEvento(infEvento);
                _processVO.Event.CStat = cStat;
                _processVO.ProcessStatus = ProcessStatusEnum.InProcessing;

                string msgDescription = _xmlHelperCTe.GetDynamicMessage(cStat, xMotivo);
                _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(
                    _processVO, _logDocument,
                    MessageKindEnum.CTe,
                    StatusMessages.Sucesso, cStat, msgDescription));

                // As in FinishProcessWithCstat999, outside the central ambient the RejectedEvent
                // status is queued twice.
                if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    _transactionManager.AddMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(
                        _processVO, _processVO.LogDocument,
                        cStat, LogDocumentStatusEnum.RejectedEvent));

                _transactionManager.AddMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(
                    _processVO, _processVO.LogDocument,
                    cStat, LogDocumentStatusEnum.RejectedEvent));

                _transactionManager.AddMethod(() => _servicesPool.ProcessService.UpdateById(_processVO,
                    _processVO.GetPropertyInfo(() => _processVO.ProcessStatus)));

                _integrationHelper.CreateIntegrationProcess(_processorDTO, ProcessorEnum.EVENT_INTEGRATION, _processVO.ProcessData, _logDocument, _processVO.RegistryProcess, _transactionManager);
                
                _transactionManager.AddMethod(() => _servicesPool.EventService.UpdateById(_processVO.Event,
                    _processVO.Event.GetPropertyInfo(() => _processVO.Event.CStat),
                    _processVO.Event.GetPropertyInfo(() => _processVO.Event.DHRegEvento)));
            }

            _log.DebugFormat("Terminou de processar o retorno do evento de {0}: {1}", Name, _processorDTO.ProcessID);
            _repositoryHelper.WriteFiles();

            // Cold processors are queued before the transaction at the end runs, so they can start
            // while the status updates are still pending.
            foreach (ProcessorDTO processor in coldProcessDic.Keys)
            {
                processor.ProcessID = coldProcessDic[processor].Id;
                processor.ProcessDataID = coldProcessDic[processor].ProcessData.Id;
                // The processor object is built from the Spring context by the name for
                // COLD_MULTIMODAL and this job, with the DTO as its constructor argument.
                IProcessor coldProcessorEvent = (IProcessor)SpringContextManager.Instance.GetObject(SpringObjectsConstants.GetProcessorNameByType(ProcessorEnum.COLD_MULTIMODAL, _processorDTO.TorrelioJob),
                new object[] { processor });
                _processorDTO.QueueManager.ColdQueue.Enqueue(coldProcessorEvent);
            }

            // Both branches end with the process marked Processed.
            _processVO.ProcessStatus = ProcessStatusEnum.Processed;
            _transactionManager.AddMethod(() => _servicesPool.ProcessService.UpdateById(_processVO,
                _processVO.GetPropertyInfo(() => _processVO.ProcessStatus)));

            // DocumentStatus is written at once, outside the queued transaction.
            _processVO.LogDocument.DocumentStatus = 2;
            _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.UpdateById(_processVO.LogDocument,
                _processVO.LogDocument.GetPropertyInfo(() => _processVO.LogDocument.DocumentStatus)));
            _databaseFacade.InvokeTransactionMethods(_transactionManager, FlushMode.Auto);
        }

        /// <summary>
        /// For a 573 duplicate, finds the event already registered under the same id. If a 135
        /// retEvent with a matching id attribute is found, cStat and infEventoXml are replaced with
        /// it. Otherwise both keep their values, and the caller takes the rejection path with 573.
        /// </summary>
        protected void ConsultDuplicateEvent(IProcessorDTO eventProcessor, string eventIdAttr, ref int cStat, ref string infEventoXml)
        {
            var aut = string.Empty;

            if (GeneralSettingsCache.GeneralSettingsConfig.XmlObject.UseEformsDocSearch)
            {
                // Polls every half second and only stops when an answer arrives. An answer with
                // cStat 000 throws JalvaTec.eForms.VO.SEFAZConsultException carrying the answer's xMotivo text.
                while (String.IsNullOrEmpty(aut))
                {
                    aut = WSCTeManager.GetAutXmlFromDocSearch(_processorDTO, false, false, true);

                    if (aut != null && aut.Contains("<cStat>000</cStat>"))
                        throw new JalvaTec.eForms.VO.SEFAZConsultException(
                            XDocument.Parse(aut).FindElement("xMotivo").Value);

                    if (String.IsNullOrEmpty(aut))
                        Thread.Sleep(500);
                }

            }
            else
                aut = WSCTeManager.GetAutXml(eventProcessor.DocumentKey, this, _connection);


            // IndexOf > 0 requires the 135 tag to appear after the first character, which holds
            // for any XML with a root element.
            if (!String.IsNullOrEmpty(aut) && aut.IndexOf("<cStat>135</cStat>") > 0)
            {

                var retEvents = _xmlHelperCTe.GetRetEventXmls(aut);

                foreach (var retEvent in retEvents)
                {
                    if (retEvent.Contains("<cStat>135</cStat>"))
                    {
                        var eventObserverId = _eventsHelperCTe.GetEventIdAttribute(retEvent, 2);

                        // Only the first match is used; later retEvents are not checked after the
                        // break.
                        if (eventObserverId == eventIdAttr)
                        {
                            cStat = 135;
                            infEventoXml = retEvent;
                            break;
                        }
                    }

                }
            }
        }    

        /// <summary>
        /// A fixed code string; nothing in this class reads it.
        /// </summary>
        public override string Code
        {
            get { return "110160"; }
        }

        /// <summary>
        /// Used as the label in this class's log messages.
        /// </summary>
        public override string Name
        {
            get { return "MultiModal CTe"; }
        }
    }
}
