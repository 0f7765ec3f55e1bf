/*
 * Turns CTe entry jobs that ask for consultation of not-received documents into DFe consult items,
 * and queues a consult processor for each item on its job's executor. LoadJobs fills
 * _allEntryCTeJobs from the entry cache. UpdateConfiguration reads that list, so it must run after
 * LoadJobs. For each job and 14-character CNPJ it reuses a stored consult item or creates one, and
 * collects the result in _itemsToConsult. CreateAndEnqueueNewDFeConsultProcessor wraps an item in
 * an EntryCTeDFeConsultProcessor, puts it on the executor's CTe consult queue and records
 * automatic items in _itemsBeingConsulted.
 */
#region Using Directives
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Cache.EntryDocuments;
using JalvaTec.eForms.Services.EntryManager;
using JalvaTec.eForms.VO.EntryDestConsult.DFeConsult;
using System;
using System.Collections.Generic;
using System.Linq;
#endregion

namespace JalvaTec.eForms.Services.Business.EntryDestConsult.DFeConsultManager
{
    public class CTeDFeConsultManager : AbstractDFeConsultManager
    {
        #region Singleton

        /// <summary>
        /// The instance is created lazily on first read. Every read takes _lockObject, so
        /// concurrent callers can't build two managers.
        /// </summary>
        public static CTeDFeConsultManager Instance
        {
            get
            {
                lock (_lockObject)
                {
                    return _instance ?? (_instance = new CTeDFeConsultManager());
                }
            }
        }

        private static CTeDFeConsultManager _instance;

        #endregion

        /// <summary>
        /// Runs the base Process and only logs an exception instead of rethrowing it, so a failed
        /// start never reaches the caller.
        /// </summary>
        protected override void Initialize()
        {
            log.Debug("Iniciando pesquisa de CNPJs para consultar.");
            try
            {
                Process();
            }
            catch (Exception ex)
            {
                log.Error("Erro na inicialização do Gerenciador de Consulta de Documentos Fiscais Eletrônicos", ex);
            }
        }

        protected override void LoadJobs()
        {
            // The list is cleared first, so a reload replaces the job list instead of appending
            // duplicates.
            _allEntryCTeJobs.Clear();
            foreach (var execJob in EntryCacheManager.Instance.EntryExecutorJobList)
            {
                // Only the TorrelioEntryCTeJobVO entries of each executor's Torrelio jobs are
                // kept. The cast requires every Executor in EntryExecutorJobList to be a
                // ThreadTORRELIOJobVO.
                foreach (TorrelioEntryCTeJobVO job in ((VO.ThreadJob.ThreadTORRELIOJobVO) execJob.Executor).TorrelioJobs.Where(x => x is TorrelioEntryCTeJobVO))
                {
                    if (job.DFeConsultNotReceivedDocuments)
                    {
                        _allEntryCTeJobs.Add(job);
                    }
                }
            }
        }

        protected override void CreateAndEnqueueNewDFeConsultProcessor(DFeConsultVO dfeConsultItem)
        {
            // Requires LoadJobs to have loaded a job with the item's JobId; otherwise Find returns
            // null and the next line dereferences it.
            var entryJob = _allEntryCTeJobs.Find(job => job.id == dfeConsultItem.JobId);
            CreateAndEnqueueNewDFeConsultProcessor(dfeConsultItem, entryJob, entryJob.CTeDfeConnection, String.Empty);
        }

        /// <summary>
        /// Finds the executor in _allEntryExecutors by the job's EntryExecutor id. It builds the
        /// processor with the job's own CTeDfeConnection and the given input file name.
        /// </summary>
        public void CreateAndEnqueueNewDFeConsultProcessor(DFeConsultVO item, TorrelioEntryCTeJobVO job, JalvaTec.Services.Business.OutputConnection.CteConnectionVO connection, String inputFileName)
        {
            log.DebugFormat("Iniciando a consulta no CNPJ {0} Id: {1}", item.CnpjDest, item.Id);
            var entryJob = job;
            var execJob = _allEntryExecutors.Find(exec => exec.Executor.id == entryJob.EntryExecutor.id);
            var processor = new eForms.Services.Business.Processor.Impl.EntryCTeDFeConsultProcessor
            {
                CteConnection = entryJob.CTeDfeConnection,
                EntryCTeJob = entryJob,
                EntryExecutor = execJob,
                DFeConsultItem = item,
                ConsultItem = item.ConsultItem,
                IsManualConsult = item.ManualConsult,
                InputFileName = inputFileName
            };
            execJob.QueueManagerCTeConsult.Enqueue(processor);
            // Only automatic consultations are tracked in _itemsBeingConsulted. Manual ones are
            // enqueued but not recorded.
            if (!processor.IsManualConsult) _itemsBeingConsulted.Add(item);
        }


