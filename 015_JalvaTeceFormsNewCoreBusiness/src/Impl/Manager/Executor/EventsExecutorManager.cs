/*
 * Runs the event executor: Start re-enqueues processes left pending in the database, builds the
 * input-directory map, then calls the start methods of the main, file-reading, cold, integration
 * and filter queues. UpdateExecutor swaps in a new configuration, refreshes the queues and the
 * directory map, and recovers only newly added jobs. Stop just clears ExecutorIsAlive.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using log4net;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Event;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Instance;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Abstract;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Executor.ProcessQueueThreads;
using JalvaTec.eForms.New.Core.Business.Impl.Util;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.InputConnection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Event;
using JalvaTec.eForms.New.Core.Business.Model.VO.Executor;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Business.Util;
using JalvaTec.eForms.New.Core.Exceptions;
using JalvaTec.eForms.New.Core.Interfaces;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Util;
using JalvaTec.Util.Log;
using JalvaTec.eForms.New.Core.Business.Constants;
using Spring.Data.NHibernate.Support;
using JalvaTec.eForms.New.SpringFactory;

namespace JalvaTec.eForms.New.Core.Business.Impl.Manager.Executor {
    public class EventsExecutorManager : AbstractExecutorManager {
        #region Fields

        /// <summary>
        /// Static, so every instance shares it; it guards only the replacement of _executor.
        /// </summary>
        private static object _lockObject = new object();
        private readonly ILog _log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);

        /// <summary>
        /// Maps each input directory, without its trailing backslash, to its job. LoadFileEntries
        /// assigns a new dictionary each time, so code holding the old reference keeps seeing the
        /// old set.
        /// </summary>
        public IDictionary<string, TorrelioJobVO> _fileEntries;
        private readonly IEventsHelper _eventsHelper = null;
        private readonly IB2BHelperCTe _b2bHelperCTe = null;
        #endregion Fields

        #region Properties
        /// <summary>
        /// Reads through _executor on each access, so it follows whatever UpdateExecutor installed.
        /// </summary>
        public IList<TorrelioJobVO> TORRELIOJobs => _executor.TorrelioJobs;

        public bool ExecutorIsAlive { get; set; } = true;

        #endregion Properties

        #region Constructors
        public EventsExecutorManager(EventsExecutorVO executor) : base(executor) {
        }
        #endregion Constructors

        #region Methods

        /// <summary>
        /// Recovery finishes before anything else starts, and the directory map exists before file
        /// reading begins.
        /// </summary>
        public override void Start() {
            RecoveryPendingProcess();
            LoadFileEntries();

            ProcessQueueStart();
            ReadFilesStart();
            ColdProcessQueueStart();
            IntegrationProcessQueueStart();
            FilterProcessQueueStart();
        }

        protected override string Prefix => "EV";

        /// <summary>
        /// Only jobs with an XmlTxtInputConnectionVO are mapped. A missing directory gets a warning
        /// in the Windows event log, under a source built from the instance id, and receives no
        /// entry.
        /// </summary>
        public override void LoadFileEntries() {
            _fileEntries = new Dictionary<string, TorrelioJobVO>();

            foreach (var executor in _executor.TorrelioJobs) {
                if (executor.InputConnection is XmlTxtInputConnectionVO) {
                    var connection = executor.InputConnection as XmlTxtInputConnectionVO;

                    if (Directory.Exists(connection.InputFilePath)) {
                        // One trailing backslash is removed and written back to the connection
                        // object itself: C:\in\ becomes C:\in.
                        if (connection.InputFilePath.EndsWith(@"\")) connection.InputFilePath = connection.InputFilePath.Substring(0, connection.InputFilePath.Length - 1);

                        // If two jobs use the same directory, the later one in TorrelioJobs wins.
                        _fileEntries[connection.InputFilePath] = executor;

                        List<string> files = new List<string>();
                        // Leftover files such as "x-ped-evt.xml.filter" go to FinishFilterFiles on
                        // every load, including reloads from UpdateExecutor.
                        files.AddRange(Directory.GetFiles(connection.InputFilePath, "*-ped-evt.*.filter"));

                        FinishFilterFiles(files);
                    } else {
                        string msg = "O diretório de entrada: {0} - do Job: {1} - não existe.";
                        EventLog.WriteEntry("JalvaTec Connector Service " + InstanceManager.InstanceId.ToString(), String.Format(msg, connection.InputFilePath, executor.JobName.ToUpper()), EventLogEntryType.Warning);
                    }
                }
            }
        }

        /// <summary>
        /// A null jobs argument means every current job. A DatabaseException is logged and the
        /// attempt is retried at once; any other exception is fatal. The loop also stops when the
        /// instance dies.
        /// </summary>
        private void RecoveryPendingProcess(IList<TorrelioJobVO> jobs = null) {
            _log.DebugFormat("Recuperando falhas do executor de eventos {0}", _executor.Name);

            var jobsToRecover = jobs ?? _executor.TorrelioJobs;
            bool generalProcessCompleted = false;
            bool originalProcessCompleted = false;
            bool processWasSuccess = false;
            bool fatalError = false;

            while (!processWasSuccess && !fatalError && InstanceManager.InstanceIsAlive) {
                try {

                    // Finished stages are not rerun: a database error in the original stage
                    // retries only that stage on the next pass.
                    if (!generalProcessCompleted) {
                        RecoveryGeneralProcess(jobsToRecover);
                        generalProcessCompleted = true;
                    }
                    if (!originalProcessCompleted) {
                        RecoveryOriginalProcess(jobsToRecover);
                        originalProcessCompleted = true;
                    }

                    processWasSuccess = true;
                }
                catch (DatabaseException e) {
                    _log.ErrorFormat("Erro de banco de dados recuperando falhas do executor de eventos: {0} - Detalhes: {1}",
                        _executor.Name,
                        ExceptionHelper.FormatExceptionMsg(e));

                    EventViewerHelper.WriteExceptionOnEventViewer(e, "Connector Service");
                }
                catch (Exception e) {
                    _log.FatalFormat("Erro fatal recuperando falhas do executor de eventos: {0} - Detalhes: {1}",
                        _executor.Name, ExceptionHelper.FormatExceptionMsg(e));

                    fatalError = true;

                    EventViewerHelper.WriteExceptionOnEventViewer(e, "Connector Service");
                }
            }

            if (fatalError)
                _log.ErrorFormat("Recuperação de falhas do executor de eventos {0} finalizada com erro. Verifique se existem processos pendentes.", _executor.Name);
            else
                _log.DebugFormat("Recuperação de falhas do executor de eventos {0} finalizada com sucesso!", _executor.Name);

            _inRecovery = false;
        }
        /// <summary>
        /// For each job, reads the pending general event processes through the database facade;
        /// jobs with none are skipped.
        /// </summary>
        private void RecoveryGeneralProcess(IList<TorrelioJobVO> jobsToRecover) {
            jobsToRecover.ForEach(torrelioJob => {
                List<ProcessVO> pendingProcess = _databaseAccessFacade.InvokeSingleMethod(
                    () => _pool.ProcessService.GetPendingEventsProcessByJob(torrelioJob.Id));

                if (pendingProcess.Count > 0) {
                    _log.DebugFormat("Recuperando {0} processos gerais de eventos pendentes...", pendingProcess.Count);

                    CreatePendingProcessors(pendingProcess, torrelioJob);
                }
            });
        }
        private void RecoveryOriginalProcess(IList<TorrelioJobVO> jobsToRecover) {

            jobsToRecover.ForEach(torrelioJob => {
                List<ProcessVO> pendingProcess = _databaseAccessFacade.InvokeSingleMethod(
                    () => _pool.ProcessService.GetPendingEventsOriginalProcess(torrelioJob.Id));

                if (pendingProcess.Count > 0) {
                    _log.DebugFormat("Recuperando {0} processos originais de eventos pendentes...", pendingProcess.Count);

                    CreatePendingOriginalProcessors(pendingProcess, torrelioJob);
                }
            });
        }

        /// <summary>
        /// For each pending process: reload ProcessData, copy its stored XMLs into a new
        /// EventProcessorDTO, mark it as a reprocess and enqueue it. When ProcessData is missing,
        /// the DTO's XML fields stay as the factory set them.
        /// </summary>
        private void CreatePendingProcessors(List<ProcessVO> pendingProcess, TorrelioJobVO job) {
            pendingProcess.ForEach(processvo => {
                processvo.ProcessData = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessDataService.GetById(processvo.ProcessDataId));

                EventProcessorDTO processorDTO = _processorHelper.CreateDefaultProcessorDTOByProcess<EventProcessorDTO>(processvo, _queueManager);

                if (processvo.ProcessData != null) {
                    processorDTO.eAutXml = processvo.ProcessData.RetXml;
                    processorDTO.eXml = processvo.ProcessData.DocumentLegacy;
                    processorDTO.ExtraDoc = processvo.ProcessData.ExtraDoc;
                }

                // With ShortMemory off, eXml is regenerated. ProcessEventB2BCTe goes through the
                // B2B helper with the CabVersionEvent of a TorrelioCteJobVO's output connection
                // (empty for other jobs); all other kinds go through ReplaceCharactersInXML.
                if (!RegistryConfiguration.Instance.ShortMemory) {
                    var connectionCabVersionEvent = string.Empty;
                    if (job is JalvaTec.eForms.New.Core.Business.Model.VO.Job.TorrelioCteJobVO) {
                        connectionCabVersionEvent = ((JalvaTec.eForms.New.Core.Business.Model.VO.Connection.CteConnectionVO)job.TorrelioLinkComponent.OutputConnection).CabVersionEvent;
                    }
                    processorDTO.eXml = processvo.Kind == ProcessorEnum.ProcessEventB2BCTe ? _b2bHelperCTe.GetXmlEventB2BCTe(processorDTO.eXml, processorDTO.eAutXml, connectionCabVersionEvent)
                                                                        : _xmlHelper.ReplaceCharactersInXML(processorDTO.eXml);
                    processorDTO.DocumentNumber = _xmlHelper.GetIdentifyRegister(processorDTO.eXml, true).Value;
                    // A 47-character identifier is cut to the 9 characters starting at index 28,
                    // its 29th to 37th; identifiers of other lengths are kept whole.
                    if (processorDTO.DocumentNumber.Length == 47) processorDTO.DocumentNumber = processorDTO.DocumentNumber.Substring(28, 9);
                }

                processorDTO.Reprocess = true;
                // -1 stands for no printer.
                processorDTO.PrinterId = processvo.Printer != null ? processvo.Printer.Id : -1;
                processorDTO.Event = processvo.Event;
                // processvo.Event must be non-null; a null here throws and, not being a
                // DatabaseException, makes recovery fatal.
                processorDTO.EventId = Convert.ToInt32(processvo.Event.Id);
                processorDTO.EventType = processvo.Event.TpEvento;

                // Unknown is replaced with the type derived from the process kind; this changes
                // the shared Event object, while EventType keeps the original value.
                if (processorDTO.Event.TpEvento == EventEnum.Unknown) processorDTO.Event.TpEvento = _eventsHelper.GetEventTypeByProcessType(processvo.Kind);

                // Without an OutputConnection the process is not queued. Otherwise the processor
                // comes from the Spring context by a name derived from kind and job, with the DTO
                // as constructor argument. ProcessEventB2BCTe goes to the cold queue, and every
                // other kind goes to the main queue.
                if (processorDTO.OutputConnection != null) {
                    var processor = (IProcessor)SpringContextManager.Instance.GetObject(SpringObjectsConstants.GetProcessorNameByType(processvo.Kind, processvo.Job), new object[] { processorDTO });
                    if(processvo.Kind == ProcessorEnum.ProcessEventB2BCTe) {
                        _queueManager.ColdQueue.Enqueue(processor);
                    }
                    else {
                        _queueManager.Enqueue(processor);
                    }
                }
            }); //pendingProcess
        }



        /// <summary>
        /// Only clears the flag; nothing is waited for or released.
        /// </summary>
        public override void Stop() {
            ExecutorIsAlive = false;
        }

        /// <summary>
        /// New jobs are those whose Id is absent from the current set: with current {1, 2} and
        /// incoming {2, 3}, only job 3 is recovered.
        /// </summary>
        public override void UpdateExecutor(ExecutorVO executor) {
            // This must be computed before _executor is replaced, because TORRELIOJobs reads the
            // current executor.
            var jobsToRecovery = executor.TorrelioJobs.Where(x => !TORRELIOJobs.Select(y => y.Id).Contains(x.Id)).ToList();

            lock (_lockObject) _executor = executor;

            // The queues learn the new jobs before the map reloads and before the new jobs'
            // pending processes are enqueued.
            _queueManager.UpdateJobsAllQueues(executor.TorrelioJobs);
            LoadFileEntries();

            if (jobsToRecovery.Any()) RecoveryPendingProcess(jobsToRecovery);
        }

        #endregion Methods
    }
}
