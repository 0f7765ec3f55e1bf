/*
 * Handles a CTe cancellation event from preparation through sending to recording the tax
 * authority's reply. On the first pass, ProcessCancelEvent loads the event XML and rejects resent
 * events, expired cancellation windows, unsigned XML in the central ambient and, when enabled,
 * schema failures. It then persists the event, signs the XML and calls SendCancelEvent. The
 * reply's cStat routes the flow: a tolerated cStat re-enqueues this same instance and bumps
 * _countReSent, 135 runs HandleReceivedStatus, and any other value runs HandleRejectedStatus.
 * _process and _logDocument identify the document in every log write, and CheckAbortedDocuments
 * fills _authProcess for later use by the received path. The rejection branches before sending
 * queue their writes in a transaction manager and commit them together, while the send and return
 * paths write one call at a time.
 */
using log4net;
using JalvaTec.DocSearch;
using JalvaTec.eFormsMessages;
using JalvaTec.eForms.New.Core.Business.Constants;
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Cold;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Event;
using JalvaTec.eForms.New.Core.Business.Impl.Cache;
using JalvaTec.eForms.New.Core.Business.Impl.Dynamic.DataBaseInputProcess.Handlers;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Connection;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.FSDA;
using JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract;
using JalvaTec.eForms.New.Core.Business.Impl.Util;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Cold;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Event;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Parameters;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Business.Model.VO.Statistics;
using JalvaTec.eForms.New.Core.Business.Util;
using JalvaTec.eForms.New.Core.Exceptions;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Facade;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Connection;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Transaction;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Pools.Services;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Interfaces;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.CTeServices.Manager.WSManager;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Util;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.eForms.Services.Business.PowerBI;
using JalvaTec.eForms.Services.Business.PowerBI.Context.CTe;
using JalvaTec.Services.Util;
using JalvaTec.eForms.VO.PowerBI.Enum;
using JalvaTec.Util.Log;
using NHibernate;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using StatusMessages = JalvaTec.eForms.New.Core.Business.Model.Enum.StatusMessages;
using MessageType = JalvaTec.eForms.New.Core.Business.Model.Enum.MessageType;
using WSCTeManager = JalvaTec.eForms.New.CTeServices.Manager.WSManager.WSCTeManager;

namespace JalvaTec.eForms.New.CTeServices.Processor
{
    /// <summary>
    /// Cancellation-specific processor built on AbstractCancelEventProcessor; it overrides the
    /// event flow, schema path, sending message, aborted-document check, Name and Code, and keeps
    /// per-document state on the instance so that a re-enqueued pass can reuse it.
    /// </summary>
    public class CTeCancelEventProcessor : AbstractCancelEventProcessor
    {
        /// <summary>
        /// Resolved from the Spring context in the constructor; it supplies the connection and the
        /// cold processor DTOs and ProcessVOs.
        /// </summary>
        private IProcessorHelperCTe _processorHelperCTe;
        private IEventsHelperCTe _eventsHelperCTe = null;
        private IXmlHelperCTe _xmlHelperCTe = null;
        private IB2BHelperCTe _b2bHelperCTe = null;
        private IIntegrationHelper _integrationHelper = null;
        private IStatisticsHelperCTe _statisticsHelperCTe = null;
        /// <summary>
        /// Connection taken from ProcessorData at construction; it supplies the event schema
        /// version (CabVersionEvent), the cancel-time settings (ControlCancelTime, TimeLimitCanc,
        /// TimeZone) and the ambient type for statistics.
        /// </summary>
        private CteConnectionVO _connection;
        /// <summary>
        /// Entries are ExpandoObjects with Process and Xml members, added by CheckAbortedDocuments
        /// when an authorization's digVal matches a received document; HandleReceivedStatus and
        /// CreateColdUpdateRelatedProcess read them dynamically, so member names must stay in step
        /// with those readers.
        /// </summary>
        private List<dynamic> _authProcess;
        /// <summary>
        /// Rebuilt at the start of every ProcessCancelEvent call from the DTO ids, and replaced by
        /// a loaded record in FinishProcessWithCstat999; used as the process reference in message
        /// and status inserts.
        /// </summary>
        private ProcessVO _process;
        /// <summary>
        /// Same lifecycle as _process, and also reloaded from the database midway through
        /// HandleReceivedStatus, so writes after that point use the loaded record.
        /// </summary>
        private LogDocumentVO _logDocument;
        /// <summary>
        /// Counts re-sends caused by tolerated cStats on this instance; zero means the first pass,
        /// so preparation and validation run only once, and later passes send the already signed
        /// eXml again.
        /// </summary>
        private byte _countReSent;

        /// <summary>
        /// Each dependency is fetched from Spring only when still null, so one the base constructor
        /// already set is kept; _processorHelperCTe must be resolved before GetConnection is called
        /// below.
        /// </summary>
        public CTeCancelEventProcessor(EventProcessorDTO processorDTO) : base(processorDTO)
        {
            if (_processorHelperCTe == null)
                _processorHelperCTe = SpringContextManager.Instance.GetObject("ProcessorHelperCTe") as IProcessorHelperCTe;

            if (_servicesPool == null)
                _servicesPool = SpringContextManager.Instance.GetObject("ServicesPool") as IServicesPool;

            if(_databaseFacade == null)
                _databaseFacade = SpringContextManager.Instance.GetObject("DatabaseAccessFacade") as IDatabaseAccessFacade;

            // Created once per instance; because Enqueue puts this same object back on the queue,
            // matches found on an earlier pass remain available later.
            _authProcess = new List<dynamic>();
            _connection = _processorHelperCTe.GetConnection(this.ProcessorData);
        }

