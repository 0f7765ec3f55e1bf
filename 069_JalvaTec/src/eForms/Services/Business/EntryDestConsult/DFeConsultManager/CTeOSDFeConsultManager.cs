/*
 * Builds and dispatches DFe consultation work for CTe OS jobs. LoadJobs collects, from the cached
 * entry executors, the CTe OS jobs flagged DFeConsultNotReceivedDocuments into _allEntryCTeOSJobs.
 * UpdateConfiguration turns each job's 14-character CNPJs into consult items, reusing a stored
 * item when one is equal and creating one otherwise. CreateAndEnqueueNewDFeConsultProcessor wraps
 * an item in an EntryCTeOSDFeConsultProcessor and puts it on its executor's CTe consult queue.
 * Both UpdateConfiguration and the item-only enqueue overload read _allEntryCTeOSJobs, so LoadJobs
 * has to fill it first.
 */
using JalvaTec.eForms.VO.EntryDestConsult.DFeConsult;
using log4net;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.EntryManager;
using JalvaTec.eForms.Services.Cache.EntryDocuments;
using JalvaTec.eForms.VO.EntryExecutor;
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.Services.Business.Processor.Impl;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.eForms.VO.EntryDestConsult;
using JalvaTec.eForms.VO.Util;
using JalvaTec.eForms.Services.Business.OutputConnection;

namespace JalvaTec.eForms.Services.Business.EntryDestConsult.DFeConsultManager
{
    public class CTeOSDFeConsultManager : AbstractDFeConsultManager
    {
        #region Atributos

        private static CTeOSDFeConsultManager _instance;

        public static CTeOSDFeConsultManager Instance
        {
            get
            {
                // Creation happens under _lockObject, so threads racing on the first access still
                // share one instance; later calls take the same lock and return the stored one.
                lock (_lockObject) return _instance ?? (_instance = new CTeOSDFeConsultManager());
            }
        }

        #endregion

        #region Métodos abstratos/virtuais

        protected override void Initialize()
        {
            log.Debug("Iniciando pesquisa de CNPJs para consultar.");

            try
            {
                // Any exception from Process is logged and swallowed, so a failed start does not
                // escape Initialize.
                Process();
            }
            catch (Exception ex)
            {
                log.Error("Erro na inicialização do Gerenciador de Consulta de Documentos Fiscais Eletrônicos", ex);
            }
        }

        protected override void LoadJobs()
        {
            // Cleared first so that reloading leaves no duplicates and drops jobs that are no
            // longer in the cache or no longer flagged.
            _allEntryCTeOSJobs.Clear();

            // The Where keeps only CTe OS jobs, and the typed foreach variable casts each of them;
            // a job is added only when DFeConsultNotReceivedDocuments is set.
            foreach (EntryExecutorVO executor in EntryCacheManager.Instance.EntryInstance.EntryExecutors)
                foreach (TorrelioEntryCTeOSJobVO job in
                    executor.TorrelioJobs.Where(x => x as TorrelioEntryCTeOSJobVO != null))
                    if (job.DFeConsultNotReceivedDocuments)
                        _allEntryCTeOSJobs.Add(job);
        }

        protected override void CreateAndEnqueueNewDFeConsultProcessor(DFeConsultVO dfeConsultItem)
        {
            // The item's JobId must match a loaded job, because Find returns null otherwise and
            // the next line dereferences the result.
            TorrelioEntryCTeOSJobVO torrelioEntryCTeOSJob = _allEntryCTeOSJobs.Find(job => job.id == dfeConsultItem.JobId);

            // Automatic consults have no input file, so an empty file name is passed.
            CreateAndEnqueueNewDFeConsultProcessor(dfeConsultItem, torrelioEntryCTeOSJob,torrelioEntryCTeOSJob.CTeDfeConnection, string.Empty);
        }

