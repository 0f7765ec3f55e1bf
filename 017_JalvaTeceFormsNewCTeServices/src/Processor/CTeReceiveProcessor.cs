/*
 * Polls the SEFAZ receipt service for a submitted CTe batch and decides, from the returned cStat,
 * whether the batch is finished or must be re-queued. VerifyReturn returns true only right after
 * calling base.Enqueue(); every other path returns false. Pending or tolerated codes re-queue the
 * batch, but only within a time budget that starts from FirstTimeExecution. Schema errors,
 * rejections, a processed lot and a lot that cannot be found each take their own path. Any
 * exception marks the batch as Error and builds an automatic adjustment for each document in the
 * batch.
 */
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.CTe;
using JalvaTec.eForms.New.Core.Business.DTO.Send.Processor;
using JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract;
using JalvaTec.eForms.New.Core.Business.Impl.Util;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Batch;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Business.Model.VO.SefazCommunication;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Transaction;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Util;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.eForms.ServicesManager;
using JalvaTec.Services.CTeService;
using JalvaTec.Services.Util;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace JalvaTec.eForms.New.CTeServices.Processor
{
    public partial class CTeReceiveProcessor : AbstractReceiveProcessor
    {
        private log4net.ILog _log = LogFactory.Instance.GetLogger(LogFactory.ReceiveLog);
        private IStatisticsHelperCTe _statisticsHelperCTe = null;
        private IXmlHelperCTe _xmlHelperCTe = null;
        private IRepositoryHelper _repository = null;
        private IProcessorHelperCTe _processorHelperCTe = null;
        private IB2BHelper _b2bHelper = null;
        private IBatchHelper _batchHelper = null;
        private IContingencyHelper _contingencyHelper = null;
        private ITechnicalManagerHelper _technicalManagerHelperCTe = null;
        /// <summary>
        /// Typed view of the processor DTO given to the constructor; the batch's LotID, its
        /// document keys (IdentifyList) and the per-document processors (DicProcessors) are all
        /// read from it.
        /// </summary>
        private CTeProcessorDTO _cteProcessor;
        /// <summary>
        /// Filled on the first VerifyReturn call from the base _connection and reused on later
        /// calls.
        /// </summary>
        private CteConnectionVO _cteConnection;

        public CTeReceiveProcessor(ProcessorDTO processorDTO) : base(processorDTO)
        {
            // The cast throws InvalidCastException unless the DTO is a CTeProcessorDTO, so this
            // receiver only accepts CTe batches.
            _cteProcessor = (CTeProcessorDTO)processorDTO;
        }

        public override OutputConnectionVO GetConnection()
        {
            return _processorHelperCTe.GetConnection(_cteProcessor);
        }

        public override bool VerifyReturn()
        {
            try
            {
                // Casts the base connection once, because the unstable-connection settings below
                // are read from its config.
                if (_cteConnection == null) _cteConnection = (CteConnectionVO)_connection;

                _log.DebugFormat("Verificando retorno do processamento do lote: {0} - Processo: {1}", _cteProcessor.LotID, _cteProcessor.ProcessID);


                // eReceptionXml holds the reception reply; its nRec and tpAmb values are sent back
                // to the service to ask for this receipt's result.
                XDocument document = XDocument.Parse(_cteProcessor.eReceptionXml);

                var recibo = document.FindElement("nRec").ValueOrDefault();
                var amb = document.FindElement("tpAmb").ValueOrDefault();

                var cStat = 0;
                var sefazReturn = string.Empty;

                var sefazWsReturn = ConsultRetReceipt(recibo, amb);
                cStat = sefazWsReturn.cstat;
                sefazReturn = sefazWsReturn.SefazReturn;

                // The raw reply is logged on every document before any branch runs, so each
                // outcome keeps a trace.
                LogSefazMessageToAllDocuments(sefazReturn);

                _log.DebugFormat("Recebeu retorno do web service CSTAT: {0}", cStat);

                // Handles codes on the tolerated list and codes that mean the lot is still in
                // progress; both re-queue the batch unless the time budget below has run out.
                if (SendManager.cStatsCTe.Contains(cStat) || cStat == (int)CTeStatus.LOT_PROCESSING || cStat == (int)CTeStatus.WAITING_REQUEST)
                {
                    if (cStat == (int)CTeStatus.LOT_PROCESSING || cStat == (int)CTeStatus.WAITING_REQUEST)
                        _log.DebugFormat("Lote: {0} em processamento. CSTAT: {1}", _cteProcessor.LotID, cStat);
                    else
                        _log.DebugFormat("CSTAT tolerado");

                    // When unstable control is on, a slow reply marks this connection as unstable.
                    if (_cteProcessor.TorrelioJob.JobConfigXmlObject.Fields.EnableSefazUnstableControl)
                    {
                        // The offline time comes from the job if it is positive, then from the
                        // connection if that is positive, otherwise 0. For example, job 0 and
                        // connection 10 give 10.
                        var Offline = _cteProcessor.TorrelioJob.JobConfigXmlObject.Fields.ConnectionOfflineTime > 0 ? _cteProcessor.TorrelioJob.JobConfigXmlObject.Fields.ConnectionOfflineTime : _cteConnection.ConfigXmlObject.Fields.ConnectionOfflineTime > 0 ? _cteConnection.ConfigXmlObject.Fields.ConnectionOfflineTime : 0;
                        // A negative configured delay falls back to 500 ms.
                        var delay = _cteConnection.ConfigXmlObject.Fields.ConnectionOfflineDelay >= 0 ? _cteConnection.ConfigXmlObject.Fields.ConnectionOfflineDelay : 500;

                        // Time from the last send to the reply, in milliseconds. With a delay of
                        // 500, a reply 800 ms after LastSend marks the connection unstable.
                        var SefazReplyTime = (sefazWsReturn.SefazReturnDatetime - _cteProcessor.LastSend).TotalMilliseconds;
                        if (SefazReplyTime > delay)
                            UnstableConnectionManager.Instance.AddUnstableConnection(_cteConnection.Id, Offline, ((JalvaTec.eForms.New.Core.Business.Model.VO.TorrelioEletronicJobVO)_cteProcessor.TorrelioJob).CertficateName, "1", false);
                    }

                    var xMotivo = _xmlHelperCTe.GetDynamicMessage(cStat, "", sefazReturn);

                    // Records the interim code and message on each document of the batch.
                    _cteProcessor.IdentifyList.ForEach(key =>
                    {
                        IProcessor recProcessor = _cteProcessor.DicProcessors[key];

                        _databaseFacade.InvokeSingleMethod<LogDocumentMessageVO>(() => _servicesPool.LogDocumentMessageService.Create(recProcessor.ProcessorData.ProcessID, recProcessor.ProcessorData.LogDocID, MessageKindEnum.CTe, StatusMessages.Sucesso, cStat, xMotivo, JalvaTec.eForms.New.Core.Business.Model.Enum.MessageType.Geral));
                    });

                    MemoryHelper.FreeMemoryOfProcessors(new List<IProcessor>(_cteProcessor.DicProcessors.Values));

                    // The first re-queue stamps the start of a 5-minute window.
                    if (_countReSend == 0)
                        _cteProcessor.StartDateReQueue = DateTime.Now;

                    var timeSpan = DateTime.Now.Subtract(_cteProcessor.StartDateReQueue);
                    // After 5 minutes in the window, each document's status is queried directly.
                    // The flag passed in is true once 20 minutes have passed since
                    // FirstTimeExecution.
                    if (timeSpan.TotalMinutes >= 5)
                    {
                        _log.DebugFormat("Consultando documentos que estão pendentes de retorno no lote Id {0} ", _cteProcessor.LotID);

                        if (ConsultStatusForUnstableRetRecept((DateTime.Now.Subtract(_cteProcessor.FirstTimeExecution).TotalMinutes >= 20)))
                        {
                            _log.DebugFormat("Encontrados o status final de todos os documentos do lote Id {0} ", _cteProcessor.LotID);
                            return false;
                        }

                        // Restarts the window, so the direct status query and the timeout check
                        // below run about once every 5 minutes.
                        _cteProcessor.StartDateReQueue = DateTime.Now;

                        // Caso exista uma regra de tempo limite para receber o retorno, adicionar mais 1 min.
                        var timeoutValue = ((JalvaTec.eForms.New.Core.Business.Model.VO.TorrelioEletronicJobVO)_cteProcessor.TorrelioJob).ReturnReceiptTimeout > 0 ? (((JalvaTec.eForms.New.Core.Business.Model.VO.TorrelioEletronicJobVO)_cteProcessor.TorrelioJob).ReturnReceiptTimeout + 1) : 20;
                        // Example: a ReturnReceiptTimeout of 30 gives 31 minutes, and 0 gives 20.
                        // Because this check sits inside the 5-minute window, it can fire up to
                        // one window late.
                        if (DateTime.Now.Subtract(_cteProcessor.FirstTimeExecution).TotalMinutes >= timeoutValue)
                        {
                            if (!string.IsNullOrEmpty(sefazReturn))
                            {
                                // Rewrites the code and message inside the reply text. It only
                                // takes effect where the text matches exactly; with an empty
                                // reply, the batch is rejected with the original cStat.
                                sefazReturn = sefazReturn
                                    .Replace($@"<cStat>{cStat}</cStat>", $@"<cStat>37</cStat>")
                                    .Replace($@"<xMotivo>{xMotivo}</xMotivo>", $@"<xMotivo>Tempo limite de {timeoutValue} minutos para espera do retorno atingido</xMotivo>");
                                cStat = (int)CTeStatus.NOT_RECEIVED;
                            }

                            RejectProcessors(cStat, sefazReturn);
                            return false;
                        }
                    }

                    _countReSend++;
                    base.Enqueue();
                    return true;
                }
                else if (cStat.IsIn(new int[] { (int)CTeStatus.XML_SCHEMA_ERROR, (int)CTeStatus.XML_VS_SCHEMA_ERROR, (int)CTeStatus.INVALID_BRAZILIAN_TAX_CODE }) && !_cteProcessor.SchemaValidated)
                {
                    ValidSchemaXML(_cteProcessor.eLotXml, cStat, sefazReturn, _batch);
                    return false;
                }
                else if (cStat > (int)CTeStatus.APPROVED || cStat.IsIn(new int[] { (int)CTeStatus.CONNECTION_FAILURE_SVAN_SVFAN_SVRS, (int)CTeStatus.CONNECTION_FAILURE_SVC, (int)CTeStatus.WS_NOT_FOUND }))
                {
                    RejectProcessors(cStat, sefazReturn);
                    return false;
                }

                switch (cStat)
                {
                    case (int)CTeStatus.LOT_PROCESSED:
                        _log.DebugFormat("Lote: {0} processado com sucesso", _cteProcessor.LotID);

                        // The reply carries the per-document results, which ProcessReturn applies
                        // to each document key.
                        ProcessReturn(sefazReturn, _cteProcessor.DicProcessors, _cteProcessor.IdentifyList, _cteProcessor.LotID, false);
                        return false;
                    case (int)CTeStatus.LOT_NOT_FOUND:
                        _cteProcessor.LotNotFound = true;
                        _log.DebugFormat("Lote: {0} não localizado", _cteProcessor.LotID);

                        // The counter is compared to exactly 3. Starting from 0, the batch is
                        // re-consulted three times, and the fourth not-found reply ends it.
                        if (_cteProcessor.AttemptConsultingCount == 3)
                        {
                            _log.DebugFormat("Lote: {0} - tempo limite de consultas expirado", _cteProcessor.LotID);
                            SetAttemptStatus(_cteProcessor);
                            AddCancelSendStatus(_cteProcessor, cStat);

                            // The batch status update and one CteSend integration process per
                            // document are queued on one transaction manager and run together at
                            // the end.
                            ITransactionMethodsManager transactionManager = (ITransactionMethodsManager)SpringContextManager.Instance.GetObjectFromContext("Receive", "TransactionMethodsManager");

                            _batch.BatchStatus = BatchStatusEnum.Error;
                            transactionManager.AddMethod(() => _servicesPool.BatchService.UpdateById(_batch, _batch.GetPropertyInfo(() => _batch.BatchStatus)));

                            _cteProcessor.IdentifyList.ForEach(documentKey => _integrationHelper.CreateIntegrationProcess(_cteProcessor.DicProcessors[documentKey].ProcessorData, ProcessorEnum.CteSend, transactionManager));

                            _databaseFacade.InvokeTransactionMethods(transactionManager);

                            return false;
                        }

                        _cteProcessor.AttemptConsultingCount++;

                        _log.DebugFormat("Reconsultando o lote: {0} pela {1} vez", _cteProcessor.LotID, _cteProcessor.AttemptConsultingCount);

                        // Marks this re-queue as a retry of the return query before the batch goes
                        // back on the queue.
                        _enqueueInRet = true;
                        SetAttemptStatus(_cteProcessor);
                        base.Enqueue();
                        return true;
                    default:
                        _log.ErrorFormat("Retorno invalido para o lote: {0} - cStat retornado {1}", _cteProcessor.LotID, cStat);
                        // Any other code is logged as an error and the batch is re-queued.
                        base.Enqueue();
                        return true;
                }
            }
            catch (Exception ex)
            {
                // On any exception, the batch status update and each document's status update are
                // queued together and run in one call at the end.
                ITransactionMethodsManager transactionManager = (ITransactionMethodsManager)SpringContextManager.Instance.GetObjectFromContext("Receive", "TransactionMethodsManager");

                _log.ErrorFormat("Erro no retorno do lote: {0} - Mensagem {1}", _cteProcessor.LotID, ex.ToString());

                _batch.BatchStatus = BatchStatusEnum.Error;
                transactionManager.AddMethod(() => _servicesPool.BatchService.UpdateById(_batch, _batch.GetPropertyInfo(() => _batch.BatchStatus)));
                _cteProcessor.IdentifyList.ForEach(key =>
                {
                    var recProcessor = _cteProcessor.DicProcessors[key];
                    CreateAutomaticAdjustForDocument(key, recProcessor, transactionManager);
                });
                _databaseFacade.InvokeTransactionMethods(transactionManager);
                return false;
            }
        }

        /// <summary>
        /// Finalizes one document and creates a pair of processes: the original one, then an
        /// adjustment linked to it. Each Create call runs at once through InvokeSingleMethod, while
        /// the document status update only runs when the caller invokes the shared transaction
        /// manager.
        /// </summary>
        private void CreateAutomaticAdjustForDocument(string key, IProcessor recProcessor, ITransactionMethodsManager transactionManager)
        {
            _log.DebugFormat("Criando ped-ajuste automático para o documento: {0} - Job: {1}", key, _cteProcessor.TorrelioJob.JobName);
            var logDocument = new LogDocumentVO { Id = recProcessor.ProcessorData.LogDocID, DocumentStatus = (int)LogDocumentPendingStatusEnum.Finalized };

            transactionManager.AddMethod(() => _servicesPool.LogDocumentService.UpdateById(logDocument, logDocument.GetPropertyInfo(() => logDocument.DocumentStatus)));

            var originalProcess = GetAdjustOriginalProcess(recProcessor.ProcessorData.TorrelioJob, key);
            // ProcessData is created before its Process, for both the original and the adjustment.
            _databaseFacade.InvokeSingleMethod<ProcessDataVO>(() => _servicesPool.ProcessDataService.Create(originalProcess.ProcessData));
            _databaseFacade.InvokeSingleMethod<ProcessVO>(() => _servicesPool.ProcessService.Create(originalProcess));

            var adjustProcess = GetAdjustProcess(recProcessor.ProcessorData.TorrelioJob, key, recProcessor.ProcessorData.LogDocID);
            adjustProcess.RegistryProcess = originalProcess;
            // The adjustment is linked to the original through both the object and its Id, which
            // is read after the original's Create call.
            adjustProcess.RegistryProcessId = originalProcess.Id;
            _databaseFacade.InvokeSingleMethod<ProcessDataVO>(() => _servicesPool.ProcessDataService.Create(adjustProcess.ProcessData));
            _databaseFacade.InvokeSingleMethod<ProcessVO>(() => _servicesPool.ProcessService.Create(adjustProcess));
        }
    }
}
