/*
 * Keeps cached EntryInstanceVO objects, stored under keys of the form "EntryInstance_{id}", in
 * step with changes to their executors, their jobs and the objects those jobs point to. The first
 * group of methods each reads one instance by id, edits its executor or job lists, and writes it
 * back. The other group walks every instance key that CacheHelper returns for the "EntryInstance_"
 * prefix and replaces job references whose id matches the changed object. Those methods write an
 * instance back only when something in it changed. All writes go through WriteOnCache, which
 * rebuilds the key from the instance's own Id.
 */
using log4net;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.Services.Business.EntryExecutor;
using JalvaTec.eForms.Services.Business.EntryInstance;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.VO.EntryExecutor;
using JalvaTec.eForms.VO.EntryInstance;
using JalvaTec.eForms.VO.ExportFileFormat;
using JalvaTec.eForms.VO.ThreadJob;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Manager;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using JalvaTec.eForms.VO.Connection.InputConnection;
using JalvaTec.Util;
using JalvaTec.eForms.VO.Job;
namespace JalvaTec.eForms.Services.Cache.EntryDocuments
{
    /// <summary>
    /// Has no instance state; the only shared state is the cache itself and the two service fields
    /// at the bottom, so each method works from a fresh read of the cached instance.
    /// </summary>
    public static class EntryCacheUpdater
    {
        #region tasks

        /// <summary>
        /// Replaces the cached copy of one job inside one executor: any job with the same id is
        /// removed, then the new job is appended, so it moves to the end of the list. If the
        /// instance is not cached, nothing is written. If the executor id matches nothing, the
        /// instance is still written back unchanged.
        /// </summary>
        public static void UpdateJob(TorrelioJobVO job, long executorId, long instanceId)
        {
            EntryInstanceVO entryInstance = CacheHelper.ReadFromCache<EntryInstanceVO>($"EntryInstance_{instanceId}", false);
            if (entryInstance != null)
            {
                ThreadTORRELIOJobVO executor = entryInstance.EntryExecutors.Where(x => x.id == executorId).FirstOrDefault();
                if (executor != null)
                {
                    // Removing before adding keeps the old and new copies of the job from sitting
                    // side by side in the list.
                    executor.TorrelioJobs.RemoveAll(x => x.id == job.id);
                    executor.TorrelioJobs.Add(job);
                }
                WriteOnCache(entryInstance);
            }
        }

        /// <summary>
        /// No executor id is given, so the job id is removed from every executor's job list in the
        /// instance.
        /// </summary>
        public static void RemoveJob(long jobId, long instanceId)
        {
            EntryInstanceVO entryInstance = CacheHelper.ReadFromCache<EntryInstanceVO>($"EntryInstance_{instanceId}", false);
            if (entryInstance != null)
            {
                entryInstance.EntryExecutors.ForEach(x => x.TorrelioJobs.RemoveAll(y => y.id == jobId));
                WriteOnCache(entryInstance);
            }
        }

        /// <summary>
        /// Drops the executor together with all the jobs it holds; a missing instance means nothing
        /// is written.
        /// </summary>
        public static void RemoveExecutor(long executorId, long instanceId)
        {
            EntryInstanceVO entryInstance = CacheHelper.ReadFromCache<EntryInstanceVO>($"EntryInstance_{instanceId}", false);
            if (entryInstance != null)
            {
                entryInstance.EntryExecutors.RemoveAll(x => x.id == executorId);
                WriteOnCache(entryInstance);
            }
        }

        /// <summary>
        /// The instance id comes from the executor itself; a missing instance means the update is
        /// dropped.
        /// </summary>
        public static void UpdateExecutor(EntryExecutorVO executor)
        {
            EntryInstanceVO entryInstance = CacheHelper.ReadFromCache<EntryInstanceVO>($"EntryInstance_{executor.EntryInstanceId}", false);
            if (entryInstance != null)
            {
                // The remove, add and write run on a new thread, so this method returns before the
                // cache holds the change. A caller that reads the instance right after may still
                // see the old executor.
                new Thread(() =>
                {
                    entryInstance.EntryExecutors.RemoveAll(x => x.id == executor.id);
                    entryInstance.EntryExecutors.Add(executor);
                    WriteOnCache(entryInstance);
                }).Start();
            }
        }

