/*
 * Starts one executor and keeps it in step with its configuration. Start first rebuilds work left
 * pending in the database for the executor's jobs. It then loads the folder-to-job map and starts
 * the reader, queue and connector-distributor threads. RecoveryPendingProcess sets the shared
 * jobsToRecover list, and every Recovery* helper reads that list; each helper turns stored
 * processes or batches into processor objects from the Spring context and hands them to
 * _queueManager queues, print managers, the abort manager or the pending-batch sender. ProcessFile
 * maps a found file to its job by directory, checks its extension and routes it by job type.
 * UpdateExecutor swaps in a new configuration under a static lock and recovers only newly added
 * jobs.
 */
using JalvaTec.eForms.New.Core.Business.Constants;
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Cold;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.CTe;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Old;
using JalvaTec.eForms.New.Core.Business.DTO.Send.Processor;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Abstract;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Instance;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.ServiceThreads;
using JalvaTec.eForms.New.Core.Business.Impl.Service.Connection;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Batch;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.TORRELIOLinkComponent;
using JalvaTec.eForms.New.Core.Business.Model.VO.Executor;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Business.Util;
using JalvaTec.eForms.New.Core.Exceptions;
using JalvaTec.eForms.New.Core.Exceptions.Integration;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Executor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager;
using JalvaTec.eForms.New.ICTeServices;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Batch;
using JalvaTec.Util.Log;
using JalvaTec.DataServices;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using log4net;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Integration;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Integration.Const;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Abort;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Job;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.PrintManager;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.SendPendingBatch;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.SpringFactory;

namespace JalvaTec.eForms.New.Core.Business.Impl.Manager.Executor
{
    public partial class DefaultExecutorManager : AbstractExecutorManager
    {
        /// <summary>
        /// Lock to avoid concurrency when updating the executor
        /// </summary>
        private static Object _lockObject = new object();

        /// <summary>
        /// Files captured by executor to processing
        /// </summary>
        public IDictionary<string, TorrelioJobVO> _fileEntries;

        /// <summary>
        /// Logger on the management log, shared by recovery, file processing and configuration
        /// updates in this class.
        /// </summary>
        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);

        /// <summary>
        /// Property to determinate if executor is alive, if true, executor is on, else executor is stoped.
        /// </summary>
        public bool ExecutorIsAlive { get; set; } = true;

        /// <summary>
        /// Jobs whose pending processes are recovered.
        /// </summary>
        private IList<TorrelioJobVO> jobsToRecover;

        protected IIntegrationHelper _integrationHelper = null;

        /// <summary>
        /// Used only while recovering deferred CT-e reception batches, to pick an SVC output
        /// connection. It starts null, so it has to be assigned before RecoveryBatchesReceipt
        /// reaches a CT-e batch whose first key has emission type 7 or 8.
        /// </summary>
        protected IOutputConnectionHelper _outputConnectionHelper = null;

        /// <summary>
        /// executor manager
        /// </summary>
        /// <param name="executor"></param>
        public DefaultExecutorManager(JobExecutorVO executor)
            : base(executor)
        {
           
           
        }

        /// <summary>
        /// starts the instance of executor
        /// </summary>
        public override void Start()
        {
            // Recovery runs synchronously and first. Start does not go on until every recovery
            // stage has finished, the instance has stopped, or an unexpected error has ended
            // recovery.
            RecoveryPendingProcess();

            // Fills _fileEntries, the directory-to-job map that ProcessFile indexes. It is loaded
            // before file reading is started on the next line.
            LoadFileEntries();

            ReadFilesStart();

            ProcessQueueStart();

            ReceiveProcessQueueStart();

            FilterProcessQueueStart();
            
            ColdProcessQueueStart();

            RetRecProcessQueueStart();

            CanInuProcessQueueStart();

            IntegrationProcessQueueStart();


            ConsultIntegrationProcessQueueStart();


            // The distributor thread gets the queue manager and the executor as constructor
            // arguments. Its thread priority comes from the executor's JobPriority, and its thread
            // name is built from the executor Id.
            ConnectorServiceThreadManager.Instance.CreateThread("ConnectorProcessDistributor",
                ThreadNamesConstants.ConnectorProcessDistributor(_executor.Id), JalvaTec.Util.uUtil.GetThreadPriority(_executor.JobPriority),
                true, new object[] { _queueManager, _executor });
        }

        /// <summary>
        /// Overrides the base class prefix with the fixed value "E".
        /// </summary>
        protected override String Prefix
        {
            get
            {
                return "E";
            }
        }         

        /// <summary>
        /// Last recovery stage. For each job to recover it loads that job's pending original
        /// processes and passes them, with the job, to CreatePendingOriginalProcessors.
        /// </summary>
        private void RecoveryOriginalProcess()
        {
            jobsToRecover.ForEach(torrelioJob =>
            {
                List<ProcessVO> pendingOriginalProcess = _databaseAccessFacade.InvokeSingleMethod(() =>
                    _pool.ProcessService.GetPendingOriginalProcessByJob(torrelioJob.Id));
                // The Count check only skips the log line and the call when the list is empty. The
                // result is read directly, so the service call is expected to return a list and
                // never null.
                if (pendingOriginalProcess.Count > 0)
                {
                    _log.DebugFormat("Recuperando {0} processos originais pendentes...", pendingOriginalProcess.Count);
                    CreatePendingOriginalProcessors(pendingOriginalProcess, torrelioJob);
                }
            });
        }

        /// <summary>
        /// For each job it loads pending EPEC print processes and queues them on a CT-e EPEC print
        /// manager through CreatePendingEPECPrintProcess.
        /// </summary>
        private void RecoveryEPECPrintProcess()
        {
            jobsToRecover.ForEach(torrelioJob =>
            {
                List<ProcessVO> pendingEPECPrintProcess = _databaseAccessFacade.InvokeSingleMethod(() =>
                    _pool.ProcessService.GetPendingEPECPrintProcessByJob(torrelioJob.Id));
                if (pendingEPECPrintProcess.Count > 0)
                {
                    _log.DebugFormat("Recuperando {0} processos de impressão EPEC pendentes...", pendingEPECPrintProcess.Count);
                    CreatePendingEPECPrintProcess(pendingEPECPrintProcess);
                }
            });
        }

