/*
 * Base class for executors that feed files and stored processes into a per-executor QueueManager,
 * whose seven sub-queues are created in the constructor. Protected start methods launch one named
 * thread per queue through ConnectorServiceThreadManager, passing this instance as the thread
 * argument. CreateFilterProcessor claims an input file by renaming it with a ".filter" suffix,
 * builds an XMLFilter processor for it from the Spring context and puts it on the FilterQueue.
 * CreatePendingOriginalProcessors does the same for processes reloaded from the database.
 * FinishFilterFiles undoes the ".filter" renames.
 */
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Filter;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Executor;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Queue;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.ServiceThreads;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Executor;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Facade;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Executor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Queues;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Pools.Services;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.SpringFactory;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using JalvaTec.Util.Log;
using Constants = JalvaTec.eForms.New.Core.Business.Constants.SpringObjectsConstants;

using log4net;
namespace JalvaTec.eForms.New.Core.Business.Impl.Manager.Abstract
{
    public abstract class AbstractExecutorManager : IExecutorManager, IThreadManager
    {
        #region Protected Fields

        protected ExecutorVO _executor;

        #endregion Protected Fields
        /// <summary>
        /// Returns the executor's own job list object, so changes made through it affect _executor.
        /// </summary>
        public IList<TorrelioJobVO> TORRELIOJobs
        {
            get { return _executor.TorrelioJobs; }
        }

        public IQueueManager QueueManager
        {
            get { return _queueManager; }
        }

        #region Public Properties

        public string ExecutorName
        {
            get { return _executor.Name; }
        }

        public ExecutorVO Executor
        {
            get { return _executor; }
        }

        public bool InRecovery
        {
            get { return _inRecovery; }
        }

        #endregion Public Properties

        #region Protected Fields

        protected IXmlHelper _xmlHelper = null;
        protected IServicesPool _pool = null;
        /// <summary>
        /// Created at field initialisation; the constructor then fills in its sub-queues before any
        /// start method can hand this instance to a thread.
        /// </summary>
        protected IQueueManager _queueManager = new QueueManager();
        protected IProcessorHelper _processorHelper = null;
        /// <summary>
        /// Starts as true.
        /// </summary>
        protected bool _inRecovery = true;
        protected IDatabaseAccessFacade _databaseAccessFacade = null;

        #endregion Protected Fields

        #region Public Constructors

        public AbstractExecutorManager(ExecutorVO executor)
        {
            _executor = executor;

            // All seven sub-queues are assigned here, so each Start method below finds its queue
            // already present on _queueManager.
            _queueManager.ReceiveQueue = new ReceiveQueueManager();
            _queueManager.FilterQueue = new FilterQueueManager();
            _queueManager.ColdQueue = new ColdQueueManager();
            _queueManager.RetRecQueue = new RetRecQueueManager();
            _queueManager.CanInuQueue = new CanInuQueueManager();
            _queueManager.IntegrationQueue = new IntegrationQueueManager();
            _queueManager.ConsultIntegrationQueue = new ConsultIntegrationQueueManager();
        }

        #endregion Public Constructors

        #region Public Methods

        public abstract void Start();
        public abstract void LoadFileEntries();
        public abstract void UpdateExecutor(ExecutorVO updatedExecutor);
        public abstract void Stop();

        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// Part of every thread name built below, placed between the queue tag and the executor id.
        /// </summary>
        protected abstract string Prefix { get; }

        /// <summary>
        /// Thread name example: if Prefix returns "E" and the executor id is 12, the name is
        /// "TP_E12". Priority follows the executor's JobPriority.
        /// </summary>
        protected void ProcessQueueStart()
        {
            ConnectorServiceThreadManager.Instance.CreateMonitoredThread("ProcessQueue", "TP_" + this.Prefix + _executor.Id.ToString(), JalvaTec.Util.uUtil.GetThreadPriority(_executor.JobPriority), true, new object[] { this });
        }

