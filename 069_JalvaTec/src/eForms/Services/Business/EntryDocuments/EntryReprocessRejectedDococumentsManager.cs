/*
 * Runs one background loop that looks for rejected entry processes of this instance's entry jobs
 * and sets them back to NotProcessed. Start launches the loop on a low-priority background thread.
 * The loop runs while EntryManager.InstanceIsAlive is true, and a cycle does work only when
 * automatic reprocessing is enabled and has a non-blank rejection code list. The job list is
 * rebuilt from the entry cache only when the cache time has moved past the last rebuild. Before a
 * process is reset, its log document gets an AutoReprocessOld status unless it already has one of
 * the auto-reprocess statuses.
 */
using log4net;

using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Cache.EntryDocuments;
using JalvaTec.eForms.Services.EntryManager;
using JalvaTec.eForms.VO.EntryExecutor;
using JalvaTec.eForms.VO.ThreadJob;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;

using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace JalvaTec.eForms.Services.Business.EntryDocuments
{
    /// <summary>
    /// Singleton reached through Instance; the one instance keeps the job list state between
    /// cycles.
    /// </summary>
    public class EntryReprocessRejectedDococumentsManager
    {
        ILog _log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);
        /// <summary>
        /// Static lock that makes the lazy creation in Instance build a single object even when
        /// threads read Instance concurrently.
        /// </summary>
        private static object _lockObject = new object();

        private static EntryReprocessRejectedDococumentsManager _instance;

        private IProcessService _processService;
        private ILogDocumentService _logDocumentService;

        /// <summary>
        /// Starts at MinValue, so the first cycle rebuilds the job list unless the cache time is
        /// itself MinValue.
        /// </summary>
        private System.DateTime _lastCacheUpdate = System.DateTime.MinValue;
        public static EntryReprocessRejectedDococumentsManager Instance
        {
            get
            {
                lock (_lockObject)
                {
                    return _instance ?? (_instance = new EntryReprocessRejectedDococumentsManager());
                }
            }
        }	

        /// <summary>
        /// Private, so Instance is the only way to obtain an object; both services are resolved
        /// once and cast, so a service of the wrong type throws InvalidCastException on the first
        /// read of Instance.
        /// </summary>
        private EntryReprocessRejectedDococumentsManager() 
        {
            _processService = (IProcessService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Process);
            _logDocumentService = (ILogDocumentService)ServiceFactory.Instance.Factory.GetService(ServiceConst.LogDocument);
        }

        /// <summary>
        /// Inicia o reprocessamento automático dos documentos rejeitados.
        /// </summary>
        public void Start()
        {
            _log.Debug("Iniciando o Reprocessamento automático de documentos de entrada rejeitados.");
            // Each call starts a new thread running ReprocessRejectedDocuments; as a background
            // thread it does not keep the process running at shutdown.
            Thread reprocessingThread = new Thread(ReprocessRejectedDocuments)
            {
                IsBackground = true,
                Name = "ETRRD",
                Priority = ThreadPriority.Lowest
            };
            reprocessingThread.Start();
        }

        /// <summary>
        /// Busca os processos de entrada rejeitados e os reprocessa.
        /// </summary>
        public void ReprocessRejectedDocuments()
        {
            // Kept across cycles, so the list from the last successful rebuild is reused while the
            // cache time stays the same.
            var torrelioJobList = new List<TorrelioEntryJobVO>();
            // The flag is read only at the top of each cycle, so the loop ends at most one sleep
            // after it turns false.
            while (EntryManager.EntryManager.InstanceIsAlive)
            {
                try
                {
                    // All three settings are read again every cycle, so turning the feature on or
                    // off takes effect on the next cycle without a restart.
                    if (GeneralSettings.Instance.AutomaticReprocessingConfig != null &&
                           GeneralSettings.Instance.AutomaticReprocessingConfig.AutReprocessRejectedDoc &&
                           !string.IsNullOrWhiteSpace(GeneralSettings.Instance.AutomaticReprocessingConfig.EntryCStatReject))
                    {
                        if (_lastCacheUpdate < EntryCacheManager.Instance.InstanceCacheTime)
                        {
                            _log.Debug("Atualizando lista de jobs para reprocessamento automatico...");
                            // Every executor must be a ThreadTORRELIOJobVO, or this throws.
                            // _lastCacheUpdate is set only afterwards, so a failed rebuild is
                            // retried on the next cycle.
                            torrelioJobList = EntryCacheManager.Instance.EntryInstance.EntryExecutors.SelectMany(x => ((ThreadTORRELIOJobVO)x).TorrelioJobs.OfType<TorrelioEntryJobVO>()).ToList();
                            _lastCacheUpdate = EntryCacheManager.Instance.InstanceCacheTime;
                            _log.Debug($"Foram localizados {torrelioJobList.Count} jobs para reprocessamento automático nesta instância");
                        }

                        // With an empty job list no query runs, which is also the case while no
                        // rebuild has ever succeeded.
                        if (torrelioJobList.Count > 0)
                        {
                            _log.Debug("Verificando documentos de entrada rejeitados para reprocessamento automatico...");
                            // Passes the job ids, the time between attempts, the attempt limit and
                            // the trimmed rejection code list; which processes qualify is decided
                            // by the process service.
                            List<NewProcessVO> torrelioProcessList = _processService.GetEntryProcessRejectedForAutomaticReprocess(torrelioJobList.Select(x => x.id).ToList(),
                                                               GeneralSettings.Instance.AutomaticReprocessingConfig.TimeBetweenAttempts,
                                                               GeneralSettings.Instance.AutomaticReprocessingConfig.NumberOfAttempts,
                                                               GeneralSettings.Instance.AutomaticReprocessingConfig.EntryCStatReject.Trim());
                            // This overload takes only the job ids and returns bare process ids,
                            // which are reset below without any log status being written.
                            List<long> torrelioCancProcessList = _processService.GetEntryProcessRejectedForAutomaticReprocess(torrelioJobList.Select(x => x.id).ToList());

                            _log.Debug($"Foram encontrados {torrelioProcessList.Count} processos de documentos de entrada Rejeitados para serem reprocessados.");
                            _log.Debug($"Foram encontrados {torrelioCancProcessList.Count} processos de documentos de entrada Rejeitados para serem reprocessados.");

                            foreach (NewProcessVO process in torrelioProcessList)
                            {
                                // The marker is inserted only when the log document has none of
                                // the three auto-reprocess statuses, so later cycles do not add it
                                // again.
                                if (!_logDocumentService.HasStatus(process.LogDocId, 
                                    JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.AutoReprocess, 
                                    JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.AutoCancReprocess, 
                                    JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.AutoReprocessOld))
                                {
                                    _log.Debug($"Inserindo o status { JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.AutoReprocessOld} para o logDocId {process.LogDocId}");
                                    MessagesManager.InsertLogStatus(process.ProcessID, process.LogDocId, JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.AutoReprocessOld);
                                }

                                // Runs for every returned process, whether or not the marker was
                                // inserted.
                                _processService.SetProcessStatus(process.ProcessID, NewProcessStatus.NotProcessed);
                            }

                            foreach (long processId in torrelioCancProcessList)
                            {
                                _processService.SetProcessStatus(processId, NewProcessStatus.NotProcessed);
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // Any exception ends only the current cycle; the loop still sleeps and tries
                    // again on the next one.
                    _log.Debug($"Erro durante o reprocessamento automático de documentos de entrada rejeitados.");
                    uUtil.LogAllInnerException(ex, _log, false);
                }

                // Runs on every path, including disabled settings, an empty job list and errors,
                // so checks never run more often than once per interval.
                Thread.Sleep(300000); // ciclo de 5 min entre as checagens
            }
        }
    }
}