        /// <summary>
        /// For each job it loads processes still waiting for a print confirmation and hands them to
        /// CreatePendingFormsReceiveProcess, which routes them to the print control manager.
        /// </summary>
        private void RecoveryFormsReceiveProcess()
        {
            jobsToRecover.ForEach(torrelioJob =>
            {
                List<ProcessVO> pendingFormsReceiveProcess = _databaseAccessFacade.InvokeSingleMethod(() =>
                    _pool.ProcessService.GetPendingFormsReceiveProcessByJob(torrelioJob.Id));
                if (pendingFormsReceiveProcess.Count > 0)
                {
                    _log.DebugFormat("Recuperando {0} processos de confirmação de impressão pendentes...", pendingFormsReceiveProcess.Count);
                    CreatePendingFormsReceiveProcess(pendingFormsReceiveProcess, torrelioJob);
                }
            });
        }

        /// <summary>
        /// For each job it reloads pending Cold relationship updates.
        /// CreatePendingColdUpdateRelatedProcessors puts them on the Cold queue.
        /// </summary>
        private void RecoveryColdRelatedProcess()
        {
            jobsToRecover.ForEach(torrelioJob =>
            {
                List<ProcessVO> pendingColdRelatedProcess = _databaseAccessFacade.InvokeSingleMethod(() =>
                    _pool.ProcessService.GetPendingColdUpdateRelatedProcessByJob(torrelioJob.Id));
                if (pendingColdRelatedProcess.Count > 0)
                {
                    _log.DebugFormat("Recuperando {0} processos de atualização de relacionamento Cold...", pendingColdRelatedProcess.Count);
                    CreatePendingColdUpdateRelatedProcessors(pendingColdRelatedProcess);
                }
            });
        }

        /// <summary>
        /// For each job it reloads pending Cold status updates. CreatePendingColdUpdateProcessors
        /// puts them on the Cold queue with a Nullify target status.
        /// </summary>
        private void RecoveryColdUpdateProcess()
        {
            jobsToRecover.ForEach(torrelioJob =>
            {
                List<ProcessVO> pendingColdProcess = _databaseAccessFacade.InvokeSingleMethod(() =>
                    _pool.ProcessService.GetPendingColdUpdateProcessByJob(torrelioJob.Id));
                if (pendingColdProcess.Count > 0)
                {
                    _log.DebugFormat("Recuperando {0} processos de atualização de status Cold...", pendingColdProcess.Count);
                    CreatePendingColdUpdateProcessors(pendingColdProcess);
                }
            });
        }

        /// <summary>
        /// Unlike the per-job stages, this stage queries once by executor Id. Even when
        /// UpdateExecutor passes only new jobs, it picks up pending processes without a log
        /// document for the whole executor. The Any check only decides whether it runs at all.
        /// </summary>
        private void RecoveryGeneralProcessWithoutLogDoc()
        {
            if (jobsToRecover.Any())
            {
                List<ProcessVO> pendingProcess = _databaseAccessFacade.InvokeSingleMethod(() =>
                    _pool.ProcessService.GetPendingProcessWithoutLogDocumentByExecutor(_executor.Id));
                if (pendingProcess.Count > 0)
                {
                    _log.DebugFormat("Recuperando {0} processos gerais sem logdocid pendentes...", pendingProcess.Count);

                    foreach (var processvo in pendingProcess)
                    {
                        // Pending GetCTeXml processes are reset to NotProcessed before they are
                        // rebuilt. Only the ProcessStatus property is passed to UpdateById.
                        if (processvo.Kind == ProcessorEnum.GetCTeXml)
                        {
                            processvo.ProcessStatus = ProcessStatusEnum.NotProcessed;
                            _pool.ProcessService.UpdateById(processvo, processvo.GetPropertyInfo(() => processvo.ProcessStatus));
                        }

                        // The helper decides which processor to build from the process and
                        // enqueues it on _queueManager.
                        _processorHelper.CreatePendingProcessors(processvo, _queueManager, _log);
                    }
                }
            }
        }

        /// <summary>
        /// Same shape as the stage without log documents: one executor-wide query, run only when
        /// jobsToRecover is not empty. Each pending process is passed to the processor helper.
        /// </summary>
        private void RecoveryGeneralProcess()
        {
            if (jobsToRecover.Any())
            {
                List<ProcessVO> pendingProcess = _databaseAccessFacade.InvokeSingleMethod(() =>
                    _pool.ProcessService.GetPendingProcessByExecutor(_executor.Id));
                if (pendingProcess.Count > 0)
                {
                    _log.DebugFormat("Recuperando {0} processos gerais pendentes...", pendingProcess.Count);
                    foreach (ProcessVO processvo in pendingProcess)
                    {
                        _processorHelper.CreatePendingProcessors(processvo, _queueManager, _log);
                    }
                }
            }
        }