        /// <summary>
        /// Reconciles the cached executor list with the incoming instance by id, without replacing
        /// executors both lists share. Example: cached ids {1,2} and incoming ids {2,3} give {2,3},
        /// where 2 keeps its cached copy and jobs, and 3 is added with freshly loaded jobs.
        /// </summary>
        public static void UpdateInstance(EntryInstanceVO instance)
        {
            EntryInstanceVO entryInstance = CacheHelper.ReadFromCache<EntryInstanceVO>($"EntryInstance_{instance.Id}", false);
            if (entryInstance != null)
            {
                new Thread(() =>
                {
                    // First pass: any cached executor whose id is absent from the incoming list is
                    // removed.
                    entryInstance.EntryExecutors.RemoveAll(x => !instance.EntryExecutors.Select(y => y.id).Contains(x.id));

                    instance.EntryExecutors.ForEach(x =>
                    {
                        // An executor that is already cached is left as it is, so changes on the
                        // incoming copy of that executor are not applied here.
                        if (entryInstance.EntryExecutors.Select(y => y.id).Contains(x.id))
                            return;

                        // These assignments change the caller's executor object before it is
                        // cached. Its EntryInstance link is cleared, and its job list is loaded
                        // through _entryExecutorService instead of being taken from the incoming
                        // object.
                        x.EntryInstance = null;
                        x.TorrelioJobs = _entryExecutorService.GetTorrelioEntryJobList(x.id);

                        entryInstance.EntryExecutors.Add(x);
                    });

                    WriteOnCache(entryInstance);
                }).Start();
            }
        }

        internal static void UpdateExportFileFormat(ExportFileFormatVO exportFile)
        {
            // Keys containing "_UpdTime" share the prefix but are not instances, so they are
            // filtered out before each remaining key is read as an EntryInstanceVO. Each key is
            // handled inside a thread started by CacheHelper.CreateAndStartThread from within
            // Parallel.ForEach.
            var updateInstances = CacheHelper.GetAllKeys("EntryInstance_").Where(x => !x.Contains("_UpdTime"));
            Parallel.ForEach(updateInstances, instanceName =>
                 CacheHelper.CreateAndStartThread(() =>
                 {
                     var entryInstance = CacheHelper.ReadFromCache<EntryInstanceVO>(instanceName, true);
                     var instanceChanged = false;
                     // The flattened list holds the same job objects as the executors, so setting
                     // a property on a job here edits the instance that is written back below.
                     var jobs = entryInstance.EntryExecutors.SelectMany(x => x.TorrelioJobs).ToList();
                     jobs.ForEach(job =>
                     {
                         // Matching is by Id only; the job's export format is swapped for the
                         // passed object.
                         if (job.ExportFileFormat.Id == exportFile.Id)
                         {
                             job.ExportFileFormat = exportFile;
                             instanceChanged = true;
                         }
                     }
                     );
                     // Instances with no matching job are left out, so only affected cache entries
                     // are rewritten.
                     if (instanceChanged)
                     {
                         WriteOnCache(entryInstance);
                     }
                 })
             );
        }

        internal static void UpdateIntegration(AbstractIntegrationVO integration)
        {
            var updateInstances = CacheHelper.GetAllKeys("EntryInstance_").Where(x => !x.Contains("_UpdTime"));
            Parallel.ForEach(updateInstances, instanceName =>
                 CacheHelper.CreateAndStartThread(() =>
                 {
                     var entryInstance = CacheHelper.ReadFromCache<EntryInstanceVO>(instanceName, true);
                     var instanceChanged = false;
                     var jobs = entryInstance.EntryExecutors.SelectMany(x => x.TorrelioJobs).ToList();
                     jobs.ForEach(job =>
                     {
                         // Only these two job types are treated as carrying an Integration. Using
                         // dynamic lets one piece of code read and set that property on either
                         // type, bound at run time.
                         if (job is Business.TorrelioJob.TorrelioEntryJobVO || job is Business.TorrelioJob.TorrelioEntryMDFeJobVO)
                         {
                             dynamic integrationJob = job;
                             // With the null-conditional, a job without an integration compares
                             // null to the id and is skipped.
                             if (integrationJob.Integration?.Id == integration.Id)
                             {
                                 integrationJob.Integration = integration;
                                 instanceChanged = true;
                             }
                         }
                     }
                     );
                     if (instanceChanged)
                     {
                         WriteOnCache(entryInstance);
                     }
                 })
             );
        }