        protected void ReceiveProcessQueueStart()
        {
            ConnectorServiceThreadManager.Instance.CreateMonitoredThread("ProcessReceiveQueue", "TPR_" + this.Prefix + _executor.Id.ToString(), JalvaTec.Util.uUtil.GetThreadPriority(_executor.JobPriority), true, new object[] { this });
        }

        protected void ColdProcessQueueStart()
        {
            // Unlike most queues, this one uses CreateThread rather than CreateMonitoredThread and
            // has a fixed Normal priority.
            ConnectorServiceThreadManager.Instance.CreateThread("ProcessColdQueue", "TC_" + this.Prefix + _executor.Id.ToString(), ThreadPriority.Normal, true, new object[] { this });
        }

        protected void RetRecProcessQueueStart()
        {
            // RetRec, integration and consult-integration threads use a fixed Highest priority,
            // and CanInu uses Lowest, whatever the JobPriority.
            ConnectorServiceThreadManager.Instance.CreateMonitoredThread("ProcessRetRecQueue", "TR_" + this.Prefix + _executor.Id.ToString(), ThreadPriority.Highest, true, new object[] { this });
        }

        protected void CanInuProcessQueueStart()
        {
            ConnectorServiceThreadManager.Instance.CreateMonitoredThread("ProcessCanInuQueue", "TCI_" + this.Prefix + _executor.Id.ToString(), ThreadPriority.Lowest, true, new object[] { this });
        }

        protected void IntegrationProcessQueueStart()
        {
            ConnectorServiceThreadManager.Instance.CreateMonitoredThread("ProcessIntegrationQueue", "TI_" + this.Prefix + _executor.Id.ToString(), ThreadPriority.Highest, true, new object[] { this });
        }

        protected void ConsultIntegrationProcessQueueStart()
        {
            ConnectorServiceThreadManager.Instance.CreateMonitoredThread("ProcessConsultIntegrationQueue", "TICS_" + this.Prefix + _executor.Id.ToString(), ThreadPriority.Highest, true, new object[] { this });
        }

        protected void FilterProcessQueueStart()
        {
            ConnectorServiceThreadManager.Instance.CreateMonitoredThread("ProcessFilterQueue", "TFP_" + this.Prefix + _executor.Id.ToString(), JalvaTec.Util.uUtil.GetThreadPriority(_executor.JobPriority), true, new object[] { this });
        }

        /// <summary>
        /// The method name passed to the thread manager depends on the runtime type:
        /// EventsExecutorManager instances get "EventsReadFiles", all others "DefaultReadFiles".
        /// </summary>
        protected void ReadFilesStart()
        {
            var threadName = "DefaultReadFiles";
            if (this is EventsExecutorManager)
                threadName = "EventsReadFiles";

            ConnectorServiceThreadManager.Instance.CreateThread(threadName, "TLF_" + this.Prefix + _executor.Id.ToString(), JalvaTec.Util.uUtil.GetThreadPriority(_executor.JobPriority), true, new object[] { this });
        }
        /// <summary>
        /// The ".filter" rename claims the file. If "a.xml.filter" already exists, "a.xml" goes
        /// into a "duplicated" subfolder instead and no processor is created.
        /// </summary>
        public void CreateFilterProcessor(string foundFile, TorrelioJobVO torrelioJob)
        {
            ILog _logger = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);

            FilterProcessorDTO filterProcessorDTO = new FilterProcessorDTO();

            JalvaTec.Util.uIO.IsOpen(foundFile, _logger);