        /// <summary>
        /// Builds the process and log document references, runs the first-pass checks (each can end
        /// the call early with its own writes), then sends; on a re-enqueued pass it goes straight
        /// to sending.
        /// </summary>
        public override void ProcessCancelEvent()
        {
            // Only ids and the document key are set, so these objects act as references for log
            // inserts rather than loaded records.
            _process = new ProcessVO();
            _process.Id = _eventProcessor.ProcessID;
            _process.ProcessDataId = _eventProcessor.ProcessDataID;
            _process.LogDocId = _eventProcessor.LogDocID;
            _logDocument = new LogDocumentVO();
            _logDocument.Id = _eventProcessor.LogDocID;
            _logDocument.DocumentKey = _eventProcessor.DocumentKey;
            _process.LogDocument = _logDocument;

            // The checks below must not repeat after a tolerated-cStat re-enqueue, because the
            // event row and the signed XML already exist from the first pass.
            if (_countReSent == 0)
            {
                // Collects the writes of whichever rejection branch runs so they are committed
                // together by InvokeTransactionMethods with FlushMode.Auto.
                ITransactionMethodsManager methoManager = SpringContextManager.Instance.GetObject("TransactionMethodsManager") as ITransactionMethodsManager;

                // When the DTO carries no XML, the event body comes from the stored process data;
                // ExtraDoc is copied only when non-empty, so an existing DTO value is not cleared
                // by an empty one.
                if (string.IsNullOrEmpty(_eventProcessor.eXml))
                {
                    var processData = _databaseFacade.InvokeSingleMethod<ProcessDataVO>(() => _servicesPool.ProcessDataService.GetById(_eventProcessor.ProcessDataID));
                    _eventProcessor.eXml = processData.DocumentLegacy;

                    if (!string.IsNullOrEmpty(processData.ExtraDoc))
                    _eventProcessor.ExtraDoc = processData.ExtraDoc;
                }

                // A sequence below 1 means none was supplied, so it is read from the event XML;
                // later steps such as CreateEventEntity and the resend log rely on it.
                if (_eventProcessor.EventSequentialNumber < 1)
                    _eventProcessor.EventSequentialNumber = _eventsHelperCTe.GetEventSequentialNumber(_eventProcessor.eXml);

                // A false result is treated as the ERP resending an event already processed: an
                // "already processed" error message is queued and nothing is sent to the web
                // service.
                if (!ValidateReSentDocument())
                {
                    _log.DebugFormat("Evento de Cancelamento CTe reenviado pelo ERP: Documento: {0} - Sequencial: {1}", _eventProcessor.DocumentKey, _eventProcessor.EventSequentialNumber);
                    methoManager.AddMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(_process, _logDocument, MessageKindEnum.Geral, StatusMessages.Erro,
                        Messages.EventAlreadyProcessed.GetHashCode(), null as string, MessageType.Geral));

                    // In the central ambient the Processed status is written at once through
                    // InvokeSingleMethod, outside the batch committed below.
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(_process, _logDocument, null, LogDocumentStatusEnum.Processed));

                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient == false)
                    {
                        // With HandleResentDocumentAsStatusFinalIntegration set, a GetAuthFile
                        // consult process is created and only DocumentStatus and ProcessStatus are
                        // updated by id, instead of finalizing and creating an integration
                        // process.
                        if ((_eventProcessor.TorrelioJob as TorrelioEletronicJobVO).JobConfigXmlObject.Fields.HandleResentDocumentAsStatusFinalIntegration)
                        {
                            var processHelperCte = SpringContextManager.Instance.GetObject("ProcessorHelperCTe") as IProcessorHelperCTe;

                            processHelperCte.CreateConsultProcess(_eventProcessor, _process, ProcessorEnum.GetAuthFile, "1");
                            _logDocument.DocumentStatus = 2;
                            _process.ProcessStatus = ProcessStatusEnum.Processed;
                            methoManager.AddMethod(() => _servicesPool.LogDocumentService.UpdateById(_logDocument, _logDocument.GetPropertyInfo(() => _logDocument.DocumentStatus)));
                            methoManager.AddMethod(() => _servicesPool.ProcessService.UpdateById(_process, _process.GetPropertyInfo(() => _process.ProcessStatus)));

                            _log.DebugFormat("Processo de consulta na base de processamento criado com sucesso para o documento {0}", _eventProcessor.DocumentKey);
                        }
                        else
                        {
                            // Without that flag the process and document are finalized and an
                            // integration process is queued; IntegrateCancEventsAsCanc chooses the
                            // cancel-style resend file over the event-style one.
                            methoManager.AddMethod(() => _servicesPool.ProcessService.SetProcessStatus(_eventProcessor.ProcessID, ProcessStatusEnum.Processed));
                            methoManager.AddMethod(() => _servicesPool.LogDocumentService.SetDocumentStatus(_eventProcessor.LogDocID, LogDocumentPendingStatusEnum.Finalized));

                            ProcessorEnum processorEnum = _eventProcessor.TorrelioJob.JobConfigXmlObject.Fields.IntegrateCancEventsAsCanc ? ProcessorEnum.GetCancelResentFile : ProcessorEnum.GetEventResentFile;

                            _integrationHelper.CreateIntegrationProcess(_eventProcessor, processorEnum, methoManager, ProcessStatusEnum.Waiting);
                        }
                    }
                    else
                    {
                        // In the central ambient a resend only finalizes the process and document;
                        // no integration process is created here.
                        methoManager.AddMethod(() => _servicesPool.ProcessService.SetProcessStatus(_eventProcessor.ProcessID, ProcessStatusEnum.Processed));
                        methoManager.AddMethod(() => _servicesPool.LogDocumentService.SetDocumentStatus(_eventProcessor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                    }

                    // Commits every queued write of the resend branch and stops, so nothing is
                    // signed or sent.
                    _databaseFacade.InvokeTransactionMethods(methoManager, FlushMode.Auto);
                    return;
                }

                // The cancellation window is closed or the authorization date could not be found,
                // so the event is logged as not allowed, the process and document are finalized
                // and a not-allowed integration file is queued.
                if (!ValidateCancellingTime())
                {
                    _log.DebugFormat("Evento de Cancelamento CTe não permitido: Documento: {0} - Sequencial: {1}", _eventProcessor.DocumentKey, _eventProcessor.EventSequentialNumber);
                    methoManager.AddMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(_process, _logDocument, MessageKindEnum.Geral, StatusMessages.Erro,
                        Messages.ErroDocumentoCancelado.GetHashCode(), null as string, MessageType.Geral));

                    methoManager.AddMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(_process, _logDocument, null, LogDocumentStatusEnum.NotAllowedAutCancel));
                    methoManager.AddMethod(() => _servicesPool.ProcessService.SetProcessStatus(_eventProcessor.ProcessID, ProcessStatusEnum.Processed));
                    methoManager.AddMethod(() => _servicesPool.LogDocumentService.SetDocumentStatus(_eventProcessor.LogDocID, LogDocumentPendingStatusEnum.Finalized));

                    // As in the resend branch, IntegrateCancEventsAsCanc selects the cancel or
                    // event variant of the not-allowed file.
                    ProcessorEnum processorEnum = _eventProcessor.TorrelioJob.JobConfigXmlObject.Fields.IntegrateCancEventsAsCanc ? ProcessorEnum.GetCancelNotAllowedFile : ProcessorEnum.GetEventNotAllowedFile;

                    _integrationHelper.CreateIntegrationProcess(_eventProcessor, processorEnum, methoManager, ProcessStatusEnum.Waiting);

                    _databaseFacade.InvokeTransactionMethods(methoManager, FlushMode.Auto);
                    return;
                }

                // Schema validation runs if either the job flag or the general setting asks for
                // it; either one alone is enough.
                var validateSchemas = ((TorrelioEletronicJobVO)_processorDTO.TorrelioJob).JobConfigXmlObject.Fields.ValidateSchemasDocumentsBeforeSend || GeneralSettingsCache.GeneralSettingsConfig.XmlObject.UseValidateSchemasDocumentsBeforeSend;
                var cteJob = (TorrelioCteJobVO)_processorDTO.TorrelioJob;

