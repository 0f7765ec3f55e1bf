/*
 * Sends one CT-e batch to the state tax authority web service and records the outcome. The
 * parameterless SendBatch gathers the processors named in the current processor data and passes
 * them to the full overload. That overload builds a BatchVO, writes per-document log messages,
 * builds the batch XML if none was given, sends it and parses cStat from the reply. It then hands
 * the reply to subclass hooks for schema retry, allowed-return checks, rejection, approval or
 * receipt-query creation. Database writes are queued on a transaction manager and committed at
 * each exit; any exception marks the connection unstable and queues a pending-lot process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using log4net;
using NHibernate;
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.DTO.Send.Processor;
using JalvaTec.eForms.New.Core.Business.Impl.Util;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Batch;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Issuing;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Business.Model.VO.SefazCommunication;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Transaction;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Interfaces;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Util;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.Services.Util;
using JalvaTec.eForms.Services.Cache;
using JalvaTec.eForms.ServicesManager;
using JalvaTec.Util.Log;

namespace JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract
{
    /// <summary>
    /// Processador abstrato para processar os lotes para as UFs (Unidades Federativa)
    /// </summary>
    public abstract partial class AbstractBatchProcessor : AbstractProcessor, IBatchProcessor
    {
        /// <summary>
        /// Set to DateTime.Now when a send throws and the job has unstable-connection control
        /// enabled.
        /// </summary>
        protected        DateTime                           _unstableConnectionStart;
        /// <summary>
        /// Replaced in SendBatch by the first processor's data, so after a send it no longer holds
        /// the constructor argument.
        /// </summary>
        protected        EletronicSendProcessorDTO          _processor;
        protected        OutputConnectionVO                 _outputConnection;
        /// <summary>
        /// Starts as the constructor connection cast to CteConnectionVO. When the first processor's
        /// TpEmis is "7" or "8" it becomes the job's SVC connection. Its Uf chooses the target
        /// state, and its Id is the one reported as unstable when a send fails.
        /// </summary>
        private          CteConnectionVO                    _cteConnection;
        protected        ILog                               log                    = LogFactory.Instance.GetLogger(LogFactory.SendLog);
        /// <summary>
        /// Resolved from the Spring container each time an instance is created.
        /// </summary>
        protected        IXmlHelperCTe       _xmlHelperCTe          = (IXmlHelperCTe)SpringContextManager.Instance.GetObject("XmlHelperCTe");
        /// <summary>
        /// These helpers are null here. SendBatch calls _xmlHelper when it gets no batch XML, so
        /// _xmlHelper must be assigned before that path runs.
        /// </summary>
        protected        IXmlHelper          _xmlHelper             = null;
        protected        IBatchHelper        _batchHelper           = null;
        protected        IProcessorHelper    _processorHelper       = null;
        private          IProcessorHelperCTe _processorHelperCTe    = null;
        protected        IIntegrationHelper  _integrationHelper     = null;
        protected        ITechnicalManagerHelper  _technicalManagerHelperCTe = null;
        protected        IStatisticsHelperCTe     _statisticsHelperCTe       = null;
        protected        IRepositoryHelper        _repository           = null;
        protected        IContingencyHelper       _contingencyHelper    = null;
        protected        IB2BHelperCTe       _b2bHelper           = null;

        /// <summary>
        /// The casts throw InvalidCastException unless processorDTO is an EletronicSendProcessorDTO
        /// and connection is a CteConnectionVO.
        /// </summary>
        public AbstractBatchProcessor(ProcessorDTO processorDTO, OutputConnectionVO connection) : base(processorDTO)
        {           
            _processor        = (EletronicSendProcessorDTO)processorDTO;
            _outputConnection = connection;
            _cteConnection    = (CteConnectionVO)connection;
        }

        /// <summary>
        /// Inicia o fluxo de rota para envio dos lotes paralelemente pelos processos
        /// </summary>
        /// <returns></returns>
        public bool SendBatch()
        {
            // Maps each key in IdentifyList to its processor in DicProcessors and keeps
            // IdentifyList order, so processors[0] is the first key. A key missing from the
            // dictionary throws KeyNotFoundException. The call always passes isContingency as
            // true, and LotID must parse as a long.
            List<IProcessor> processors = new List<IProcessor>();
            _processor.IdentifyList.ForEach(
                                            key => processors.Add(_processor.DicProcessors[key]));
            return SendBatch(_processor.eLotXml, processors, true, long.Parse(_processor.LotID), _processor.LotDate);
        }

        /// <summary>
        /// Envia o lote formado com XML's de várias ID's para a unidade federativa correspondente
        /// </summary>
        /// <param name="xmlBatch">XML do lote</param>
        /// <param name="processors">Lista de processo que vão ser executados</param>
        /// <param name="isContingency">Indica se é envio para contingência ou para normal</param>
        /// <param name="batchId">ID do lote</param>
        /// <param name="batchDate">Data da criação do lote</param>
        /// <returns></returns>
        public bool SendBatch(string xmlBatch, List<IProcessor> processors, bool isContingency, long batchId, DateTime batchDate)
        {
            // Precondition: processors must not be empty. From here on, _processor refers to the
            // first processor's data, whatever was there before.
            _processor = (EletronicSendProcessorDTO)processors[0].ProcessorData;
            // Collects database writes as queued delegates. Each exit path commits them with
            // InvokeTransactionMethods.
            ITransactionMethodsManager transactionMethodsManager = (ITransactionMethodsManager)SpringContextManager.Instance.GetObject("TransactionMethodsManager");
            log.Debug($"Iniciando envio do lote para o documento: {_processor.DocumentKey}");

            // The batch is synchronous exactly when the job's link output connection has
            // ConnectionCte400 set.
            var useSyncWs = ((CteConnectionVO)_processor.TorrelioJob.TorrelioLinkComponent.OutputConnection).ConnectionCte400;

            // Every new batch starts InProcessing with only the first processor's ProcessID in its
            // id lists.
            var batch = new BatchVO 
            {
                Id = batchId,
                Job = _processor.TorrelioJob,
                JobId = _processor.TorrelioJob.Id,
                BatchStatus = BatchStatusEnum.InProcessing,
                Connection = _processor.TorrelioJob.TorrelioLinkComponent.OutputConnection,
                ConnectionId = _processor.TorrelioJob.TorrelioLinkComponent.OutputConnection.Id,
                BatchDate = batchDate,
                ProcessIdList = _processor.ProcessID.ToString(),
                ProcessIDListLong = new List<long>(){ _processor.ProcessID },
                Synchronous = useSyncWs
            };

            // Stays false unless an approval, a rejection or the timeout finalization sets it.
            bool processed = false;

            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                var responseMessage = new SefazWsReturnVO();
                _processor.QueueManager = processors[0].ProcessorData.QueueManager;
                _processor.ProcessID    = processors[0].ProcessorData.ProcessID;
                if (batch.Synchronous)
                    _processor.LogDocID = processors[0].ProcessorData.LogDocID; 

            }

            // With no XML passed in, the batch is built here. The synchronous form, which wraps
            // the first processor's eXml, is used only when the connection is synchronous and that
            // eXml is not the empty string. In every other case the asynchronous form is built
            // from the batch id and job.
            if (string.IsNullOrEmpty(xmlBatch))
            {
                //Lote assíncrono
                if (!useSyncWs || processors.FirstOrDefault().ProcessorData.eXml == string.Empty)
                {
                    xmlBatch = _xmlHelper.GetBatchXml(batchId, BatchStatusEnum.InProcessing, _processor.TorrelioJob, log);
                }
                else
                {
                    //Lote síncrono
                    xmlBatch = _xmlHelper.GetSyncBatchXml(batchId, _processor.TorrelioJob, processors.FirstOrDefault().ProcessorData.eXml);
                }
            }
            // Throws XmlException on malformed XML. This runs before the try block, so the
            // unstable-connection handling in the catch does not cover it.
            var xDocument = XDocument.Parse(xmlBatch);

            // A non-positive id, such as the 0 a caller may pass, is replaced by the idLote value
            // read from the batch XML.
            if (batchId <= 0)
            {
                batchId = long.Parse(xDocument.FindElement("idLote").ValueOrDefault());
                batch.Id = batchId;
            }

            // Overrides the connection id taken from the job with the one carried in the processor
            // data.
            batch.ConnectionId = _processor.ConnectionID;
            batch.Job          = _processor.TorrelioJob;

            // These keep their defaults if an exception occurs before a reply is parsed. In that
            // case the catch block passes cStat 0 to FinalizaDocumentoTempoExcedido.
            var cStat = 0;
            var xReception = string.Empty;
            var cStatOriginal = 0;

            try
            {
                // For each processor, loads its log document and process, writes the sending
                // message and fills a missing eXml. batch.LogDocument ends up holding the last
                // processor's log document.
                processors.ForEach(processor =>
                {
                    log.Debug($"Verificando o documento: {_processor.DocumentKey} na lista de processos");

                    var logDocument = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.LoadById(processor.ProcessorData.LogDocID));
                    batch.LogDocument = logDocument;
                    var process = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.LoadById(processor.ProcessorData.ProcessID));

                    // Checks the IsContingency flag of _processor, not the isContingency
                    // parameter.
                    if (!_processor.IsContingency)
                    {

                        if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                            _databaseFacade.InvokeSingleMethod(() =>
                                                                   _servicesPool.LogDocumentMessageService.InsertLogMessage(process, logDocument, MessageKindEnum.Geral, StatusMessages.Aguardando, (int)JalvaTec.eFormsMessages.Messages.EnviandoDocumento, null, MessageType.Geral)
                                                              );
                             
                        
                    }

                    // The central environment records which kind of web service send is starting.
                    // It reads existing messages to see whether a
                    // SynchronizationWebServiceUnavailable message of kind Geral was already
                    // logged for this document.
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        var logDocumentMessageVOs = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.GetMessagesByLogdocid(processor.ProcessorData.LogDocID));

                        var sincAssyncMensage = logDocumentMessageVOs.Any(x => x.MessageCode == (int)JalvaTec.eFormsMessages.Messages.SynchronizationWebServiceUnavailable
                                                                                         && x.Kind == MessageKindEnum.Geral);
                        // EnviandoDocumentoWSAssincrono is written when the connection is
                        // synchronous and no unavailable message exists, or when
                        // CabVersionSynchronous is "4.00". Every other case writes
                        // EnviandoDocumentoWSSincrono.
                        if (!(!useSyncWs || sincAssyncMensage) || _cteConnection?.CabVersionSynchronous == "4.00")
                            _databaseFacade.InvokeSingleMethod(() =>
                                                                   _servicesPool.LogDocumentMessageService.InsertLogMessage(process, logDocument, MessageKindEnum.Geral, StatusMessages.Aguardando, (int)JalvaTec.eFormsMessages.Messages.EnviandoDocumentoWSAssincrono, null, MessageType.Geral)
                                                               );
                        else
                            _databaseFacade.InvokeSingleMethod(() =>
                                                                   _servicesPool.LogDocumentMessageService.InsertLogMessage(process, logDocument, MessageKindEnum.Geral, StatusMessages.Aguardando, (int)JalvaTec.eFormsMessages.Messages.EnviandoDocumentoWSSincrono, null, MessageType.Geral)
                                                               );
                    }

                    // A processor without XML gets the legacy document from its stored process
                    // data, plus ExtraDoc when that is non-empty.
                    if (string.IsNullOrEmpty(processor.ProcessorData.eXml))
                    {
                        var baseProcess     = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.GetById(processor.ProcessorData.ProcessID));
                        baseProcess.ProcessData = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessDataService.GetById(baseProcess.ProcessDataId));
                        processor.ProcessorData.eXml = baseProcess.ProcessData.DocumentLegacy;
                        if (!string.IsNullOrEmpty(baseProcess.ProcessData.ExtraDoc))
                            processor.ProcessorData.ExtraDoc = baseProcess.ProcessData.ExtraDoc;
                    }
                    // Clears the NHibernate session after each processor, detaching everything
                    // loaded in that iteration.
                    SessionHelper.GetCurrentSession().Clear();
                });

                // TpEmis "7" or "8" switches both connection fields to the job's SVC connection,
                // so the UF below and the send use that connection.
                if (processors[0].ProcessorData.TpEmis.IsIn("7", "8"))
                {
                    _outputConnection = ((TorrelioCteJobVO)_processor.TorrelioJob).SVCConnection;
                    _cteConnection = ((TorrelioCteJobVO)_processor.TorrelioJob).SVCConnection;
                }

                var uf = _cteConnection.Uf.ToString();

                if (batch.Synchronous == true && batch.BatchStatus == BatchStatusEnum.Sent
                                              && !String.IsNullOrWhiteSpace(batch.Reception))
                {
                    xReception = batch.Reception;
                }
                else
                {
                    xReception = SendBatchReceipt(batch, xmlBatch, uf);
                }

                // Parsing the reply must succeed; a malformed reply jumps to the catch block.
                var xReceptionDocument = XDocument.Parse(xReception);

                // O lote foi recebido com sucesso
                int.TryParse(xReceptionDocument.FindElement("cStat").ValueOrDefault(), out cStat);

                // Unlike the TryParse above, a missing cStat element gives int.Parse a null and
                // throws, which routes to the catch block. cStatOriginal keeps this first reply's
                // code even if a schema retry changes cStat.
                cStatOriginal = int.Parse(xReceptionDocument.FindElement("cStat")?.Value);
                string xMotivo = xReceptionDocument.FindElement("xMotivo").ValueOrDefault();

                // A reply was received, so the job's link output connection is removed from the
                // unstable list for its certificate.
                UnstableConnectionManager.Instance.TryToRemoveUnstableConnection(((TorrelioCteJobVO)_processor.TorrelioJob).TorrelioLinkComponent.OutputConnection.Id, ((TorrelioCteJobVO)_processor.TorrelioJob).CertficateName, "1", false);

                // On SVC, cStat 114, 513, 516 or 517 takes the SVC connection offline for this UF,
                // but only if the job is configured to generate and send contingency documents
                // automatically.
                if (processors[0].ProcessorData.TpEmis.IsIn("7", "8") && cStat.IsIn(114, 513, 516, 517) && ((TorrelioCteJobVO)_processor.TorrelioJob).JobConfigXmlObject.Fields.AutomateContingencyDocumentsGenerationSendSVC)
                    SetSVCConnectionToOffline(Convert.ToInt32(uf), _outputConnection);

                // When the subclass reports a schema failure and ValidSchemaXML accepts a
                // corrected XML through the ref argument, the batch is sent once more and cStat is
                // re-read. xMotivo and cStatOriginal still come from the first reply.
                if (IsSchemaFail(cStat))
                {
                    if (ValidSchemaXML(ref xmlBatch, batch, cStat, processors, isContingency, transactionMethodsManager))
                    {
                        xReception = SendBatchReceipt(batch, xmlBatch, uf);
                        xReceptionDocument = XDocument.Parse(xReception);
                        // O lote foi recebido com sucesso
                        int.TryParse(xReceptionDocument.FindElement("cStat").ValueOrDefault(), out cStat);
                    }
                }

                // A false result from the subclass stops normal handling. Documents may then be
                // finalized as timed out, and only if that sets processed is the batch stored as
                // Error with the reply.
                if (!ProcessAllowedReturn(cStatOriginal, cStat, processors, isContingency, xmlBatch, batchId, batchDate, transactionMethodsManager, uf))
                {
                    FinalizaDocumentoTempoExcedido(processors, transactionMethodsManager, batch, useSyncWs, ref processed, cStat);
                    if (processed)
                    {
                        batch.BatchStatus = BatchStatusEnum.Error;
                        batch.Reception   = xReception;
                        transactionMethodsManager.AddMethod(() => _servicesPool.BatchService.UpdateById(batch,
                                                                                                          batch.GetPropertyInfo(() => batch.BatchStatus),
                                                                                                          batch.GetPropertyInfo(() => batch.Reception)
                                                                                                         )
                                                           );
                    }

                    // Commits whatever was queued, even when nothing was finalized, and returns
                    // processed as set by the finalization.
                    _databaseFacade.InvokeTransactionMethods(transactionMethodsManager, FlushMode.Auto);
                    return processed;
                }

                // O lote foi rejeitado pelo SEFAZ
                if ((cStat > 200 || cStat == 114) && !cStat.IsEqualsAny(204))
                {
                    log.DebugFormat("Lote rejeitado: ID = {0} - processo: {1} - CSTAT: {2}", batchId, ProcessorData.ProcessID, cStat);

                    // The subclass queues the per-document rejection first; the batch status
                    // update is queued after it in the same transaction.
                    RejectBatch(processors, cStat, xMotivo, transactionMethodsManager);
                    batch.BatchStatus = BatchStatusEnum.Error;
                    batch.Reception = xReception;
                    // cStat 646 flips UseHyphen on the connection and queues an update of it, so
                    // the next batch uses the other setting. For SVC emission it flips the job's
                    // link connection instead of the one taken from the batch.
                    if(cStat == 646)
                    {
                        // Mudo a seleção da conexão a última atualização feita atualizará no banco.
                        OutputConnectionVO outputConnection = batch.Connection;
                        if (processors[0].ProcessorData.TpEmis.IsIn("7", "8")) 
                            outputConnection = _processor.TorrelioJob.TorrelioLinkComponent.OutputConnection;
                        
                        ((CteConnectionVO)outputConnection).UseHyphen = !((CteConnectionVO)outputConnection).UseHyphen;
                        log.DebugFormat(string.Format("Atualizando parâmetro usar hífen para {0}, na conexão {1}", ((CteConnectionVO)outputConnection).UseHyphen, ((ConnectionVO)(OutputConnectionVO)outputConnection).Name));

                        log.Debug($"Atualizando as informações de conexão para o documento: {_processor.DocumentKey}");
                        // Queued, not run here; it is committed with the batch update below.
                        transactionMethodsManager.AddMethod(() => _servicesPool.OutputConnectionService.Update(outputConnection));
                      
                        // Writes the connector instance id into the cache under a key built from
                        // that id.
                        CacheHelper.WriteOnCache($"CTeOutInstance_{batch.Job.Executor.ConnectorInstance.Id}", batch.Job.Executor.ConnectorInstance.Id);
                        log.DebugFormat($"Atualizado cache");
                    }

                    // Rejection stores status Error and the raw reply on the batch row, updating
                    // only those two properties.
                    transactionMethodsManager.AddMethod(() => _servicesPool.BatchService.UpdateById(batch,
                                                                                                      batch.GetPropertyInfo(() => batch.BatchStatus),
                                                                                                      batch.GetPropertyInfo(() => batch.Reception)
                                                                                                     )
                                                       );
                    _databaseFacade.InvokeTransactionMethods(transactionMethodsManager, FlushMode.Auto);

                    processed = true;
                }
                else
                {
                    // Approval is committed before the return is processed, so a failure in the
                    // steps below leaves the approval stored and lands in the catch block.
                    ApproveLot(processors, xReception, batch, transactionMethodsManager, batch.LogDocument);
                    _databaseFacade.InvokeTransactionMethods(transactionMethodsManager, FlushMode.Auto);

                    // Synchronous batches are handled from the reply with the first processor
                    // only. Asynchronous ones get a separate process that later queries the
                    // receipt.
                    if (batch.Synchronous)
                    {
                        ProcessSyncReturn(batch, xReception, cStat, processors.FirstOrDefault());
                    }
                    else
                    {
                        log.Debug($"Processando retorno do lote assíncrono {batch.Id} com cStat {cStat}.");
                        CreateReceiveProcess(xmlBatch, batch, xReception, processors, cStat);
                    }

                    processed = true;
                }
            }
            catch (Exception ex)
            {
                // Catches any failure from the send, from parsing or from the handlers above,
                // including errors after approval was committed.
                log.ErrorFormat("Erro enviando o lote: ID = {0} - processo: {1} - Detalhes: {2}", batchId, ProcessorData.ProcessID, ExceptionHelper.FormatExceptionMsg(ex));
                var torrelioJobVo = (TorrelioCteJobVO)_processor.TorrelioJob;
                //Se o job tiver habilitado o controle de conexão instável na instância
                if (torrelioJobVo.JobConfigXmlObject.Fields.EnableSefazUnstableControl)
                {
                    // The offline time comes from the job if positive, else from the current
                    // connection's config if positive, else 0.
                    var offlineTime = torrelioJobVo.JobConfigXmlObject.Fields.ConnectionOfflineTime > 0
                                          ? torrelioJobVo.JobConfigXmlObject.Fields.ConnectionOfflineTime
                                          : _cteConnection.ConfigXmlObject.Fields.ConnectionOfflineTime > 0
                                              ? _cteConnection.ConfigXmlObject.Fields.ConnectionOfflineTime
                                              : 0;

                    // Reports _cteConnection, which is the SVC connection when TpEmis was "7" or
                    // "8", as unstable for this certificate.
                    UnstableConnectionManager.Instance.AddUnstableConnection(_cteConnection.Id
                                                                           , offlineTime
                                                                           , torrelioJobVo.CertficateName
                                                                           , "1"
                                                                           , true);
                    
                    log.Debug($"Adicionando a conexão síncrona de id {_cteConnection.Id} e job {torrelioJobVo.JobName} na lista de conexões instáveis.");

                    _unstableConnectionStart = DateTime.Now;
                }

                // cStat is 0 here when the failure came before a reply was parsed.
                FinalizaDocumentoTempoExcedido(processors, transactionMethodsManager, batch, useSyncWs, ref processed, cStat);
                if (processed)
                {
                    batch.BatchStatus = BatchStatusEnum.Error;
                    batch.Reception   = xReception;
                    transactionMethodsManager.AddMethod(() => _servicesPool.BatchService.UpdateById(batch,
                                                                                                      batch.GetPropertyInfo(() => batch.BatchStatus),
                                                                                                      batch.GetPropertyInfo(() => batch.Reception)
                                                                                                     )
                                                       );
                }

                // Whatever happened above, a pending-lot process is queued with the possibly
                // rewritten batch XML and the resolved batch id. All queued writes are then
                // committed.
                CreateSendPendingLotProcess(xmlBatch, processors, isContingency, 0, batchId, batchDate, transactionMethodsManager);
                _databaseFacade.InvokeTransactionMethods(transactionMethodsManager, FlushMode.Auto);
            }

            // Returns false when the catch ran and the timeout finalization did not mark the
            // documents.
            return processed;
        }

        #region Métodos abstratos

        /// <summary>
        /// Valida o XML do Lote a partir do retorno do SEFAZ - 0542 - Falha no Schema
        /// </summary>
        /// <param name="batchXml">XML do lote enviado que após a validação é atualizado</param>
        /// <param name="batch">Informações do lote</param>
        /// <param name="cstat">Campo da retorno do web service</param>
        /// <param name="processors">Processos que compõem o lote</param>
        /// <param name="inContingency">Indica se o envio vai ser feito em contingência</param>
        /// <param name="transactionMethodsManager">Métodos que vão ser executados na transação</param>
        /// <returns></returns>
        protected abstract bool ValidSchemaXML(ref string batchXml, BatchVO batch, int cstat, List<IProcessor> processors, bool inContingency, ITransactionMethodsManager transactionMethodsManager);

        /// <summary>
        /// Envia o XML para o WebService para realizar o envio do lote
        /// </summary>
        /// <param name="xmlBatch">XML da EletronicNfe completo</param>
        /// <param name="uf">Unidade Federativa do lote</param>
        /// <returns></returns>
        protected abstract string SendBatchReceipt(string xmlBatch, string uf);

        /// <summary>
        /// Takes the batch XML and UF and returns the web service reply as a string, like
        /// SendBatchReceipt, for the synchronous service.
        /// </summary>
        protected abstract string SendBatchReceiptSync(string xmlBatch, string uf);
        /// <summary>
        /// Takes only the batch XML, without a UF, and returns the reply string.
        /// </summary>
        protected abstract string SendBatchReceiptCTeSimp(string xmlBatch);

        #endregion

        /// <summary>
        /// A true result makes SendBatch call ValidSchemaXML and, if that succeeds, send the batch
        /// a second time.
        /// </summary>
        protected abstract bool IsSchemaFail(int cstat);

        /// <summary>
        /// Receives both the first and the possibly retried cStat. Returning false makes SendBatch
        /// skip the reject and approve branches and go to timeout finalization.
        /// </summary>
        protected abstract bool ProcessAllowedReturn(int cstatOrig, int cstat, List<IProcessor> processors, bool isContingency, string xmlBatch, long batchId, DateTime batchDate, ITransactionMethodsManager transactionMethodsManager, string uf);

        /// <summary>
        /// Called for rejection codes before the batch itself is marked Error. Its writes should be
        /// queued on the given manager so they commit together with the batch update.
        /// </summary>
        protected abstract void RejectBatch(List<IProcessor> processors, int cstat, string XMotivo, ITransactionMethodsManager transactionMethodsManager);

        /// <summary>
        /// Navega pela collection de já existentes e gera um processo
        /// paralelo para procuração dos recibos
        /// </summary>
        /// <param name="xmlBatch">XML do lote</param>
        /// <param name="batch">Informações do lote</param>
        /// <param name="strRetorno">Retorno do web service</param>
        /// <param name="processors">Collection base para criação do processos</param>
        /// <param name="cstat">Campo da retorno do web service</param>
        protected abstract void CreateReceiveProcess(string xmlBatch, BatchVO batch, string strRetorno, List<IProcessor> processors, int cstat);

        /// <summary>
        /// Metodo para setar uma conexão SVC como offline dos Jobs de contigência.
        /// </summary>
        /// <param name="uf">UF</param>
        /// <param name="connection">Conexão que será usada</param>
        protected abstract void SetSVCConnectionToOffline(int uf, OutputConnectionVO connection);
        
        /// <summary>
        /// Informa se a conexão SVC está online ou offline na UF informada.
        /// </summary>
        /// <param name="uf">UF que deseja saber o status da conexão</param>
        /// <param name="connection">Conexão que será usada</param>
        /// <param name="certificateName">O nome do certificado usado</param>
        /// <returns></returns>
        protected abstract bool IsSVCOnline(int uf, CteConnectionVO connection, string certificateName);
    }
}