        /// <summary>
        /// Casts job and connection to the CTe types, so any other argument types throw
        /// InvalidCastException.
        /// </summary>
        protected override DFeConsultManagerParameters GetDFeConsultManagerParameters(String cnpj, Object job, Object connection)
        {
            var cte = (JalvaTec.Services.Business.OutputConnection.CteConnectionVO) connection;
            var entryjob = (TorrelioEntryCTeJobVO) job;

            var para = new DFeConsultManagerParameters
            {
                CNPJ = cnpj,
                DateToGetNSU = entryjob.AuthDateDFeConsult.AddDays(-1),
                CertificateName = entryjob.CertName,
                DFeConsultKind = entryjob.DFeConsultKind,
                JobId = entryjob.id,
                CabConsultDFe = cte.CabDFeConsultation,
                ConsultDFeAddress = cte.cteDFeConsultation,
                UF = cte.uf,
                ConnectionId = cte.id,
                AmbientType = cte.ambientType
            };
            return para;
        }

        protected override void UpdateConfiguration()
        {
            // The list is rebuilt from scratch on every call, so items of removed jobs or CNPJs
            // drop out.
            _itemsToConsult.Clear();
            if (_allEntryCTeJobs.Count > 0)
            {
                List<Int32> jobIds = _allEntryCTeJobs.Select(job => job.id).ToList();

                // Stored consult items for all loaded job ids are fetched in one call, then
                // matched per job and CNPJ below.
                List<DFeConsultVO> dbConsultItems = _consultService.GetEntryConsultItems(jobIds, VO.Util.WSConsultKindEnum.WSDFeConsult) as List<DFeConsultVO>;

                foreach (var job in _allEntryCTeJobs)
                {
                    // Only 14-character entries are used. An 11-character entry is skipped without
                    // any log.
                    foreach (String cnpj in job.XMLConfig.CnpjList.Where(x => x.Length == 14))
                    {
                        // The connection depends only on the job's CTeConnectionDFeID, so every
                        // CNPJ of one job gets the same connection.
                        var cteConn = (JalvaTec.Services.Business.OutputConnection.CteConnectionVO) OutputConnectionManager.Instance.GetOutputConnection(job.XMLConfig.CTeConnectionDFeID);

                        var para = GetDFeConsultManagerParameters(cnpj, job, cteConn);

                        // Only building and matching the item are guarded. A failure here skips
                        // this CNPJ and the loop goes on with the next one.
                        try
                        {
                            var item = new DFeConsultVO
                            {
                                JobId = para.JobId,
                                CnpjDest = para.CNPJ,
                                ConnectionId = para.ConnectionId
                            };

                            // Reuses the stored item that equals a probe holding only JobId, CNPJ
                            // and ConnectionId. If none matches, the base class creates a new item
                            // from the parameters.
                            var dfeConsultItem = dbConsultItems.FirstOrDefault(cons => cons.Equals(item)) ?? CreateNewDestConsultItem(para, item);

                            // Keeps an item from being queued twice when duplicate CNPJ entries
                            // resolve to the same item.
                            if (!_itemsToConsult.Contains(dfeConsultItem))
                                _itemsToConsult.Add(dfeConsultItem);
                        }
                        catch
                        {
                            // ignored
                        }
                    }
                }
                // The not-found log is written both when jobs exist but yield no items and when no
                // jobs were loaded.
                if (_itemsToConsult.Count == 0)
                    ItemsOrConfigNotFoundLog();
            }
            else
            {
                ItemsOrConfigNotFoundLog();
            }
        }

        protected override String InstanceName()
        {
            return "Thread de consulta DFe para CTe";
        }
    }
}