        internal static void UpdateMdfeFormulary(FormularyMDFe formulary)
        {
            var updateInstances = CacheHelper.GetAllKeys("EntryInstance_").Where(x => !x.Contains("_UpdTime"));
            Parallel.ForEach(updateInstances, instanceName =>
                 CacheHelper.CreateAndStartThread(() =>
                 {
                     var entryInstance = CacheHelper.ReadFromCache<EntryInstanceVO>(instanceName, true);
                     var instanceChanged = false;
                     var jobs = entryInstance.EntryExecutors.SelectMany(x => x.TorrelioJobs).ToList();
                     jobs.ForEach(job =>
                     {
                         // Only MDFe entry jobs carry a FormularyMDFe, so other job kinds are
                         // skipped; a job with no formulary set does not match.
                         if (job is Business.TorrelioJob.TorrelioEntryMDFeJobVO)
                         {
                             var mdfeJob = (Business.TorrelioJob.TorrelioEntryMDFeJobVO)job;
                             if (mdfeJob.FormularyMDFe?.Id == formulary.Id)
                             {
                                 mdfeJob.FormularyMDFe = formulary;
                                 instanceChanged = true;
                             }
                         }
                     }
                     );
                     if (instanceChanged)
                     {
                         WriteOnCache(entryInstance);
                     }
                 })
             );
        }

        internal static void UpdateCTeFormulary(FormularyCTe formulary)
        {
            var updateInstances = CacheHelper.GetAllKeys("EntryInstance_").Where(x => !x.Contains("_UpdTime"));
            Parallel.ForEach(updateInstances, instanceName =>
                 CacheHelper.CreateAndStartThread(() =>
                 {
                     var entryInstance = CacheHelper.ReadFromCache<EntryInstanceVO>(instanceName, true);
                     var instanceChanged = false;
                     var jobs = entryInstance.EntryExecutors.SelectMany(x => x.TorrelioJobs).ToList();
                     jobs.ForEach(job =>
                     {
                         // The same pattern for CTe jobs and their FormularyCTe reference.
                         if (job is Business.TorrelioJob.TorrelioEntryCTeJobVO)
                         {
                             var cteJob = (Business.TorrelioJob.TorrelioEntryCTeJobVO)job;
                             if (cteJob.FormularyCTe?.Id == formulary.Id)
                             {
                                 cteJob.FormularyCTe = formulary;
                                 instanceChanged = true;
                             }
                         }
                     }
                     );
                     if (instanceChanged)
                     {
                         WriteOnCache(entryInstance);
                     }
                 })
             );
        }

        internal static void UpdateCTeOSFormulary(FormularyCTeOS formulary)
        {
            var updateInstances = CacheHelper.GetAllKeys("EntryInstance_").Where(x => !x.Contains("_UpdTime"));
            Parallel.ForEach(updateInstances, instanceName =>
                 CacheHelper.CreateAndStartThread(() =>
                 {
                     var entryInstance = CacheHelper.ReadFromCache<EntryInstanceVO>(instanceName, true);
                     var instanceChanged = false;
                     var jobs = entryInstance.EntryExecutors.SelectMany(x => x.TorrelioJobs).ToList();
                     jobs.ForEach(job =>
                     {
                         // The same pattern for CTe OS jobs and their FormularyCTeOS reference.
                         if (job is Business.TorrelioJob.TorrelioEntryCTeOSJobVO)
                         {
                             var cteOSJob = (Business.TorrelioJob.TorrelioEntryCTeOSJobVO)job;
                             if (cteOSJob.FormularyCTeOS?.Id == formulary.Id)
                             {
                                 cteOSJob.FormularyCTeOS = formulary;
                                 instanceChanged = true;
                             }
                         }
                     }
                     );
                     if (instanceChanged)
                     {
                         WriteOnCache(entryInstance);
                     }
                 })
             );
        }

