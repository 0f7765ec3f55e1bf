/*
 * Polls for the reception return of a batch sent electronically, and records its outcome per
 * document. Process caches the output connection, builds a BatchVO from LotID and asks the
 * subclass whether to abort. It then throttles through AllowProcess and finally calls the
 * subclass's VerifyReturn, putting the processor back on a queue when it is throttled or a call
 * fails. Shared state lives in the EletronicSendProcessorDTO: timestamps, the flags that pick a
 * queue, and the DicProcessors/IdentifyList pair that maps each document key to its own processor.
 * The protected helpers either queue log writes on an ITransactionMethodsManager for the caller to
 * run, or write each record at once through the database facade.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using log4net;
using JalvaTec.eForms.New.Core.Business.Constants;
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Forms;
using JalvaTec.eForms.New.Core.VO;
using JalvaTec.eForms.New.Core.Business.Impl.Manager;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.ServiceThreads;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Batch;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.DTO.SendPedingBatch;
using JalvaTec.eForms.New.Core.Exceptions;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Integration;
using JalvaTec.eForms.New.Core.Business.DTO.Send.Processor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process.Integration;
using JalvaTec.eForms.ServicesManager;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Queues;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Transaction;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eFormsMessages;
using JalvaTec.Util.Log;

using StatusMessages = JalvaTec.eForms.New.Core.Business.Model.Enum.StatusMessages;
using MessageType = JalvaTec.eForms.New.Core.Business.Model.Enum.MessageType;

namespace JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract
{
    /// <summary>
    /// processador abstrato para o retorno do envio eletrônico, contém os métodos comuns para o processamento de retorno de envio eletrônico
    /// </summary>
    public abstract class AbstractReceiveProcessor : AbstractProcessor, IReceiveProcessor
    {
        /// <summary>
        /// Time of the last "connection offline" debug line, used to emit it at most once every 60
        /// seconds. MinValue makes the first offline check log at once.
        /// </summary>
        private DateTime _lastOfflineLog = DateTime.MinValue;

        /// <summary>
        /// Selects the queue used by Enqueue: true sends to RetRecQueue and flags every document as
        /// being in it, false sends to ReceiveQueue.
        /// </summary>
        protected bool _enqueueInRet = false;
        /// <summary>
        /// Fetched through GetConnection only while null, so it is resolved once and reused by
        /// later Process runs and by AllowProcess.
        /// </summary>
        protected OutputConnectionVO _connection;

        private readonly ILog log = LogFactory.Instance.GetLogger(LogFactory.ReceiveLog);
        public byte _countReSend = 0;
        /// <summary>
        /// Recreated at the start of every Process call holding only the Id parsed from LotID.
        /// BuildNewBatch then fills in its status and process IDs, so that method relies on Process
        /// having run first.
        /// </summary>
        protected BatchVO _batch;
        /// <summary>
        /// Starts as null. ProcessDocumentsWithoutReturn dereferences it, so it must be assigned
        /// before that method is called.
        /// </summary>
        protected IIntegrationHelper _integrationHelper = null;

        /// <summary>
        /// The same object passed to the base constructor, kept under its concrete type so the
        /// electronic-send fields can be read without casting each time.
        /// </summary>
        private EletronicSendProcessorDTO _eletronicProcessor;

        /// <summary>
        /// construtor padrão
        /// </summary>
        /// <param name="processorDTO">DTO contendo informação para o processamento de retorno de envio eletrônico</param>
        public AbstractReceiveProcessor(ProcessorDTO processorDTO)
            : base(processorDTO)
        {
            // The cast throws InvalidCastException if the DTO is not an EletronicSendProcessorDTO,
            // so only electronic-send DTOs can build this processor.
            _eletronicProcessor = (EletronicSendProcessorDTO)processorDTO;
        }

        /// <summary>
        /// One polling step. Any exception other than the two caught here leaves the method without
        /// requeueing the processor.
        /// </summary>
        public override void Process()
        {
            try
            {
                // GetConnection runs only on the first call; later calls reuse the cached
                // connection.
                if (_connection == null) _connection = GetConnection();

                // long.Parse throws FormatException or OverflowException when LotID is not a valid
                // long. That exception is not caught here.
                _batch = new BatchVO() { Id = long.Parse(_eletronicProcessor.LotID) };

                // Year 1 is default(DateTime), meaning the DTO has never been run. The first run
                // time is stamped once and kept on later runs.
                if (_eletronicProcessor.FirstTimeExecution.Year == 1)
                    _eletronicProcessor.FirstTimeExecution = DateTime.Now;

                // When the subclass asks to abort, the processor is not requeued, so this polling
                // chain ends here.
                if (Abort())
                {
                    // Casts the job to TorrelioCteJobVO, which throws InvalidCastException for any
                    // other job type. The removal is attempted only when the job enables
                    // unstable-connection control.
                    if (((TorrelioCteJobVO)_eletronicProcessor.TorrelioJob).JobConfigXmlObject.Fields.EnableSefazUnstableControl)
                        UnstableConnectionManager.Instance.TryToRemoveUnstableConnection(
                            _connection.Id, ((TorrelioCteJobVO)_eletronicProcessor.TorrelioJob).CertficateName, "1", false);

                    return;
                }

                // AllowProcess reads _connection, which was set above, so this check must stay
                // after the connection lookup.
                if (!AllowProcess())
                {
                    // Garante que não vai reenfileirar de forma contínua
                    Thread.Sleep(10);
                    // The processor is requeued with no other state changed, so the next run
                    // repeats the same throttle checks.
                    Enqueue();
                    return;
                }

                //controla frequencia de envio de consultas de retorno de recepção
                _eletronicProcessor.LastExecution = DateTime.Now;

                // LastExecution is stamped just before this call, so the reconsult interval is
                // measured from this attempt even if VerifyReturn throws.
                bool isReturnReceived = VerifyReturn();

                // A false return does not requeue the processor here. Only the unstable-connection
                // entry is cleared, when that control is enabled.
                if (!isReturnReceived && ((TorrelioCteJobVO)_eletronicProcessor.TorrelioJob).JobConfigXmlObject.Fields.EnableSefazUnstableControl)
                    UnstableConnectionManager.Instance.TryToRemoveUnstableConnection(
                        _connection.Id, ((TorrelioCteJobVO)_eletronicProcessor.TorrelioJob).CertficateName, "1", false);
            }
            catch (JalvaTec.eForms.VO.SEFAZConsultException ex)
            {
                // A failed SEFAZ web service call is logged at debug level and retried through the
                // normal queue selection in Enqueue.
                log.DebugFormat("Ocorreu um erro ao contactar o Webservice da SEFAZ. Detalhes: {0}", ex.Message);
                Enqueue();
            }
            catch (DatabaseException ex)
            {
                // The database exception is stored on the shared DTO and the processor is put at
                // the top of the queue, so it is retried before the others.
                ProcessorData.DBException = ex;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
        }

        /// <summary>
        /// Verifica se determinado tempo se passou antes de fazer as tratativas de retorno de recepção
        /// </summary>
        public bool AllowProcess()
        {
            // Elapsed time since the last VerifyReturn attempt, the base for both the
            // lot-not-found wait and the reconsult interval.
            TimeSpan intervaloRet = DateTime.Now.Subtract(_eletronicProcessor.LastExecution);

            // A lot flagged as not found waits at least 5 minutes between attempts. For example,
            // with the last execution 3 minutes ago this returns false.
            if (_eletronicProcessor.LotNotFound && intervaloRet.TotalMinutes < 5)
            {
                return false;
            }

            // Here the job is cast to TorrelioEletronicJobVO, not to the TorrelioCteJobVO used in
            // Process. An offline connection blocks processing regardless of the intervals.
            if (!SettingsOutputConnectionStatusManager.Instance.IsOnline(
                ((TorrelioEletronicJobVO)_eletronicProcessor.TorrelioJob).CertficateName, _connection.Id))
            {
                // Throttles only the log line; the method returns false on every offline check
                // either way.
                TimeSpan intervaloLog = DateTime.Now.Subtract(_lastOfflineLog);

                if (intervaloLog.TotalSeconds >= 60)
                {
                    log.DebugFormat("Conexão {0} está configurada como offline, o processo de RETORNO da RECEPÇÃO do lote {1} será reenfileirado", _connection.Name, _eletronicProcessor.LotID);

                    _lastOfflineLog = DateTime.Now;
                }

                return false;
            }

            // This reads the job config through TorrelioJob without the cast used above, so it
            // takes the interval from the base job type.
            int jobRetInterval = _eletronicProcessor.TorrelioJob.JobConfigXmlObject.Fields.ReconsultInterval < 1
                                            ? 10
                                            : _eletronicProcessor.TorrelioJob.JobConfigXmlObject.Fields.ReconsultInterval;

            // The interval is in seconds, and a ReconsultInterval below 1 falls back to 10. For
            // example, with an interval of 0, 7 seconds elapsed returns false and 12 seconds
            // returns true.
            return intervaloRet.TotalSeconds < jobRetInterval ? false : true;
        }

        /// <summary>
        /// Faz a tratativa de re-enfileiramento do retorno da recepcao
        /// </summary>
        public void Enqueue()
        {
            // In the RetRecQueue case, the DTO and every document's processor are flagged before
            // the batch processor is queued.
            if (_enqueueInRet)
            {
                _eletronicProcessor.InRetRecQueue = true;

                _eletronicProcessor.IdentifyList.ForEach(delegate(String key)
                {
                    // Indexing DicProcessors throws KeyNotFoundException if an IdentifyList key
                    // has no processor, so both collections must hold the same keys.
                    IProcessor recProcessor = _eletronicProcessor.DicProcessors[key];
                    recProcessor.ProcessorData.InRetRecQueue = true;
                });

                _eletronicProcessor.QueueManager.RetRecQueue.Enqueue(this);
            }
            else
                _eletronicProcessor.QueueManager.ReceiveQueue.Enqueue(this);
        }


        /// <summary>
        /// Envia todos os documentos que não sejam caracterizados como documentos eletrônicos para a fila de eventos a frio.
        /// Todos os documentos de formulários também serão enviados para processamento.
        /// </summary>
        /// <param name="coldAndFormsProcessDic">Lista de processos que serão enviados para as filas de processamento</param> 
        protected void EnqueueFormsAndColdProcessors(IDictionary<ProcessorDTO, ProcessVO> coldAndFormsProcessDic)
        {
            // The forms queue manager is obtained once per call from the connector thread manager
            // under this name, and then shared by all forms DTOs in the loop.
            IFormsBatchQueueManager formsManager = (IFormsBatchQueueManager)ConnectorServiceThreadManager.Instance.CreateThread(
                                                                                "FormsBatchQueueManager", "GLF", System.Threading.ThreadPriority.Normal, false, null);
            foreach (ProcessorDTO processorDTO in coldAndFormsProcessDic.Keys)
            {
                // The process and process-data IDs are copied onto the DTO before it is queued, so
                // the processor that runs later knows which records to load.
                ProcessVO process = coldAndFormsProcessDic[processorDTO];

                processorDTO.ProcessID = process.Id;
                processorDTO.ProcessDataID = process.ProcessDataId;

                ProcessorEnum type = process.Kind;

                // The single forms receive kinds are mapped to the batch kind. The type is used
                // only to resolve cold processors, so this mapping has no effect on DTOs sent to
                // the forms manager.
                if (type == ProcessorEnum.FormsReceiveEventProcessor || type == ProcessorEnum.CteFormsReceiveEventProcessor)
                    type = ProcessorEnum.FormsReceiveEventProcessorBatch;


                // Forms DTOs go straight to the forms batch manager as DTOs, while every other DTO
                // is turned into a processor and placed on the cold queue.
                if (processorDTO is FormsProcessorDTO)
                {
                    formsManager.EnqueueProcessor(processorDTO);
                }
                else
                {
                    // The processor object is resolved from the Spring context by a name built
                    // from the type and the job, with the DTO passed as its constructor argument.
                    IProcessor coldProcessor = (IProcessor)SpringContextManager.Instance.GetObject(SpringObjectsConstants.GetProcessorNameByType(type, process.Job),
                                                                                                                            new object[] { processorDTO });
                    _eletronicProcessor.QueueManager.ColdQueue.Enqueue(coldProcessor);
                }
            }
        }

        /// <summary>
        /// Processa os documentos que não estavam presente no retorno da recepção
        /// </summary>
        protected virtual void ProcessDocumentsWithoutReturn(List<string> returnedDocKeys, List<string> docKeyList, ITransactionMethodsManager transactionManager)
        {
            // Each expected key that is missing from returnedDocKeys is treated as rejected. The
            // writes are only queued here and run when the caller executes the transaction.
            docKeyList.ForEach(delegate(String key)
            {
                if (!returnedDocKeys.Contains(key))
                {
                    log.DebugFormat("Documento {0} não estava presente no retorno da recepção", key);

                    IProcessor recProcessor = _eletronicProcessor.DicProcessors[key];

                    // Each document gets an error message, a Rejected status with code 999, and an
                    // update limited to its DocumentStatus column, all in the caller's
                    // transaction.
                    transactionManager.AddMethod(() => _servicesPool.LogDocumentMessageService.Create(recProcessor.ProcessorData.ProcessID,
                        recProcessor.ProcessorData.LogDocID, MessageKindEnum.Geral, StatusMessages.Erro, (int)Messages.ErroDocumentoNaoEstavaPresenteNoRetornoDaRecepcao));

                    transactionManager.AddMethod(() => _servicesPool.LogDocumentStatusService.Create(recProcessor.ProcessorData.ProcessID,
                        recProcessor.ProcessorData.LogDocID, 999, LogDocumentStatusEnum.Rejected));

                    var logDocument = new LogDocumentVO { Id = recProcessor.ProcessorData.LogDocID, DocumentStatus = (int)LogDocumentStatusEnum.Rejected };
                    transactionManager.AddMethod(() => _servicesPool.LogDocumentService.UpdateById(logDocument, logDocument.GetPropertyInfo(() => logDocument.DocumentStatus)));

                    // The rejection integration process is created through the same transaction
                    // manager, so it is saved or dropped together with the rejection records.
                    this._integrationHelper.CreateIntegrationProcess(recProcessor.ProcessorData, ProcessorEnum.SendMessageRejectionIntegration,
                        transactionManager, ProcessStatusEnum.InProcessing);
                }
            });
        }

        /// <summary>
        /// Adiciona as LogDocumentMessage na base de dados para todos os documentos do lote
        /// </summary>
        protected void SaveBatchNotProcessed(ITransactionMethodsManager transactionManager)
        {
            //Mostra a mensagem somente de 5 em 5 minutos.
            TimeSpan intervaloEnvioMensagemNaoProcessado = DateTime.Now.Subtract(_eletronicProcessor.LastReceptionFailMessage);

            // LastReceptionFailMessage is moved forward only when messages are written, so with
            // the last message 4 minutes ago nothing is recorded, and with 6 minutes ago every
            // document gets two messages and a ReturnPendency status.
            if (intervaloEnvioMensagemNaoProcessado.TotalMinutes >= 5)
            {
                // The timestamp is moved forward before the writes are queued, so it does not
                // depend on whether the caller's transaction later succeeds.
                _eletronicProcessor.LastReceptionFailMessage = DateTime.Now;

                // For every document in the batch, two messages and a ReturnPendency status are
                // queued on the caller's transaction.
                _eletronicProcessor.IdentifyList.ForEach(delegate(string key)
                {
                    IProcessor recProcessor = _eletronicProcessor.DicProcessors[key];

                    transactionManager.AddMethod(() => _servicesPool.LogDocumentMessageService.Create(recProcessor.ProcessorData.ProcessID,
                        recProcessor.ProcessorData.LogDocID, MessageKindEnum.Geral, StatusMessages.Erro, (int)Messages.LoteEmProcessamentoMais3Minutos));

                    transactionManager.AddMethod(() => _servicesPool.LogDocumentMessageService.Create(recProcessor.ProcessorData.ProcessID,
                        recProcessor.ProcessorData.LogDocID, MessageKindEnum.Geral, StatusMessages.Informativo, (int)Messages.Sending));

                    transactionManager.AddMethod(() => _servicesPool.LogDocumentStatusService.Create(recProcessor.ProcessorData.ProcessID,
                        recProcessor.ProcessorData.LogDocID, null, LogDocumentStatusEnum.ReturnPendency));
                });
            }
        }

        /// <summary>
        /// Transactional variant. The process and log document are loaded at once with separate
        /// calls for each key, and only the two message inserts are queued for the caller to run.
        /// </summary>
        protected void SetAttemptStatus(EletronicSendProcessorDTO processor, ITransactionMethodsManager transactionManager)
        {
            processor.IdentifyList.ForEach(delegate(string key)
            {
                IProcessor recProcessor = processor.DicProcessors[key];

                var process = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.LoadById(recProcessor.ProcessorData.ProcessID));
                var logDocument = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.LoadById(recProcessor.ProcessorData.LogDocID));

                transactionManager.AddMethod(() =>
                                                _servicesPool.LogDocumentMessageService.InsertLogMessage(process, logDocument, MessageKindEnum.Geral,
                                                StatusMessages.Erro, (int)Messages.LowMemoryAttempt, null, MessageType.Geral));

                transactionManager.AddMethod(() =>
                                                _servicesPool.LogDocumentMessageService.InsertLogMessage(process, logDocument, MessageKindEnum.Geral,
                                                StatusMessages.Informativo, (int)Messages.Sending, null, MessageType.Geral));
            });
        }

        /// <summary>
        /// Direct variant. The same two messages are written immediately by ID through the
        /// services, with no transaction manager and no entity loading.
        /// </summary>
        protected void SetAttemptStatus(EletronicSendProcessorDTO processor)
        {
            processor.IdentifyList.ForEach(delegate(string key)
            {
                IProcessor recProcessor = processor.DicProcessors[key];

                _servicesPool.LogDocumentMessageService.Create(recProcessor.ProcessorData.ProcessID,
                        recProcessor.ProcessorData.LogDocID, MessageKindEnum.Geral, StatusMessages.Erro, (int)Messages.LowMemoryAttempt);

                _servicesPool.LogDocumentMessageService.Create(recProcessor.ProcessorData.ProcessID,
                        recProcessor.ProcessorData.LogDocID, MessageKindEnum.Geral, StatusMessages.Informativo, (int)Messages.Sending);
            });
        }

        /// <summary>
        /// Direct variant. For each document it writes an error message and a Rejected status
        /// carrying cStat, then marks the pending status Finalized. Each write is its own facade
        /// call, not a grouped transaction.
        /// </summary>
        protected void AddCancelSendStatus(EletronicSendProcessorDTO processor, int cStat)
        {
            processor.IdentifyList.ForEach(delegate(string key)
            {
                IProcessor recProcessor = processor.DicProcessors[key];
                var process = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.LoadById(recProcessor.ProcessorData.ProcessID));
                var logDocument = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.LoadById(recProcessor.ProcessorData.LogDocID));

                //Faz log dos documentos que foram rejeitados no envio
                LogDocumentMessageVO logDocMessage = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.Create(recProcessor.ProcessorData.ProcessID,
                        recProcessor.ProcessorData.LogDocID, MessageKindEnum.Geral, StatusMessages.Erro, (int)Messages.StatusSendCancel));

                LogDocumentStatusVO logDocStatus = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.Create(recProcessor.ProcessorData.ProcessID,
                        recProcessor.ProcessorData.LogDocID, cStat, LogDocumentStatusEnum.Rejected));

                _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.SetDocumentStatus(recProcessor.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized));
            });
        }

        /// <summary>
        /// Transactional variant. It loads the process and log document at once, then queues the
        /// message, the status with cStat and the Finalized mark for the caller to run.
        /// </summary>
        protected void AddCancelSendStatus(EletronicSendProcessorDTO processor, int cStat, ITransactionMethodsManager transactionManager)
        {
            processor.IdentifyList.ForEach(delegate(string key)
            {
                IProcessor recProcessor = processor.DicProcessors[key];
                var process = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.LoadById(recProcessor.ProcessorData.ProcessID));
                var logDocument = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.LoadById(recProcessor.ProcessorData.LogDocID));

                //Faz log dos documentos que foram rejeitados no envio
                transactionManager.AddMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(process, logDocument, MessageKindEnum.Geral,
                                                StatusMessages.Erro, (int)Messages.StatusSendCancel, null, MessageType.Geral));

                transactionManager.AddMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(process, logDocument, cStat, LogDocumentStatusEnum.Rejected));

                transactionManager.AddMethod(() => _servicesPool.LogDocumentService.SetDocumentStatus(recProcessor.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized));
            });
        }

        /// <summary>
        /// Monta o novo lote para ser enviado chamando o processo de geração do XML
        /// </summary>
        protected void BuildNewBatch(ref List<IProcessor> sendProcessors, ITransactionMethodsManager transactionManager)
        {
            // Process IDs are collected in the order of sendProcessors and stored on the batch
            // together with the InProcessing status.
            List<long> processIDList = new List<long>();

            sendProcessors.ForEach(delegate(IProcessor pro)
            {
                processIDList.Add(pro.ProcessorData.ProcessID);
            });

            _batch.BatchStatus = BatchStatusEnum.InProcessing; //Lote em processamento.
            _batch.ProcessIDListLong = processIDList;

            // Only the BatchStatus and ProcessIdList properties are written by this update.
            transactionManager.AddMethod(() => _servicesPool.BatchService.UpdateById(_batch, _batch.GetPropertyInfo(() => _batch.BatchStatus),
                                                                        _batch.GetPropertyInfo(() => _batch.ProcessIdList)));

            _eletronicProcessor.SchemaValidated = true;

            // This executes everything queued on transactionManager, including methods the caller
            // added before this call, and not only the batch update.
            _databaseFacade.InvokeTransactionMethods(transactionManager, NHibernate.FlushMode.Auto);

            foreach (IProcessor proc in sendProcessors)
            {
                // Only processors without XML are reloaded. Each one costs two reads: the process
                // first, then its process data by ProcessDataId.
                if (string.IsNullOrEmpty(proc.ProcessorData.eXml))
                {
                    ProcessVO baseProcess = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.GetByIdHQL(proc.ProcessorData.ProcessID));

                    baseProcess.ProcessData = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessDataService.GetByIdHQL(baseProcess.ProcessDataId));

                    proc.ProcessorData.eXml = baseProcess.ProcessData.DocumentLegacy;

                    // ExtraDoc is overwritten only when the stored value is non-empty, so an
                    // existing ExtraDoc is kept otherwise.
                    if (!string.IsNullOrEmpty(baseProcess.ProcessData.ExtraDoc)) proc.ProcessorData.ExtraDoc = baseProcess.ProcessData.ExtraDoc;
                }
            }
        }

        /// <summary>
        /// Returns whether the reception return was received. Process uses false only to clear the
        /// unstable-connection entry.
        /// </summary>
        public abstract bool VerifyReturn();

        public abstract void ValidSchemaXML(string lotXml, int cStat, string strRecRecepcao, BatchVO batch);

        public abstract void ProcessReturn(string strRec, IDictionary<string, IProcessor> dicProcessors, List<string> docKeyList, string batchId, bool IsFakeReturn);

        /// <summary>
        /// Returning true makes Process stop without requeueing, after the optional
        /// unstable-connection cleanup.
        /// </summary>
        public abstract bool Abort();

        /// <summary>
        /// Called by Process only while _connection is null; the result is cached for later runs.
        /// </summary>
        public abstract OutputConnectionVO GetConnection();

        public abstract void RejectProcessors(int cstat, string strRecRecepcao);

        /// <summary>
        /// For each process in the partial batch, it loads the process and log document and writes
        /// one informational message that the batch send is starting. Each read and write is a
        /// separate facade call.
        /// </summary>
        public void SetStatusErrorAndAttemptStatus(PartialPendingBatchDTO batch)
        {
            PartialProcessDTO process = null;

            foreach (long idn in batch.DicProcess.Keys)
            {
                process = batch.DicProcess[idn];

                var proc = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.LoadById(process.ProcessId));
                var logdoc = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.LoadById(process.LogDocId));

                _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(proc, logdoc, MessageKindEnum.Geral,
                                                    StatusMessages.Informativo, (int)Messages.IniciandoEnvioLote, null, MessageType.Geral));
            }
        }
    }
}