        public void CreateAndEnqueueNewDFeConsultProcessor(DFeConsultVO item, TorrelioEntryCTeOSJobVO job, CteConnectionVO connection, string inputFileName)
        {
            log.DebugFormat("Iniciando o processamento do item de consulta Id: {0}", item.Id);

            TorrelioEntryCTeOSJobVO entryJob = job;
            // The executor is matched by id against _allEntryExecutors; the job's executor has to
            // be present there, since the result is used for enqueuing without a null check.
            EntryExecutorJob entryExecutor = _allEntryExecutors
                .Find(exec =>exec.Executor.id == entryJob.EntryExecutor.id);

            // The processor carries the job, its executor, the item and its ConsultItem, and the
            // manual flag that also decides tracking below.
            EntryCTeOSDFeConsultProcessor consultProcessor = new EntryCTeOSDFeConsultProcessor
            {
                CteConnection = entryJob.CTeDfeConnection,
                EntryCTeOSJob = entryJob,
                EntryExecutor = entryExecutor,
                DFeConsultItem = item,
                ConsultItem = item.ConsultItem,
                IsManualConsult = item.ManualConsult,
                InputFileName = inputFileName
            };

            entryExecutor.QueueManagerCTeConsult.Enqueue(consultProcessor);

            // Only automatic items are added to _itemsBeingConsulted; manual consults are queued
            // without being tracked there.
            if (!item.ManualConsult)
                _itemsBeingConsulted.Add(item);
        }

        protected override DFeConsultManagerParameters GetDFeConsultManagerParameters(string cnpj, object job, object connection)
        {
            // job must be a TorrelioEntryCTeOSJobVO and connection a CteConnectionVO, or these
            // casts throw InvalidCastException.
            CteConnectionVO cteConn = (CteConnectionVO)connection;
            DFeConsultManagerParameters parameters = new DFeConsultManagerParameters();
            TorrelioEntryJobVO entry = (TorrelioEntryCTeOSJobVO)job;

            // Certificate, consult kind and job id come from the job; the consult header, service
            // address, UF, connection id and environment type come from the connection.
            parameters.CNPJ = cnpj;
            parameters.CertificateName = entry.CertName;
            parameters.DFeConsultKind = entry.DFeConsultKind;
            parameters.JobId = entry.id;
            parameters.CabConsultDFe = cteConn.CabDFeConsultation;
            parameters.ConsultDFeAddress = cteConn.cteDFeConsultation;
            parameters.UF = cteConn.uf;
            parameters.ConnectionId = cteConn.id;
            parameters.AmbientType = cteConn.ambientType;

            return parameters;
        }

        protected override void UpdateConfiguration()
        {
            // Rebuilt from nothing on each call, so items for CNPJs or jobs that are no longer
            // configured drop out.
            _itemsToConsult.Clear();

            if (_allEntryCTeOSJobs.Count > 0)
            {
                List<int> allJobs = _allEntryCTeOSJobs.Select(job => job.id).ToList();
                // The stored items for all loaded jobs are fetched in one query and matched below
                // in memory.
                List<DFeConsultVO> databaseItems = _consultService.GetEntryConsultItems(allJobs, WSConsultKindEnum.WSDFeConsult) as List<DFeConsultVO>;
                foreach (TorrelioEntryCTeOSJobVO torrelioEntryCTeOSJob in _allEntryCTeOSJobs)
                {
                    // Only 14-character entries pass: 12345678000195 is kept, while the formatted
                    // 12.345.678/0001-95 (18 characters) is skipped.
                    foreach (string cnpj in torrelioEntryCTeOSJob.XMLConfig.CnpjList.Where(x => x.Length == 14))
                    {
                        CteConnectionVO connection = (CteConnectionVO)OutputConnectionManager.Instance.GetOutputConnection(
                            torrelioEntryCTeOSJob.XMLConfig.CTeConnectionDFeID);

                        DFeConsultManagerParameters managerParameters = GetDFeConsultManagerParameters
                            (cnpj, torrelioEntryCTeOSJob, connection);

                        try
                        {
                            DFeConsultVO item = new DFeConsultVO
                            {
                                JobId = managerParameters.JobId,
                                CnpjDest = managerParameters.CNPJ,
                                ConnectionId = managerParameters.ConnectionId
                            };

                            // A stored item equal to the probe is reused; otherwise
                            // CreateNewDestConsultItem builds one from the parameters and the
                            // probe.
                            DFeConsultVO consultItem =
                                databaseItems.FirstOrDefault(cons => cons.Equals(item))
                                ?? CreateNewDestConsultItem(managerParameters, item);

                            _itemsToConsult.Add(consultItem);
                        }
                        catch
                        {
                            // A failure while matching or creating one item skips only that CNPJ,
                            // and the loop goes on with the rest.
                            continue;
                        }
                    }
                }

                // Logged here when jobs exist but no item could be built; the else branch logs
                // when there are no jobs at all.
                if (_itemsToConsult.Count == 0) ItemsOrConfigNotFoundLog();
            }
            else
            {
                ItemsOrConfigNotFoundLog();
            }
        }

        protected override string InstanceName()
        {
            return "Thread de consulta DFe para CTeOS";
        }

        #endregion
    }
}