        public static void UpdateDynamicFields(DynamicFields def)
        {
            var updateInstances = CacheHelper.GetAllKeys("EntryInstance_").Where(x => !x.Contains("_UpdTime"));
            Parallel.ForEach(updateInstances, instanceName =>
                 CacheHelper.CreateAndStartThread(() =>
                 {
                     var entryInstance = CacheHelper.ReadFromCache<EntryInstanceVO>(instanceName, true);
                     var instanceChanged = false;
                     var jobs = entryInstance.EntryExecutors.SelectMany(x => x.TorrelioJobs).ToList();
                     jobs.ForEach(job =>
                     {
                         // Every job is checked, matching its DynamicField by ID against the
                         // passed definition.
                         if (job.DynamicField.ID == def.ID)
                         {
                             job.DynamicField = def;
                             instanceChanged = true;
                         }
                     }
                     );
                     if (instanceChanged)
                     {
                         WriteOnCache(entryInstance);
                     }
                 })
             );
        }

        public static void UpdateInputConnection(InputConnectionVO input)
        {
            var updateInstances = CacheHelper.GetAllKeys("EntryInstance_").Where(x => !x.Contains("_UpdTime"));
            Parallel.ForEach(updateInstances, instanceName =>
            {
                CacheHelper.CreateAndStartThread(() =>
                {
                    var entryInstance = CacheHelper.ReadFromCache<EntryInstanceVO>(instanceName, true);

                    // The two connection slots are scanned separately. A job that uses the same
                    // input connection for both InputConnection and InputConnectionToERPFiles gets
                    // both slots replaced.
                    var changedInputConnection = entryInstance.EntryExecutors.SelectMany(x => x.TorrelioJobs).OfType<Business.TorrelioJob.TorrelioEntryJobVO>()
                        .Where(y => input.id == y.InputConnection?.id).ToList();
                    changedInputConnection.ForEach(x => x.InputConnection = input);

                    var changedToErpInputConnection = entryInstance.EntryExecutors.SelectMany(x => x.TorrelioJobs).OfType<Business.TorrelioJob.TorrelioEntryJobVO>()
                        .Where(y => input.id == y.InputConnectionToERPFiles?.id).ToList();
                    changedToErpInputConnection.ForEach(x => x.InputConnectionToERPFiles = input);

                    // The instance is rewritten if either slot matched on any job.
                    if (changedInputConnection.Any() || changedToErpInputConnection.Any())
                    {
                        WriteOnCache(entryInstance);
                    }
                }
             );
            }
           );
        }

        public static void UpdateSefazCteOutputConnection(OutputConnectionVO outputConnection)
        {
            var updateInstances = CacheHelper.GetAllKeys("EntryInstance_").Where(x => !x.Contains("_UpdTime"));
            Parallel.ForEach(updateInstances, instanceName =>
                 CacheHelper.CreateAndStartThread(() =>
                 {
                     var entryInstance = CacheHelper.ReadFromCache<EntryInstanceVO>(instanceName, true);
                     var instanceChanged = false;
                     // The job kind is stored as an int and compared as a TorrelioJobType. Only
                     // CTe and CTe OS jobs go on to the checks below.
                     var jobs = entryInstance.EntryExecutors
                       .SelectMany(x => x.TorrelioJobs)
                       .Where(x => ((TorrelioJobType)x.kind).IsIn(TorrelioJobType.EntryCTe, TorrelioJobType.EntryCTeOS))
                       .ToList();
                     // Treating the jobs as dynamic lets the three connection properties be read
                     // and set on both CTe and CTe OS jobs. The three checks are independent, so
                     // one connection used in several slots is replaced in each of them.
                     jobs.OfType<dynamic>().ForEach(job =>
                     {
                         // The cast runs once per filtered job and throws InvalidCastException if
                         // the passed connection is not a CteConnectionVO. If the instance has no
                         // CTe jobs, the cast is never reached.
                         CteConnectionVO cteConnection = (CteConnectionVO)outputConnection;

                         if (job.SVCRSConnection?.id == outputConnection.id)
                         {
                             job.SVCRSConnection = cteConnection;
                             instanceChanged = true;
                         }

                         if (job.SVCSPConnection?.id == outputConnection.id)
                         {
                             job.SVCSPConnection = cteConnection;
                             instanceChanged = true;
                         }

                         if (job.CTeDfeConnection?.id == outputConnection.id)
                         {
                             job.CTeDfeConnection = cteConnection;
                             instanceChanged = true;
                         }
                     });
                     if (instanceChanged)
                     {
                         WriteOnCache(entryInstance);
                     }
                 })
             );
        }

