/*
 * Builds DFe consult items for NFe entry jobs that ask for consultation of not-received documents,
 * and queues an EntryNFeDFeConsultProcessor for each on the job's executor. LoadJobs fills
 * _allEntryNFeJobs. UpdateConfiguration then creates one item per job, 14-character CNPJ and event
 * connection, so two CNPJs and three event connections give six candidate items. It reuses stored
 * items where they match. When an item is enqueued, its connection is found again by the item's
 * ConnectionId among the job's EventConnections. Automatic items are recorded in
 * _itemsBeingConsulted.
 */
#region Using Directives
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Cache.EntryDocuments;
using JalvaTec.eForms.Services.EntryManager;
using JalvaTec.eForms.VO.EntryDestConsult.DFeConsult;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using System;
using System.Collections.Generic;
using System.Linq;
#endregion

namespace JalvaTec.eForms.Services.Business.EntryDestConsult.DFeConsultManager
{
    public class NFeDFeConsultManager : AbstractDFeConsultManager
    {
        #region Singleton

        /// <summary>
        /// The instance is created lazily on first read. Every read takes _lockObject, so
        /// concurrent callers can't build two managers.
        /// </summary>
        public static NFeDFeConsultManager Instance
        {
            get
            {
                lock (_lockObject)
                {
                    return _instance ?? (_instance = new NFeDFeConsultManager());
                }
            }
        }

        private static NFeDFeConsultManager _instance;

        #endregion

        /// <summary>
        /// Runs the base Process and logs an exception instead of rethrowing it, so a failed start
        /// never reaches the caller.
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

        protected override void UpdateConfiguration()
        {
            // Rebuilt on every call from the jobs that LoadJobs loaded, so stale items drop out.
            _itemsToConsult.Clear();
            if (_allEntryNFeJobs.Count > 0)
            {
                List<Int32> jobIds = _allEntryNFeJobs.Select(job => job.id).ToList();

                // Stored consult items for all loaded job ids are fetched in one call, then
                // matched per job, CNPJ and connection.
                List<DFeConsultVO> dbConsultItems = _consultService.GetEntryConsultItems(jobIds, VO.Util.WSConsultKindEnum.WSDFeConsult) as List<DFeConsultVO>;

                foreach (var job in _allEntryNFeJobs)
                {
                    // Jobs are stored as TorrelioEntryJobVO and cast back here. Only 14-character
                    // CNPJ entries are used.
                    foreach (String cnpj in ((TorrelioEntryNFeJobVO) job).XMLConfig.CnpjList.Where(x => x.Length == 14))
                    {
                        // Each event connection gives its own item, so one CNPJ is consulted once
                        // per connection.
                        foreach (NfeConnectionVO nfeConn in ((TorrelioEntryNFeJobVO) job).EventConnections)
                        {
                            var para = GetDFeConsultManagerParameters(cnpj, job, nfeConn);

                            // Only building and matching the item are guarded. A failure skips
                            // this CNPJ and connection pair, and the loops continue.
                            try
                            {
                                var item = new DFeConsultVO
                                {
                                    JobId = para.JobId,
                                    CnpjDest = para.CNPJ,
                                    ConnectionId = para.ConnectionId
                                };

                                // Reuses the stored item that equals a probe holding only JobId,
                                // CNPJ and ConnectionId. Otherwise the base class creates a new
                                // item.
                                var dfeConsultItem = dbConsultItems.FirstOrDefault(cons => cons.Equals(item)) ?? CreateNewDestConsultItem(para, item);

                                // Prevents the same item from being listed twice when duplicate
                                // CNPJ entries resolve to it.
                                if (!_itemsToConsult.Contains(dfeConsultItem))
                                    _itemsToConsult.Add(dfeConsultItem);
                            }
                            catch
                            {
                                // ignored
                            }
                        }
                    }
                }
                // The not-found log is written both when jobs yield no items and when no jobs were
                // loaded.
                if (_itemsToConsult.Count == 0)
                    ItemsOrConfigNotFoundLog();
            }
            else
            {
                ItemsOrConfigNotFoundLog();
            }
        }

