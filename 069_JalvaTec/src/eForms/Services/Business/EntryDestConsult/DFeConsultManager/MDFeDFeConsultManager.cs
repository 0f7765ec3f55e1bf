/*
 * Collects MDFe entry jobs whose XML configuration asks for consultation of not-received
 * documents, and turns each of their 14-character CNPJs into a DFe consult item that is later
 * queued as an EntryMDFeDFeConsultProcessor. LoadJobs fills _allEntryMDFeJobs from the entry
 * instance's executors. UpdateConfiguration depends on that list: it pairs each job and CNPJ with
 * the job's DFe connection, matches stored consult items or creates new ones, and fills
 * _itemsToConsult. Two enqueue paths exist. The override resolves the job, connection and executor
 * from the loaded state. The public overload takes them from the caller, along with an input file
 * name.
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
    public class MDFeDFeConsultManager : AbstractDFeConsultManager
    {
        #region Singleton

        /// <summary>
        /// The instance is created lazily on first read. Every read takes _lockObject, so
        /// concurrent callers can't build two managers.
        /// </summary>
        public static MDFeDFeConsultManager Instance
        {
            get
            {
                lock (_lockObject)
                {
                    return _instance ?? (_instance = new MDFeDFeConsultManager());
                }
            }
        }

        private static MDFeDFeConsultManager _instance;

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
            // The list is cleared first, so a reload replaces the jobs instead of appending
            // duplicates.
            _allEntryMDFeJobs.Clear();
            foreach (var execJob in EntryCacheManager.Instance.EntryInstance.EntryExecutors)
            {
                // Each executor is cast to ThreadTORRELIOJobVO, and only its
                // TorrelioEntryMDFeJobVO jobs are kept. The consultation flag is read from
                // XMLConfig here, unlike the CTe and NFe managers.
                foreach (TorrelioEntryMDFeJobVO job in ((VO.ThreadJob.ThreadTORRELIOJobVO) execJob).TorrelioJobs.Where(x => x is TorrelioEntryMDFeJobVO))
                {
                    if (job.XMLConfig.DFeConsultNotReceivedDocuments)
                    {
                        _allEntryMDFeJobs.Add(job);
                    }
                }
            }
        }

        /// <summary>
        /// Casts to MdfeConnectionVO and TorrelioEntryMDFeJobVO, so other argument types throw
        /// InvalidCastException. The date and consult kind come from the job's XMLConfig.
        /// </summary>
        protected override DFeConsultManagerParameters GetDFeConsultManagerParameters(String cnpj, Object job, Object connection)
        {
            var mdfe = (MdfeConnectionVO) connection;
            var entryjob = (TorrelioEntryMDFeJobVO) job;

            var para = new DFeConsultManagerParameters
            {
                CNPJ = cnpj,
                DateToGetNSU = entryjob.XMLConfig.AuthDateDFeConsult.AddDays(-1),
                CertificateName = entryjob.CertName,
                DFeConsultKind = entryjob.XMLConfig.DFeConsultKind,
                JobId = entryjob.id,
                CabConsultDFe = mdfe.CabConsultDFe,
                ConsultDFeAddress = mdfe.MdfeConsultDFe,
                UF = mdfe.Uf,
                ConnectionId = mdfe.id,
                AmbientType = mdfe.AmbientType
            };
            return para;
        }

        protected override void CreateAndEnqueueNewDFeConsultProcessor(DFeConsultVO dfeConsultItem)
        {
            log.DebugFormat("Iniciando a consulta no CNPJ {0} Id: {1}", dfeConsultItem.CnpjDest, dfeConsultItem.Id);
            // Requires a loaded job with the item's JobId; otherwise Find returns null and the
            // dereference on the next line throws.
            var entryJob = _allEntryMDFeJobs.Find(job => job.id == dfeConsultItem.JobId);
            // This override looks up the executor in EntryCacheManager's EntryExecutorJobList,
            // while the public overload searches _allEntryExecutors.
            var execJob = EntryCacheManager.Instance.EntryExecutorJobList.Find(exec => exec.Executor.id == entryJob.EntryExecutor.id);
            var processor = new JalvaTec.eForms.Services.Business.Processor.Impl.EntryMDFeDFeConsultProcessor
            {
                MdfeConnection = entryJob.MDFeDfeConnection,
                EntryMDFeJob = entryJob,
                EntryExecutor = execJob,
                DFeConsultItem = dfeConsultItem,
                ConsultItem = dfeConsultItem.ConsultItem,
                IsManualConsult = dfeConsultItem.ManualConsult
            };
            execJob.QueueManagerMDFeConsult.Enqueue(processor);
            // Only automatic consultations are tracked in _itemsBeingConsulted. Manual items are
            // enqueued but not recorded.
            if (!processor.IsManualConsult) _itemsBeingConsulted.Add(dfeConsultItem);
        }

        protected override void UpdateConfiguration()
        {
            // The list is rebuilt from scratch on every call, so items of removed jobs or CNPJs
            // drop out.
            _itemsToConsult.Clear();
            if (_allEntryMDFeJobs.Count > 0)
            {
                List<Int32> jobIds = _allEntryMDFeJobs.Select(job => job.id).ToList();

                // Stored consult items for all loaded job ids are fetched in one call and matched
                // per job and CNPJ below.
                List<DFeConsultVO> dbConsultItems = _consultService.GetEntryConsultItems(jobIds, VO.Util.WSConsultKindEnum.WSDFeConsult) as List<DFeConsultVO>;

                foreach (var job in _allEntryMDFeJobs)
                {
                    // Only 14-character entries are used. An 11-character entry is skipped without
                    // a log.
                    foreach (String cnpj in job.XMLConfig.CnpjList.Where(x => x.Length == 14))
                    {
                        // The connection depends only on the job's MDFeConnectionDFeID, so each
                        // CNPJ of one job shares it.
                        var mdfeConn = (MdfeConnectionVO) OutputConnectionManager.Instance.GetOutputConnection(job.XMLConfig.MDFeConnectionDFeID);

                        var para = GetDFeConsultManagerParameters(cnpj, job, mdfeConn);

                        // Only building and matching the item are guarded. A failure skips this
                        // CNPJ and the loop continues.
                        try
                        {
                            var item = new DFeConsultVO
                            {
                                JobId = para.JobId,
                                CnpjDest = para.CNPJ,
                                ConnectionId = para.ConnectionId
                            };

                            // Reuses the stored item that equals a probe carrying only JobId, CNPJ
                            // and ConnectionId. Otherwise the base class creates a new item.
                            var dfeConsultItem = dbConsultItems.FirstOrDefault(cons => cons.Equals(item)) ?? CreateNewDestConsultItem(para, item);

                            // Stops the same item from being listed twice when duplicate CNPJ
                            // entries resolve to it.
                            if (!_itemsToConsult.Contains(dfeConsultItem))
                                _itemsToConsult.Add(dfeConsultItem);
                        }
                        catch
                        {
                            // ignored
                        }
                    }
                }
                // The not-found log is written when jobs exist but yield no items, as well as when
                // no jobs were loaded.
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
            return "Thread de consulta DFe para MDFe";
        }

        /// <summary>
        /// Uses the caller's job and connection instead of the loaded lists. The executor is still
        /// found in _allEntryExecutors by the job's EntryExecutor id.
        /// </summary>
        public void CreateAndEnqueueNewDFeConsultProcessor(DFeConsultVO item, TorrelioEntryMDFeJobVO job, MdfeConnectionVO connection, String inputFileName)
        {
            log.DebugFormat("Chamada 2 - Iniciando a consulta no CNPJ {0} Id: {1}", item.CnpjDest, item.Id);
            var entryJob = job;
            var execJob = _allEntryExecutors.Find(exec => exec.Executor.id == entryJob.EntryExecutor.id);
            var processor = new JalvaTec.eForms.Services.Business.Processor.Impl.EntryMDFeDFeConsultProcessor
            {
                MdfeConnection = connection,
                EntryMDFeJob = entryJob,
                EntryExecutor = execJob,
                DFeConsultItem = item,
                ConsultItem = item.ConsultItem,
                IsManualConsult = item.ManualConsult,
                InputFileName = inputFileName
            };
            execJob.QueueManagerNFeConsult.Enqueue(processor);
            // As in the override, manual consultations are enqueued but kept out of
            // _itemsBeingConsulted.
            if (!processor.IsManualConsult) _itemsBeingConsulted.Add(item);
        }
    }
}