                // In the central ambient the XML must already contain a signature; this is a plain
                // substring test for "<Signature", and on failure the process ends with an
                // invalid-certificate error.
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient && !_eventProcessor.eXml.Contains("<Signature"))
                {
                    // Reads the DescriptionAttribute text of the CertificadoInvalido enum member
                    // by reflection so it can be stored as the message description.
                    var messageDescription = (Messages.CertificadoInvalido).GetType().GetField((Messages.CertificadoInvalido).GetType().GetEnumName(Messages.CertificadoInvalido));
                    var attribute = (DescriptionAttribute)Attribute.GetCustomAttribute(messageDescription, typeof(DescriptionAttribute));
                    var description = attribute.Description;
                    // The event row is created inside the batch with the current date, so the
                    // failure is recorded against an event even though it was never sent.
                    _processorDTO.Event.EventDate = DateTime.Now;
                    _processorDTO.Event.ProcessDataId = _process.ProcessDataId;
                    _log.Error($"Falha na assinatura do documento {_eventProcessor.DocumentKey}. O processo será finalizado.");
                    methoManager.AddMethod(() => _servicesPool.ProcessService.SetProcessStatus(_processorDTO.ProcessID, ProcessStatusEnum.Processed));
                    methoManager.AddMethod(() => _servicesPool.LogDocumentService.SetDocumentStatus(_processorDTO.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                    methoManager.AddMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(_process, _logDocument, MessageKindEnum.Geral, StatusMessages.Erro,
                    Messages.CertificadoInvalido.GetHashCode(), description, MessageType.Geral));
                    methoManager.AddMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(_process, _logDocument, Messages.CertificadoInvalido.GetHashCode(), LogDocumentStatusEnum.Failed));
                    methoManager.AddMethod(() => _servicesPool.EventService.Create(_processorDTO.Event));
                    _databaseFacade.InvokeTransactionMethods(methoManager, FlushMode.Auto);
                    return;
                }

                // ValidateSchemaXML receives the same methoManager, so writes it adds join this
                // batch; on failure the process and document are finalized and the batch is
                // committed.
                if (validateSchemas)
                {
                    if (!_eventsHelperCTe.ValidateSchemaXML(_processorDTO.eXml, _process, methoManager, _log, _connection, cteJob))
                    {
                        methoManager.AddMethod(() => _servicesPool.ProcessService.SetProcessStatus(_processorDTO.ProcessID, ProcessStatusEnum.Processed));
                        methoManager.AddMethod(() => _servicesPool.LogDocumentService.SetDocumentStatus(_processorDTO.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                        _databaseFacade.InvokeTransactionMethods(methoManager, FlushMode.Auto);
                        return;
                    }
                }

                // An id below 1 means the event row does not exist yet; it is created at once, not
                // batched, so the id is available for the send log and for the by-id updates in
                // the return handlers.
                if (_eventProcessor.Event.Id < 1)
                {
                    _eventProcessor.Event = _databaseFacade.InvokeSingleMethod(() => _servicesPool.EventService.Create(CreateEventEntity(_eventProcessor)));
                    _log.DebugFormat("Evento de Cancelamento CTe sequencial {0} para o documento {1} inserido na base. EVENTID: {2}", _eventProcessor.EventSequentialNumber, _eventProcessor.DocumentKey, _eventProcessor.Event.Id);
                }

                // Copied to a local because a property cannot be passed by ref; the signed result
                // is written back only when signing succeeds.
                var xml = _eventProcessor.eXml;

                // On a signing failure the method returns without sending and without committing
                // methoManager; any writes it holds are dropped.
                if (!_xmlHelperCTe.ValidateAndSignXml(ref xml, this._log, _eventProcessor, _xmlHelperCTe.SignXmlEventCTe))
                    return;

                _eventProcessor.eXml = xml;
            }

            // Reached after every first-pass check succeeds, or directly on a re-enqueued pass.
            SendCancelEvent();
        }

        public override string GetSchemaFilePath()
        {
            // Both the folder and the file name use CabVersionEvent; for version "4.00" the result
            // is ConnectorFolder + \schemas\CTeEventoCancelamento\4.00\eventoCancCTe_v4.00.xsd.
            return RegistryConfiguration.Instance.ConnectorFolder + @"\schemas\CTeEventoCancelamento\" + _connection.CabVersionEvent + @"\eventoCancCTe_v" + _connection.CabVersionEvent + @".xsd";
        }

        public override Messages GetSendingEventMessage()
        {
            // SendCancelEvent logs this message as informative just before calling the web
            // service.
            return Messages.EnviandoEventoCancelamento;
        }

        /// <summary>
        /// Returns false to stop the cancellation. The authorization is looked up only when the
        /// document has the aborted status or lacks an Authorized status; otherwise the result is
        /// true at once.
        /// </summary>
        public override bool CheckAbortedDocuments()
        {
            var abortedDocument = _databaseFacade.InvokeSingleMethod<bool>(() => _servicesPool.LogDocumentStatusService.HasStatus(_eventProcessor.LogDocID, LogDocumentStatusEnum.FinishedFromStatusAbortedAutorization));

            if (abortedDocument || !_databaseFacade.InvokeSingleMethod<bool>(() => _servicesPool.LogDocumentStatusService.HasStatus(_eventProcessor.LogDocID, LogDocumentStatusEnum.Authorized)))
            {
                string authXml = string.Empty;

                // The DocSearch path polls with no attempt limit, sleeping 500 ms after each empty
                // reply; a reply with cStat 000 signals a failure to reach SEFAZ and ends the
                // check with false.
                if (GeneralSettingsCache.GeneralSettingsConfig.XmlObject.UseEformsDocSearch)
                {
                    while (string.IsNullOrEmpty(authXml))
                    {
                        authXml = WSCTeManager.GetAutXmlFromDocSearch(_eventProcessor, false, true, true);

                        if (authXml != null && authXml.Contains("<cStat>000</cStat>"))
                        {
                            _log.DebugFormat("Ocorreu um erro ao contactar o Webservice da SEFAZ. Detalhes: {0}", XDocument.Parse(authXml).FindElement("xMotivo").ValueOrDefault());
                            return false;
                        }

                        if (string.IsNullOrEmpty(authXml))
                            Thread.Sleep(500);
                    }
                }
                else
                {
                    // Without DocSearch a consult exception is only logged and authXml stays
                    // empty, so the flow continues as if no authorization were found; other
                    // exceptions propagate.
                    try
                    {
                        authXml = WSCTeManager.GetAutXml(_eventProcessor.DocumentKey, this, _connection);
                    }
                    catch (JalvaTec.eForms.VO.SEFAZConsultException)
                    {
                        _log.DebugFormat("Web Service de consulta indisponível, o processo de cancelamento continuará normalmente.");
                    }
                }

                // Defaults used when no reply arrived: cStat "0" appears in the log below and
                // autSucces stays false.
                var autCstat = "0";
                var autSucces = false;

                if (!string.IsNullOrEmpty(authXml))
                {
                    var autXDoc = XDocument.Parse(authXml);
                    autCstat = autXDoc.FindElement("cStat").ValueOrDefault();

                    // cStat 100 is the authorized reply; its digVal is compared with the
                    // DigestValue of each received document for this log document, and the first
                    // match is recorded.
                    if (autCstat == "100")
                    {
                        var retEventDigVal = autXDoc.FindElement("digVal").ValueOrDefault();
                        var legacyDocsCte = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.GetProcessList(_eventProcessor.LogDocID, ProcessorEnum.GetReceiveFile));

                        foreach (var proc in legacyDocsCte)
                        {
                            // Entries with no process data id are skipped because there is no
                            // stored XML to compare against.
                            if (proc.ProcessDataId > 0)
                            {
                                proc.ProcessData = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessDataService.GetById(proc.ProcessDataId));
                                // The namespace is stripped before the DigestValue element is
                                // looked up in the stored document XML.
                                var xmlString = _xmlHelperCTe.RemoveNamespaceFromXml(proc.ProcessData.DocumentLegacy);
                                var xmlDocDigVal = XDocument.Parse(xmlString).FindElement("DigestValue").ValueOrDefault();

                                if (xmlDocDigVal == retEventDigVal)
                                {
                                    autSucces = true;
                                    // The matched receive process and the authorization reply are
                                    // kept together so later steps can attach the reply to that
                                    // process.
                                    dynamic expando = new System.Dynamic.ExpandoObject();
                                    expando.Process = proc;
                                    expando.Xml = authXml;
                                    _authProcess.Add(expando);
                                    break;
                                }
                            }
                        }
                    }
                }

                // Only an aborted document whose authorization could not be matched is finished
                // with cStat 999; a document merely lacking Authorized, or an aborted one that
                // matched, continues with true.
                if (abortedDocument && autSucces == false)
                {
                    _log.DebugFormat("Documento {0} possui status de retorno abortado, mas não foi possível confirmar a autorização na SEFAZ (cStat = '{1}'). Finalizando processo {2} com erro", _eventProcessor.DocumentKey, autCstat, _eventProcessor.ProcessID);
                    FinishProcessWithCstat999(_eventProcessor);
                    return false;
                }
            }

            return true;
        }

        public override string Name
        {
            get { return "Cancelamento CTe"; }
        }

        public override string Code
        {
            // Also used as the EventType value in the data-analysis context built in
            // ProcessReturn.
            get { return "110111"; }
        }

        /// <summary>
        /// Maintains automatic-reprocess statuses after a reply: nothing happens when the config is
        /// missing or disabled, and a cStat not in the reject list clears any pending reprocess
        /// statuses.
        /// </summary>
        private void VerifyProcessForAutoReprocess(long processId, int cStat, long logDocId)
        {
            var config = GeneralSettings.Instance.AutomaticReprocessingConfig;

            if (config == null || config.AutReprocessRejectedDoc == false)
                return;

            // Entries are compared exactly as split on commas, with no trimming; for example
            // "539,218" matches cStat 218.
            var listCStat = config.OutputCStatReject.Split(',');

            if(!listCStat.Contains(Convert.ToString(cStat)))
            {
                RemoveAllStatusAutoReprocess(logDocId);
                return;
            }

            // The marker status RejectedAutomatedChangeReprocessingToActive is inserted only when
            // neither it nor AutoReprocessOld exists, so repeated rejections add it once.
            if (_servicesPool.LogDocumentStatusService.HasStatus(logDocId, LogDocumentStatusEnum.AutoReprocessOld, LogDocumentStatusEnum.RejectedAutomatedChangeReprocessingToActive) == false)
            {
                _servicesPool.LogDocumentStatusService.InsertLogStatus(_process, _logDocument, cStat, LogDocumentStatusEnum.RejectedAutomatedChangeReprocessingToActive, DateTime.Now);
            }

            // On the first qualifying rejection, one AutoCancReprocess status per attempt is
            // scheduled one hour apart; with NumberOfAttempts = 3 they are dated now+1h, now+2h
            // and now+3h, and with 0 none is inserted.
            if(_servicesPool.LogDocumentStatusService.HasStatus(logDocId, LogDocumentStatusEnum.AutoCancReprocess, LogDocumentStatusEnum.AutoReprocessOld) == false)
            {
                for(var attempt = 1; attempt <= config.NumberOfAttempts; attempt ++)
                {
                    _log.DebugFormat("Inserindo o status {0} para o logDocId {1} referente tentativa de número {2}", LogDocumentStatusEnum.AutoCancReprocess, logDocId, attempt);
                    _servicesPool.LogDocumentStatusService.InsertLogStatus(_process, _logDocument, (int?)cStat, LogDocumentStatusEnum.AutoCancReprocess, DateTime.Now.AddHours(attempt));
                }
            }
            else
            {
                  // When statuses already exist and this process holds one, its cStat is updated;
                  // otherwise the oldest pending status is removed.
                  if(_servicesPool.LogDocumentStatusService.HasStatus(logDocId, processId, LogDocumentStatusEnum.AutoCancReprocess, LogDocumentStatusEnum.AutoReprocessOld))
                    _servicesPool.LogDocumentStatusService.UpdateLogStatus(logDocId, processId, cStat, LogDocumentStatusEnum.AutoCancReprocess);
                else
                    RemoveStatusAutoReprocessOlder(logDocId);
            }
        }

        /// <summary>
        /// Removes AutoCancReprocess statuses if any exist, otherwise AutoReprocessOld ones; a
        /// single call clears only one of the two kinds.
        /// </summary>
        private void RemoveAllStatusAutoReprocess(long logDocId)
        {
            if(_servicesPool.LogDocumentStatusService.HasStatus(logDocId, LogDocumentStatusEnum.AutoCancReprocess))
            {
                _log.DebugFormat("Removendo todos os status {0} para o logDocId {1}", LogDocumentStatusEnum.AutoCancReprocess, logDocId);
                _servicesPool.LogDocumentStatusService.RemoveByLogDocIdAndStatus(logDocId, LogDocumentStatusEnum.AutoCancReprocess);
            }
            else if (_servicesPool.LogDocumentStatusService.HasStatus(logDocId, LogDocumentStatusEnum.AutoReprocessOld))
            {
                _log.DebugFormat("Removendo todos os status {0} para o logDocId {1}", LogDocumentStatusEnum.AutoReprocessOld, logDocId);
                _servicesPool.LogDocumentStatusService.RemoveByLogDocIdAndStatus(logDocId, LogDocumentStatusEnum.AutoReprocessOld);
            }
        }
        /// <summary>
        /// Same precedence as RemoveAllStatusAutoReprocess, but only the oldest status of the
        /// chosen kind is removed.
        /// </summary>
        private void RemoveStatusAutoReprocessOlder(long logDocId)
        {
            if (_servicesPool.LogDocumentStatusService.HasStatus(logDocId, LogDocumentStatusEnum.AutoCancReprocess))
            {
                _log.DebugFormat("Removendo o status {0} mais antigo para o logDocId {1}", LogDocumentStatusEnum.AutoCancReprocess, logDocId);
                _servicesPool.LogDocumentStatusService.RemoveLogStatusOlder(logDocId, LogDocumentStatusEnum.AutoCancReprocess);
            }
            else if (_servicesPool.LogDocumentStatusService.HasStatus(logDocId, LogDocumentStatusEnum.AutoReprocessOld))
            {
                _log.DebugFormat("Removendo o status {0} mais antigo para o logDocId {1}", LogDocumentStatusEnum.AutoReprocessOld, logDocId);
                _servicesPool.LogDocumentStatusService.RemoveLogStatusOlder(logDocId, LogDocumentStatusEnum.AutoReprocessOld); 
            }
        }

        /// <summary>
        /// Returns false when the cancellation time window has passed or the authorization date
        /// cannot be found. A tempoLimite of "n" (either case) skips the check; a missing
        /// TimeLimitXml leaves an empty string, which fails to parse and keeps 999.
        /// </summary>
        private bool ValidateCancellingTime()
        {
            var timeLimit = string.Empty;

            if (!string.IsNullOrEmpty(_eventProcessor.TimeLimitXml))
                timeLimit = XDocument.Parse(_eventProcessor.TimeLimitXml).FindElement("tempoLimite").Value;

            if (timeLimit.ToLower() != "n")
            {
                // 999 is the fallback when tempoLimite is not a number; being out of the ±120
                // range, it applies the check only when ControlCancelTime is on, and then the
                // connection's TimeZone is used.
                var timeZone = 999;

                try
                {
                    timeZone = int.Parse(timeLimit);
                }
                catch
                {
                    /* Caso não consiga realizar parse, assume o tempo always on */
                }

                // With ControlCancelTime off and tempoLimite out of range (for example 999), the
                // whole check is skipped and true is returned.
                if (_connection.ControlCancelTime || (timeZone >= -120 && timeZone <= 120))
                {
                    if (timeZone < -120 || timeZone > 120)
                        timeZone = _connection.TimeZone;

                    var autDhRec = DateTime.MinValue;
                    // The authorization date is taken first from the stored Authorized process's
                    // XML (dhRecbto) and only then from a live query.
                    var authProcess = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.GetProcess(_eventProcessor.LogDocID, LogDocumentStatusEnum.Authorized));

                    if (authProcess != null)
                        authProcess.ProcessData = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessDataService.GetById(authProcess.ProcessDataId));

                    if (authProcess != null && authProcess.Id > -1)
                    {
                        if (!string.IsNullOrEmpty(authProcess.ProcessData.DocumentLegacy) && authProcess.ProcessData.DocumentLegacy.Contains("<dhRecbto>"))
                            autDhRec = DateTime.Parse(XDocument.Parse(authProcess.ProcessData.DocumentLegacy).FindElement("dhRecbto").Value);
                    }

                    if (autDhRec == DateTime.MinValue)
                    {
                        var authXml = string.Empty;

                        if (GeneralSettingsCache.GeneralSettingsConfig.XmlObject.UseEformsDocSearch)
                        {
                            // Same polling as in CheckAbortedDocuments but with a 300 ms pause and
                            // a different final argument to GetAutXmlFromDocSearch; cStat 000
                            // returns false.
                            while (string.IsNullOrEmpty(authXml))
                            {
                                authXml = WSCTeManager.GetAutXmlFromDocSearch(_eventProcessor, false, true, false);

                                if (authXml != null && authXml.Contains("<cStat>000</cStat>"))
                                {
                                    _log.DebugFormat("Ocorreu um erro ao contactar o Webservice da SEFAZ. Detalhes: {0}", XDocument.Parse(authXml).FindElement("xMotivo").ValueOrDefault());
                                    return false;
                                }

                                if (string.IsNullOrEmpty(authXml))
                                    Thread.Sleep(300);
                            }
                        }
                        else
                        {
                            // Unlike CheckAbortedDocuments, any query failure here returns false,
                            // because the window cannot be checked without the date.
                            try
                            {
                                authXml = WSCTeManager.GetAutXml(_eventProcessor.DocumentKey, this, _connection);
                            }
                            catch (JalvaTec.eForms.VO.SEFAZConsultException ex)
                            {
                                _log.DebugFormat("Ocorreu um erro ao contactar o Webservice da SEFAZ. Detalhes: {0}", ex.Message);
                                return false;
                            }
                            catch (Exception ex)
                            {
                                _log.DebugFormat("Ocorreu um erro ao obter a autorização. Detalhes: {0}", ex.Message);
                                return false;
                            }
                        }

                        if (!string.IsNullOrEmpty(authXml))
                        {
                            var autXDoc = XDocument.Parse(authXml);

                            // Only an authorized reply (cStat 100) provides dhRecbto; any other
                            // status leaves the date at MinValue.
                            if (Int32.Parse(autXDoc.FindElement("cStat").ValueOrDefault()) == 100)
                                autDhRec = DateTime.Parse(autXDoc.FindElement("dhRecbto").ValueOrDefault());
                        }
                    }

                    if (autDhRec == DateTime.MinValue)
                    {
                        _log.DebugFormat("Não foi possível encontrar a data de autorização do documento {0} para realizar a validação de tempo limite de cancelamento, finalizando processo {1} com erro", _eventProcessor.DocumentKey, _eventProcessor.ProcessID);
                        return false;
                    }

                    // Limit in minutes: TimeLimitCanc when the connection controls cancel time,
                    // otherwise 1440.
                    var eventLimitTimeToRequest = _connection.ControlCancelTime ? _connection.TimeLimitCanc : 1440; /* 1440 minutos = 24 horas (limite para timezones "negativos") */
                    var dateTime = DateTime.Now;
                    dateTime = dateTime.AddMinutes(timeZone); //Adiciona tempo aos minutos para acrescentar os minutos negativos [tempoLimite n="-10"] Retirados do tempo serão então acrescentados, porem o valor negativo obsevado será o desejado pois o caso está visando a sadia
                    // Example: timeZone = -60, now 12:00 and autDhRec 10:00 give 11:00 - 10:00 =
                    // 60 minutes, plus the 7-minute margin = 67; that passes the 1440 limit but
                    // fails a TimeLimitCanc of 60.
                    var resultTimeSpan = dateTime.Subtract(autDhRec);
                    // The 7 added minutes make the cancellation refused 7 minutes before the
                    // configured limit is actually reached.
                    var totalMinutes = (resultTimeSpan.TotalMinutes + 7);

                    if (totalMinutes >= eventLimitTimeToRequest)
                    {
                        _log.DebugFormat("Tempo limite de cancelamento esgotado para o documento {0}, finalizando processo {1} com erro", _eventProcessor.DocumentKey, _eventProcessor.ProcessID);
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Sends the signed event and routes the reply. Any exception during sending is logged as a
        /// malformed-file message and turned into cStat 999 with an empty reply, which
        /// ProcessAllowedReturn then evaluates without parsing.
        /// </summary>
        private void SendCancelEvent()
        {
            int cStat = 0;
            var returnED = string.Empty;

            try
            {
                _log.DebugFormat("Enviando evento de {0}, EventId {1}", this.Name, _eventProcessor.Event.Id);
                _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(_process, _logDocument, MessageKindEnum.Geral, StatusMessages.Informativo,
                    this.GetSendingEventMessage().GetHashCode(), null as string, MessageType.Geral));

                // Returns the namespace-free reply XML, or an empty string when the normal path
                // gets no reply.
                returnED = CallWS();
            }
            catch (Exception ex)
            {
                _log.DebugFormat("Erro ao enviar evento para o documento {0} - Detalhes: {1}", _processorDTO.DocumentKey, ExceptionHelper.FormatExceptionMsg(ex));
                _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(_process, _logDocument, MessageKindEnum.Geral, StatusMessages.Erro,
                    Messages.ErroArquivoMalFormado.GetHashCode(), null as string, MessageType.Geral));
                cStat = 999;
            }

            if (ProcessAllowedReturn(cStat, returnED))
                ProcessReturn(returnED);
        }

        /// <summary>
        /// Returns the reply to the signed event. For a cancellation with TpEmis 7 or 8 it first
        /// tries the endpoint built from _connection and falls back to the job's output connection;
        /// in every other case it makes a single call.
        /// </summary>
        private string CallWS()
        {
            var logger = LogFactory.Instance.GetLogger(LogFactory.WSParams);

            if ((_eventProcessor.Event.TpEvento == EventEnum.CTeCanc) && (_eventProcessor.TpEmis.IsIn(new[] { "7", "8" })))
            {
                string retWsRecepEvento = string.Empty;
                var cStatWsRecepEvento = 0;

                // tentativa de envio para AN
                try
                {
                    var wsRecepEvento = WSCTeManager.GetWsRecepEventoSynchronous((_eventProcessor.TorrelioJob as TorrelioEletronicJobVO).CertficateName, _connection);
                    logger.Debug("EVENTO SENDO ENVIADO: " + _eventProcessor.eXml);
                    retWsRecepEvento = WSCTeManager.ReturnRecepcaoEventoAndGenerateCTe(_eventProcessor.eXml, wsRecepEvento);
                    retWsRecepEvento = _xmlHelperCTe.RemoveNamespaceFromXml(retWsRecepEvento);
                    logger.DebugFormat("Retorno SEFAZ para o lote de eventos de {2} ID {0} - RETORNO: {1}", _eventProcessor.Event.Id, retWsRecepEvento, this.Name);
                    var xmlReturned = XDocument.Parse(retWsRecepEvento);
                    cStatWsRecepEvento = Int32.Parse(xmlReturned.FindElement("cStat").ValueOrDefault());

                    // The first reply is used unless its cStat is 220; a 220 reply or any
                    // exception in this block (the catch below discards it) leads to the second
                    // attempt.
                    if (!string.IsNullOrWhiteSpace(retWsRecepEvento) && cStatWsRecepEvento != 220)
                        return retWsRecepEvento;
                }
                catch { }


                // tentativa de envio ws estadual
                var cteOutputConnectionVO = _eventProcessor.TorrelioJob.TorrelioLinkComponent.OutputConnection as CteConnectionVO;
                // The fallback uses the job's output connection with the same certificate; a null
                // reply is returned as null, unlike the single-call branch below.
                var wsRecepEventoEstadual = WSCTeManager.GetWsRecepEventoSynchronous((_eventProcessor.TorrelioJob as TorrelioEletronicJobVO).CertficateName, cteOutputConnectionVO);
                logger.Debug("EVENTO SENDO ENVIADO PARA WS ESTADUAL: " + _eventProcessor.eXml);
                retWsRecepEvento = WSCTeManager.ReturnRecepcaoEventoAndGenerateCTe(_eventProcessor.eXml, wsRecepEventoEstadual);

                if (retWsRecepEvento != null)
                {
                    retWsRecepEvento = _xmlHelperCTe.RemoveNamespaceFromXml(retWsRecepEvento);
                    logger.DebugFormat("Retorno SEFAZ para o lote de eventos de {2} ID {0} - RETORNO: {1}", _eventProcessor.Event.Id, retWsRecepEvento, this.Name);
                }

                return retWsRecepEvento;
            }
            else
            {
                var wsRecepEvento = WSCTeManager.GetWsRecepEventoSynchronous((_eventProcessor.TorrelioJob as TorrelioEletronicJobVO).CertficateName, _connection);
                logger.Debug("EVENTO SENDO ENVIADO: " + _eventProcessor.eXml);
                var retWsRecepEvento = WSCTeManager.ReturnRecepcaoEventoAndGenerateCTe(_eventProcessor.eXml, wsRecepEvento);

                // A null reply becomes an empty string here.
                if (retWsRecepEvento == null)
                    return string.Empty;
                else
                {
                    retWsRecepEvento = _xmlHelperCTe.RemoveNamespaceFromXml(retWsRecepEvento);
                    logger.DebugFormat("Retorno SEFAZ para o lote de eventos de {2} ID {0} - RETORNO: {1}", _eventProcessor.Event.Id, retWsRecepEvento, this.Name);
                    return retWsRecepEvento;
                }
            }
        }

        /// <summary>
        /// Returns true when the reply should go on to ProcessReturn. A passed-in 999 is kept,
        /// otherwise cStat is read from the reply; a cStat listed in SendManager.cStatsCTe either
        /// re-enqueues or rejects, and in both cases returns false.
        /// </summary>
        private bool ProcessAllowedReturn(int cStat, string xmlReturned)
        {
            if (cStat != 999)
            {
                var xmlReturnedD = XDocument.Parse(xmlReturned);
                cStat = Int32.Parse(xmlReturnedD.FindElement("cStat").ValueOrDefault());
            }

            var connectionVO = _eventProcessor.TorrelioJob.TorrelioLinkComponent.OutputConnection as CteConnectionVO;

            if (SendManager.cStatsCTe.Contains(cStat))
            {
                // Below the connection's NumberCstatTolerated the cStat is logged and this
                // instance is re-enqueued; with a tolerance of 2 the event is sent at most three
                // times before being rejected.
                if(_countReSent < connectionVO.ConfigXmlObject.Fields.NumberCstatTolerated)
                {
                    _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(_process, _logDocument, MessageKindEnum.CTe, StatusMessages.Erro,
                        cStat, null as string, MessageType.Geral));
                    _log.DebugFormat("CSTAT tolerado para lote de eventos de {0} CTe", Name);

                    _countReSent++;
                    Enqueue();
                }
                else
                {
                    // The id is "ID" + event type code + document key + "0" + sequence, here
                    // always with sequence 1, so it ends in "01"; ProcessReturn builds the same id
                    // but with the replied nSeqEvento.
                    var id = String.Format("ID{0}{1}0{2}", _eventsHelperCTe.GetTpEventoCode(_eventProcessor.Event.TpEvento), _eventProcessor.DocumentKey, 1);
                    // No infEvento is passed, so HandleRejectedStatus takes the description from
                    // the CTe message table and dates the event with the current time.
                    HandleRejectedStatus(null, cStat, id);
                    _log.DebugFormat("Terminou de processar o retorno do evento de {0}: {1}", JalvaTec.Util.uUtil.GetEnumDescription(_processorDTO.Event.TpEvento), _processorDTO.ProcessID);
                    _repositoryHelper.WriteFiles();
                }
                    
                return false;
            }

            return true;
        }

        /// <summary>
        /// The instance itself is queued again, so _countReSent, _authProcess and the signed eXml
        /// carry over to the next pass.
        /// </summary>
        private void Enqueue()
        {
            _processorDTO.QueueManager.Enqueue(this);
        }

        /// <summary>
        /// Reads cStat, infEvento and nSeqEvento from the reply, turns duplicity codes into 135
        /// when the matching event is found authorized, then runs the received or rejected
        /// handling, retries 635 in the central ambient, and finally finalizes the document.
        /// </summary>
        private void ProcessReturn(string xmlReturned)
        {
            var xmlReturnedD = XDocument.Parse(xmlReturned);
            IDictionary<ProcessorDTO, ProcessVO> coldProcessDic = new Dictionary<ProcessorDTO, ProcessVO>();
            var cStat = Int32.Parse(xmlReturnedD.FindElement("cStat").ValueOrDefault());
            var infEventoXml = xmlReturnedD.FindElement("infEvento").ToString();
            var nSeqEvento = xmlReturnedD.FindElement("nSeqEvento").ValueOrDefault();

            // A cancellation reply without nSeqEvento is treated as sequence 1, so the built id
            // ends in "01".
            if (string.IsNullOrWhiteSpace(nSeqEvento) && _eventProcessor.EventType == EventEnum.CTeCanc)
                nSeqEvento = "1";

            var id = String.Format("ID{0}{1}0{2}", _eventsHelperCTe.GetTpEventoCode(_eventProcessor.Event.TpEvento), _eventProcessor.DocumentKey, nSeqEvento);

            // 218 and 631 are treated as duplicity replies; HandleDuplicityStatus can change cStat
            // to 135 and replace infEventoXml with the matching authorized event.
            if(cStat.IsIn(new[] { 218, 631 }))
            {
                cStat = HandleDuplicityStatus(ref infEventoXml, id, cStat);
            }

            if (cStat == 135)
            {
                HandleReceivedStatus(infEventoXml, id, cStat, coldProcessDic);
                // The cold processes collected by the received handler are created in the database
                // before this call, which needs their ids to build the processors.
                EnqueueColdProcess(coldProcessDic);

                TorrelioJobVO jobVO = _eventProcessor.TorrelioJob;

                // With the data-analysis flag on the job, the event and its return are also sent
                // to PowerBI as an event emission of type 110111.
                if (jobVO.JobConfigXmlObject.Fields.TORRELIOSpaceDataAnalysis)
                {
                    var sendContext = new CTeEmissionContext
                    {
                        JobId = jobVO.Id,
                        ClientId = jobVO.PowerBIConfigObject.ClientId,
                        ClientSecret = jobVO.PowerBIConfigObject.ClientSecret,
                        DocumentKey = _eventProcessor.DocumentKey,
                        DocumentLegacy = _eventProcessor.eXml,
                        RetXml = infEventoXml,
                        DocumentType = DocumentTypeEnum.Evento,
                        EventType = "110111"
                    };

                    PowerBIManager.InsertCTeEmission(sendContext);
                }
            }
            else 
            {
                HandleRejectedStatus(infEventoXml, cStat, id);
            }

            // A 635 reply first goes through the rejected handling above; then, in the central
            // ambient, it is retried once per sequence with the SEFAZ return date.
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                if(cStat == 635)
                    ReprocessCtat635(cStat, xmlReturnedD, nSeqEvento);

            // Runs for every outcome that reaches this point, including a 635 retry.
            _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.SetDocumentStatus(_eventProcessor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
        }

        /// <summary>
        /// Retries a 635-rejected event once per sequence number: it marks the event and process,
        /// logs, and then submits a new database input whose dhEvento is the SEFAZ registration
        /// date.
        /// </summary>
        private void ReprocessCtat635(int cStat, XDocument xml, string nseq)
        {
            if (IsEventAlreadyReprocessed(nseq))
            {
                _log.DebugFormat("Documento com cStat 635 ja foi reprocessado, portanto não será realizada nova tentativa automatica de reenvio");
                return;
            }
            
            // Waits 5 seconds before rewriting the statuses and submitting the corrected event.
            Thread.Sleep(5000);
            _log.DebugFormat("Documento com cStat 635 será reprocessado utilizando a data do retorno da Sefaz como data do evento");
            UpdateEventStatus();
            SetProcessStatusAsProcessed();
            InsertLogMessages();
            // This EventReturnedSefaz635 status is what IsEventAlreadyReprocessed looks for, so it
            // must be written before resending to stop a second retry.
            _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(_process, _process.LogDocument, cStat, LogDocumentStatusEnum.EventReturnedSefaz635));
            ResendEventWithUpdatedDHevento(xml);
            _log.DebugFormat("Documento reenfileirado para envio");
        }
        /// <summary>
        /// Logs the "date corrected and event resent" message with an optional description.
        /// </summary>
        private void InsertLogMessages(string msgDescription = null)
        {
            _databaseFacade.InvokeSingleMethod(() =>
                            _servicesPool.LogDocumentMessageService.InsertLogMessage(_process, _logDocument,
                                MessageKindEnum.Geral, StatusMessages.Erro,
                               Messages.CorrigidaDataDeProcessamentoEReenviadoEvento.GetHashCode(), msgDescription,
                                MessageType.Geral));
        }

        private void SetProcessStatusAsProcessed()
        {
            _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.SetProcessStatus(_process.Id, ProcessStatusEnum.Processed)); 
        }
        /// <summary>
        /// Sets cStat 635 on the DTO's event and updates that entity in full.
        /// </summary>
        private void UpdateEventStatus()
        {
            var eventVO = _processorDTO.Event;
            eventVO.CStat = 635;
            _databaseFacade.InvokeSingleMethod(() => _servicesPool.EventService.Update(eventVO));
        }

        /// <summary>
        /// True when the log document already has a 635 retry status for this sequence of a
        /// cancellation event.
        /// </summary>
        private bool IsEventAlreadyReprocessed(string nseq)
        {
            return _databaseFacade.InvokeSingleMethod(() => _servicesPool.EventService.HasStatusWithSameNSec(
                                _processorDTO.LogDocID, LogDocumentStatusEnum.EventReturnedSefaz635, nseq,
                                EventEnum.CTeCanc));
        }

        /// <summary>
        /// Builds the corrected XML from the stored event and inserts it as dynamic database input
        /// under the job key with "_evt" appended; failures are logged and rethrown.
        /// </summary>
        private void ResendEventWithUpdatedDHevento(XDocument xDoc)
        {
            try
            {
                var returnDate = GetReturnDateFromXml(xDoc);
                string updatedXml = UpdateEventDateInXml(returnDate);
                _databaseFacade.InvokeSingleMethod(() => _servicesPool.DynamicDatabaseInputService.InsertDatabaseInput(updatedXml, _processorDTO.TorrelioJob.JobKey+"_evt",_processorDTO.TorrelioJob.Id));
            }
            catch (Exception ex)
            {
                _log.DebugFormat($"Erro durante o processo de reenfileiramento do documento. Exceção: {ex}");
                throw ex;
            }
        }

        /// <summary>
        /// Starts from the stored DocumentLegacy of this process rather than the in-memory eXml,
        /// replaces dhEvento, and removes the signature, which no longer matches the changed
        /// content.
        /// </summary>
        private string UpdateEventDateInXml(string returnDate)
        {
            ProcessDataVO processData = GetProcessData();
            var xml = processData.DocumentLegacy;
            var updatedXml = HelperXml.UpdateTagValue(xml, "dhEvento", returnDate);
            updatedXml = HelperXml.RemoveSignatureTag(updatedXml);
            return updatedXml;
        }

        private ProcessDataVO GetProcessData()
        {
            return _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessDataService.GetById(_process.ProcessDataId));
        }
        /// <summary>
        /// Uses dhRegEvento from the reply; when it is empty, the current local time is formatted
        /// with its UTC offset, for example "…T14:05:00-03:00".
        /// </summary>
        private static string GetReturnDateFromXml(XDocument xDoc)
        {
            var returnDate = xDoc.FindElement("dhRegEvento").ValueOrDefault();

            if (string.IsNullOrEmpty(returnDate))
                returnDate = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz");

            return returnDate;
        }

        /// <summary>
        /// For each collected cold process, the DTO receives the persisted process and process-data
        /// ids, a processor is built through Spring from the process Kind and Job, and it is put on
        /// the cold queue.
        /// </summary>
        private void EnqueueColdProcess(IDictionary<ProcessorDTO, ProcessVO> coldProcessDic)
        {
            
            foreach (ProcessorDTO processorDTO in coldProcessDic.Keys)
            {
                processorDTO.ProcessID = coldProcessDic[processorDTO].Id;
                processorDTO.ProcessDataID = coldProcessDic[processorDTO].ProcessData.Id;

                //recupera processador
                var processor = (IProcessor)(SpringContextManager.Instance.GetObject(SpringObjectsConstants.GetProcessorNameByType(coldProcessDic[processorDTO].Kind, coldProcessDic[processorDTO].Job), new object[] { processorDTO }));

                _eventProcessor.QueueManager.ColdQueue.Enqueue(processor);
            }
        }

        /// <summary>
        /// Logs the duplicity cStat and checks whether the authorization already holds an
        /// authorized retEvent (cStat 135) with this event id; if so it returns 135 and replaces
        /// infEventoXml, otherwise it returns the original cStat.
        /// </summary>
        private int HandleDuplicityStatus(ref string infEventoXml, string eventId, int cStat)
        {
            _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(_process, _logDocument, MessageKindEnum.CTe, StatusMessages.Informativo,
                cStat, null as string, MessageType.Geral));

            var xmlAuth = string.Empty;

            if (GeneralSettingsCache.GeneralSettingsConfig.XmlObject.UseEformsDocSearch)
            {
                // Polls with no attempt limit; a "<cStat>000</cStat>" reply throws
                // JalvaTec.eForms.VO.SEFAZConsultException out of ProcessReturn.
                while (string.IsNullOrEmpty(xmlAuth))
                {
                    xmlAuth = WSCTeManager.GetAutXmlFromDocSearch(_eventProcessor, false, false, true);

                    if(xmlAuth != null && xmlAuth.Contains("<cStat>000</cStat>"))
                        throw new JalvaTec.eForms.VO.SEFAZConsultException(XDocument.Parse(xmlAuth).FindElement("xMotivo").ValueOrDefault());

                    if (string.IsNullOrEmpty(xmlAuth))
                        Thread.Sleep(500);
                }
            }
            else
            {
                xmlAuth = WSCTeManager.GetAutXml(_eventProcessor.DocumentKey, this, _connection, false, false);
            }

            // IndexOf > 0 requires the text to exist, and not at position 0.
            if (!string.IsNullOrEmpty(xmlAuth) && xmlAuth.IndexOf("<cStat>135</cStat>") > 0)
            {
                var retEventXmls = _xmlHelperCTe.GetRetEventXmls(xmlAuth);
                
                foreach (var xml in retEventXmls)
                {
                    if(xml.Contains("<cStat>135</cStat>"))
                    {
                        // The id attribute is read from each 135 retEvent and compared with the id
                        // built from the type code, key and sequence; the first match wins.
                        var eventIdInXml = _eventsHelperCTe.GetEventIdAttribute(xml, 2);

                        if (eventIdInXml == eventId)
                        {
                            cStat = 135;
                            infEventoXml = xml;
                            break;
                        }
                    }
                }
            }

            return cStat;
        }

        /// <summary>
        /// Records an accepted cancellation. The order matters: B2B and cold processes first, then
        /// the event update, messages, integration process and RetXml, then the Authorized and
        /// EventAuthorized statuses, and finally the auto-reprocess upkeep.
        /// </summary>
        private void HandleReceivedStatus(string infEventoXml, string eventId, int cStat, IDictionary<ProcessorDTO, ProcessVO> coldProcessDic)
        {
            // May be null when no authorization was matched; the null-conditional then passes a
            // null process to the print blocker manager.
            var authXml = _authProcess.FirstOrDefault();
            FSDAPrintBlockerManager.Instance.InformComunicationsOnline(_eventProcessor.TorrelioJob.Id, authXml?.Process, _b2bHelperCTe);
            _log.DebugFormat("Evento de Cancelamento CTe: {0} - ID: {1} - RECEBIDO", eventId, _eventProcessor.Event.Id);

            _eventProcessor.eAutXml = infEventoXml;
            // Combines the signed event with its return XML into the procEvent document for the
            // event schema version; that document is then saved and used for the cold event
            // process.
            var eventB2bXml = _b2bHelperCTe.GetXmlEventB2BCTe(_eventProcessor.eXml, infEventoXml, _connection.CabVersionEvent);

            SaveProcEvent(eventB2bXml);

            // The document's FinishedFromStatusAbortedAutorization status decides the path:
            // without it a B2B process is created from the current process; with it, the matched
            // authorization is processed and cold update processes are added.
            var b2BAlreadySend = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.HasStatus(_processorDTO.LogDocID, LogDocumentStatusEnum.FinishedFromStatusAbortedAutorization));

            if (!b2BAlreadySend)
            {
                var coldProcess = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.GetById(_eventProcessor.ProcessID));
                coldProcess.ProcessData = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessDataService.GetById(coldProcess.ProcessDataId));

                _b2bHelperCTe.CreateB2BProcess(infEventoXml, _processorDTO.AddDataXml, coldProcess, true, _log, null);
            }

            if (b2BAlreadySend)
            {
                // Only an authorization recorded for this log document is applied.
                var process = _authProcess.Where(item => item.Process.LogDocument.Id == _eventProcessor.LogDocID).FirstOrDefault();
                
                if (process != null)
                {
                    ProcessAuthorization(process.Process, process.Xml, coldProcessDic);
                }

                CreateColdUpdateRelatedProcess(coldProcessDic);
            }

            CreateColdEventProcess(eventB2bXml, coldProcessDic);

            // The statistics item is built from the authorization return (eAutXml, set above to
            // infEventoXml) and marked Authorized.
            StatisticsVO _statisticItem = _statisticsHelperCTe.CreateCancelStatisticsItem(_eventProcessor.eAutXml, _eventProcessor.DocumentKey, 
                StatisticsDocumentTypeEnum.Saida, _eventProcessor.TorrelioJob, _connection.AmbientType, StatisticsStatusEnum.Authorized);
            
            _databaseFacade.InvokeSingleMethod(() => _servicesPool.StatisticsService.InsertOrUpdateStatisticsItem(_statisticItem));

            var eventVO = _databaseFacade.InvokeSingleMethod(() => _servicesPool.EventService.GetById(_eventProcessor.Event.Id));
            eventVO.CStat = Convert.ToInt32(cStat);
            eventVO.DHRegEvento = _eventsHelperCTe.GetDHRegEvento(infEventoXml);

            // A blank or missing nProt stores null rather than failing the conversion.
            var nProt = XDocument.Parse(infEventoXml)?.FindElement("nProt")?.ValueOrDefault();

            if (!string.IsNullOrWhiteSpace(nProt))
                eventVO.NProt = Convert.ToInt64(nProt);
            else
                eventVO.NProt = null;

            // Reloaded so the message and status inserts below reference the stored log document.
            _logDocument = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.GetById(_eventProcessor.LogDocID));
        
            // Only CStat, DHRegEvento and NProt are written, leaving the other event columns
            // untouched.
            _databaseFacade.InvokeSingleMethod(() => _servicesPool.EventService.UpdateById(eventVO, eventVO.GetPropertyInfo(() => eventVO.CStat), eventVO.GetPropertyInfo(() => eventVO.DHRegEvento),
                eventVO.GetPropertyInfo(() => eventVO.NProt)));

            _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(_process, _logDocument, MessageKindEnum.CTe, StatusMessages.Sucesso,
                cStat, null as string, MessageType.Geral));

            var processData = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessDataService.GetById(_eventProcessor.ProcessDataID));
            var sendProc = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.GetById(_eventProcessor.RegistryProcessID));
            processData.RetXml = infEventoXml;
            // IntegrateCancEventsAsCanc integrates the cancellation as an extra file instead of an
            // event file.
            ProcessorEnum processorEnum = _eventProcessor.TorrelioJob.JobConfigXmlObject.Fields.IntegrateCancEventsAsCanc ? ProcessorEnum.GetExtraFile : ProcessorEnum.GetEventFile;

            // The send process comes from RegistryProcessID, and the integration is created
            // outside any transaction manager.
            _integrationHelper.CreateIntegrationProcess(_eventProcessor, processorEnum, processData, _logDocument, sendProc, default(ITransactionMethodsManager), ProcessStatusEnum.Waiting);

            _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessDataService.UpdateById(processData, processData.GetPropertyInfo(() => processData.RetXml)));

            _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(_process, _logDocument, MessageKindEnum.Geral, StatusMessages.Sucesso,
                Messages.DocumentoCancelado.GetHashCode(), null as string, MessageType.Geral));

            _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(_process, _logDocument, cStat, LogDocumentStatusEnum.Authorized));

            _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(_process, _logDocument, cStat, LogDocumentStatusEnum.EventAuthorized));

            _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.SetProcessStatus(_eventProcessor.ProcessID, ProcessStatusEnum.Processed));

            // Runs last so the auto-reprocess checks see the statuses inserted above.
            VerifyProcessForAutoReprocess(_eventProcessor.ProcessID, cStat, _eventProcessor.LogDocID);
        }

        /// <summary>
        /// Records a refused cancellation: statuses, finalization, error message, integration file,
        /// statistics and event update. A null infEventoXml, as from ProcessAllowedReturn, switches
        /// both the description and the registration date to fallbacks.
        /// </summary>
        private void HandleRejectedStatus(string infEventoXml, int cStat, string eventId)
        {
            _log.DebugFormat("Evento de {2} {0} - ID: {1} - REJEITADO", eventId, _eventProcessor.Event.Id, Name);

            // The central ambient records a single Failed status; elsewhere both RejectedEvent and
            // Rejected are added.
            if(GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(_process, _logDocument, cStat, LogDocumentStatusEnum.Failed));
            else
            {
                _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(_process, _logDocument, cStat, LogDocumentStatusEnum.RejectedEvent));
                _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(_process, _logDocument, cStat, LogDocumentStatusEnum.Rejected));
            }
            _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.SetDocumentStatus(_logDocument.Id, LogDocumentPendingStatusEnum.Finalized));
            _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.SetProcessStatus(_eventProcessor.ProcessID, ProcessStatusEnum.Processed));

            // Without a return XML the message text comes from the CTe message table for the
            // cStat; otherwise xMotivo from the reply is used, and GetDynamicMessage then formats
            // it.
            var description = string.IsNullOrEmpty(infEventoXml) ? MessageFactory.CTe200.GetMessage(cStat) : XDocument.Parse(infEventoXml).FindElement("xMotivo").ValueOrDefault();
            string msgDescription = _xmlHelperCTe.GetDynamicMessage(cStat, description);

            _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(_process, _logDocument, MessageKindEnum.CTe, StatusMessages.Erro,
                cStat, msgDescription, MessageType.Geral));

            // The cancel-style file is chosen when IntegrateCancEventsAsCanc is set, otherwise the
            // event-return file.
            ProcessorEnum processorEnum = _eventProcessor.TorrelioJob.JobConfigXmlObject.Fields.IntegrateCancEventsAsCanc ? ProcessorEnum.GetCancelFile : ProcessorEnum.GetEventReturnFile;

            _integrationHelper.CreateIntegrationProcess(_eventProcessor, processorEnum,default(ITransactionMethodsManager), ProcessStatusEnum.Waiting);

            StatisticsVO _statisticItem = _statisticsHelperCTe.CreateCancelStatisticsItem(_eventProcessor.eXml, _eventProcessor.DocumentKey,
                StatisticsDocumentTypeEnum.Saida, _eventProcessor.TorrelioJob, _connection.AmbientType, StatisticsStatusEnum.Rejected);

            _databaseFacade.InvokeSingleMethod(() => _servicesPool.StatisticsService.InsertOrUpdateStatisticsItem(_statisticItem));

            var eventVO = _databaseFacade.InvokeSingleMethod(() => _servicesPool.EventService.GetById(_eventProcessor.Event.Id));
            eventVO.CStat = Convert.ToInt32(cStat);
            eventVO.DHRegEvento = string.IsNullOrEmpty(infEventoXml) ? DateTime.Now : _eventsHelperCTe.GetDHRegEvento(infEventoXml);
            // The protocol is always cleared on rejection.
            eventVO.NProt = null;

            _databaseFacade.InvokeSingleMethod(() => _servicesPool.EventService.UpdateById(eventVO, eventVO.GetPropertyInfo(() => eventVO.CStat), eventVO.GetPropertyInfo(() => eventVO.DHRegEvento),
                eventVO.GetPropertyInfo(() => eventVO.NProt)));

            VerifyProcessForAutoReprocess(_eventProcessor.ProcessID, cStat, _eventProcessor.LogDocID);
        }
        /// <summary>
        /// Applies a matched authorization to its receive process: RetXml is stored only if none
        /// exists, cStat 100 is logged as message and Authorized status, a cold return process is
        /// added unless the document is already Colded, and the "-aut.xml" file is written.
        /// </summary>
        private void ProcessAuthorization(ProcessVO sendProcess, string authXml, IDictionary<ProcessorDTO, ProcessVO> coldProcessDic)
        {
            if (string.IsNullOrEmpty(sendProcess.ProcessData.RetXml))
            {
                sendProcess.ProcessData.RetXml = authXml;
                _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessDataService.UpdateById(sendProcess.ProcessData, sendProcess.ProcessData.GetPropertyInfo(() => sendProcess.ProcessData.RetXml)));
            }

            _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(sendProcess, sendProcess.LogDocument, MessageKindEnum.CTe, StatusMessages.Sucesso,
                100, null as string, MessageType.Geral));

            _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(sendProcess, sendProcess.LogDocument, 100, LogDocumentStatusEnum.Authorized));

            if (!_databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.HasStatus(sendProcess.LogDocument.Id, LogDocumentStatusEnum.Colded)))
            {
                CreateColdAuthProcess(sendProcess, coldProcessDic);
            }

            var fileName = _eventProcessor.DocumentKey + "-aut.xml";

            _repositoryHelper.AddFile(authXml, fileName, _eventProcessor.TorrelioJob.Id, _eventProcessor.DocumentKey, _eventProcessor.LogDocID);
            _repositoryHelper.WriteFiles();
        }

        /// <summary>
        /// Creates one ReturnNDDCTe process per cold connection from a clone of the event DTO
        /// carrying the authorization data; no cold connections (null) means nothing is created.
        /// Each process is stored in the dictionary and persisted so EnqueueColdProcess can use its
        /// ids.
        /// </summary>
        private void CreateColdAuthProcess(ProcessVO sendProcess, IDictionary<ProcessorDTO, ProcessVO> coldProcessDic)
        {
            List<ColdConnectionVO> coldConnectionVO = _outputConnectionHelper.GetColdConnection(_eventProcessor.TorrelioJob);
            if (coldConnectionVO == null)
                return;

            coldConnectionVO.ForEach(coldConnection =>
           {
               var newReceiveProcessorDTO = (ProcessorDTO)_eventProcessor.Clone();
               newReceiveProcessorDTO.eAutXml = sendProcess.ProcessData.RetXml;
               newReceiveProcessorDTO.eXml = sendProcess.ProcessData.DocumentLegacy;
               newReceiveProcessorDTO.ExtraDoc = !string.IsNullOrEmpty(sendProcess.ProcessData.ExtraDoc) ? sendProcess.ProcessData.ExtraDoc : null;
               newReceiveProcessorDTO.InputFileName = sendProcess.ProcessData.ProcessFileName;
               newReceiveProcessorDTO.RegistryProcessID = sendProcess.RegistryProcess.Id;
               newReceiveProcessorDTO.ProcessDataID = sendProcess.ProcessData.Id;
               string motive = null;
               // The motive returned by reference is not used here.
               ColdProcessorDTO receiveProcessorDTO = _processorHelperCTe.GetColdProcessorDTO(newReceiveProcessorDTO, coldConnection, ref motive) as ColdProcessorDTO;
               ProcessVO coldProcess = _processorHelperCTe.GetProcessVO(coldConnection, ProcessorEnum.ReturnNDDCTe, receiveProcessorDTO);
               coldProcessDic[receiveProcessorDTO] = coldProcess;

               _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.Create(coldProcess));
           });
        }

        /// <summary>
        /// For each cold connection and each authorization recorded for this log document, an
        /// UpdateNDDCTe process is created and persisted, but only when the job enables
        /// AutomateContingencyDocumentsGenerationReturn.
        /// </summary>
        private void CreateColdUpdateRelatedProcess(IDictionary<ProcessorDTO, ProcessVO> coldProcessDic)
        {
            List<ColdConnectionVO> coldConnectionVO = _outputConnectionHelper.GetColdConnection(_eventProcessor.TorrelioJob);
            if (coldConnectionVO == null)
                return;

            coldConnectionVO.ForEach(coldConnection =>
            {
                foreach(var authProcess in _authProcess)
                {
                    if (authProcess.Process.LogDocument.Id == _eventProcessor.LogDocID)
                    {
                        if(((TorrelioEletronicJobVO)_eventProcessor.TorrelioJob).AutomateContingencyDocumentsGenerationReturn)
                        {
                            var newReceiveProcessorDTO = (ProcessorDTO)((ProcessorDTO)_eventProcessor).Clone();
                            newReceiveProcessorDTO.OutputConnection = coldConnection;
                            ProcessVO coldProcess = _processorHelperCTe.GetProcessVO(coldConnection, ProcessorEnum.UpdateNDDCTe, newReceiveProcessorDTO);
                            coldProcessDic[newReceiveProcessorDTO] = coldProcess;

                            _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.Create(coldProcess));
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Builds an unsaved event row from the DTO: the loaded log document, type, sequence, date
        /// parsed from the event XML and process data id, marked as not colded.
        /// </summary>
        private EventVO CreateEventEntity(EventProcessorDTO _processor)
        {
            LogDocumentVO logDoc = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.LoadById(_processor.LogDocID));

            EventVO evento = new EventVO();

            evento.TpEvento = _processor.EventType;
            evento.NSeq = _processor.EventSequentialNumber;
            evento.EventDate = _eventsHelperCTe.GetEventDate(_processor.eXml);
            evento.LogDocument = logDoc;
            evento.ProcessDataId = _processor.ProcessDataID;
            evento.Colded = false;

            return evento;
        }

        /// <summary>
        /// Finishes the process as a 999 rejection. Process and log document are reloaded first;
        /// the writes are batched except the final CTe 999 message, which is written at once just
        /// before the batch commits.
        /// </summary>
        private void FinishProcessWithCstat999(EventProcessorDTO processor)
        {
            ITransactionMethodsManager methoManager = SpringContextManager.Instance.GetObject("TransactionMethodsManager") as ITransactionMethodsManager;

            _process = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.LoadById(_eventProcessor.ProcessID));
            _logDocument = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.LoadById(_eventProcessor.LogDocID));

            methoManager.AddMethod(() => _servicesPool.ProcessService.SetProcessStatus(processor.ProcessID, ProcessStatusEnum.Processed));
            methoManager.AddMethod(() => _servicesPool.LogDocumentService.SetDocumentStatus(processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));

            //Caso o evento não tenha sido criado na base, cria um registro na base
            if (_eventProcessor.Event.Id < 1)
            {
                // An event that was never stored is created inside the batch, without the 999
                // status.
                methoManager.AddMethod(() => _servicesPool.EventService.Create(CreateEventEntity(_eventProcessor)));
            }
            else
            {
                EventVO eventVO = null;
                // An existing event is loaded at once; only its CStat (999) and DHRegEvento (now)
                // are updated through the batch.
                eventVO = _databaseFacade.InvokeSingleMethod(() => _servicesPool.EventService.GetById(processor.Event.Id));
                eventVO.CStat = Convert.ToInt32(999);
                eventVO.DHRegEvento = DateTime.Now;
                methoManager.AddMethod(() => _servicesPool.EventService.UpdateById(eventVO, eventVO.GetPropertyInfo(() => eventVO.CStat), eventVO.GetPropertyInfo(() => eventVO.DHRegEvento)));

            }

            methoManager.AddMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(_process, _logDocument, MessageKindEnum.Geral, StatusMessages.Erro,
                Messages.CorrigidaDataDeProcessamentoEReenviadoEvento.GetHashCode(), null as string, MessageType.Geral));

            // Outside the central ambient a RejectedEvent status with 999 is added as well.
            if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                methoManager.AddMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(_process, _logDocument, 999, LogDocumentStatusEnum.RejectedEvent));

            // Same file choice as HandleRejectedStatus, but the integration process joins this
            // batch.
            ProcessorEnum processorEnum = processor.TorrelioJob.JobConfigXmlObject.Fields.IntegrateCancEventsAsCanc ? ProcessorEnum.GetCancelFile : ProcessorEnum.GetEventReturnFile;

            _integrationHelper.CreateIntegrationProcess(processor, processorEnum, methoManager, ProcessStatusEnum.Waiting);
            
            _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(_process, _logDocument, MessageKindEnum.CTe, StatusMessages.Erro,
                999, null as string, MessageType.Geral));

            _databaseFacade.InvokeTransactionMethods(methoManager, FlushMode.Auto);
        }
    }
}
