/*
 * Builds XML lots of CTe documents for sending and records each document's progress in the
 * database. CreateBatch takes documents from a caller-owned list into one lot bounded by the job's
 * size limit, and CreateBatchSync does the same for a single document. Both create a batch record,
 * put its id into the lot XML, and mark each document as inserted or rejected.
 * CreateSendPendingLotProcess takes a built lot that was not sent and hands it to a background
 * pending-lot manager. All database work goes through _databaseAccessFacade and the services in
 * _pool. Retries clear the current session and sleep 30 seconds between tries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using log4net;
using JalvaTec.eForms.New.Core.Business.DTO.Batch;
using JalvaTec.eForms.New.Core.Business.DTO.Send.Processor;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.ServiceThreads;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Business.Model.VO.Batch;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Facade;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.SendPendingBatch;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Transaction;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Pools.Services;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.Util.Log;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.eForms.New.Core.Interfaces;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Util;
using JalvaTec.eForms.New.Core.Business.Constants;

namespace JalvaTec.eForms.New.Core.Business.Impl.Util
{
    public class BatchHelper : IBatchHelper
    {
        /// <summary>
        /// Service pool that supplies every service this class calls. Nothing in this class assigns
        /// it, so it must be set before any method that reaches the database runs.
        /// </summary>
        protected IServicesPool _pool = null;
        protected IIntegrationHelper _integrationHelper = null;
        /// <summary>
        /// Every database call here is wrapped in InvokeSingleMethod on this facade. The only
        /// exception is the deferred log insert queued on a transaction manager in
        /// CreateSendPendingLotProcess.
        /// </summary>
        protected IDatabaseAccessFacade _databaseAccessFacade = null;
        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.SendLog);

        /// <summary>
        /// Compares the UTF-8 byte count of the text, not its character count, against the limit.
        /// For example, a limit of 500 KB becomes 512000 bytes, and a lot of exactly 512000 bytes
        /// is still valid.
        /// </summary>
        public bool BatchSizeIsValid(string lotXml, int maxFileSizeKB)
        {
            maxFileSizeKB *= 1024; //KB to Bytes
            return Encoding.UTF8.GetBytes(lotXml).Length <= maxFileSizeKB;
        }

        /// <summary>
        /// Cria um processo de envio de um lote que ainda não foi enviado para a sefaz, para ser enviado futuramente, quando será criado o IProcessor correspondente
        /// </summary>
        /// <param name="xmlBatch"></param>
        /// <param name="batchId"></param>
        /// <param name="processors"></param>
        /// <param name="wsCStat"></param>
        /// <param name="processorMain"></param>
        /// <param name="lotDate"></param>
        /// <param name="connection"></param>
        /// <param name="transactionMethodsManager"></param>
        public void CreateSendPendingLotProcess(string xmlBatch, long batchId, List<IProcessor> processors, int wsCStat, IEletronicSendProcessorDTO processorMain, DateTime lotDate, OutputConnectionVO connection, ITransactionMethodsManager transactionMethodsManager = null)
        {
            // Writes an Aguardando log message for every document. Then it builds a contingency
            // processor for the whole lot and queues it on the pending-lot thread manager.
            _log.DebugFormat("Colocando {0} documento(s) do lote {1} no gerenciador de lotes pendentes de envio", processors.Count, batchId);
            // Documents are keyed by DocumentKey, so a repeated key replaces the earlier processor
            // in the dictionary. indentifyList still gets one entry per input item.
            var dicProcessors = new Dictionary<string, IProcessor>();
            var indentifyList = new List<string>();
            processors.ForEach(processor =>
            {
                ProcessVO process = FillProcessVo(processor);
                var logDocument = new LogDocumentVO { Id = processor.ProcessorData.LogDocID };
                // With no transaction manager, each log message is written at once. Otherwise it
                // is only queued, and it is written when that manager runs its methods.
                if (transactionMethodsManager == null)
                    _databaseAccessFacade.InvokeSingleMethod(() =>
                        _pool.LogDocumentMessageService.InsertLogMessage(process, logDocument,
                            MessageKindEnum.CTe, StatusMessages.Aguardando, wsCStat));
                else
                {
                    transactionMethodsManager.AddMethod(() =>
                    _pool.LogDocumentMessageService.InsertLogMessage(process, logDocument, MessageKindEnum.CTe, StatusMessages.Aguardando, wsCStat));
                }

                dicProcessors[processor.ProcessorData.DocumentKey] = processor;
                indentifyList.Add(processor.ProcessorData.DocumentKey);
            });

            // IsContingency is set and the lot XML is passed as built, so the queued processor
            // works from this exact content.
            var processorDTO = new EletronicSendProcessorDTO
            {
                DicProcessors = dicProcessors,
                IdentifyList = indentifyList,
                QueueManager = processorMain.QueueManager,
                TorrelioJob = processorMain.TorrelioJob,
                eLotXml = xmlBatch,
                LastExecution = DateTime.Now,
                IsContingency = true,
                LotID = batchId.ToString(),
                LotDate = lotDate
            };

            // When no connection is given, it is taken from the first document's data. So this
            // path needs a non-empty processors list.
            if (connection == null)
            {
                var helper = (IProcessorHelperCTe)SpringContextManager.Instance.GetObject("ProcessorHelperCTe");
                connection = helper.GetConnection(dicProcessors[indentifyList[0]].ProcessorData);
            }

            var objProcessor = (IProcessor)SpringContextManager.Instance.GetObject(SpringObjectsConstants.GetProcessorNameByType(ProcessorEnum.CTeContingencySendPendingBatch, processorMain.TorrelioJob), new object[] { processorDTO });
            
            var manager = (ISendPendingBatchManager)ConnectorServiceThreadManager.Instance.CreateMonitoredThread("SendPendingBatchManager", "GLP", ThreadPriority.Normal, isBackground: true);

            // TorrelioJob is read through an as-cast. It must be a TorrelioEletronicJobVO, or
            // reading CertficateName fails with a null reference.
            manager.Add(objProcessor, connection, (processorMain.TorrelioJob as TorrelioEletronicJobVO).CertficateName);
        }

        /// <summary>
        /// Copies the identifiers from the processor data into a new ProcessVO. RegistryProcess and
        /// ProcessData are stub objects that carry only their Id, which is enough for the id-based
        /// updates and inserts done later.
        /// </summary>
        private ProcessVO FillProcessVo(IProcessor processor)
        {
            var process = new ProcessVO
            {
                Id = processor.ProcessorData.ProcessID,
                ProcessDataId = processor.ProcessorData.ProcessDataID,
                LogDocId = processor.ProcessorData.LogDocID,
                Job = processor.ProcessorData.TorrelioJob,
                RegistryProcess = new ProcessVO { Id = processor.ProcessorData.RegistryProcessID },
                ProcessData = new ProcessDataVO { Id = processor.ProcessorData.ProcessDataID }
            };
            return process;
        }
        
        /// <summary>
        /// Takes documents from the head of processors until the list is empty or the next document
        /// no longer fits. The list is changed in place. Accepted and rejected documents are
        /// removed, documents that did not fit stay at the head, and repeated keys are appended
        /// back at the end.
        /// </summary>
        public IBatchToSendDTO CreateBatch(ref List<IProcessor> processors, EletronicOutputConnectionVO connection, TorrelioEletronicJobVO job)
        {
            IXmlHelper helper = null;
            var identifyList = new List<string>();
            var docsNotCreated = new List<IProcessor>();
            var lotProcessors = new List<IProcessor>();
            var sbLot = new StringBuilder();
            var batchDto = new BatchToSendDTO();
            // completeLot holds the header plus every accepted document. docBatch stays the bare
            // header, so a single document can be checked against the limit on its own.
            string completeLot = "";
            string docBatch = "";
            string eotBatch = "";
            BatchStatusEnum statusBatch;
            BatchVO batchVo;

            // The header and footer are only set for a CteConnectionVO without ConnectionCte400.
            // Otherwise both stay empty, and helper is never fetched on this path.
            if (connection is CteConnectionVO)
            {
                var cteConnection = (CteConnectionVO)connection;

                if (!cteConnection.ConnectionCte400)
                {
                    var layout = cteConnection.CabVersionSynchronous;
                    helper = (IXmlHelper)SpringContextManager.Instance.GetObject("XmlHelperCTe");
                    // The header is built with a fifteen-character placeholder id. Once the batch
                    // record exists, the lot XML is passed through UpdateLotID with the real batch
                    // id.
                    sbLot.Append(helper.GetLotHeader(layout, false, "000000000000000", cteConnection.UseOnlyDefaultNamespace));
                    eotBatch = ((IXmlHelperCTe)helper).CTeBatchFooter;
                }
            }

            _log.DebugFormat("Criando novo lote com {0} documento(s)", processors.Count);
            completeLot = sbLot.ToString();
            docBatch = sbLot.ToString();
            statusBatch = BatchStatusEnum.Created;
            batchVo = new BatchVO();

            while (processors.Count > 0)
            {
                // A second document with a key already in this lot is set aside rather than added.
                // Two entries with the same key never go into one lot.
                if (identifyList.Contains(processors[0].ProcessorData.DocumentKey))
                {
                    //Aqui o acabam pendurados, para finalizar num futuro não mais de lote.
                    docsNotCreated.Add(processors[0]);
                    processors.RemoveAt(0);
                    continue;
                }

                identifyList.Add(processors[0].ProcessorData.DocumentKey);

                var processor = processors[0];
                var baseProcess = FillProcessVo(processor);
                baseProcess.LogDocument = new LogDocumentVO {Id = processor.ProcessorData.LogDocID};

                // When the processor has no XML in memory, it is loaded from
                // ProcessData.DocumentLegacy. ExtraDoc is copied only when the stored value is
                // non-empty, so an existing value is not overwritten with an empty one.
                if (string.IsNullOrEmpty(processor.ProcessorData.eXml))
                {
                    baseProcess.ProcessData = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessDataService.GetById(baseProcess.ProcessDataId));
                    _log.DebugFormat("Xml nulo");
                    processor.ProcessorData.eXml = baseProcess.ProcessData.DocumentLegacy;

                    if (!string.IsNullOrEmpty(baseProcess.ProcessData.ExtraDoc))
                        processor.ProcessorData.ExtraDoc = baseProcess.ProcessData.ExtraDoc;
                }

                var xmlDocument = helper.MakeCanonical(processor.ProcessorData.eXml);
                // This check uses header + document + footer only. If that alone exceeds the
                // limit, the document can never fit in any lot and is rejected with cStat 214.
                // RejectedFinalizedBatch removes it from the head of processors, so the loop goes
                // on with the next one.
                if (!BatchSizeIsValid(docBatch + xmlDocument + eotBatch, job.FileSize))
                {
                    _log.Error($"Tamanho inválido para o lote síncrono. Tamanho permitido no Job: {job.FileSize} KB. Tamanho do lote: {Encoding.UTF8.GetBytes(docBatch + xmlDocument + eotBatch).Length}.");
                    RejectedFinalizedBatch(processors, processor, baseProcess, 214);
                    continue;
                }

                // This check uses everything accepted so far. Example: limit 500 KB, header and
                // footer about 1 KB, documents of 200 KB each. The first two fit at about 401 KB,
                // but the third would reach about 601 KB, so the loop breaks and leaves it at the
                // head of processors for a later lot.
                if (BatchSizeIsValid(completeLot + xmlDocument + eotBatch, job.FileSize))
                {
                    completeLot += xmlDocument;
                    sbLot.Append(xmlDocument);
                    lotProcessors.Add(processors[0]);
                    // The stored XML is replaced by the canonical form that went into the lot.
                    // Later steps then see the same text that is in the lot.
                    processors[0].ProcessorData.eXml = xmlDocument;
                    var attempt = 0;
                    // statusBatch leaves Created after the first successful CreateNewBatch. So the
                    // batch record is created once per call, by the first document that fits, and
                    // later documents skip this loop.
                    while (statusBatch == BatchStatusEnum.Created)
                    {
                        try
                        {
                            if(statusBatch == BatchStatusEnum.Created)
                            {
                                // Only the documents accepted so far are passed to CreateNewBatch,
                                // which is just this first fitting document. Documents added later
                                // are not passed to it here.
                                batchVo = _databaseAccessFacade.InvokeSingleMethod(() => _pool.BatchService.CreateNewBatch(String.Empty, job, connection, lotProcessors));
                                statusBatch = BatchStatusEnum.InProcessing;

                                var docs = String.Empty;
                                foreach (var proc in lotProcessors)
                                    docs += Environment.NewLine + proc.ProcessorData.DocumentKey;

                                _log.DebugFormat("Lote criado com sucesso com {0} documento(s). LotID {1} Documentos do lote: {2}", lotProcessors.Count, batchVo.Id, docs);
                            }
                        }
                        catch (Exception e)
                        {
                            _log.DebugFormat("Erro no criação do lote: {0}", e.Message);
                            // Up to four tries in all. The first three failures each sleep 30
                            // seconds before retrying, and the fourth failure sets Error without
                            // sleeping.
                            attempt++;
                            if (attempt == 4)
                            {
                                statusBatch = BatchStatusEnum.Error;
                            }
                            else
                            {
                                AttemptRecoveryCatch(attempt);
                            }
                            continue;
                        }
                    }

                    // statusBatch is never reset from Error. So once batch creation fails, every
                    // later document that fits in this call is also rejected with cStat 10.
                    if (statusBatch == BatchStatusEnum.Error)
                    {
                        _log.DebugFormat("Lote não foi recuperado, os documentos serão finalizados com erro", baseProcess.LogDocument.Id);
                        // The document was added to lotProcessors before the batch was created. It
                        // is taken out again so the returned lot does not list a document that was
                        // rejected.
                        lotProcessors.Remove(processor);
                        RejectedFinalizedBatch(processors, processor, baseProcess, 10);
                        continue;
                    }

                    // Marks the document InsertedInALot, then removes it from the input list before the
                    // process update. This means a failed update does not leave it at the head of
                    // the list.
                    CreateStatus(baseProcess, LogDocumentStatusEnum.InsertedInALot);
                    // The update below is then tried up to three times. A failure on all three
                    // tries is only logged.
                    processors.RemoveAt(0);
                    baseProcess.ProcessStatus = ProcessStatusEnum.InProcessing;
                    var success = false;
                    // Makes up to three tries to set the process to InProcessing, sleeping 30
                    // seconds after each failure. After three failures the document is still in
                    // the lot.
                    for (int i = 1; i <= 3; i++)
                    {
                        try
                        {
                            _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.UpdateById(baseProcess, baseProcess.GetPropertyInfo(() => baseProcess.ProcessStatus)));
                            if (success)
                                _log.DebugFormat("Finalização com sucesso para processID {0} dos lotes não criados:", processor.ProcessorData.ProcessID);
                            break;
                        }
                        catch (Exception e)
                        {
                            _log.DebugFormat("Erro na finalização do processID {0}: {1}", baseProcess.Id, e.Message);
                            AttemptRecoveryCatch(i);
                            continue;
                        }
                    }
                }
                else break;
                // Clears the current session after each document that is placed in the lot or that
                // reaches this point. Documents skipped with continue and the final break do not
                // reach this line.
                SessionHelper.GetCurrentSession().Clear();
            }

            // With no accepted document, the empty DTO is returned at this point. This happens
            // before docsNotCreated is appended back to processors.
            if (lotProcessors.Count == 0)
                return batchDto;

            sbLot.Append(eotBatch);
            batchDto.XmlLot = sbLot.ToString();
            batchDto.processors = lotProcessors;
            batchDto.XmlLot = helper.UpdateLotID(batchDto.XmlLot, batchVo.Id);
            // The batch id is left-padded with zeros to fifteen digits. For example, id 42 gives
            // "000000000000042".
            batchDto.LotID = batchVo.Id.ToString().PadLeft(15, '0');
            batchDto.LotDate = DateTime.Now;

            if(docsNotCreated.Count > 0)
                processors.AddRange(docsNotCreated);
            return batchDto;
        }

        /// <summary>
        /// Clears the current session before the pause. The next try then starts without the
        /// entities loaded by the failed call.
        /// </summary>
        private void AttemptRecoveryCatch(int attempt)
        {
            SessionHelper.GetCurrentSession().Clear();
            _log.DebugFormat("Será realizada a {0}º tentativa de recuperação após 30 segundos", attempt);
            Thread.Sleep(30000);
        }

        /// <summary>
        /// Inserts one status row for the document, with cStat defaulting to 0. It makes up to
        /// three tries. After three failures it returns without throwing, so callers go on as if
        /// the status was written.
        /// </summary>
        private void CreateStatus(ProcessVO baseProcess, LogDocumentStatusEnum kind, int cStat = 0)
        {
            var status = new LogDocumentStatusVO();
            status.Document = baseProcess.LogDocument;
            status.LogDocId = baseProcess.LogDocId;
            status.Kind = kind;
            status.CStat = cStat;
            status.Process = baseProcess;
            status.ProcessId = baseProcess.Id;
            status.StatusDate = DateTime.Now;

            var success = false;
            for (int i = 1; i <= 3; i++)
            {
                try
                {
                    _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentStatusService.Create(status));
                    if (success)
                        _log.DebugFormat("Recuperação de status com sucesso para o LogDocId {0}", status.LogDocId);

                }
                catch (Exception ex)
                {
                    _log.ErrorFormat("Erro na inserção dos status para o LogDocId {0}: {1}", status.LogDocId , ex.Message);
                    // Setting success after a failure means that a later successful try logs the
                    // recovery message.
                    success = true;
                    AttemptRecoveryCatch(i);
                    continue;
                }
                break;
            }
        }

        /// <summary>
        /// Writes the rejection message and Rejected status, sets the process to Error
        /// and sets DocumentStatus to 2. Up to three tries are made. processors[0] is removed only
        /// after every step succeeds, so the caller must pass the head document.
        /// </summary>
        private void RejectedFinalizedBatch(List<IProcessor> processors, IProcessor objProcessor, ProcessVO baseProcess, int cstat)
        {
            // Each retry runs all four steps again from the start. A message or status row written
            // before a failing step can therefore be written again on the next try. CreateStatus
            // also retries on its own inside each try.
            var success = false;
            for (int i = 1; i <= 3; i++)
            {
                try
                {
                    _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(baseProcess, baseProcess.LogDocument, MessageKindEnum.CTe, StatusMessages.Erro, cstat));
                    CreateStatus(baseProcess, LogDocumentStatusEnum.Rejected, cstat);

                    baseProcess.ProcessStatus = ProcessStatusEnum.Error;
                    _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.UpdateById(baseProcess, baseProcess.GetPropertyInfo(() => baseProcess.ProcessStatus)));

                    baseProcess.LogDocument.DocumentStatus = 2;
                    _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentService.UpdateById(baseProcess.LogDocument, baseProcess.LogDocument.GetPropertyInfo(() => baseProcess.LogDocument.DocumentStatus)));

                    if (success)
                        _log.DebugFormat("Finalização com sucesso para processID {0} dos lotes não criados: {1}", objProcessor.ProcessorData.ProcessID);

                    // This removal is inside the try. After three failed tries the document is
                    // still at the head of processors.
                    processors.RemoveAt(0);
                }
                catch (Exception e)
                {
                    success = true;
                    _log.ErrorFormat("Erro na finalização do processID {0} dos lotes não criados: {1}", objProcessor.ProcessorData.ProcessID, e.Message);
                    AttemptRecoveryCatch(i);
                    continue;
                }
                break;
            }
        }

        /// <summary>
        /// Builds a lot holding just the given document. It returns an empty DTO when the document
        /// is too large or the batch record cannot be created. In both cases the document has been
        /// marked rejected.
        /// </summary>
        public IBatchToSendDTO CreateBatchSync(ref IProcessor processor, EletronicOutputConnectionVO connection, TorrelioEletronicJobVO job)
        {
            IXmlHelper helper = null;
            var lotProcessors = new List<IProcessor>();
            var sbLot = new StringBuilder();
            var batchDto = new BatchToSendDTO();
            string completeLot = "";
            string docBatch = "";
            string eotBatch = "";
            BatchStatusEnum statusBatch;
            BatchVO batchVo;

            // Unlike CreateBatch, the XML helper is fetched whatever the connection type. Only the
            // header and footer depend on the connection.
            helper = (IXmlHelper)SpringContextManager.Instance.GetObject("XmlHelperCTe");

            if(connection is CteConnectionVO cteConnection)
            {
                if (!cteConnection.ConnectionCte400)
                {
                    var layout = cteConnection.CabVersionSynchronous;
                    sbLot.Append(helper.GetLotHeader(layout, false, "000000000000000", cteConnection.UseOnlyDefaultNamespace));
                    eotBatch = ((IXmlHelperCTe)helper).CTeBatchFooter;
                }
            }

            _log.Debug("Criando novo lote síncrono para o documento: " + processor.ProcessorData.DocumentKey);
            completeLot = sbLot.ToString();
            docBatch = sbLot.ToString();
            statusBatch = BatchStatusEnum.Created;
            batchVo = new BatchVO();

            var baseProcess = FillProcessVo(processor);
            baseProcess.LogDocument = new LogDocumentVO { Id = processor.ProcessorData.LogDocID };

            if (string.IsNullOrEmpty(processor.ProcessorData.eXml))
            {
                baseProcess.ProcessData = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessDataService.GetById(baseProcess.ProcessDataId));
                _log.DebugFormat("Xml nulo");
                processor.ProcessorData.eXml = baseProcess.ProcessData.DocumentLegacy;

                if (!string.IsNullOrEmpty(baseProcess.ProcessData.ExtraDoc))
                    processor.ProcessorData.ExtraDoc = baseProcess.ProcessData.ExtraDoc;
            }

            var xmlDocument = helper.MakeCanonical(processor.ProcessorData.eXml);
            // A document that does not fit even alone is rejected with cStat 214, and the method
            // falls through to return the empty DTO.
            if (!BatchSizeIsValid(docBatch + xmlDocument + eotBatch, job.FileSize))
            {
                _log.Error($"Tamanho inválido para o lote síncrono. Tamanho permitido no Job: {job.FileSize} KB. Tamanho do lote: {Encoding.UTF8.GetBytes(docBatch + xmlDocument + eotBatch).Length}.");
                RejectedFinalizedBatch(baseProcess, 214);
            } else
            {
                completeLot += xmlDocument;
                sbLot.Append(xmlDocument);
                lotProcessors.Add(processor);
                processor.ProcessorData.eXml = xmlDocument;
                var attempt = 0;
                // After a successful CreateNewBatch, statusBatch is InProcessing, so this loop
                // ends after one pass. That pass also writes the status and the process update. A
                // caught failure before the fourth try restarts the loop after the pause.
                while (statusBatch == BatchStatusEnum.Created)
                {
                    try
                    {
                        if (statusBatch == BatchStatusEnum.Created)
                        {
                            batchVo = _databaseAccessFacade.InvokeSingleMethod(() => _pool.BatchService.CreateNewBatch(String.Empty, job, connection, lotProcessors));
                            statusBatch = BatchStatusEnum.InProcessing;

                            _log.Debug(string.Format("Lote síncrono criado com sucesso para o documento: {0}. LotID {1}.", processor.ProcessorData.DocumentKey, batchVo.Id));
                        }
                    }
                    catch (Exception e)
                    {
                        _log.DebugFormat("Erro no criação do lote: {0}", e.Message);
                        attempt++;
                        // On the fourth failure there is no continue, so control falls through to
                        // the Error check below in the same pass.
                        if(attempt == 4)
                        {
                            statusBatch = BatchStatusEnum.Error;
                        } else
                        {
                            AttemptRecoveryCatch(attempt);
                            continue;
                        }
                    }

                    if (statusBatch == BatchStatusEnum.Error)
                    {
                        _log.DebugFormat("Lote não foi recuperado, o documentos será finalizado com erro", batchVo.Id);
                        RejectedFinalizedBatch(baseProcess, 10);
                        // Returns the empty DTO after rejecting, so no lot is built with the
                        // unsaved batchVo ID.
                        return batchDto;
                    }

                    // Unlike CreateBatch, no list removal comes with this step. The caller keeps
                    // its own reference to the processor.
                    CreateStatus(baseProcess, LogDocumentStatusEnum.InsertedInALot);
                    baseProcess.ProcessStatus = ProcessStatusEnum.InProcessing;
                    var success = false;
                    for (int i = 1; i <= 3; i++)
                    {
                        try
                        {
                            _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.UpdateById(baseProcess, baseProcess.GetPropertyInfo(() => baseProcess.ProcessStatus)));
                            if (success)
                                _log.DebugFormat("Finalização com sucesso para processID {0} dos lotes não criados: {1}", baseProcess.Id);
                            break;
                        }
                        catch (Exception e)
                        {
                            _log.DebugFormat("Erro na finalização do processID {0}: {1}", baseProcess.Id, e.Message);
                            success = true;
                            AttemptRecoveryCatch(i);
                            continue;
                        }
                    }
                }

                // The session is cleared once here, after the batch record and the document's
                // status have been written.
                SessionHelper.GetCurrentSession().Clear();

                sbLot.Append(eotBatch);
                batchDto.XmlLot = sbLot.ToString();
                batchDto.processors = lotProcessors;
                // Same as in CreateBatch: the lot XML gets the real batch id, and LotID is that id
                // padded to fifteen digits.
                batchDto.XmlLot = helper.UpdateLotID(batchDto.XmlLot, batchVo.Id);
                batchDto.LotID = batchVo.Id.ToString().PadLeft(15, '0');
                batchDto.LotDate = DateTime.Now;
            }
             
            return batchDto;
        }

        /// <summary>
        /// Single-document form of the rejection. It writes the status through InsertLogStatus
        /// instead of CreateStatus and touches no processor list. After three failed tries, it
        /// still reaches the final log line and returns normally.
        /// </summary>
        private void RejectedFinalizedBatch(ProcessVO baseProcess, int cstat)
        {
            _log.Debug(string.Format("Finalizando lote rejeitado para o documento com logDocId: {0}", baseProcess.LogDocId));
            var success = false;
            for (int i = 1; i <= 3; i++)
            {
                try
                {
                    _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(baseProcess, baseProcess.LogDocument, MessageKindEnum.CTe, StatusMessages.Erro, cstat));
                    _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentStatusService.InsertLogStatus(baseProcess, baseProcess.LogDocument, cstat, LogDocumentStatusEnum.Rejected));

                    baseProcess.ProcessStatus = ProcessStatusEnum.Error;
                    _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.UpdateById(baseProcess, baseProcess.GetPropertyInfo(() => baseProcess.ProcessStatus)));

                    // DocumentStatus is set to 2 on the in-memory LogDocument. Only that property
                    // is passed to UpdateById, so only this field is meant to change.
                    baseProcess.LogDocument.DocumentStatus = 2;
                    _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentService.UpdateById(baseProcess.LogDocument, baseProcess.LogDocument.GetPropertyInfo(() => baseProcess.LogDocument.DocumentStatus)));


                    if (success)
                        _log.DebugFormat("Finalização com sucesso para processID {0} dos lotes não criados: {1}", baseProcess.Id);
                    break;
                }
                catch (Exception e)
                {
                    success = true;
                    _log.DebugFormat("Erro na finalização do processID {0}: {1}", baseProcess.Id, e.Message);
                    AttemptRecoveryCatch(i);
                }
            }
            _log.Debug(string.Format("Finalizado lote rejeitado para o documento com logDocId:: {0}", baseProcess.LogDocId));
        }
    }
}