        public static void UpdateSefazNfeOutputConnection(OutputConnectionVO outputConnection)
        {
            var updateInstances = CacheHelper.GetAllKeys("EntryInstance_").Where(x => !x.Contains("_UpdTime"));
            Parallel.ForEach(updateInstances, instanceName =>
                 CacheHelper.CreateAndStartThread(() =>
                 {
                     var entryInstance = CacheHelper.ReadFromCache<EntryInstanceVO>(instanceName, true);
                     var instanceChanged = false;
                     // Only jobs whose int kind equals EntryNFe are kept, which the cast below
                     // relies on.
                     var jobs = entryInstance.EntryExecutors.SelectMany(x => x.TorrelioJobs).Where(y => y.kind == (int)TorrelioJobType.EntryNFe).ToList();
                     jobs.ForEach(job =>
                     {
                         TorrelioEntryNFeJobVO nfeJob = (TorrelioEntryNFeJobVO)job;
                         // As in the CTe method, this cast throws if the connection is not an
                         // NfeConnectionVO.
                         NfeConnectionVO nfeConnection = (NfeConnectionVO)outputConnection;
                         if (nfeJob.SVCANNFeConnection?.id == outputConnection.id)
                         {
                             nfeJob.SVCANNFeConnection = nfeConnection;
                             instanceChanged = true;
                         }
                         if (nfeJob.SVCRSNFeConnection?.id == outputConnection.id)
                         {
                             nfeJob.SVCRSNFeConnection = nfeConnection;
                             instanceChanged = true;
                         }
                         // Every event connection with the matching id is removed, then one copy
                         // of the new connection is appended. Example: ids [4,7,4] updated with
                         // connection 4 become [7,4], with the new object last.
                         if (nfeJob.EventConnections?.Any(x => x.id == outputConnection.id) == true)
                         {
                             nfeJob.EventConnections?.RemoveAll(x => x.id == outputConnection.id);
                             nfeJob.EventConnections = nfeJob.EventConnections ?? new List<NfeConnectionVO>();
                             nfeJob.EventConnections.Add(nfeConnection);
                             instanceChanged = true;
                         }
                     }
                     );
                     if (instanceChanged)
                     {
                         WriteOnCache(entryInstance);
                     }
                 })
             );
        }

        #endregion tasks

        #region helper

        /// <summary>
        /// The key is rebuilt from instance.Id rather than reusing the key the instance was read
        /// under. An instance is therefore stored back under the key that matches its Id.
        /// </summary>
        private static void WriteOnCache(EntryInstanceVO instance)
        {
            CacheHelper.WriteOnCache($"EntryInstance_{instance.Id}", instance);
        }

        #endregion helper

        #region service

        /// <summary>
        /// Both services are fetched once, during type initialization, from two different
        /// factories. _entryExecutorService supplies the job lists loaded for newly added executors
        /// in UpdateInstance.
        /// </summary>
        private static IEntryInstanceService _entryInstanceService = (IEntryInstanceService)ServiceFactory.Instance.Factory.GetService(ServiceConst.EntryInstance);

        private static IEntryExecutorService _entryExecutorService = (IEntryExecutorService)ConnectorServiceFactory.Instance.GetService(ServiceConst.EntryExecutor);

        #endregion service
    }
}
