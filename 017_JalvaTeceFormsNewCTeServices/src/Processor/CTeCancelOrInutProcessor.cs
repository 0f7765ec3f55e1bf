/*
 * Runs one cancel-or-nullify job for a CT-e document. It builds a nullification request for the
 * document's number and either sends it to the web service or builds a reply locally, then routes
 * on the reply's cStat. A successful nullification is recorded and chained to cold-storage
 * processes. A rejection triggers an authorization lookup, which ends in a cancel-event request
 * written to the job's input connection (status 100), a recorded cancellation (status 101) or an
 * error close. Most writes are queued on the shared _transactionManager and run together by
 * InvokeTransactionMethods, while InvokeSingleMethod calls run at once, ahead of whatever is still
 * queued.
 */
namespace JalvaTec.eForms.New.CTeServices.Processor
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Reflection;
    using System.Xml.Linq;
    using JalvaTec.eForms.New.CTeServices.InutilizacaoCTe;
    using JalvaTec.eForms.New.CTeServices.Manager.WSManager;
    using JalvaTec.eForms.New.Core.Business.DTO;
    using JalvaTec.eForms.New.Core.Business.DTO.Processor.Cold;
    using JalvaTec.eForms.New.Core.Business.DTO.Processor.CTe;
    using JalvaTec.eForms.New.Core.Business.DTO.Processor.Event;
    using JalvaTec.eForms.New.Core.Business.Impl.Cache;
    using JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract;
    using JalvaTec.eForms.New.Core.Business.Model.Enum;
    using JalvaTec.eForms.New.Core.Business.Model.VO;
    using JalvaTec.eForms.New.Core.Business.Model.VO.Cold;
    using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
    using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.InputConnection;
    using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.TORRELIOLinkComponent;
    using JalvaTec.eForms.New.Core.Business.Model.VO.Dynamic;
    using JalvaTec.eForms.New.Core.Business.Model.VO.Event;
    using JalvaTec.eForms.New.Core.Business.Model.VO.InformationSearch;
    using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
    using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
    using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
    using JalvaTec.eForms.New.Core.Business.Model.VO.Statistics;
    using JalvaTec.eForms.New.Core.Exceptions;
    using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
    using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Transaction;
    using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Dynamic;
    using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
    using JalvaTec.eForms.New.Core.Util;
    using JalvaTec.eForms.New.ICTeServices.Interfaces.Util;
    using JalvaTec.Services.Util;
    using JalvaTec.Util.Log;
    using JalvaTec.eForms.New.SpringFactory;
    using WSCTeManager = JalvaTec.eForms.New.CTeServices.Manager.WSManager.WSCTeManager;

    public class CTeCancelOrInutProcessor : AbstractCancelOrInutProcessor
    {
        /// <summary>
        /// Same object as _processorDTO, cast to the CT-e type, so changes to its eXml, ExtraDoc or
        /// eAutXml are seen through both references.
        /// </summary>
        private CTeProcessorDTO _cteProcessor;
        /// <summary>
        /// In-memory view of the running process, built at the start of CancelOrInut from ids on
        /// the DTO; later steps set its ProcessStatus and ProcessData fields and persist only the
        /// properties they name through UpdateById.
        /// </summary>
        private ProcessVO _processVO;
        /// <summary>
        /// Holds only the log document id; messages and statuses written with _processVO use this
        /// stub rather than a loaded row.
        /// </summary>
        private LogDocumentVO _logDocumentVO;
        /// <summary>
        /// Connection settings for the current step; CancelOrInut replaces it with the result of
        /// GetConnectionForCanInu before signing a nullification or building a cancel event, so
        /// later reads such as CabVersionNullify, CabVersionCanceling and AmbientType use whichever
        /// connection was set last.
        /// </summary>
        private CteConnectionVO _connection;
        /// <summary>
        /// Set to "Inutilização" or "Cancelamento" and passed to GetConnectionForCanInu to choose
        /// the connection for that operation.
        /// </summary>
        private string _typeProcess = string.Empty;
        /// <summary>
        /// Parsed request XML; it is reparsed whenever the request text is replaced, and its text
        /// is what CreateB2BProcess receives in ProcessCancellationOperations.
        /// </summary>
        private XDocument _cancelOrInutXml;
        private IXmlHelperCTe _xmlHelperCTe = null;
        private IRepositoryHelper _repositoryHelper = null;
        private IStatisticsHelperCTe _statisticsHelperCTe = null;
        private IIntegrationHelper _integrationHelper = null;
        private IProcessorHelperCTe _processorHelperCTe = null;
        private IB2BHelperCTe _b2bHelperCTe = null;
        /// <summary>
        /// Batch shared by every method here: AddMethod queues work and InvokeTransactionMethods
        /// runs the queue, so helpers that only queue depend on a later invoke by CancelOrInut.
        /// </summary>
        private ITransactionMethodsManager _transactionManager = null;
        private IEventsHelperCTe _eventsHelperCTe = null;
        
        public CTeCancelOrInutProcessor(ProcessorDTO processorDTO) : base(processorDTO)
        {
            // Parsing in the constructor means malformed eXml throws during construction, before
            // any status is written.
            _cancelOrInutXml = XDocument.Parse(_processorDTO.eXml);
            // The cast throws InvalidCastException unless the DTO passed in is a CTeProcessorDTO.
            _cteProcessor = (CTeProcessorDTO)_processorDTO;
        }

        /// <summary>
        /// Returns true at every return statement; the outcome is recorded in the database rather
        /// than in the return value, and exceptions not caught below propagate to the caller.
        /// </summary>
        public override bool CancelOrInut()
        {
            // Process and log-document objects are rebuilt from the DTO ids so that every message
            // and status written later attaches to this process and document.
            this._processVO = new ProcessVO();
            this._processVO.Id = _cteProcessor.ProcessID;
            this._processVO.ProcessDataId = _cteProcessor.ProcessDataID;
            this._processVO.LogDocId = _cteProcessor.LogDocID;
            this._processVO.Job = _cteProcessor.TorrelioJob;
            this._processVO.ProcessData = new ProcessDataVO() { Id = _cteProcessor.ProcessDataID, DocumentLegacy = _cteProcessor.DocumentsXml };
            this._logDocumentVO = new LogDocumentVO { Id = _processorDTO.LogDocID };

            int cStat;
            string inutilizationId = string.Empty;
            string newXmlInut = string.Empty;
            string retXml = string.Empty;
            string msgDescription;

            // First connection lookup; its ConnectionCte400 flag decides below whether the nullify
            // request is sent or answered locally.
            this._connection = _processorHelperCTe.GetConnection(_cteProcessor);

            // Empty request text is taken from DocumentLegacy of the ProcessDataVO built just
            // above, and the request XML is parsed again from it.
            if (string.IsNullOrEmpty(_cteProcessor.eXml))
            {
                _cteProcessor.eXml = _processVO.ProcessData.DocumentLegacy;

                if (!string.IsNullOrEmpty(_processVO.ProcessData.ExtraDoc))
                    _cteProcessor.ExtraDoc = _processVO.ProcessData.ExtraDoc;
                this._cancelOrInutXml = XDocument.Parse(_cteProcessor.eXml);
            }

            // The length check runs when either the job configuration or the global settings turn
            // it on.
            var invalidSchemaValidation = this._processorDTO.TorrelioJob.JobConfigXmlObject.Fields.ValidateSchemasDocumentsBeforeSend
                || GeneralSettingsCache.GeneralSettingsConfig.XmlObject.UseValidateSchemasDocumentsBeforeSend;
            if (invalidSchemaValidation)
            {
                var xJust = this._cancelOrInutXml.FindElement("xMotivoCanc").ValueOrDefault();
                var xMotivo = this._cancelOrInutXml.FindElement("xMotivoInut").ValueOrDefault();
                // Both reasons must be 15 to 255 characters long: a 10-character xMotivoCanc fails
                // even beside a 40-character xMotivoInut, and the job then ends here without
                // contacting the web service.
                if ((xJust.Length < 15 || xJust.Length > 255) || (xMotivo.Length < 15 || xMotivo.Length > 255))
                {
                    this._log.DebugFormat("Documento {0} com schema inválido", this._cteProcessor.DocumentKey);

                    // Two error messages are queued, one general and one CTe message with code
                    // 215, followed by the SchemaFail status.
                    this._transactionManager.AddMethod(() => this._servicesPool.LogDocumentMessageService.InsertLogMessage
                    (
                        this._processVO,
                        this._logDocumentVO,
                        MessageKindEnum.Geral,
                        StatusMessages.Erro,
                        (int)JalvaTec.eFormsMessages.Messages.EntryDocumentoComSchemaInvalido
                    ));

                    this._transactionManager.AddMethod(() => this._servicesPool.LogDocumentMessageService.InsertLogMessage
                    (
                        this._processVO,
                        this._logDocumentVO,
                        MessageKindEnum.CTe,
                        StatusMessages.Erro,
                        215
                    ));

                    this._transactionManager.AddMethod(() => this._servicesPool.LogDocumentStatusService.InsertLogStatus
                    (
                        this._processVO,
                        this._logDocumentVO,
                        215,
                        LogDocumentStatusEnum.SchemaFail
                    ));

                    // A second status with 215 follows SchemaFail: UNPROCESSED_UNCONFIRMED in the
                    // central ambient, Rejected otherwise.
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        this._transactionManager.AddMethod(() => this._servicesPool.LogDocumentStatusService.InsertLogStatus
                        (
                            this._processVO,
                            this._logDocumentVO,
                            215,
                            LogDocumentStatusEnum.UNPROCESSED_UNCONFIRMED
                        ));
                    }
                    else
                    {
                        this._transactionManager.AddMethod(() => this._servicesPool.LogDocumentStatusService.InsertLogStatus
                        (
                            this._processVO,
                            this._logDocumentVO,
                            215,
                            LogDocumentStatusEnum.Rejected
                        ));
                    }
                    
                    // This first invoke stores the messages and statuses; the integration process
                    // and the final process and document updates go into a fresh batch run by the
                    // second invoke.
                    _databaseFacade.InvokeTransactionMethods(_transactionManager);

                    // CreateIntegrationProcess receives the manager, so its work joins the second
                    // batch.
                    this._integrationHelper.CreateIntegrationProcess(_cteProcessor, ProcessorEnum.CONNECTOR_INUTILIZACAO, _transactionManager);

                    // The process is marked Processed and the document Finalized so the job is not
                    // picked up again.
                    this._transactionManager.AddMethod(() => this._servicesPool.ProcessService.SetProcessStatus(this._processorDTO.ProcessID, ProcessStatusEnum.Processed));
                    this._transactionManager.AddMethod(() => this._servicesPool.LogDocumentService.SetDocumentStatus(this._processorDTO.LogDocID, LogDocumentPendingStatusEnum.Finalized));

                    _databaseFacade.InvokeTransactionMethods(_transactionManager);

                    return true;
                }
            }

            // A document already in a final state is closed inside CheckDocumentStatus, which
            // commits its own batch, so no request is built.
            if (this.CheckDocumentStatus())
            {
                return true;
            }

            // Reprocessed jobs skip this informative message; for the others it is written at once
            // instead of being batched.
            if (!this._cteProcessor.Reprocess)
            {
                this._databaseFacade.InvokeSingleMethod(
                () => this._servicesPool.LogDocumentMessageService.InsertLogMessage
                (
                    this._processVO,
                    this._logDocumentVO,
                    MessageKindEnum.Geral,
                    StatusMessages.Informativo,
                    (int)JalvaTec.eFormsMessages.Messages.AnalisandoDocumento
                ));
            }

            // The id derived from the document key is reused for the request, any locally built
            // reply, the nIni number and the completed return.
            inutilizationId = this._xmlHelperCTe.GetInutIDCTe(this._cteProcessor.DocumentKey);
            // motive is read with Value, not ValueOrDefault, and also becomes the justification
            // passed to CreateXmlEventCanc when a cancel event is built later.
            var motive = this._cancelOrInutXml.FindElement("xMotivoInut").Value;
            // When ConnectionCte400 is true the request is not sent and a reply with cStat 999 is
            // built locally.
            var isVersionDisabled = this._connection.ConnectionCte400;

            // Monta o xml de inut
            this._log.DebugFormat("Processo de inutilização - Processo: {0} - Verificando se o documento se encontra autorizado na base do connector", this._cteProcessor.ProcessID);
            // The request is built with the first connection; the signing step below runs after
            // switching to the connection chosen for the nullify operation.
            newXmlInut = this._xmlHelperCTe.CreateXmlInutCTe(this._connection, this._cteProcessor.DocumentKey, inutilizationId, motive);

            // Only a document with neither an Authorized or AuthorizedOutOfDate status nor a
            // duplicated EPEC gets a nullify attempt; otherwise the 241 branch builds a local
            // reply.
            if (!this._servicesPool.LogDocumentStatusService.HasStatus(_cteProcessor.LogDocID, LogDocumentStatusEnum.Authorized, LogDocumentStatusEnum.AuthorizedOutOfDate)
                && !this._servicesPool.LogDocumentStatusService.HasEpecDuplicated(_cteProcessor.LogDocID))
            {       
            // Send path, taken when ConnectionCte400 is false.
            if (!isVersionDisabled)
            {
                // Switches to the nullify logger; later log calls, including those in other
                // methods, go there until another GetLogger call replaces it.
                this._log = LogFactory.Instance.GetLogger(LogFactory.NullifyLog);
                this._log.DebugFormat("Iniciando a inutlização de 1 documento - Processo: {0}", this._cteProcessor.ProcessID);

                this._typeProcess = "Inutilização";
                this._connection = _processorHelperCTe.GetConnectionForCanInu(this._cteProcessor, _typeProcess);

                // ValidateAndSignXml rewrites newXmlInut by ref with the signed text, which is
                // what TrySend sends and HandleNullifiedStatus stores; on failure the method
                // returns true here and nothing after it runs, including finalizing the document.
                if (!this._xmlHelperCTe.ValidateAndSignXml(ref newXmlInut, this._log, this._cteProcessor, this._xmlHelperCTe.SignXmlNullifyCTe))
                {
                    return true;
                }

                // The sending message is written at once, before the web service call.
                this._databaseFacade.InvokeSingleMethod(() => this._servicesPool.LogDocumentMessageService.InsertLogMessage
                (
                    this._processVO,
                    this._logDocumentVO,
                    MessageKindEnum.Geral,
                    StatusMessages.Informativo,
                    (int)JalvaTec.eFormsMessages.Messages.EnviandoInutilizacao
                ));

                // Exceptions inside TrySend do not reach here; they come back as a reply carrying
                // cStat 999.
                retXml = this.TrySend(newXmlInut);

                // cStat read from the reply drives every branch below.
                cStat = Convert.ToInt32(XDocument.Parse(retXml).FindElement("cStat").Value);

                }
            else
            {
                this._log.DebugFormat("A inutilização não será disparada para o documento {0}, versão desabilitada para o cabeçalho", this._cteProcessor.DocumentKey);
                    // No request is sent: the nullify request replaces the document text, the
                    // ProcessData update is queued, and GetFakeCTeInutXml builds a reply with
                    // cStat 999, which then takes the rejection branch and its authorization
                    // lookup.
                    cStat = 999;
                    _cteProcessor.eXml = newXmlInut;
                _processVO.ProcessData.DocumentLegacy = newXmlInut;
                    _cancelOrInutXml = XDocument.Parse(newXmlInut);
                    // Only CompressedDocumentLegacy and CompressedRetXml are named, so other
                    // ProcessData columns keep their stored values.
                    this._transactionManager.AddMethod(() => this._servicesPool.ProcessDataService.UpdateById(this._processVO.ProcessData,
                           new PropertyInfo[]
                           {
                            this._processVO.ProcessData.GetPropertyInfo(() => _processVO.ProcessData.CompressedDocumentLegacy),
                            this._processVO.ProcessData.GetPropertyInfo(() => _processVO.ProcessData.CompressedRetXml)
                           }));
                    // The local reply uses the nullify header version and ambient type of the
                    // current connection and the CTe200 message text for 999.
                    retXml = this._xmlHelperCTe.GetFakeCTeInutXml(inutilizationId, this._connection.CabVersionNullify, (int)(this._connection).AmbientType, cStat, MessageFactory.CTe200.GetMessage(cStat), false);
                }
            }
            else
            {
                this._log.DebugFormat("Processo de inutilização - Processo: {0} - A inutilização não será enviada à SEFAZ pois o documento {1} se encontra autorizado ou duplicado na base do connector", this._cteProcessor.ProcessID, this._cteProcessor.DocumentKey);
                // A document already authorized or with a duplicated EPEC is never sent; cStat 241
                // with a local reply sends it to the rejection branch, which then looks up its
                // authorization.
                cStat = 241;
                _cteProcessor.eXml = newXmlInut;
                _processVO.ProcessData.DocumentLegacy = newXmlInut;
                _cancelOrInutXml = XDocument.Parse(newXmlInut);
                this._transactionManager.AddMethod(() => this._servicesPool.ProcessDataService.UpdateById(this._processVO.ProcessData,
                       new PropertyInfo[]
                       {
                            this._processVO.ProcessData.GetPropertyInfo(() => _processVO.ProcessData.CompressedDocumentLegacy),
                            this._processVO.ProcessData.GetPropertyInfo(() => _processVO.ProcessData.CompressedRetXml)
                       }));
                // Same local reply shape as the 999 case, built here with 241 and its CTe200
                // message.
                retXml = this._xmlHelperCTe.GetFakeCTeInutXml(inutilizationId, _connection.CabVersionNullify, (int)(this._connection).AmbientType, 241, MessageFactory.CTe200.GetMessage(241), false);
            }
            
            // Cold processes created in any branch are collected here and enqueued by
            // EnqueueColdProcess only after the final commit.
            Dictionary<IProcessorDTO, ProcessVO> coldProcessDic = new Dictionary<IProcessorDTO, ProcessVO>();

            // Copy taken before any rewrite, so GetDynamicMessage and msgDescription describe the
            // reply as received.
            string stat = retXml;

            msgDescription = _xmlHelperCTe.GetDynamicMessage(cStat, "", stat);
            // nIni is the starting number taken from the nullify id; the 682 rewrite uses it as
            // both start and end of the range.
            int nIni = _xmlHelperCTe.GetNIniFromNullifyID(inutilizationId);
            bool NIniMatchWithNFin = false;

            // A 682 reply accepted by ValidateAlreadyNullifyDocument is rewritten into a return
            // for the single number nIni..nIni and handled from here on as 102.
            if (cStat.IsEqualsAny(CteStatusCodes.CSTAT682) && HelperXml.ValidateAlreadyNullifyDocument(retXml))
            {
                _log.DebugFormat("Ajustando retorno para documento com Cstat 682");
                retXml = HelperXml.FixXmlReturnNullify(retXml, _cteProcessor.DocumentKey, nIni, nIni);
                cStat = 102;
                NIniMatchWithNFin = true;
                _log.DebugFormat($"Retorno ajustado: {retXml}");
            }

            // After the rewrite cStat is 102, so the 682 case enters through the first test; 102
            // and 256 go to HandleNullifiedStatus and every other value takes the rejection
            // branch.
            if (cStat.IsEqualsAny(CteStatusCodes.CSTAT102, CteStatusCodes.CSTAT256) || (cStat.Equals(CteStatusCodes.CSTAT682) && NIniMatchWithNFin))
            {
                HandleNullifiedStatus(cStat, retXml, newXmlInut, inutilizationId, coldProcessDic);
            }
            else
            {
                // Rejection path: statistics, the error message with the dynamic description and a
                // Rejected status are queued and committed, and then the code checks whether the
                // number is in fact authorized.
                this._log.DebugFormat("Processo de inutilização - Processo: {0} Rejeitado", this._cteProcessor.ProcessID);

                InsertRejectedDocumentStatistics(retXml);

                this._transactionManager.AddMethod(() => this._servicesPool.LogDocumentMessageService.InsertLogMessage(this._processVO, this._logDocumentVO, MessageKindEnum.CTe, StatusMessages.Erro, cStat, msgDescription));

                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                {
                    this._transactionManager.AddMethod(() => this._servicesPool.LogDocumentStatusService.InsertLogStatus(_processVO, _logDocumentVO, cStat, LogDocumentStatusEnum.Rejected));
                }
                else
                {
                    this._transactionManager.AddMethod(() => this._servicesPool.LogDocumentStatusService.InsertLogStatus(_processVO, _logDocumentVO, cStat, LogDocumentStatusEnum.Rejected));
                }

                // Committed before the lookup, so the rejection stays recorded whatever the lookup
                // does.
                this._databaseFacade.InvokeTransactionMethods(_transactionManager);

                // Reset so that, when no authorization is found, the job ends through
                // FinishProcess with 999 rather than with the rejection code.
                cStat = 999;
                string autXml = string.Empty;

                try
                {
                    // Authorization is looked up either through the document-search service or
                    // directly through the consult web service. A JalvaTec.eForms.VO.SEFAZConsultException from
                    // either leaves autXml empty.
                    autXml = GeneralSettingsCache.GeneralSettingsConfig.XmlObject.UseEformsDocSearch
                        ? this.GetAutXmlFromDocSearch()
                        : WSCTeManager.GetAutXml(_cteProcessor.DocumentKey, this, _connection, false, false);
                }
                catch (JalvaTec.eForms.VO.SEFAZConsultException e)
                {
                    // Only SEFAZConsultException is caught; autXml is left empty, and cStat 999
                    // follows unless the stored-authorization fallback below applies.
                    _log.DebugFormat("Ocorreu um erro ao estabelecer uma conexão com o Webservice. Detalhes: {0}", e.Message);
                    autXml = string.Empty;
                }

                // Stays null unless HandleAutXml matches a send process by digest value.
                ProcessVO sendProcess = null;
                if (!string.IsNullOrEmpty(autXml))
                {
                    // HandleAutXml sets both retXml and cStat; a lookup reply whose cStat is not
                    // 100 passes through unchanged with its own cStat.
                    retXml = HandleAutXml(autXml, out cStat, out sendProcess);
                }

                // Fallback when no matching send process was found but the log document already
                // holds an Authorized status: the stored RetXml of the CONNECTOR_ENVIO process
                // becomes the authorization with cStat 100.
                if (sendProcess == null && this._servicesPool.LogDocumentStatusService.HasStatus(_cteProcessor.LogDocID, LogDocumentStatusEnum.Authorized))
                {
                    this._log.Debug("Devido a um problema de comunicação com a SEFAZ será obtida a autorização através da base de processamento.");
                    // GetProcess is called directly rather than through InvokeSingleMethod.
                    sendProcess = this._servicesPool.ProcessService.GetProcess(_cteProcessor.LogDocID, ProcessorEnum.CONNECTOR_ENVIO);
                    // ProcessData is loaded when GetProcess returns the process without it.
                    if (sendProcess != null && sendProcess.ProcessData == null)
                        sendProcess.ProcessData = _servicesPool.ProcessDataService.GetById(sendProcess.ProcessDataId);
                    // With sendProcess null the null-conditional yields null, so the else branch
                    // runs and cStat stays as it was.
                    if (!string.IsNullOrEmpty(sendProcess?.ProcessData.RetXml))
                    {
                        cStat = 100;
                        // GetRetReceptionPatternCTe turns the stored RetXml into the reply form
                        // HandleAuthorizedStatus reads dhRecbto from.
                        retXml = this._xmlHelperCTe.GetRetReceptionPatternCTe(sendProcess.ProcessData.RetXml);
                    }
                    else
                    {
                        this._log.Debug("Não foi possível obter a autorização através da base de processamento.");
                    }
                }

                // Status 100 routes to HandleAuthorizedStatus, 101 records a cancellation, and any
                // other value closes the job with an error through FinishProcess.
                if (cStat == 100)
                {
                    this.HandleAuthorizedStatus(retXml, motive);
                    // Returns before the shared tail below, so RemoveProcessAutoReprocess,
                    // WriteFiles and EnqueueColdProcess do not run for this path;
                    // HandleAuthorizedStatus commits its own updates.
                    return true;
                }
                else if (cStat == 101)
                {
                    this._typeProcess = "Cancelamento";
                    // The cancel connection is selected before building the event, so
                    // CreateXmlEventCanc and the later CabVersionCanceling read both use it.
                    this._connection = _processorHelperCTe.GetConnectionForCanInu(this._cteProcessor, _typeProcess);
                    var newXmlCanc = this._xmlHelperCTe.CreateXmlEventCanc(retXml, motive, this._connection, _processorDTO.TimeLimitXml, _processorDTO.AddDataXml);
                    // The event is signed with the job's certificate name; HandleCanceledStatus
                    // later combines it with the reply for the B2B XML and statistics.
                    newXmlCanc = this._xmlHelperCTe.SignXML(newXmlCanc, ((TorrelioEletronicJobVO)this._cteProcessor.TorrelioJob).CertficateName, false, this._xmlHelperCTe.SignXmlEventCTe);
                    HandleCanceledStatus(retXml, newXmlCanc, sendProcess, coldProcessDic);
                }
                else
                {
                    // FinishProcess only queues; its writes run with the tail invoke below.
                    this.FinishProcess(cStat);
                }
            }

            // Shared tail for the nullified, 101 and error outcomes: the document is finalized in
            // the same batch as everything queued above.
            this._transactionManager.AddMethod(() => this._servicesPool.LogDocumentService.SetDocumentStatus(_cteProcessor.LogDocID, LogDocumentPendingStatusEnum.Finalized));

            // Runs its status removals at once, not in the batch.
            this.RemoveProcessAutoReprocess(_processorDTO.ProcessID, cStat, _processorDTO.LogDocID);

            // One commit for all queued work, placed before repository files are written and cold
            // processes enqueued.
            this._databaseFacade.InvokeTransactionMethods(_transactionManager);
            this._repositoryHelper.WriteFiles();

            base.EnqueueColdProcess(coldProcessDic);

            return true;
        }

        /// <summary>
        /// Tentar pegar o processo associado ao xml de pedido de consulta armazenado no disco/db
        /// 1. Comparar o texto do digVal do retornado na rejeição com os processos LOG_DOC_ID desse documento
        /// 2. Se nenhum for encontrado, retornar o xml de consulta como veio, temos que ir atrás da autorização
        /// 3. Se encontrado, pegar o RetXml do processo de envio atrelado, e transformar o protTE em um protCTe, e rodar novamente, mantendo o cStat 100 como está, para fechar o ciclo
        /// 4. Se o documento veio como cStat 100 gerado pelo connector, então atualizar o eAutXml com os dados do protocolo que está na base de dados.
        /// </summary>
        /// <param name="originalAutXml"></param>
        /// <returns></returns>
        private string HandleAutXml(string originalAutXml, out int cStat, out ProcessVO sendProcess)
        {
            // Set only when a send process's DigestValue equals the reply's digVal.
            sendProcess = null;

            // The namespace is removed only for parsing; on success the returned text is built
            // from the original reply.
            var unprotectedAutXml = _xmlHelperCTe.RemoveNamespaceFromXml(originalAutXml);
            var autXmlDoc = XDocument.Parse(unprotectedAutXml);
            // For any cStat other than 100 the digest match is skipped and the original reply is
            // returned with that cStat.
            cStat = Convert.ToInt32(autXmlDoc.FindElement("cStat").ValueOrDefault());

            // Somente processar esse HandleAutXml se the status for 100
            if (cStat == 100)
            {
                //Se encotnrou o 100, verificar pelo digVal.
                var digVal = autXmlDoc.FindElement("digVal").Value;

                // Buscar o digestvalue do processo de envio. Se for igual ao retornado na rejeição significa que esse doc de rejeição veio do processo de envio
                // Caso contrario, devemos buscar um novo xml de autorização na SEFAZ, pois esse hash veio da consulta.
                var allSendProcesses = this._databaseFacade.InvokeSingleMethod(() => this._servicesPool.ProcessService.GetProcessList(_cteProcessor.LogDocID, ProcessorEnum.CONNECTOR_ENVIO));
                // Goes over every CONNECTOR_ENVIO process of the log document; those with
                // ProcessDataId of 0 or less are skipped, and the first whose stored document has
                // a matching DigestValue is taken.
                foreach (var process in allSendProcesses)
                {
                    if (process.ProcessDataId > 0)
                    {
                        // ProcessData is loaded for each process and attached to it, and the
                        // document is reparsed without namespace so FindElement can see
                        // DigestValue.
                        process.ProcessData = this._databaseFacade.InvokeSingleMethod(() => this._servicesPool.ProcessDataService.GetById(process.ProcessDataId));
                        var processData = XDocument.Parse(_xmlHelperCTe.RemoveNamespaceFromXml(process.ProcessData.DocumentLegacy));
                        var digestValue = processData.FindElement("DigestValue");
                        if (digestValue != null)
                        {
                            if (digestValue.Value == digVal)
                            {
                                sendProcess = process;
                                break;
                            }
                        }
                    }
                }

                if (sendProcess == null)
                {
                    // Limpar a lista
                    allSendProcesses.Clear();
                }

                // With a match or an empty list, the reply is reshaped by
                // GetRetReceptionPatternCTe from the original text and cStat stays 100 for the
                // caller.
                if (sendProcess != null || allSendProcesses.Count == 0) // Conseguiu encontrar o process, então só fazer o replace do autXml por envio, ou autXmlval do protocolo
                {
                    return _xmlHelperCTe.GetRetReceptionPatternCTe(originalAutXml);
                }
                else
                {
                    _log.DebugFormat("WS de consulta retornou cStat 100 para o documento {0}, mas não foi encontrado processo de envio na base com DigestValue correspondente ao digVal da consulta. Será integrado 999", this._cteProcessor.DocumentKey);
                    var proc = this._databaseFacade.InvokeSingleMethod(() => this._servicesPool.ProcessService.LoadById(this._cteProcessor.ProcessID));
                    var logdoc = this._databaseFacade.InvokeSingleMethod(() => this._servicesPool.LogDocumentService.LoadById(this._cteProcessor.LogDocID));

                    _databaseFacade.InvokeSingleMethod(() => this._servicesPool.LogDocumentMessageService.InsertLogMessage(proc, logdoc, MessageKindEnum.Geral, StatusMessages.Erro, (int)JalvaTec.eFormsMessages.Messages.DivergenceInTheDocumentDigestValue));
                }
            }
            else
            {
                return originalAutXml;
            }

            return string.Empty;
        }

        /// <summary>
        /// With a search protocol this polls every 500 ms until a non-blank reply arrives, with no
        /// upper bound. A "000" cStat raises JalvaTec.eForms.VO.SEFAZConsultException. Without a protocol it only
        /// files a request and returns empty.
        /// </summary>
        private string GetAutXmlFromDocSearch()
        {
            string autXml = string.Empty;

            if (!string.IsNullOrEmpty(this._cteProcessor.DocSearchProtocol))
            {
                while (string.IsNullOrWhiteSpace(autXml))
                {
                    autXml = WSCTeManager.GetAutXmlFromDocSearch(this._cteProcessor, false, true, true);

                    if (autXml != null && autXml.Contains("<cStat>000</cStat>"))
                        throw new JalvaTec.eForms.VO.SEFAZConsultException(XDocument.Parse(autXml).FindElement("xMotivo").Value);

                    // Waits 500 ms only after a null or empty reply before asking again.
                    if (string.IsNullOrEmpty(autXml))
                        System.Threading.Thread.Sleep(500);
                }
            }
            else
            {
                // Without a protocol only the request is filed; the empty return makes the caller
                // skip HandleAutXml.
                WSCTeManager.CreateRequestToDocSearch(this._cteProcessor);
                autXml = string.Empty;
            }

            return autXml;
        }

        /// <summary>
        /// Queues one Rejected output statistics item built from the reply; nothing is stored until
        /// the caller's next InvokeTransactionMethods.
        /// </summary>
        private void InsertRejectedDocumentStatistics(string xmlReturned)
        {
            var statisticItem = this._statisticsHelperCTe.CreateStatisticsItem(xmlReturned, _cteProcessor.DocumentKey, StatisticsStatusEnum.Rejected, StatisticsDocumentTypeEnum.Saida, this._cteProcessor.TorrelioJob, this._connection.AmbientType);

            this._transactionManager.AddMethod(() => this._servicesPool.StatisticsService.InsertOrUpdateStatisticsItem(statisticItem));
        }

        /// <summary>
        /// Records a 102 or 256 reply: ValidReturnInu decides between a Nullify and a Rejected
        /// record, so a 102 or 256 can still be stored as rejected. In both cases the reply is
        /// filed, the completed return goes into ProcessData, the process is marked Processed and a
        /// DEPUBLISH_NULLIFY integration is queued, all on the shared batch.
        /// </summary>
        private void HandleNullifiedStatus(int cStat, string xmlReturned, string xmlInut, string inutId, Dictionary<IProcessorDTO, ProcessVO> coldProcessDic)
        {
            // Loaded once and reused for the messages, statuses and the AllowDelete update.
            var logDocument = this._databaseFacade.InvokeSingleMethod(() => this._servicesPool.LogDocumentService.GetById(_cteProcessor.LogDocID));

            // Stays true unless a cold connection keeps nullified documents.
            bool deleteDocument = true;

            if (_xmlHelperCTe.ValidReturnInu(xmlReturned))
            {
                this._log.DebugFormat("Processo de inutilização - Processo: {0} finalizado com sucesso", this._cteProcessor.ProcessID);

                // The process row is loaded so the message and status refer to the stored process.
                var process = this._databaseFacade.InvokeSingleMethod(() => this._servicesPool.ProcessService.LoadById(this._cteProcessor.ProcessID));

                this._transactionManager.AddMethod(() => this._servicesPool.LogDocumentMessageService.InsertLogMessage(process, logDocument, MessageKindEnum.CTe, StatusMessages.Sucesso, cStat));
                this._transactionManager.AddMethod(() => this._servicesPool.LogDocumentStatusService.InsertLogStatus(process, logDocument, cStat, LogDocumentStatusEnum.Nullify));

                // Nullify statistics are built from the reply, the job id and the ambient type.
                var statisticList = _statisticsHelperCTe.CreateNullifyStatisticsItems(xmlReturned, _cteProcessor.TorrelioJob.Id, this._connection.AmbientType);
                this._transactionManager.AddMethod(() => this._servicesPool.StatisticsService.InsertNullifyStatisticsItems(statisticList));

                // The nullify request replaces the document text, so the ProcessData update at the
                // end stores it.
                _processVO.ProcessData.DocumentLegacy = xmlInut;
                _cteProcessor.eXml = xmlInut;

                // Only a link group with children is chained; children are ordered by
                // ConnectionType and only Cold entries do anything.
                if (_processorDTO.TorrelioJob.TorrelioLinkComponent is TorrelioLinkGroupVO && ((TorrelioLinkGroupVO)_processorDTO.TorrelioJob.TorrelioLinkComponent).Children.Count > 0)
                {
                    // Encadeamento
                    foreach (var item in ((TorrelioLinkGroupVO)_processorDTO.TorrelioJob.TorrelioLinkComponent).Children.OrderBy(x => x.OutputConnection.ConnectionType).ToList())
                    {
                        switch (item.OutputConnection.ConnectionType)
                        {
                            case OutputConnectionType.Cold:
                                // A Cold connection with StoreNullifyDocs gets a
                                // CONNECTOR_WRITE_COLD_NULLIFY process created in the batch, its
                                // DTO mapped in coldProcessDic for later enqueue, and the log
                                // document is then not marked deletable.
                                if (((ColdConnectionVO)item.OutputConnection).StoreNullifyDocs)
                                {
                                    ColdProcessorDTO coldProcessor = (ColdProcessorDTO)_processorHelper.GetNullifyColdProcessorDTO(_processorDTO, item.OutputConnection);
                                    coldProcessor.ProcessType = ProcessorEnum.CONNECTOR_WRITE_COLD_NULLIFY;
                                    ProcessVO coldProcessVO = this._processorHelper.GetProcessVO(item.OutputConnection, ProcessorEnum.CONNECTOR_WRITE_COLD_NULLIFY, _processorDTO);
                                    this._transactionManager.AddMethod(() => this._servicesPool.ProcessService.Create(coldProcessVO));
                                    // Indexer assignment, so a DTO already in the dictionary is
                                    // replaced rather than causing an exception.
                                    coldProcessDic[coldProcessor] = coldProcessVO;
                                    deleteDocument = false;
                                }
                                break;
                        }
                    }
                }
            }
            else
            {
                // Rejected reply: the same statistics, error message and Rejected status as the
                // main rejection path, without the authorization lookup.
                this._log.DebugFormat("Processo de inutilização - processo: {0} rejeitado", this._cteProcessor.ProcessID);

                InsertRejectedDocumentStatistics(xmlReturned);

                var process = this._databaseFacade.InvokeSingleMethod(() => this._servicesPool.ProcessService.LoadById(this._cteProcessor.ProcessID));

                this._transactionManager.AddMethod(() => this._servicesPool.LogDocumentMessageService.InsertLogMessage(process, logDocument, MessageKindEnum.CTe, StatusMessages.Erro, cStat));

                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                {
                    this._transactionManager.AddMethod(() => this._servicesPool.LogDocumentStatusService.InsertLogStatus(process, logDocument, cStat, LogDocumentStatusEnum.Rejected));
                }
                else
                {
                    this._transactionManager.AddMethod(() => this._servicesPool.LogDocumentStatusService.InsertLogStatus(process, logDocument, cStat, LogDocumentStatusEnum.Rejected));
                }
            }

            if (deleteDocument)
            {
                // AllowDelete is persisted on its own through UpdateById.
                logDocument.AllowDelete = true;

                _transactionManager.AddMethod(() => this._servicesPool.LogDocumentService.UpdateById(logDocument,
                 new PropertyInfo[]
                 {
                            logDocument.GetPropertyInfo(() => logDocument.AllowDelete)
                    }));
            }

            var xdoc = XDocument.Parse(xmlInut);

            // The request's infInut Id names the stored file: an Id X gives "X-inu.xml"; this runs
            // for valid and rejected replies alike.
            XElement infInut = xdoc.FindElement("infInut");
            string inutID = infInut.FindAttribute("Id").Value;
            string extensionNullifySepc = inutID + "-inu.xml";

            // The raw reply is filed before GetCompleteXmlInutCTe builds the completed return.
            _repositoryHelper.AddFile(xmlReturned, extensionNullifySepc, _cteProcessor.TorrelioJob.Id, _cteProcessor.DocumentKey, _cteProcessor.LogDocID);

            // The completed return goes into RetXml and eAutXml, so later readers of the DTO see
            // the completed form.
            xmlReturned = _xmlHelperCTe.GetCompleteXmlInutCTe(xmlReturned, inutId, this._connection.CabVersionNullify, true);

            this._processVO.ProcessStatus = ProcessStatusEnum.Processed;
            this._processVO.ProcessData.RetXml = xmlReturned;
            _cteProcessor.eAutXml = _processVO.ProcessData.RetXml;

            // Persists the request and completed return through the compressed properties only.
            this._transactionManager.AddMethod(() => this._servicesPool.ProcessDataService.UpdateById(this._processVO.ProcessData,
                new PropertyInfo[]
                {
                    this._processVO.ProcessData.GetPropertyInfo(() => _processVO.ProcessData.CompressedDocumentLegacy),
                    this._processVO.ProcessData.GetPropertyInfo(() => _processVO.ProcessData.CompressedRetXml)
                }));

            this._transactionManager.AddMethod(() => this._servicesPool.ProcessService.UpdateById(this._processVO,
                new PropertyInfo[]
                {
                    this._processVO.GetPropertyInfo(() => _processVO.ProcessStatus)
                }));

            // The DEPUBLISH_NULLIFY integration is queued in both branches.
            this._integrationHelper.CreateIntegrationProcess(_cteProcessor, ProcessorEnum.DEPUBLISH_NULLIFY, _transactionManager);
        }

        /// <summary>
        /// A document without an Authorized status is first given one: a matching send process gets
        /// its missing RetXml from infProt, a digest-divergence message and an Authorized status
        /// with 100 are written at once, and cold authorization processes may be created. The reply
        /// is then filed as "&lt;key&gt;-aut.xml". The flag passed on records whether this step
        /// ran, and ProcessCancellationOperations does the rest.
        /// </summary>
        private void HandleCanceledStatus(string xmlReturned, string xmlEventCanc, ProcessVO sendProcess, IDictionary<IProcessorDTO, ProcessVO> coldProcessDic)
        {
            bool cancelMsgAlreadyProcessed = false;
            // This status check runs at once rather than through the batch.
            if (!this._databaseFacade.InvokeSingleMethod(() => this._servicesPool.LogDocumentStatusService.HasStatus(_cteProcessor.LogDocID, LogDocumentStatusEnum.Authorized)))
            {
                if (sendProcess != null)
                {
                    //Atualiza o retXml do processo de envio caso ele esteja nulo
                    if (string.IsNullOrEmpty(sendProcess.ProcessData.RetXml))
                    {
                        // Only the infProt element of the namespace-free reply is kept, and it is
                        // written at once.
                        sendProcess.ProcessData.RetXml = XDocument.Parse(_xmlHelperCTe.RemoveNamespaceFromXml(xmlReturned)).FindElement("infProt").ToString();

                        this._databaseFacade.InvokeSingleMethod(() => this._servicesPool.ProcessDataService.UpdateById(sendProcess.ProcessData,
                            new PropertyInfo[]
                            {
                                sendProcess.ProcessData.GetPropertyInfo(() => sendProcess.ProcessData.RetXml)
                            }));
                    }

                    var proc = this._databaseFacade.InvokeSingleMethod(() => this._servicesPool.ProcessService.LoadById(this._cteProcessor.ProcessID));
                    var logdoc = this._databaseFacade.InvokeSingleMethod(() => this._servicesPool.LogDocumentService.LoadById(this._cteProcessor.LogDocID));

                    // Message and status are written at once, before the status is read again
                    // below.
                    _databaseFacade.InvokeSingleMethod(() => this._servicesPool.LogDocumentMessageService.InsertLogMessage(proc, logdoc, MessageKindEnum.Geral, StatusMessages.Erro, (int)JalvaTec.eFormsMessages.Messages.DivergenceInTheDocumentDigestValue));
                    this._databaseFacade.InvokeSingleMethod(() => this._servicesPool.LogDocumentStatusService.InsertLogStatus(proc, logdoc, 100, LogDocumentStatusEnum.Authorized));

                    // Se veio pela ACK o documento ainda não foi colocado como autorizado, ou seja, ele não estava na base, e agora foi autorizado e cancelado.
                    if (!this._databaseFacade.InvokeSingleMethod(() => this._servicesPool.LogDocumentStatusService.HasStatus(_cteProcessor.LogDocID, LogDocumentStatusEnum.Authorized)))
                    {
                        // Cria a publicação Autorizada.
                        if (this._cteProcessor.TorrelioJob.TorrelioLinkComponent is TorrelioLinkGroupVO && ((TorrelioLinkGroupVO)this._cteProcessor.TorrelioJob.TorrelioLinkComponent).Children.Count > 0)
                        {
                            // Each Cold child gets a cold authorization process through
                            // CreateColdAuthProcess, added to coldProcessDic.
                            foreach (var item in ((TorrelioLinkGroupVO)_cteProcessor.TorrelioJob.TorrelioLinkComponent).Children)
                            {
                                switch (item.OutputConnection.ConnectionType)
                                {
                                    case OutputConnectionType.Cold:
                                        base.CreateColdAuthProcess(xmlReturned, (ColdConnectionVO)item.OutputConnection, coldProcessDic, sendProcess);
                                        break;
                                }
                            }
                        }
                    }
                }

                // The file name is the document key plus "-aut.xml"; it is filed whenever the
                // status was missing, with or without a send process.
                string extensionCanceledSepc = _cteProcessor.DocumentKey + "-aut.xml";

                _repositoryHelper.AddFile(xmlReturned, extensionCanceledSepc, _cteProcessor.TorrelioJob.Id, _cteProcessor.DocumentKey, _cteProcessor.LogDocID);

                // True here means the document had no Authorized status on entry;
                // ProcessCancellationOperations uses it to decide on a cold authorization copy.
                cancelMsgAlreadyProcessed = true;
            }

            ProcessCancellationOperations(xmlReturned, xmlEventCanc, coldProcessDic, cancelMsgAlreadyProcessed);
        }

        /// <summary>
        /// Records a cancellation from the retEventoCTe element of the reply: one cold event
        /// process per Cold connection, the cancel message and Cancelled status, process updates,
        /// B2B and statistics entries, the "-can.xml" file and a DEPUBLISH_CANCEL integration.
        /// </summary>
        private void ProcessCancellationOperations(string xmlReturned, string xmlCancel, IDictionary<IProcessorDTO, ProcessVO> coldProcessDic, bool authorizationProcessed)
        {
            // canceled is true when the document has a Contingency status; it enables the cold
            // authorization copy and skips CreateB2BProcess.
            bool canceled = this._databaseFacade.InvokeSingleMethod(() => this._servicesPool.LogDocumentStatusService.HasStatus(_cteProcessor.LogDocID, LogDocumentStatusEnum.Contingency));

            var xcan = XDocument.Parse(xmlReturned);

            // retEventoCTe supplies nProt, cStat and dhRegEvento and becomes the stored RetXml.
            var infCanc = xcan.FindElement("retEventoCTe");
            // The B2B text combines the signed cancel request with that element, using the cancel
            // header version of the current connection.
            var xmlEventB2BCanc1 = this._b2bHelperCTe.GetXmlEventB2BCTe(xmlCancel, infCanc.ToString(), this._connection.CabVersionCanceling);

            if (this._cteProcessor.TorrelioJob.TorrelioLinkComponent is TorrelioLinkGroupVO && ((TorrelioLinkGroupVO)this._cteProcessor.TorrelioJob.TorrelioLinkComponent).Children.Count > 0)
            {
                // Encadeamento
                foreach (var item in ((TorrelioLinkGroupVO)_cteProcessor.TorrelioJob.TorrelioLinkComponent).Children)
                {
                    switch (item.OutputConnection.ConnectionType)
                    {
                        case OutputConnectionType.Cold:
                            var coldSendEventProcessor = new EventProcessorDTO
                            {
                                eXml = xmlEventB2BCanc1,
                                RegistryProcessID = _cteProcessor.RegistryProcessID,
                                OutputConnection = item.OutputConnection,
                                LogDocID = _cteProcessor.LogDocID,
                                QueueManager = _cteProcessor.QueueManager,
                                DocumentKey = _cteProcessor.DocumentKey,
                                TorrelioJob = _cteProcessor.TorrelioJob,
                                ProcessType = ProcessorEnum.CONNECTOR_WRITE_COLD_EVT,
                                ProcessDataID = _cteProcessor.ProcessDataID,
                                EventType = EventEnum.CTeCanc
                            };
                            // The initializer above sets no Event, so the document's last CTeCanc
                            // event is reused, or a new one is created from CreateEventEntity.
                            if (coldSendEventProcessor.Event == null)
                            {
                                coldSendEventProcessor.Event = _databaseFacade.InvokeSingleMethod(() => _servicesPool.EventService.GetLastEventByEventType(_cteProcessor.LogDocID,
                                    EventEnum.CTeCanc));

                                if (coldSendEventProcessor.Event == null)
                                {
                                    coldSendEventProcessor.Event = _databaseFacade.InvokeSingleMethod(() => _servicesPool.EventService.Create(this.CreateEventEntity(coldSendEventProcessor)));
                                }

                                // Reply values overwrite the event fields; the UpdateById below
                                // lists NProt and CStat.
                                coldSendEventProcessor.Event.NProt = Convert.ToInt64(infCanc.FindChild("nProt").ValueOrDefault());
                                coldSendEventProcessor.Event.CStat = Convert.ToInt32(infCanc.FindChild("cStat").ValueOrDefault());
                                coldSendEventProcessor.Event.DHRegEvento = Convert.ToDateTime(infCanc.FindChild("dhRegEvento").ValueOrDefault());

                                EventVO evt = coldSendEventProcessor.Event;
                                _databaseFacade.InvokeSingleMethod(() => _servicesPool.EventService.UpdateById(evt,
                                new PropertyInfo[]
                                {
                                            evt.GetPropertyInfo(() => evt.NProt),
                                            evt.GetPropertyInfo(() => evt.CStat)
                                }));

                                // The event's ProcessData is loaded by id when not already
                                // attached.
                                if (evt.ProcessData == null)
                                    evt.ProcessData = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessDataService.GetById(evt.ProcessDataId));

                                // The event's ProcessData gets the retEventoCTe text, stored
                                // through CompressedRetXml.
                                evt.ProcessData.RetXml = infCanc.ToString();

                                _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessDataService.UpdateById(evt.ProcessData,
                                new PropertyInfo[]
                                {
                                            evt.ProcessData.GetPropertyInfo(() => evt.ProcessData.CompressedRetXml)
                                }));


                                // The event id is copied to the DTO as an int before the process
                                // VO is built from it.
                                coldSendEventProcessor.EventId = (int)coldSendEventProcessor.Event.Id;
                            }
                            var coldEventProcess = this._processorHelper.GetProcessVO(item.OutputConnection, coldSendEventProcessor.ProcessType, coldSendEventProcessor);
                            coldProcessDic[coldSendEventProcessor] = coldEventProcess;
                            // The cold event process is created in the batch and enqueued after
                            // the final commit.
                            this._transactionManager.AddMethod(() => this._servicesPool.ProcessService.Create(coldEventProcess));

                            // A cold authorization copy is also made when the document has a
                            // Contingency status, had no Authorized status on entry to
                            // HandleCanceledStatus, and the job enables
                            // AutomateContingencyDocumentsGenerationReturn.
                            if (canceled && authorizationProcessed && ((TorrelioEletronicJobVO)this._cteProcessor.TorrelioJob).AutomateContingencyDocumentsGenerationReturn)
                            {
                                var coldAuthorizationProcessor = this._processorHelperCTe.GetProcessorDTO(this);
                                coldAuthorizationProcessor.OutputConnection = (OutputConnectionVO)item.OutputConnection;
                                var coldProcess = this._processorHelperCTe.GetProcessVO(item.OutputConnection, ProcessorEnum.CONNECTOR_WRITE_COLD_AUT, coldAuthorizationProcessor);
                                coldProcessDic[coldAuthorizationProcessor] = coldProcess;
                                this._transactionManager.AddMethod(() => this._servicesPool.ProcessService.Create(coldProcess));
                            }
                            break;
                    }
                }
            }

            var proc = this._databaseFacade.InvokeSingleMethod(() => this._servicesPool.ProcessService.LoadById(this._cteProcessor.ProcessID));
            var logdoc = this._databaseFacade.InvokeSingleMethod(() => this._servicesPool.LogDocumentService.LoadById(this._cteProcessor.LogDocID));

            // These two run at once, so the cancel message and the Cancelled status with 101 are
            // stored before the batched process update.
            this._databaseFacade.InvokeSingleMethod(() => this._servicesPool.LogDocumentMessageService.InsertLogMessage(proc, logdoc, MessageKindEnum.Geral, StatusMessages.Sucesso, (int)JalvaTec.eFormsMessages.Messages.DocumentoCancelado));
            this._databaseFacade.InvokeSingleMethod(() => this._servicesPool.LogDocumentStatusService.InsertLogStatus(proc, logdoc, 101, LogDocumentStatusEnum.Cancelled));

            this._processVO.ProcessStatus = ProcessStatusEnum.Processed;
            this._processVO.ProcessData.RetXml = infCanc.ToString();

            this._transactionManager.AddMethod(() => this._servicesPool.ProcessService.UpdateById(this._processVO,
                new PropertyInfo[]
                {
                    this._processVO.GetPropertyInfo(() => _processVO.ProcessStatus)
                }));

            // ProcessData RetXml is written at once, while the ProcessStatus update waits in the
            // batch.
            this._databaseFacade.InvokeSingleMethod(() => this._servicesPool.ProcessDataService.UpdateById(this._processVO.ProcessData,
            new PropertyInfo[]
            {
                    this._processVO.ProcessData.GetPropertyInfo(() => _processVO.ProcessData.RetXml)
            }));

            // No B2B process is created for a document with a Contingency status; otherwise it is
            // built from the current request text.
            if (!canceled)
                _b2bHelperCTe.CreateB2BProcess(_cancelOrInutXml.ToString(), _processorDTO.AddDataXml, _processVO, true, _log, _transactionManager);

            // Cancelled output statistics are built from the signed cancel request.
            var statisticItem = this._statisticsHelperCTe.CreateStatisticsItem(xmlCancel, base.ProcessorData.DocumentKey, StatisticsStatusEnum.Cancelled, StatisticsDocumentTypeEnum.Saida, this._cteProcessor.TorrelioJob, this._connection.AmbientType);

            this._transactionManager.AddMethod(() => this._servicesPool.StatisticsService.InsertOrUpdateStatisticsItem(statisticItem));

            string authMonitor = _cteProcessor.DocumentKey + "-can.xml";

            // Files the B2B cancel XML as "<key>-can.xml".
            _repositoryHelper.AddFile(xmlEventB2BCanc1, authMonitor, _cteProcessor.TorrelioJob.Id, _cteProcessor.DocumentKey, _cteProcessor.LogDocID);

            this._integrationHelper.CreateIntegrationProcess(_cteProcessor, ProcessorEnum.DEPUBLISH_CANCEL, _transactionManager);
        }

        /// <summary>
        /// Builds a CTeCanc EventVO without storing it: sequence number and event date come from
        /// the DTO's event XML, the log document is loaded by id, ProcessDataId links it to the
        /// current process data, and Colded starts false; the caller passes it to
        /// EventService.Create.
        /// </summary>
        private EventVO CreateEventEntity(EventProcessorDTO _processor)
        {
            LogDocumentVO _logDocumentVO = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.LoadById(_processor.LogDocID));
            EventVO eventKind = new EventVO();

            eventKind.TpEvento = EventEnum.CTeCanc;
            eventKind.NSeq = _eventsHelperCTe.GetEventSequentialNumber(_processor.eXml);
            eventKind.EventDate = _eventsHelperCTe.GetEventDate(_processor.eXml);
            eventKind.LogDocument = _logDocumentVO;
            eventKind.ProcessDataId = _processor.ProcessDataID;
            eventKind.Colded = false;

            return eventKind;
        }

        /// <summary>
        /// Controla as operações a serem realizadas mediante um status de autorização
        /// </summary>
        /// <param name="autXml">Xml de retorno da SEFAZ</param>
        /// <param name="xJust">Motivo de cancelamento</param>
        private void HandleAuthorizedStatus(string autXml, string xJust)
        {
            // If the cancel time limit has passed, ControlCancelTime has already closed the job
            // with errors and nothing else happens.
            if (ControlCancelTime(autXml))
                return;

            _log = LogFactory.Instance.GetLogger(LogFactory.CancelOrInut);

            this._log.DebugFormat("Abortando processo CAN-INU {0} do documento {1} - cStat 100", this._cteProcessor.ProcessID, this._cteProcessor.DocumentKey);

            // Process and document are finalized and committed before the event request is
            // produced.
            this._transactionManager.AddMethod(() => this._servicesPool.ProcessService.SetProcessStatus(this._cteProcessor.ProcessID, ProcessStatusEnum.Processed));
            this._transactionManager.AddMethod(() => this._servicesPool.LogDocumentService.SetDocumentStatus(_cteProcessor.LogDocID, LogDocumentPendingStatusEnum.Finalized));

            this._databaseFacade.InvokeTransactionMethods(_transactionManager);

            // Log CANCEVENTO
            _log = LogFactory.Instance.GetLogger(LogFactory.CancelLog);
            this._log.DebugFormat("Gerando arquivo de pedido de evento de cancelamento do documento {0}", this._cteProcessor.DocumentKey);

            // The event request is built from the authorization reply and the nullify reason with
            // the current connection and is not signed here.
            var eventXml = this._xmlHelperCTe.CreateXmlEventCanc(autXml, xJust, _connection, _processorDTO.TimeLimitXml, _processorDTO.AddDataXml);

            CreateCancelEventOnInputConnection(this._cteProcessor.TorrelioJob, eventXml, this._cteProcessor.DocumentKey);
        }

        /// <summary>
        /// Puts the cancel event request where the job reads its input. A database input service is
        /// fetched from the Spring context under table name plus connection id, and a row is
        /// created with the converted bytes, Kind Xml, Status 0 and the job's JobKeyEvents.
        /// Otherwise one trailing backslash is dropped from the folder, so "C:\in\" and key K give
        /// "C:\in\K-110111-ped-evt.xml", and WriteAllText overwrites any existing file of that
        /// name.
        /// </summary>
        private void CreateCancelEventOnInputConnection(TorrelioJobVO job, string fileContent, string documentKey)
        {
            if (job.InputConnection is DataBaseInputConnectionVO)
            {
                DataBaseInputConnectionVO dbInputConnection = job.InputConnection as DataBaseInputConnectionVO;

                var dynamicDatabaseInputService = (IDynamicDatabaseInputService)JalvaTec.eForms.New.SpringFactory.SpringContextManager.Instance.GetObjectFromContext(dbInputConnection.TableName + dbInputConnection.Id.ToString(), "DynamicDatabaseInputService");

                byte[] arrayDocumentData = JalvaTec.Util.uUtil.ConvertStringByteArray(fileContent);

                dynamicDatabaseInputService.Create(new DynamicDatabaseInputVO
                {
                    DocumentUser = "Connector Service",
                    Kind = DataBaseInputConnectionKindEnum.Xml,
                    Status = 0,
                    JobKey = (job as TorrelioEletronicJobVO).JobKeyEvents,
                    DocumentData = arrayDocumentData
                });
            }
            else
            {
                FileInputConnectionVO fileInputConnection = job.InputConnection as FileInputConnectionVO;
                var InputFilePath = fileInputConnection.InputFilePath.Trim().EndsWith("\\") ? fileInputConnection.InputFilePath.Remove(fileInputConnection.InputFilePath.Length - 1) : fileInputConnection.InputFilePath;

                string fileName = string.Format(@"{0}\{1}-110111-ped-evt.xml", InputFilePath, documentKey);
                System.IO.File.WriteAllText(fileName, fileContent);
            }
        }

        /// <summary>
        /// Returns true, after FinishProcessWithErrors, when the authorization is older than the
        /// cancel limit. A tempoLimite of "n" in any case disables the check; other text is parsed
        /// as a minute offset, and empty or unparsable text becomes 999. The check runs when the
        /// connection's ControlCancelTime is set or the offset lies within -120..120, and an offset
        /// outside that range is replaced by the connection's TimeZone.
        /// </summary>
        private bool ControlCancelTime(string autXml)
        {
            string controlTimeVerification = string.Empty;
            if (!string.IsNullOrEmpty(this._cteProcessor.TimeLimitXml))
                controlTimeVerification = XDocument.Parse(this._cteProcessor.TimeLimitXml).FindElement("tempoLimite").Value;
            if (controlTimeVerification.ToLower() != "n")
            {
                int timeZone = 999;
                try
                {
                    timeZone = int.Parse(controlTimeVerification);
                }
                catch
                { }
                if (this._connection.ControlCancelTime || (timeZone >= -120 && timeZone <= 120))
                {
                    if (timeZone < -120 || timeZone > 120)
                        timeZone = this._connection.TimeZone;

                    // The limit is the connection's TimeLimitCanc when ControlCancelTime is on,
                    // otherwise 1440 minutes.
                    var controlTimeCancel = this._connection.ControlCancelTime ? this._connection.TimeLimitCanc : 1440;
                    var dhEmi = DateTime.Parse(XDocument.Parse(autXml).FindElement("dhRecbto").Value);
                    // Example: offset -60, limit 1440, dhRecbto 10:00 on day 1 and local time
                    // 11:00 on day 2; 11:00 minus 60 minutes is 10:00 on day 2, a difference of
                    // 1440 minutes.
                    var diff = DateTime.Now.AddMinutes(timeZone).Subtract(dhEmi);
                    // The fixed 7 minutes shortens the allowed window; in the example 1440 plus 7
                    // gives 1447, which reaches the limit and ends the process.
                    var totalMinutesDiff = diff.TotalMinutes + 7;

                    if (totalMinutesDiff >= controlTimeCancel)
                    {
                        this._log.DebugFormat("Tempo limite de cancelamento esgotado para o documento {0}, finalizando processo {1} com erro", this._cteProcessor.DocumentKey, this._cteProcessor.ProcessID);
                        this.FinishProcessWithErrors();
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Sends the inutCTe node with the job's certificate and returns the reply's OuterXml. Any
        /// exception is logged and replaced by GetNullifyXmlERP output with cStat 999, so the
        /// caller gets a reply to parse either way.
        /// </summary>
        private string TrySend(string xmlInut)
        {
            string grid = string.Empty;

            try
            {
                // using disposes the client even when the call throws.
                using (var cteInutilizacao = WSCTeManager.GetInutilizacao(this._connection, ((TorrelioEletronicJobVO)_cteProcessor.TorrelioJob).CertficateName))
                {
                    grid = cteInutilizacao.cteInutilizacaoCT(this._xmlHelperCTe.GetXmlNode(xmlInut, "inutCTe")).OuterXml;
                }

                this._log.DebugFormat("Retorno da inutilização do processo {0} - retorno {1}", this._cteProcessor.ProcessID, grid);
            }
            catch (Exception e)
            {
                this._log.DebugFormat("Erro disparando a inutilização do documento {0} - Detalhes: {1}", this._cteProcessor.DocumentKey, e.FormatExceptionMsg());
                grid = this._xmlHelperCTe.GetNullifyXmlERP(xmlInut, 999, DocumentKindEnum.CTe, this._connection.CabVersionNullify, this._connection.AmbientType.ToString());
            }

            return grid;
        }

        /// <summary>
        /// Returns true after closing a job whose document already has a Cancelled, Forbidden,
        /// Nullify, Voided or Replaced status; only the first match in that order is logged. It
        /// queues an error message and, outside the central ambient, finalizes the process and
        /// document, either with a consult process or with a DEPUBLISH integration. In the central
        /// ambient only the message is stored. It commits the shared batch itself.
        /// </summary>
        private bool CheckDocumentStatus()
        {
            var allLogDocumentStatusEnums = this._databaseFacade.InvokeSingleMethod(() => this._servicesPool.LogDocumentStatusService.FindAllLogDocumentStatusEnum(this._cteProcessor.LogDocID));

            bool abortProcess = false;
            if (allLogDocumentStatusEnums.Contains(LogDocumentStatusEnum.Cancelled))
            {
                _log.DebugFormat("O documento {0} já está cancelado na base do Connector", this._cteProcessor.DocumentKey);
                abortProcess = true;
            }
            else if (allLogDocumentStatusEnums.Contains(LogDocumentStatusEnum.Forbidden))
            {
                _log.DebugFormat("O documento {0} já está denegado na base do Connector", this._cteProcessor.DocumentKey);
                abortProcess = true;
            }
            else if (allLogDocumentStatusEnums.Contains(LogDocumentStatusEnum.Nullify))
            {
                _log.DebugFormat("O documento {0} já está inutilizado na base do Connector", this._cteProcessor.DocumentKey);
                abortProcess = true;
            }
            else if (allLogDocumentStatusEnums.Contains(LogDocumentStatusEnum.Voided))
            {
                _log.DebugFormat("O documento {0} já está anulado, não pode ser cancelado. O processo de cancelamento será abortado", this._cteProcessor.DocumentKey);
                abortProcess = true;
            }
            else if (allLogDocumentStatusEnums.Contains(LogDocumentStatusEnum.Replaced))
            {
                _log.DebugFormat("O documento {0} já está substituido, não pode ser cancelado. O processo de cancelamento será abortado", this._cteProcessor.DocumentKey);
                abortProcess = true;
            }

            if (abortProcess)
            {
                var process = this._databaseFacade.InvokeSingleMethod(() => this._servicesPool.ProcessService.LoadById(this._cteProcessor.ProcessID));
                var logDocument = this._databaseFacade.InvokeSingleMethod(() => this._servicesPool.LogDocumentService.LoadById(this._cteProcessor.LogDocID));

                this._transactionManager.AddMethod(() => this._servicesPool.LogDocumentMessageService.InsertLogMessage(process, logDocument, MessageKindEnum.Geral, StatusMessages.Erro, (int)JalvaTec.eFormsMessages.Messages.ErroDocumentoCancelado));

                if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                {
                    // HandleResentDocumentAsStatusFinalIntegration chooses a consult process over
                    // the DEPUBLISH integration.
                    if (((TorrelioEletronicJobVO)this._cteProcessor.TorrelioJob).JobConfigXmlObject.Fields.HandleResentDocumentAsStatusFinalIntegration)
                    {
                        var processorHelperCTe = (IProcessorHelperCTe)SpringContextManager.Instance.GetObject("ProcessorHelperCTe");
                        // CreateConsultProcess is not given the batch; the document and process
                        // updates below are queued on it.
                        processorHelperCTe.CreateConsultProcess(this._cteProcessor, this._processVO, ProcessorEnum.CONNECTOR_CONSULTA, "1");

                        logDocument.DocumentStatus = (int)LogDocumentPendingStatusEnum.Finalized;
                        process.ProcessStatus = ProcessStatusEnum.Processed;

                        this._transactionManager.AddMethod(() => this._servicesPool.LogDocumentService.UpdateById(logDocument,
                            new PropertyInfo[]
                            {
                                logDocument.GetPropertyInfo(() => logDocument.DocumentStatus)
                            }));

                        this._transactionManager.AddMethod(() => this._servicesPool.ProcessService.UpdateById(process,
                            new PropertyInfo[]
                            {
                                process.GetPropertyInfo(() => process.ProcessStatus)
                            }));

                        _log.DebugFormat("Processo de consulta na base de processamento criado com sucesso para o documento {0}", this._cteProcessor.DocumentKey);
                    }
                    else
                    {
                        this._transactionManager.AddMethod(() => this._servicesPool.LogDocumentService.SetDocumentStatus(this._cteProcessor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                        this._transactionManager.AddMethod(() => this._servicesPool.ProcessService.SetProcessStatus(this._cteProcessor.ProcessID, ProcessStatusEnum.Processed));

                        // Chosen from the full status list, not from the logged match: a document
                        // holding both Cancelled and Nullify gets
                        // DEPUBLISH_DOCUMENT_ALREADY_NULLIFIED.
                        var integrationProcessType = allLogDocumentStatusEnums.Contains(LogDocumentStatusEnum.Nullify)
                            ? ProcessorEnum.DEPUBLISH_DOCUMENT_ALREADY_NULLIFIED
                            : ProcessorEnum.DEPUBLISH_DOCUMENT_ALREADY_PROCESSED;

                        this._integrationHelper.CreateIntegrationProcess(_cteProcessor, integrationProcessType, _transactionManager);
                    }
                }

                this._databaseFacade.InvokeTransactionMethods(_transactionManager);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Queues, without committing, the error close: process Processed, a CTe error message with
        /// cStat, an UNPROCESSED_UNCONFIRMED or Rejected status depending on the ambient, and a
        /// DEPUBLISH_ERROR integration. The caller's InvokeTransactionMethods stores them together
        /// with the document finalization.
        /// </summary>
        public override void FinishProcess(int cStat)
        {
            _log = LogFactory.Instance.GetLogger(LogFactory.CancelOrInut);
            this._log.DebugFormat("Finalizando processo CAN-INU {0} do documento {1} - cStat {2}", this._cteProcessor.ProcessID, this._cteProcessor.DocumentKey, cStat);

            this._transactionManager.AddMethod(() => this._servicesPool.ProcessService.SetProcessStatus(this._cteProcessor.ProcessID, ProcessStatusEnum.Processed));

            var proc = this._databaseFacade.InvokeSingleMethod(() => this._servicesPool.ProcessService.LoadById(this._cteProcessor.ProcessID));
            var logdoc = this._databaseFacade.InvokeSingleMethod(() => this._servicesPool.LogDocumentService.LoadById(this._cteProcessor.LogDocID));

            this._transactionManager.AddMethod(() => this._servicesPool.LogDocumentMessageService.InsertLogMessage(this._processVO, this._logDocumentVO, MessageKindEnum.CTe, StatusMessages.Erro, cStat));

            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                this._transactionManager.AddMethod(() => this._servicesPool.LogDocumentStatusService.InsertLogStatus(this._processVO, this._logDocumentVO, cStat, LogDocumentStatusEnum.UNPROCESSED_UNCONFIRMED));
            }
            else
            {
                this._transactionManager.AddMethod(() => this._servicesPool.LogDocumentStatusService.InsertLogStatus(this._processVO, this._logDocumentVO, cStat, LogDocumentStatusEnum.Rejected));
            }

            this._integrationHelper.CreateIntegrationProcess(_cteProcessor, ProcessorEnum.DEPUBLISH_ERROR, _transactionManager);
        }

        /// <summary>
        /// Queues the methods on its own transaction manager and commits them there.
        /// </summary>
        public override void FinishProcessWithErrors()
        {
            // A fresh manager from the Spring context, so work already queued on
            // _transactionManager is left untouched here.
            var transactionManager = (ITransactionMethodsManager)SpringContextManager.Instance.GetObject("TransactionMethodsManager");
            transactionManager.AddMethod(() => this._servicesPool.ProcessService.SetProcessStatus(this._cteProcessor.ProcessID, ProcessStatusEnum.Processed));
            transactionManager.AddMethod(() => this._servicesPool.LogDocumentService.SetDocumentStatus(_cteProcessor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
            
            var process = this._databaseFacade.InvokeSingleMethod(() => this._servicesPool.ProcessService.LoadById(this._cteProcessor.ProcessID));
            var logDocument = this._databaseFacade.InvokeSingleMethod(() => this._servicesPool.LogDocumentService.LoadById(this._cteProcessor.LogDocID));

            transactionManager.AddMethod(() => this._servicesPool.LogDocumentMessageService.InsertLogMessage(process, logDocument, MessageKindEnum.Geral, StatusMessages.Sucesso, (int)JalvaTec.eFormsMessages.Messages.ProcessoDeEnvioFinalizadoErro));

            // The Failed status is stored with no cStat.
            transactionManager.AddMethod(() => this._servicesPool.LogDocumentStatusService.InsertLogStatus(process, logDocument, default(int?), LogDocumentStatusEnum.Failed));

            _integrationHelper.CreateIntegrationProcess(_cteProcessor, ProcessorEnum.DEPUBLISH_EXCEPTION, transactionManager);
            _databaseFacade.InvokeTransactionMethods(transactionManager);
        }

        /// <summary>
        /// Does nothing unless automatic reprocessing of rejected documents is on. cStat is
        /// compared as text with the comma-separated OutputCStatReject list, and a code missing
        /// from the list clears the auto-reprocess status: with "204,539", cStat 102 clears it and
        /// cStat 204 keeps it.
        /// </summary>
        private void RemoveProcessAutoReprocess(long processId, int cStat, long logDocId)
        {
            var configAutomaticReprocessing = GeneralSettings.Instance.AutomaticReprocessingConfig;
            if (configAutomaticReprocessing == null || !configAutomaticReprocessing.AutReprocessRejectedDoc)
                return;

            var cstatReturns = configAutomaticReprocessing.OutputCStatReject.Split(',');
            if (!cstatReturns.Contains(Convert.ToString(cStat)))
            {
                this.RemoveAllStatusAutoReprocess(logDocId);
            }
        }

        /// <summary>
        /// Removes one kind per call, AutoCancReprocess when present and otherwise
        /// AutoReprocessOld; these service calls bypass the batch and take effect at once.
        /// </summary>
        private void RemoveAllStatusAutoReprocess(long logDocId)
        {
            if (this._servicesPool.LogDocumentStatusService.HasStatus(logDocId, LogDocumentStatusEnum.AutoCancReprocess))
            {
                this._log.DebugFormat("Removendo todos os status {0} para o logDocId {1}", LogDocumentStatusEnum.AutoCancReprocess, logDocId);
                this._servicesPool.LogDocumentStatusService.RemoveByLogDocIdAndStatus(logDocId, LogDocumentStatusEnum.AutoCancReprocess);
            }
            else if (this._servicesPool.LogDocumentStatusService.HasStatus(logDocId, LogDocumentStatusEnum.AutoReprocessOld))
            {
                this._log.DebugFormat("Removendo todos os status {0} para o logDocId {1}", LogDocumentStatusEnum.AutoReprocessOld, logDocId);
                this._servicesPool.LogDocumentStatusService.RemoveByLogDocIdAndStatus(logDocId, LogDocumentStatusEnum.AutoReprocessOld);
            }
        }
    }
}