            if (!File.Exists(foundFile + ".filter"))
            {
                File.Move(foundFile, foundFile + ".filter");
            }
            else
            {
                // Paths are joined with a literal backslash, so the subfolder is created beside
                // the input file.
                var newPath = Path.GetDirectoryName(foundFile) + "\\duplicated";
                if (!Directory.Exists(newPath))
                    Directory.CreateDirectory(newPath);

                // VerifyAndDuplicateFile gets the folder, the base name and the extension without
                // its dot ("a" and "xml" for "a.xml"), and its result is used as the target file
                // name.
                File.Move(foundFile, newPath + "\\" + JalvaTec.Util.uIO.VerifyAndDuplicateFile(newPath, Path.GetFileNameWithoutExtension(foundFile), Path.GetExtension(foundFile).Replace(".", "")));

                _logger.ErrorFormat("Arquivo de eventos: {0} já em processamento. Arquivo movido para o diretório de arquivos duplicados.", foundFile);
                return;
            }

            filterProcessorDTO.TorrelioJob = torrelioJob;
            // InputFileName keeps the original path without the ".filter" suffix, even though the
            // file on disk now carries it.
            filterProcessorDTO.InputFileName = foundFile;
            filterProcessorDTO.QueueManager = _queueManager;

            // The Spring object name is resolved from the XMLFilter processor type and the job,
            // and the DTO is passed as the constructor argument.
            IProcessor processor = (IProcessor)SpringContextManager.Instance.GetObject(JalvaTec.eForms.New.Core.Business.Constants.SpringObjectsConstants.GetProcessorNameByType(Model.Enum.ProcessorEnum.XMLFilter, torrelioJob),
                                                                                                         new object[] { filterProcessorDTO });
            _queueManager.FilterQueue.Enqueue(processor);
        }

        /// <summary>
        /// Reverses the claim rename: "a.xml.filter" becomes "a.xml" again. If "a.xml" already
        /// exists, the ".filter" file is deleted instead of overwriting it.
        /// </summary>
        protected void FinishFilterFiles(List<string> foundFiles)
        {
            foundFiles.ForEach(fileName =>
            {
                if (!File.Exists(fileName.Replace(".filter", string.Empty)))
                    File.Move(fileName, fileName.Replace(".filter", string.Empty));
                else
                {
                    File.Delete(fileName);
                }
            });
        }

        /// <summary>
        /// Rebuilds filter processors from stored processes, so they re-enter the same FilterQueue
        /// as file input, marked FromDBInput.
        /// </summary>
        protected void CreatePendingOriginalProcessors(List<ProcessVO> pendingProcess, TorrelioJobVO job)
        {
            pendingProcess.ForEach(processvo =>
            {
                // Loads the process data by ProcessDataId through the database facade and stores
                // it on the ProcessVO, replacing any earlier value. The lines below read
                // DocumentLegacy and ProcessFileName from it.
                processvo.ProcessData = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessDataService.GetById(processvo.ProcessDataId));

                FilterProcessorDTO filterProcessorDTO = new FilterProcessorDTO();
                filterProcessorDTO.OriginalDocument = processvo.ProcessData.DocumentLegacy;
                filterProcessorDTO.OutputConnection = processvo.Connection;
                filterProcessorDTO.ProcessID = processvo.Id;
                filterProcessorDTO.ProcessDataID = processvo.ProcessDataId;
                filterProcessorDTO.TorrelioJob = processvo.Job;
                filterProcessorDTO.InputFileName = processvo.ProcessData.ProcessFileName;
                filterProcessorDTO.QueueManager = _queueManager;
                filterProcessorDTO.FromDBInput = true;
                filterProcessorDTO.RegistryProcessID = processvo.RegistryProcessId;

                // The processor type is resolved from each process's own Job, not from the job
                // parameter.
                IProcessor processor = (IProcessor)SpringContextManager.Instance.GetObject(JalvaTec.eForms.New.Core.Business.Constants.SpringObjectsConstants.GetProcessorNameByType(Model.Enum.ProcessorEnum.XMLFilter, processvo.Job),
                                                                                    new object[] { filterProcessorDTO });
                _queueManager.FilterQueue.Enqueue(processor);
            });
        }

        #endregion Protected Methods
    }
}