        /// <summary>
        /// Resends batches whose reception was deferred, for NF-e, CT-e and MDF-e jobs only. For
        /// each batch it rebuilds one processor per pending document and keys them by document key.
        /// It wraps them in a send DTO and gives the resulting send processor to the pending-batch
        /// sender thread.
        /// </summary>
        private void RecoveryBatchesReceipt()
        {
            jobsToRecover.ForEach(torrelioJob =>
            {
                if ((torrelioJob is TorrelioNfeJobVO) || (torrelioJob is TorrelioCteJobVO) || (torrelioJob is TorrelioMdfeJobVO))
                {
                    // The job's output connection is read as a CteConnectionVO for all three job
                    // kinds. When the CTe 4.00 flag is set, batches deferred at the
                    // return-reception step are also resent here instead of in
                    // RecoveryBatchesRetReceipt.
                    bool cte400 = ((CteConnectionVO)torrelioJob.TorrelioLinkComponent.OutputConnection).ConnectionCte400;


                    List<BatchVO> batches = _databaseAccessFacade.InvokeSingleMethod(() =>
                        _pool.BatchService.GetBatchesByJobAndStatus(torrelioJob.Id, BatchStatusEnum.ReceptionDeferred));

                    if (cte400)
                        batches.AddRange(_databaseAccessFacade.InvokeSingleMethod(() =>
                        _pool.BatchService.GetBatchesByJobAndStatus(torrelioJob.Id, BatchStatusEnum.RetReceptionDeferred)));

                    if (batches.Count > 0)
                        _log.DebugFormat("Recuperando {0} lotes com envio pendente...", batches.Count);

                    foreach (BatchVO batch in batches)
                    {
                        // In ShortMemory mode no batch XML is read, and LotXml stays null. The
                        // lookup status passed is ReceptionDeferred for every batch in the list.
                        string LotXml = RegistryConfiguration.Instance.ShortMemory ? null: _xmlHelper.GetBatchXml(batch.Id,
                            BatchStatusEnum.ReceptionDeferred, torrelioJob);

                        List<ProcessVO> pendingProcess = _databaseAccessFacade.InvokeSingleMethod(() =>
                            _pool.ProcessService.GetPendingReceptionProcess(batch.ProcessIdList, true));

                        // Keyed by document key. Add throws on a repeated key within one batch,
                        // and that exception ends the whole recovery through the general catch in
                        // RecoveryPendingProcess.
                        IDictionary<String, IProcessor> dicProcessors = new Dictionary<String, IProcessor>();
                        // Keeps the processing order of document keys; its first entry later
                        // decides the emission type for the whole batch.
                        List<String> identifyList = new List<string>();

                        foreach (var processvo in pendingProcess)
                        {
                            processvo.ProcessData = _databaseAccessFacade.InvokeSingleMethod(() =>
                            _pool.ProcessDataService.GetById(processvo.ProcessDataId));

                            identifyList.Add(processvo.LogDocument.DocumentKey);

                            ProcessorDTO processorDto = new ProcessorDTO();
                            // Under ShortMemory the document body and extra document are not
                            // loaded into the DTO, and DocumentNumber below is left unset as well.
                            if (!RegistryConfiguration.Instance.ShortMemory)
                            {
                                processorDto.eXml = processvo.ProcessData.DocumentLegacy;
                                if (!string.IsNullOrEmpty(processvo.ProcessData.ExtraDoc))
                                    processorDto.ExtraDoc = processvo.ProcessData.ExtraDoc;
                            }
                            processorDto.OutputConnection = torrelioJob.TorrelioLinkComponent.OutputConnection;
                            processorDto.ProcessID = processvo.Id;
                            processorDto.ProcessDataID = processvo.ProcessData.Id;
                            processorDto.DocumentKey = processvo.LogDocument.DocumentKey;
                            if (!RegistryConfiguration.Instance.ShortMemory)
                                processorDto.DocumentNumber = _xmlHelper.GetIdentifyRegister(processorDto.eXml, true).Value;
                            processorDto.TorrelioJob = torrelioJob;
                            processorDto.LogDocID = processvo.LogDocument.Id;
                            processorDto.RegistryProcessID = processvo.RegistryProcess.Id;
                            processorDto.QueueManager = _queueManager;
                            // Marks the DTO as a rebuilt process rather than a new one.
                            processorDto.Reprocess = true;
                            processorDto.DocSearchProtocol = processvo.DocSearchProtocol;

                            // With the 4.00 flag the batch's LogDocument is overwritten on every
                            // pass, so it ends up holding the last pending process's log document.
                            if (cte400)
                                batch.LogDocument = processvo.LogDocument;

                            // Converts the generic DTO into the kind-specific DTO. The Spring
                            // object name comes from the process kind together with the job.
                            IProcessorDTO newDto = _processorHelper.GetSpecificProcessor(processvo.Kind, processorDto);

                            IProcessor processor = (IProcessor)SpringContextManager.Instance.GetObject(
                                SpringObjectsConstants.GetProcessorNameByType(processvo.Kind, torrelioJob), new object[] { newDto });

                            dicProcessors.Add(processvo.LogDocument.DocumentKey, processor);
                        }

                        // Only batches with at least one pending process are resent. This also
                        // guards the reads of identifyList[0] and pendingProcess[0] below.
                        if (pendingProcess.Count > 0)
                        {
                            EletronicSendProcessorDTO eletronicSendProcessorDto = new EletronicSendProcessorDTO();

                            // Every job type starts with this send kind. The CT-e branch assigns
                            // the same value, so only the DTO type and the connection differ for
                            // CT-e.
                            ProcessorEnum kind = ProcessorEnum.EletronicSendProcessorSVCAN;

                            OutputConnectionVO cteSVCConnection = null;

                            // The emission type is taken from the first document key only. For
                            // example, a batch whose first key has emission type 7 looks up the
                            // SVC connection for 7.
                            string emissionType = JalvaTec.eForms.Services.Util.DocKeyHelper.GetEmissionTypeFromDocumentKey(identifyList[0]);

                            if (torrelioJob is TorrelioCteJobVO)
                            {
                                kind = ProcessorEnum.EletronicSendProcessorSVCAN;
                                eletronicSendProcessorDto = new CTeProcessorDTO();
                                // Emission types 7 and 8 ask for an SVC connection. If the type is
                                // different or the lookup returns null, the job's own output
                                // connection is used. For NF-e and MDF-e jobs this value stays
                                // null when it is passed to Add.
                                if (emissionType.IsEqualsAny("7", "8"))
                                    cteSVCConnection = _outputConnectionHelper.GetCTeSVCConnection(Convert.ToInt32(emissionType), ((TorrelioCteJobVO)torrelioJob).SVCConnection);
                                if (cteSVCConnection == null)
                                    cteSVCConnection = torrelioJob.TorrelioLinkComponent.OutputConnection;
                            }

                            eletronicSendProcessorDto.DicProcessors = dicProcessors;
                            eletronicSendProcessorDto.IdentifyList = identifyList;
                            eletronicSendProcessorDto.QueueManager = _queueManager;
                            eletronicSendProcessorDto.TorrelioJob = torrelioJob;
                            eletronicSendProcessorDto.LotID = batch.Id.ToString();
                            eletronicSendProcessorDto.eLotXml = LotXml;
                            eletronicSendProcessorDto.RegistryProcessID = pendingProcess[0].RegistryProcess.Id;
                            eletronicSendProcessorDto.InputFileName = pendingProcess[0].ProcessData.ProcessFileName;
                            eletronicSendProcessorDto.LotDate = batch.BatchDate;
                            // Every batch resent by this stage is flagged as contingency.
                            eletronicSendProcessorDto.IsContingency = true;
                               
                            IProcessor processorSend = null;
                            processorSend = (IProcessor) SpringContextManager.Instance.GetObject(
                                SpringObjectsConstants.GetProcessorNameByType(kind, torrelioJob), new object[] { eletronicSendProcessorDto });

                            // Gets the monitored pending-batch sender thread under the name "GLP"
                            // and uses the returned object as the ISendPendingBatchManager.
                            ISendPendingBatchManager _manager = (ISendPendingBatchManager)ConnectorServiceThreadManager.Instance.CreateMonitoredThread("SendPendingBatchManager", "GLP", System.Threading.ThreadPriority.Normal, true);

                            // The job is cast to TorrelioEletronicJobVO to read the certificate
                            // name given with the processor and connection.
                            _manager.Add(processorSend, cteSVCConnection, ((TorrelioEletronicJobVO)torrelioJob).CertficateName);
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Rebuilds batches whose reception reply was already received but whose return was not yet
        /// processed. It uses the stored reply and puts a receive processor on
        /// _queueManager.ReceiveQueue. Unlike RecoveryBatchesReceipt, it reads the connection flag
        /// for every job, without checking the job type first.
        /// </summary>
        private void RecoveryBatchesRetReceipt()
        {
            jobsToRecover.ForEach(torrelioJob =>
            {
                bool cte400 = ((CteConnectionVO)torrelioJob.TorrelioLinkComponent.OutputConnection).ConnectionCte400;
                // Jobs with the CTe 4.00 flag are skipped here, because RecoveryBatchesReceipt
                // already loads their RetReceptionDeferred batches.
                if (!cte400)
                {
                    List<BatchVO> batches = _databaseAccessFacade.InvokeSingleMethod(() =>
                        _pool.BatchService.GetBatchesByJobAndStatus(torrelioJob.Id, BatchStatusEnum.RetReceptionDeferred));
                    if (batches.Count > 0)
                        _log.DebugFormat("Recuperando {0} lotes com retorno da recepção pendente...", batches.Count);

                    foreach (var batch in batches)
                    {
                        string LotXml = RegistryConfiguration.Instance.ShortMemory? null: _xmlHelper.GetBatchXml(batch.Id,
                            BatchStatusEnum.RetReceptionDeferred, torrelioJob);

                        // batch.Reception holds the compressed reception reply. Once decompressed,
                        // it is passed on as eReceptionXml.
                        string XmlRetorno = CompressionHelper.DeCompress(batch.Reception);

                        List<ProcessVO> pendingProcess = _databaseAccessFacade.InvokeSingleMethod(() =>
                            _pool.ProcessService.GetPendingReceptionProcess(batch.ProcessIdList, true));

                        IDictionary<String, IProcessor> dicProcessors = new Dictionary<String, IProcessor>();
                        List<String> identifyList = new List<string>();

                        foreach (var processvo in pendingProcess)
                        {
                            processvo.ProcessData = _databaseAccessFacade.InvokeSingleMethod(() =>
                                _pool.ProcessDataService.GetById(processvo.ProcessDataId));

                            identifyList.Add(processvo.LogDocument.DocumentKey);

                            ProcessorDTO processorDto = new ProcessorDTO();
                            if (!RegistryConfiguration.Instance.ShortMemory)
                            {
                                processorDto.eXml = processvo.ProcessData.DocumentLegacy;
                                if (!string.IsNullOrEmpty(processvo.ProcessData.ExtraDoc))
                                    processorDto.ExtraDoc = processvo.ProcessData.ExtraDoc;
                            }
                            processorDto.OutputConnection = torrelioJob.TorrelioLinkComponent.OutputConnection;
                            processorDto.ProcessID = processvo.Id;
                            processorDto.ProcessDataID = processvo.ProcessData.Id;
                            processorDto.DocumentKey = processvo.LogDocument.DocumentKey;
                            if (!RegistryConfiguration.Instance.ShortMemory)
                                processorDto.DocumentNumber = _xmlHelper.GetIdentifyRegister(processorDto.eXml, true).Value;
                            processorDto.TorrelioJob = torrelioJob;
                            processorDto.LogDocID = processvo.LogDocument.Id;
                            processorDto.RegistryProcessID = processvo.RegistryProcess.Id;
                            processorDto.QueueManager = _queueManager;
                            processorDto.Reprocess = true;
                            processorDto.DocSearchProtocol = processvo.DocSearchProtocol;

                            IProcessorDTO newDto = _processorHelper.GetSpecificProcessor(processvo.Kind, processorDto);

                            IProcessor processor = (IProcessor)SpringContextManager.Instance.GetObject(
                                SpringObjectsConstants.GetProcessorNameByType(processvo.Kind, torrelioJob), new object[] { newDto });

                            dicProcessors.Add(processvo.LogDocument.DocumentKey, processor);
                        }

                        if (pendingProcess.Count > 0)
                        {
                            EletronicSendProcessorDTO eletronicSendProcessorDto = new EletronicSendProcessorDTO();

                            // Inside this branch cte400 is false, so kind comes out as
                            // EletronicReceiveProcessorSVCAN. CT-e jobs also switch to a
                            // CTeProcessorDTO.
                            ProcessorEnum kind = cte400? ProcessorEnum.EletronicReceiveProcessor400: ProcessorEnum.EletronicReceiveProcessorSVCAN;
                           

                            if (torrelioJob is TorrelioCteJobVO)
                            {
                                kind = ProcessorEnum.EletronicReceiveProcessorSVCAN;
                                eletronicSendProcessorDto = new CTeProcessorDTO();
                            }

                            eletronicSendProcessorDto.DicProcessors = dicProcessors;
                            eletronicSendProcessorDto.IdentifyList = identifyList;
                            eletronicSendProcessorDto.QueueManager = _queueManager;
                            eletronicSendProcessorDto.TorrelioJob = torrelioJob;
                            eletronicSendProcessorDto.eReceptionXml = XmlRetorno;
                            eletronicSendProcessorDto.LotID = batch.Id.ToString();
                            eletronicSendProcessorDto.eLotXml = LotXml;
                            eletronicSendProcessorDto.RegistryProcessID = pendingProcess[0].RegistryProcess.Id;
                            eletronicSendProcessorDto.InputFileName = pendingProcess[0].ProcessData.ProcessFileName;
                            eletronicSendProcessorDto.LotDate = batch.BatchDate;
                            
                            // Receive processors come from the Spring context named "Receive"
                            // rather than the default context used by the other stages.
                            IProcessor processorReceive = (IProcessor)SpringContextManager.Instance.GetObjectFromContext("Receive",
                               SpringObjectsConstants.GetProcessorNameByType(kind, torrelioJob), new object[] { eletronicSendProcessorDto });

                            _queueManager.ReceiveQueue.Enqueue(processorReceive);

                            IProcessor processorReceive2 = (IProcessor)SpringContextManager.Instance.GetObjectFromContext("Receive",
                               SpringObjectsConstants.GetProcessorNameByType(kind, torrelioJob), new object[] { eletronicSendProcessorDto });

                            _queueManager.ReceiveQueue.Enqueue(processorReceive);
                        }
                    }
                }
            });
        }

        /// <summary>
        /// First recovery stage. For each job it finds log documents with an abort request and
        /// registers each id again with the AbortRequestsManager taken from the Spring context.
        /// </summary>
        private void RecoveryAbortProcess()
        {
            jobsToRecover.ForEach(torrelioJob =>
            {
                List<long> abortProcess = _databaseAccessFacade.InvokeSingleMethod(() =>
                    _pool.LogDocumentService.FindLogDocumentIdsWithAbortRequest(torrelioJob.Id));
                if(abortProcess.Count > 0)
                {
                    _log.DebugFormat("Recuperando {0} solicitações de aborte pendentes...", abortProcess.Count);
                    IAbortRequestsManager _abortRequestManager = (IAbortRequestsManager)SpringContextManager.Instance.GetObject("AbortRequestsManager");
                    foreach(long abortLogDocId in abortProcess)
                    {
                        _abortRequestManager.AddAbortRequest(abortLogDocId);
                    }
                }
            });
        }

        /// <summary>
        /// Each process gets its data reloaded, and the stored document becomes the referenced
        /// document. NewStatus is Nullify for every kind, including CTeCanInu. The processor name
        /// is resolved with the process's own Job, not a job passed in.
        /// </summary>
        private void CreatePendingColdUpdateProcessors(List<ProcessVO> pendingProcess)
        {
            pendingProcess.ForEach(processvo =>
            {
                processvo.ProcessData = _databaseAccessFacade.InvokeSingleMethod(() =>
                    _pool.ProcessDataService.GetById(processvo.ProcessDataId));

                ColdUpdateProcessorDTO proc = _processorHelper.CreateDefaultProcessorDTOByProcess<ColdUpdateProcessorDTO>(processvo, _queueManager);
                proc.ReferencedDocument = processvo.ProcessData.DocumentLegacy;
                proc.NewStatus = (processvo.Kind == ProcessorEnum.CTeCanInu)? LogDocumentStatusEnum.Nullify : LogDocumentStatusEnum.Nullify;

                IProcessor processor = (IProcessor)SpringContextManager.Instance.GetObject(
                                        SpringObjectsConstants.GetProcessorNameByType(ProcessorEnum.ColdUpdateProcessor, processvo.Job), new object[] { proc });
                _queueManager.ColdQueue.Enqueue(processor);

            });
        }

        /// <summary>
        /// Unlike the Cold status path, no process data is loaded. The default DTO from the helper
        /// is used as it is.
        /// </summary>
        private void CreatePendingColdUpdateRelatedProcessors(List<ProcessVO> pendingProcess)
        {
            pendingProcess.ForEach(processvo =>
            {
                ProcessorDTO proc = _processorHelper.CreateDefaultProcessorDTOByProcess<ProcessorDTO>(processvo, _queueManager);

                IProcessor processor = (IProcessor)SpringContextManager.Instance.GetObject(
                                        SpringObjectsConstants.GetProcessorNameByType(ProcessorEnum.RelatedColdUpdateProcessor, processvo.Job), new object[] { proc });
                _queueManager.ColdQueue.Enqueue(processor);
            });
        }

        /// <summary>
        /// Rebuilds print-confirmation DTOs. The connection and destination come from the job's
        /// Form link, and each DTO goes to the print control manager.
        /// </summary>
        private void CreatePendingFormsReceiveProcess(List<ProcessVO> pendingProcess, TorrelioJobVO job)
        {
            pendingProcess.ForEach(processvo =>
            {
                processvo.ProcessData = _databaseAccessFacade.InvokeSingleMethod(() =>
                    _pool.ProcessDataService.GetById(processvo.ProcessDataId));

                ReceivePrintProcessorDTO proc = _processorHelper.CreateDefaultProcessorDTOByProcess<ReceivePrintProcessorDTO>(processvo, _queueManager);

                proc.EpecFileName = processvo.ProcessData.ProcessFileName;
                // PrintDate is the recovery time. StartDate keeps the original process start.
                proc.PrintDate = DateTime.Now;
                proc.AwaitingConfirmationKind = processvo.Kind;
                // The status kind comes from the emission type in the document key; see
                // GetPrintStatusKind.
                proc.Kind = GetPrintStatusKind(processvo);
                proc.StartDate = processvo.StartDate;
                // For a job that is not a TorrelioEletronicJobVO, both the file integration and
                // the integration stay null.
                proc.FileIntegration = (job as TorrelioEletronicJobVO)?.FileIntegration;
                proc.Integration = (job as TorrelioEletronicJobVO)?.Integration;

                GetFormsConnectionIDandDestAddress(job, proc);

                // Print confirmations go to the print control, as the forms batch send hands them on.
                ((IPrintControlManager)SpringContextManager.Instance.GetObject(SpringObjectsConstants.PrintControlManager)).AddPrintJob(proc);
            });
        }

        /// <summary>
        /// Rebuilds EPEC print work. Each process gets a DTO with the cleaned document XML, the
        /// return XML as the authorization XML, and the printer, and is added to a CT-e EPEC print
        /// manager.
        /// </summary>
        private void CreatePendingEPECPrintProcess(List<ProcessVO> pendingProcess)
        {
            pendingProcess.ForEach(processvo =>
            {
                processvo.ProcessData = _databaseAccessFacade.InvokeSingleMethod(() =>
                        _pool.ProcessDataService.GetById(processvo.ProcessDataId));

                ProcessorDTO processorDto = _processorHelper.CreateDefaultProcessorDTOByProcess<ProcessorDTO>(processvo, _queueManager);

                // When no process data is found, the DTO goes on without the document, extra
                // document or authorization XML.
                if (processvo.ProcessData != null)
                {
                    processorDto.ExtraDoc = processvo.ProcessData.ExtraDoc;
                    processorDto.eXml = _xmlHelper.ReplaceCharactersInXML(processvo.ProcessData.DocumentLegacy);
                    processorDto.eAutXml = processvo.ProcessData.RetXml;
                }
                if (processvo.Printer != null)
                    processorDto.PrinterId = processvo.Printer.Id;
                processorDto.StartDateInContingencyPrintManager = processvo.StartDate;

                // Called once per pending process, with the same thread name and no constructor
                // arguments each time.
                IPrintManager printManager = (IPrintManager)ConnectorServiceThreadManager.Instance.CreateThread("CTeEpecPrintManager", "G" + MessageKindEnum.CTe.ToString(),
                    JalvaTec.Util.uUtil.GetThreadPriority(_executor.JobPriority), true, null);

                printManager.AddPrintProcessor(processorDto);

            });
        }

        /// <summary>
        /// Maps the emission type digit in the document key to a printed status. 2 gives
        /// PrintedInFS, 4 gives PrintedInEPEC, 5 gives PrintedInFSDA, 7 and 8 give PrintedInSVC,
        /// and any other value such as 1 keeps Printed. The result is the enum value's GetHashCode.
        /// </summary>
        private Int32 GetPrintStatusKind(ProcessVO process)
        {
            Int32 ret = LogDocumentStatusEnum.Printed.GetHashCode();
            String emissionType = JalvaTec.eForms.Services.Util.DocKeyHelper.GetEmissionTypeFromDocumentKey(process.LogDocument.DocumentKey);
            switch (emissionType)
            {
                case "2":
                    ret = LogDocumentStatusEnum.PrintedInFS.GetHashCode();
                    break;
                case "4":
                    ret = LogDocumentStatusEnum.PrintedInEPEC.GetHashCode();
                    break;
                case "5":
                    ret = LogDocumentStatusEnum.PrintedInFSDA.GetHashCode();
                    break;
                case "7":
                case "8":
                    ret = LogDocumentStatusEnum.PrintedInSVC.GetHashCode();
                    break;
                default:
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Fills the connection Id and destination address from the job's Form output. For a link
        /// group, the first child with a Form connection overrides the top-level values, and if no
        /// child matches, whatever the first check set stays. For a single link, the top-level
        /// connection is assigned again and cast to FormConnectionVO.
        /// </summary>
        private void GetFormsConnectionIDandDestAddress(TorrelioJobVO nddjob, IReceivePrintProcessDTO receivePrint)
        {
            if (nddjob.TorrelioLinkComponent.OutputConnection.ConnectionType == OutputConnectionType.Form)
            {
                receivePrint.ConnectionID = nddjob.TorrelioLinkComponent.OutputConnection.Id;
                receivePrint.DestAddress = ((FormConnectionVO)nddjob.TorrelioLinkComponent.OutputConnection).DestAddress;
            }

            if (nddjob.TorrelioLinkComponent is TorrelioLinkGroupVO)
            {
                foreach (TorrelioLinkComponentVO link in ((TorrelioLinkGroupVO)nddjob.TorrelioLinkComponent).Children)
                {
                    if (link.OutputConnection.ConnectionType == OutputConnectionType.Form)
                    {
                        receivePrint.ConnectionID = link.OutputConnection.Id;
                        receivePrint.DestAddress = ((FormConnectionVO)link.OutputConnection).DestAddress;
                        break;
                    }
                }
            }
            else
            {
                receivePrint.ConnectionID = nddjob.TorrelioLinkComponent.OutputConnection.Id;
                receivePrint.DestAddress = ((FormConnectionVO)nddjob.TorrelioLinkComponent.OutputConnection).DestAddress;
            }
        }

        /// <summary>
        /// Recovery pending process period of frame-work stopped.
        /// </summary>
        /// <param name="jobs">Jobs to recovery if pending process</param>
        private void RecoveryPendingProcess(IList<TorrelioJobVO> jobs = null)
        {
            _log.DebugFormat("Recuperando falhas do executor {0}", _executor.Name);
            // A null argument means all of the executor's jobs. UpdateExecutor passes only newly
            // added jobs. Every Recovery* helper reads this field, so it must be set before any of
            // them runs.
            jobsToRecover = jobs ?? _executor.TorrelioJobs;
            // One flag per stage. A flag turns true only after its stage returns. After a database
            // error the loop resumes at the first unfinished stage without repeating the finished
            // ones, and the failed stage reruns in full.
            bool recoveryAbortProcess = false;
            bool recoveryBatchesRetReceipt = false;
            bool recoveryBatchesReceipt = false;
            bool recoveryGeneral = false;
            bool recoveryGeralWithoutLogDoc = false;
            bool recoveryColdUpdate = false;
            bool recoveryColdRelated = false;
            bool recoveryFormsReceive = false;
            bool recoveryEPECPrint = false;
            bool recoveryOriginal = false;
            // Set only by an unexpected non-database exception. It selects the final error
            // message.
            bool recoveryFailed = false;
            while (!recoveryAbortProcess || !recoveryBatchesRetReceipt || !recoveryBatchesReceipt || !recoveryGeneral || !recoveryGeralWithoutLogDoc
                || !recoveryColdUpdate || !recoveryColdRelated || !recoveryFormsReceive || !recoveryEPECPrint || !recoveryOriginal)
            {
                // Exits when the instance is no longer alive. recoveryFailed stays false on this
                // exit, whatever stages remain.
                if (!InstanceManager.InstanceIsAlive)
                    break;

                try
                {
                    if (!recoveryAbortProcess)
                    {
                        // Order of stages: abort requests, return-reception batches, reception
                        // batches, general processes, general processes without a log document,
                        // Cold status, Cold relationship, print confirmations, EPEC print, and
                        // original processes.
                        RecoveryAbortProcess();
                        recoveryAbortProcess = true;
                    }

                    if (!recoveryBatchesRetReceipt)
                    {
                        RecoveryBatchesRetReceipt();
                        recoveryBatchesRetReceipt = true;
                    }

                    if (!recoveryBatchesReceipt)
                    {
                        RecoveryBatchesReceipt();
                        recoveryBatchesReceipt = true;
                    }

                    if (!recoveryGeneral)
                    {
                        RecoveryGeneralProcess();
                        recoveryGeneral = true;
                    }

                    if (!recoveryGeralWithoutLogDoc)
                    {
                        RecoveryGeneralProcessWithoutLogDoc();
                        recoveryGeralWithoutLogDoc = true;
                    }

                    if (!recoveryColdUpdate)
                    {
                        RecoveryColdUpdateProcess();
                        recoveryColdUpdate = true;
                    }

                    if (!recoveryColdRelated)
                    {
                        RecoveryColdRelatedProcess();
                        recoveryColdRelated = true;
                    }

                    if (!recoveryFormsReceive)
                    {
                        RecoveryFormsReceiveProcess();
                        recoveryFormsReceive = true;
                    }

                    if (!recoveryEPECPrint)
                    {
                        RecoveryEPECPrintProcess();
                        recoveryEPECPrint = true;
                    }

                    if (!recoveryOriginal)
                    {
                        RecoveryOriginalProcess();
                        recoveryOriginal = true;
                    }
                }
                catch (DatabaseException e)
                {
                    // After a database error the loop goes around again at once. There is no delay
                    // and no attempt limit, so it repeats until the stage succeeds or the instance
                    // stops.
                    _log.ErrorFormat("Erro de banco de dados recuperando falhas do executor: {0} - Detalhes: {1}", _executor.Name, ExceptionHelper.FormatExceptionMsg(e));
                    EventViewerHelper.WriteExceptionOnEventViewer(e, "Connector Service");
                }
                catch (Exception e)
                {
                    // Any other exception ends recovery for good. The remaining stages are
                    // skipped, and the final message asks for pending processes to be checked.
                    _log.FatalFormat("Erro fatal recuperando falhas do executor: {0} - Detalhes: {1}", _executor.Name, ExceptionHelper.FormatExceptionMsg(e));
                    recoveryFailed = true;
                    EventViewerHelper.WriteExceptionOnEventViewer(e, "Connector Service");
                    break;
                }
            }
            if (recoveryFailed)
                _log.ErrorFormat("Recuperação de falhas do executor {0} finalizada com erro. Verifique se existem processos pendentes.", _executor.Name);
            else
                _log.DebugFormat("Recuperação de falhas do executor {0} finalizada com sucesso!", _executor.Name);
            // Cleared on every exit path from the loop, whether recovery succeeded, failed, or
            // stopped with the instance.
            _inRecovery = false;
        }

        /// <summary>
        /// Processes a file found in the input folder of a job.
        /// </summary>
        /// <param name="foundFile">Full path of the file to process</param>
        public void ProcessFile(string foundFile)
        {
            // The job is found by the file's directory. A file from a folder not in _fileEntries
            // throws here.
            TorrelioJobVO torrelioJob = _fileEntries[Path.GetDirectoryName(foundFile)];

            // From here on, the log shows when processing of each file starts and ends.
            _log.DebugFormat("Iniciando processamento do arquivo: {0}", foundFile);

            // ValidFile renames a file with the wrong extension and returns false, so processing
            // stops here.
            if (!ValidFile(foundFile, torrelioJob))
                return;

            // The file can disappear between detection and this point. In that case processing
            // ends without the closing log line.
            if (!File.Exists(foundFile))
            {
                _log.ErrorFormat("Arquivo {0} não encontrado. O processamento para esse arquivo foi finalizado aqui.", foundFile);
                return;
            }
            else
            {
                // NF-e, CT-e, MDF-e, Form and Filter jobs all go through the filter processor. DPS
                // and FPS jobs have their own creators, and any other job type only gets the start
                // and end log lines.
                if (((torrelioJob is TorrelioNfeJobVO) || (torrelioJob is TorrelioCteJobVO) || (torrelioJob is TorrelioMdfeJobVO) || (torrelioJob is TorrelioFormJobVO)) || (torrelioJob is TorrelioFilterJobVO))
                {
                    CreateFilterProcessor(foundFile, torrelioJob);
                }
                else if (torrelioJob is TorrelioDPSJobVO)
                {
                    CreateDPSProcessor(foundFile, torrelioJob);
                }
                else if (torrelioJob is TorrelioFPSJobVO)
                {
                    CreateFPSProcessor(foundFile, torrelioJob);
                }
            }

            _log.DebugFormat("Finalizando processamento do arquivo: {0}", foundFile);
        }

        /// <summary>
        /// The extension is lowercased first, so "nota.XML" on a CT-e job counts as ".xml" and is
        /// valid. Allowed extensions: NF-e, CT-e, Filter and MDF-e take .txt or .xml; Form takes
        /// .txt or .spl; DPS takes .pdf or .spl; FPS takes .spl only. Any other job type rejects
        /// every file.
        /// </summary>
        private bool ValidFile(string filePath, TorrelioJobVO torrelioJob)
        {
            string extension = new FileInfo(filePath).Extension.ToLower();
            bool validFile = false;
            if (((torrelioJob is TorrelioNfeJobVO) || (torrelioJob is TorrelioCteJobVO) || (torrelioJob is TorrelioFilterJobVO) || (torrelioJob is TorrelioMdfeJobVO)))
                validFile = (extension == ".txt") || (extension == ".xml");
            else if (torrelioJob is TorrelioFormJobVO)
                validFile = (extension == ".txt") || (extension == ".spl");
            else if (torrelioJob is TorrelioDPSJobVO)
                validFile = (extension == ".pdf") || (extension == ".spl");
            else if (torrelioJob is TorrelioFPSJobVO)
                validFile = (extension == ".spl");

            if (!validFile)
            {
                _log.ErrorFormat("Arquivo: {0} não pode ser processado pelo Job {1}. Extensão inválida.", filePath, torrelioJob.JobName);
                try
                {
                    // A rejected file is renamed with ".invalid" added, for example "a.pdf" to
                    // "a.pdf.invalid" on an FPS job. Errors from the move are swallowed and false
                    // is still returned.
                    JalvaTec.Util.uIO.MoveFile(filePath, filePath + ".invalid");
                }
                catch
                {
                    // Ignore errors
                }
            }

            return validFile;
        }

        /// <summary>
        /// Applies a new configuration. Existing CT-e batch queues and pending-batch senders get
        /// the updated job, the executor is swapped under the lock, and only jobs not in
        /// TORRELIOJobs go through recovery.
        /// </summary>
        public override void UpdateExecutor(ExecutorVO updatedExecutor)
        {
            // Each old job is matched by Id against the new configuration. wcfJob is null when the
            // job was removed.
            _executor.TorrelioJobs.ForEach(oldJob =>
            {
                // Every old and new job is cast to TorrelioCteJobVO. This works only if the
                // executor holds CT-e jobs alone.
                var wcfJob = updatedExecutor.TorrelioJobs
                    .Where(x => oldJob.Id == x.Id)
                    .Select(x => (TorrelioCteJobVO)x)
                    .FirstOrDefault();

                // The old job's batch queue is fetched from JobThreadManager even when the job has
                // no match in the new configuration.
                ICTeBatchQueueManager batchQueueManager = (ICTeBatchQueueManager)((IJobThreadManager)SpringContextManager.Instance.GetObject("JobThreadManager")).GetBatchQueue((TorrelioCteJobVO)oldJob, new Business.DTO.Processor.CTe.CTeProcessorDTO() { TorrelioJob = oldJob });

                // Only jobs that are still present push their new settings into the batch queue
                // and the pending-batch sender.
                if (wcfJob != null)
                {
                    batchQueueManager.UpdateJob(wcfJob);
                    // The sender is obtained under the name "GLPX". Its processor list is
                    // refreshed with the updated job.
                    ISendPendingBatchManager sendPendingBatchManager = (ISendPendingBatchManager)ConnectorServiceThreadManager.Instance.CreateMonitoredThread("SendPendingBatchManager", "GLPX", System.Threading.ThreadPriority.Normal, true);
                    sendPendingBatchManager.UpdateProcessorList(wcfJob);
                }
            });
            // Jobs whose Id is not in TORRELIOJobs. Only these jobs are recovered below.
            List<TorrelioJobVO> updatedJobs;
            // Computed before the executor is replaced below.
            updatedJobs = updatedExecutor.TorrelioJobs
                .Where(x => !TORRELIOJobs.Select(y => y.Id).Contains(x.Id))
                .ToList();
            // The lock is static, so it is shared by all executor instances. It covers only the
            // swap of _executor.
            lock (_lockObject)
            {
                _executor = updatedExecutor;
            }
            // The queues get the new job list. LoadFileEntries then rebuilds the directory map, so
            // ProcessFile resolves folders from the new jobs.
            _queueManager.UpdateJobsAllQueues(updatedExecutor.TorrelioJobs);
            LoadFileEntries();

            // Recovery runs only when new jobs exist. The executor-wide general stages still query
            // by executor Id, not by the new jobs alone.
            if (updatedJobs.Any())
            {
                RecoveryPendingProcess(updatedJobs);
            }
            
        }

        /// <summary>
        /// Stop only clears ExecutorIsAlive. It does not touch the threads, queues or recovery
        /// state itself.
        /// </summary>
        public override void Stop()
        {
            ExecutorIsAlive = false;
        }
    }

}