        protected override void LoadJobs()
        {
            _allEntryNFeJobs.Clear();
            foreach (var execJob in EntryCacheManager.Instance.EntryInstance.EntryExecutors)
            {
                // Each executor is cast to ThreadTORRELIOJobVO, and only its TorrelioEntryNFeJobVO
                // jobs whose own flag is set are kept.
                foreach (TorrelioEntryNFeJobVO job in ((VO.ThreadJob.ThreadTORRELIOJobVO) execJob).TorrelioJobs.Where(x => x is TorrelioEntryNFeJobVO))
                {
                    if (job.DFeConsultNotReceivedDocuments)
                    {
                        _allEntryNFeJobs.Add((TorrelioEntryJobVO) job);
                    }
                }
            }
        }

        protected override void CreateAndEnqueueNewDFeConsultProcessor(DFeConsultVO dfeConsultItem)
        {
            // Requires a loaded job with the item's JobId. Find returns null otherwise.
            TorrelioEntryJobVO entryJob = _allEntryNFeJobs.Find(job => job.id == dfeConsultItem.JobId);
            
            // Restores the connection the item was built with by matching its ConnectionId in the
            // job's EventConnections. It is null if that connection is no longer listed.
            NfeConnectionVO connEvents = ((TorrelioEntryNFeJobVO)entryJob).EventConnections.Find(conn => conn.id == dfeConsultItem.ConnectionId);
            CreateAndEnqueueNewDFeConsultProcessor(dfeConsultItem, (TorrelioEntryNFeJobVO)entryJob, connEvents, string.Empty);
        }

        /// <summary>
        /// Finds the executor in _allEntryExecutors by the job's EntryExecutor id. The processor
        /// also carries the item's ERPConsult flag and the input file name.
        /// </summary>
        public void CreateAndEnqueueNewDFeConsultProcessor(
            DFeConsultVO item,
            TorrelioEntryNFeJobVO job,
            VO.Connection.OutputConnection.NfeConnectionVO connection,
            string inputFileName)
        {
            log.DebugFormat("Iniciando a consulta no CNPJ {0} Id: {1}", item.CnpjDest, item.Id);
            TorrelioEntryNFeJobVO entryJob = job;
            var execJob = _allEntryExecutors.Find(exec => exec.Executor.id == entryJob.EntryExecutor.id);

            var processor = new JalvaTec.eForms.Services.Business.Processor.Impl.EntryNFeDFeConsultProcessor
            {
                NfeConnection = connection,
                EntryJob = entryJob,
                EntryExecutor = execJob,
                DFeConsultItem = item,
                ConsultItem = item.ConsultItem,
                IsManualConsult = item.ManualConsult,
                InputFileName = inputFileName,
                ERPConsult = item.ERPConsult
            };

            execJob.QueueManagerNFeConsult.Enqueue(processor);
            // Only automatic consultations are tracked in _itemsBeingConsulted. Manual items are
            // enqueued but not recorded.
            if (!processor.IsManualConsult) _itemsBeingConsulted.Add(item);
        }

        /// <summary>
        /// Casts to the NFe job and connection types, so other argument types throw
        /// InvalidCastException.
        /// </summary>
        protected override DFeConsultManagerParameters GetDFeConsultManagerParameters(string cnpj, object job, object connection)
        {
            var nfe = (VO.Connection.OutputConnection.NfeConnectionVO)connection;
            var entryJob = (TorrelioEntryNFeJobVO)job;

            var para = new DFeConsultManagerParameters
            {
                CNPJ = cnpj,
                DateToGetNSU = entryJob.AuthDateDFeConsult.AddDays(-1),
                CertificateName = entryJob.CertName,
                DFeConsultKind = entryJob.DFeConsultKind,
                JobId = entryJob.id,
                CabConsultDFe = nfe.CabDFeConsultation,
                ConsultDFeAddress = nfe.NFeDFeConsultation,
                UF = nfe.uf == 91 ? entryJob.UFDestConsult : nfe.uf,
                ConnectionId = nfe.id,
                AmbientType = nfe.ambientType,
                DontUseSOAPHeader = nfe.DontUseSOAPHeader
            };
            return para;
        }

        protected override String InstanceName()
        {
            return "Thread de consulta DFe para NFe";
        }
    }
}
