/*
 * Keeps the cached connector-instance objects, stored under "OutInstance_{id}", in step with edits
 * made elsewhere to jobs, executors and the settings that jobs share. Each method reads the cached
 * ConnectorInstanceVO and patches the matching thread executor, events executor or job in place.
 * It then writes the whole instance back under the same key through WriteOnCache. Objects marked
 * with VersionDll "2.0", and CTe jobs, are not patched; only their "CTeOutInstance_{id}" entry is
 * rewritten with the id, and most bulk updates end with UpdateCacheCTe, which rewrites every such
 * entry. Bulk updates scan all "OutInstance_" keys except those containing "_UpdTime" and pass
 * each key to CacheHelper.CreateAndStartThread inside Parallel.ForEach. UpdateExecutor,
 * UpdateEventExecutor and UpdateInstance finish their work on a new Thread, so their cache write
 * can land after the method has returned.
 */
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.Services.Business.ColdInstance;
using JalvaTec.eForms.Services.Business.ConnectorInstance;
using JalvaTec.eForms.Services.Business.EventsExecutor;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO.ConnectorInstance;
using JalvaTec.eForms.VO.ExportFileFormat;
using JalvaTec.eForms.VO.EventsExecutor;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Printer;
using JalvaTec.eForms.VO.ThreadJob;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.Business.Email;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.TORRELIOLinkComponent;
using JalvaTec.Services.Manager;
using JalvaTec.eForms.VO.Formulary;
using JalvaTec.eForms.VO.Connection.InputConnection;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using JalvaTec.Services.Util;
using JalvaTec.Services.Business.ThreadTORRELIOJob;
using JalvaTec.Util;

namespace JalvaTec.eForms.Services.Cache.OutDocuments
{
    public static class OutCacheUpdater
    {
        /// <summary>
        /// The services are resolved once, when the static fields are initialized on first use of
        /// the class; a failure there surfaces as a TypeInitializationException on every later
        /// call.
        /// </summary>
        private static IConnectorInstanceService _instanceService = (IConnectorInstanceService)ServiceFactory.Instance.Factory.GetService(ServiceConst.ConnectorInstance);
        private static IThreadTORRELIOJobService _threadJobService = (IThreadTORRELIOJobService)ServiceFactory.Instance.Factory.GetService(ServiceConst.ThreadTORRELIOJob);
        private static IEventsExecutorService _eventsExecutorService = (IEventsExecutorService)ServiceFactory.Instance.Factory.GetService(ServiceConst.EventsExecutor);
        private static IColdInstanceService _coldInstanceService = (IColdInstanceService)ServiceFactory.Instance.Factory.GetService(ServiceConst.ColdInstance);
        /// <summary>
        /// The job and email services come from ConnectorServiceFactory, not from ServiceFactory
        /// like the four above.
        /// </summary>
        private static ITorrelioJobService _jobService = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
        private static IEmailService _emailService = (IEmailService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Email);

        /// <summary>
        /// Puts a changed job into the cached instance of its thread executor, found through
        /// job.ThreadTORRELIOJob, which must be non-null on both branches. The job replaces any
        /// entry with the same id by remove-then-add, so it moves to the end of the list: jobs [5,
        /// 7, 9] with 7 updated become [5, 9, 7].
        /// </summary>
        public static void UpdateJob(TorrelioJobVO job)
        {
            if (job is TorrelioCteJobVO)
            {
                CacheHelper.WriteOnCache($"CTeOutInstance_{job.ThreadTORRELIOJob.ConnectorInstanceId}", job.ThreadTORRELIOJob.ConnectorInstanceId);
            }
            else
            {
                // With no cached instance for this id nothing is changed and nothing is created.
                var outInstance = CacheHelper.ReadFromCache<ConnectorInstanceVO>($"OutInstance_{job.ThreadTORRELIOJob.ConnectorInstanceId}", false);
                if (outInstance == null) return;

                // If no thread executor with this id is cached, the job is not added anywhere
                // here, but the events executor step and the write below still run.
                var executor = outInstance.ThreadTorrelioJobs.Where(x => x.id == job.ThreadTORRELIOJob.id).FirstOrDefault();
                if (executor != null)
                {
                    executor.TorrelioJobs.RemoveAll(x => x.id == job.id);
                    executor.TorrelioJobs.Add(job);
                }

                // Filter and form jobs never reach UpdateJobOnEventExecutor, so only other job
                // kinds are copied into an events executor list.
                if (!(job is TorrelioFilterJobVO) && !(job is TorrelioFormJobVO)) UpdateJobOnEventExecutor(job, outInstance);

                // The write comes after the events executor step, so when that executor lives in
                // this same instance its change is saved by this one write.
                WriteOnCache(outInstance);
            }
        }

        /// <summary>
        /// Copies the job into the job list of the events executor it points to, which may belong
        /// to a different cached instance than its thread executor.
        /// </summary>
        private static void UpdateJobOnEventExecutor(TorrelioJobVO job, ConnectorInstanceVO outInstance)
        {
            int? eventExecutorId = null;
            long? eventExecutorInstanceId = null;

            #region Get eventExecutorId and eventExecutorInstanceId
            // The job is read through dynamic because EventsExecutor is not a member of
            // TorrelioJobVO. The null-conditional only guards null values; a job type without that
            // member throws RuntimeBinderException. UpdateJob does not call this for filter or
            // form jobs.
            eventExecutorId = ((dynamic)job)?.EventsExecutor?.id;

            eventExecutorInstanceId = ((dynamic)job)?.EventsExecutor?.ConnectorInstanceId;
            #endregion

            // Proceeds only when neither the executor id nor its instance id is null, 0 or -1; in
            // any other case the job is left out of every events executor list.
            if (!(eventExecutorInstanceId).IsIn(null, 0, -1)
                && !(eventExecutorId).IsIn(null, 0, -1))
            {
                // When both executors sit in the same instance, the object passed in is reused so
                // that the caller's single write saves both changes; otherwise the other instance
                // is read from cache.
                ConnectorInstanceVO outInstanceOnEventExecutor = (eventExecutorInstanceId == outInstance.Id)
                    ? outInstance
                    : CacheHelper.ReadFromCache<ConnectorInstanceVO>($"OutInstance_{eventExecutorInstanceId}", false);

                if (outInstanceOnEventExecutor != null)
                {
                    var eventExecutor = outInstanceOnEventExecutor.EventsExecutors.Where(x => x.id == eventExecutorId).FirstOrDefault();
                    if (eventExecutor != null)
                    {
                        eventExecutor.TorrelioJobs.RemoveAll(x => x.id == job.id);
                        eventExecutor.TorrelioJobs.Add(job);
                    }

                    // Only the other instance is written here; the shared one is written by
                    // UpdateJob after this returns.
                    if (eventExecutorInstanceId != outInstance.Id)
                        WriteOnCache(outInstanceOnEventExecutor);
                }
            }
        }

        /// <summary>
        /// Removes a job from the cache in one of two ways. With a positive instanceId, only that
        /// instance is searched. With zero or less, every cached instance is searched until the job
        /// has been found in both a thread executor and an events executor.
        /// </summary>
        public static void RemoveJob(long jobId, long instanceId)
        {
            if (instanceId > 0)
            {
                var outInstance = CacheHelper.ReadFromCache<ConnectorInstanceVO>($"OutInstance_{instanceId}", false);

                if (outInstance == null) return;

                // Every thread executor and every events executor of the instance loses the job,
                // and the instance is written even when none held it.
                outInstance.ThreadTorrelioJobs.ForEach(x => x.TorrelioJobs.RemoveAll(y => y.id == jobId));
                outInstance.EventsExecutors.ForEach(x => x.TorrelioJobs.RemoveAll(y => y.id == jobId));

                WriteOnCache(outInstance);
            }
            else
            {
                // jobId is narrowed to int for the lookup; in the default unchecked context a
                // value above int.MaxValue wraps to a different code.
                var job = _jobService.FindTorrelioJobByCode((int)jobId);

                // A CTe job is never patched: all CTe entries are refreshed and the search stops.
                // A job the service cannot find falls through to the full scan.
                if (job is TorrelioCteJobVO)
                {
                    UpdateCacheCTe();
                    return; // Return because we don't do anything for CTe jobs
                }

                var instancias = CacheHelper.GetAllKeys("OutInstance_").Where(x => !x.Contains("_UpdTime"));

                // These record the ids of the executors already found, so later instances skip
                // that search once it has succeeded.
                long jobThreadTORRELIOId = 0;
                long jobExecutorId = 0;

                if (instancias.Any())
                {
                    foreach(var key in instancias)
                    {
                        // The ?? "" only matters if GetAllKeys yields a null key; reading with an
                        // empty key is then expected to return null and the instance is skipped.
                        var outInstance = CacheHelper.ReadFromCache<ConnectorInstanceVO>(key ?? "", true);

                        if (outInstance != null)
                        {
                            ThreadTORRELIOJobVO threadTORRELIOJob = null;
                            EventsExecutorVO executorJob = null;

                            // Only the first thread executor in this instance holding the job is
                            // cleared; FirstOrDefault returns the first match.
                            if (jobThreadTORRELIOId == 0) threadTORRELIOJob = outInstance.ThreadTorrelioJobs.Where(x => x.TorrelioJobs.Exists(y => y.id == jobId)).FirstOrDefault();
                            if (jobExecutorId == 0) executorJob = outInstance.EventsExecutors.Where(x => x.TorrelioJobs.Exists(y => y.id == jobId)).FirstOrDefault();

                            if (threadTORRELIOJob != null)
                            {
                                threadTORRELIOJob.TorrelioJobs.RemoveAll(y => y.id == jobId);
                                jobThreadTORRELIOId = threadTORRELIOJob.id;

                                // An instance that holds the job in both kinds of executor is
                                // written twice, once for each.
                                WriteOnCache(outInstance);
                            }
                            if (executorJob != null)
                            {
                                executorJob.TorrelioJobs.RemoveAll(y => y.id == jobId);
                                jobExecutorId = executorJob.id;

                                WriteOnCache(outInstance);
                            }

                            // Example: the job sits in thread executor 12 of instance A and events
                            // executor 4 of instance B. After B both ids are non-zero and the loop
                            // stops. A job held only by thread executors keeps the loop running
                            // through every key.
                            if (jobThreadTORRELIOId > 0 && jobExecutorId > 0)
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Drops a thread executor, with all the jobs it holds, from one cached instance; version
        /// "2.0" only rewrites the CTe entry for the instance.
        /// </summary>
        public static void RemoveExecutor(long executorId, long instanceId, string versionDll)
        {
            if (versionDll == "2.0")
            {
                CacheHelper.WriteOnCache($"CTeOutInstance_{instanceId}", instanceId);
                return; // Return because we don't do anything for CTe jobs
            }

            var outInstance = CacheHelper.ReadFromCache<ConnectorInstanceVO>($"OutInstance_{instanceId}", false);

            if (outInstance == null) return;

            outInstance.ThreadTorrelioJobs.RemoveAll(x => x.id == executorId);

            WriteOnCache(outInstance);
        }

        /// <summary>
        /// Puts a changed thread executor into its cached instance, replacing the entry with the
        /// same id and moving it to the end of the list.
        /// </summary>
        public static void UpdateExecutor(ThreadTORRELIOJobVO executor)
        {
            if (executor.VersionDll == "2.0")
            {
                CacheHelper.WriteOnCache($"CTeOutInstance_{executor.ConnectorInstanceId}", executor.ConnectorInstanceId);
                return; // Return because we don't do anything for CTe jobs
            }
            var outInstance = CacheHelper.ReadFromCache<ConnectorInstanceVO>($"OutInstance_{executor.ConnectorInstanceId}", false);

            // The cold instance is fetched and copied onto every job's ThreadTORRELIOJob on the
            // calling thread, before the null check, so the passed executor is changed even when
            // no instance is cached.
            executor.ColdInstance = _coldInstanceService.FindColdInstanceByThreadJobId(executor.id);
            // Every job's ThreadTORRELIOJob must be non-null here, or this throws.
            executor.TorrelioJobs.ForEach(x => x.ThreadTORRELIOJob.ColdInstance = executor.ColdInstance);

            if (outInstance == null) return;
            // The list change and the write run on a new thread; the caller returns at once and
            // cannot observe when the cache is updated.
            new Thread(delegate ()
            {
                outInstance.ThreadTorrelioJobs.RemoveAll(x => x.id == executor.id);
                outInstance.ThreadTorrelioJobs.Add(executor);
                WriteOnCache(outInstance);
            }).Start();
        }

        /// <summary>
        /// Drops an events executor, with all its jobs, from one cached instance; version "2.0"
        /// only rewrites the CTe entry for the instance.
        /// </summary>
        public static void RemoveEventExecutor(long executorId, long instanceId, string versionDll)
        {
            if (versionDll == "2.0")
            {
                CacheHelper.WriteOnCache($"CTeOutInstance_{instanceId}", instanceId);
                return; // Return because we don't do anything for CTe jobs
            }

            var outInstance = CacheHelper.ReadFromCache<ConnectorInstanceVO>($"OutInstance_{instanceId}", false);

            if (outInstance == null) return;

            outInstance.EventsExecutors.RemoveAll(x => x.id == executorId);

            WriteOnCache(outInstance);
        }

        /// <summary>
        /// Puts a changed events executor into its cached instance on a new thread, after rewiring
        /// its jobs so they point to a copy of the executor instead of the executor itself.
        /// </summary>
        public static void UpdateEventExecutor(EventsExecutorVO executor)
        {
            if (executor.VersionDll == "2.0")
            {
                CacheHelper.WriteOnCache($"CTeOutInstance_{executor.ConnectorInstanceId}", executor.ConnectorInstanceId);
                return; // Return because we don't do anything for CTe jobs
            }
            var outInstance = CacheHelper.ReadFromCache<ConnectorInstanceVO>($"OutInstance_{executor.ConnectorInstanceId}", false);

            if (outInstance == null) return;
            new Thread(delegate ()
            {
                executor.ColdInstance = _coldInstanceService.FindColdInstanceByThreadJobId(executor.id);
                // The copy gets an empty job list and no ConnectorInstance, so each job's
                // EventsExecutor back-reference carries no job list and no instance of its own.
                EventsExecutorVO clonedExecutor = (EventsExecutorVO)executor.Clone();
                clonedExecutor.TorrelioJobs = new List<TorrelioJobVO>();
                clonedExecutor.ConnectorInstance = null;
                // OfType<dynamic> passes every non-null job, and both assignments are bound at run
                // time; a job type without an EventsExecutor or ThreadTORRELIOJob member throws
                // RuntimeBinderException.
                executor.TorrelioJobs.OfType<dynamic>().ForEach(x => x.EventsExecutor = clonedExecutor);
                executor.TorrelioJobs.OfType<dynamic>().ForEach(x => x.ThreadTORRELIOJob = null);

                // Remove-then-add replaces any cached executor with the same id and moves it to
                // the end of the list.
                outInstance.EventsExecutors.RemoveAll(x => x.id == executor.id);
                outInstance.EventsExecutors.Add(executor);
                WriteOnCache(outInstance);
            }).Start();
        }

        /// <summary>
        /// Reconciles a cached instance with the given one. Executors whose ids are gone are
        /// removed, and executors not yet cached are added with their jobs loaded from the
        /// services. Executors already cached are kept as they are, not replaced. Example: cached
        /// thread executors {1, 2} and given {2, 3} leave 2 untouched, remove 1 and add 3. No
        /// cached instance means nothing is written at all.
        /// </summary>
        public static void UpdateInstance(ConnectorInstanceVO instance)
        {
            if (instance.VersionDll == "2.0")
            {
                CacheHelper.WriteOnCache($"CTeOutInstance_{instance.Id}", instance.Id);
                return; // Return because we don't do anything for CTe jobs
            }

            var outInstance = CacheHelper.ReadFromCache<ConnectorInstanceVO>($"OutInstance_{instance.Id}", false);
            // These flags are captured by the thread's delegates; they record whether any executor
            // was added, so the job pass at the end runs only then.
            bool isThreadTorrelioJobs = false;
            bool isEventExecutor = false;
            if (outInstance != null)
            {
                new Thread(delegate ()
                {
                    // Any executor id missing from the given instance is dropped with all its
                    // jobs.
                    outInstance.ThreadTorrelioJobs.RemoveAll(x => !instance.ThreadTorrelioJobs.Select(y => y.id).Contains(x.id));
                    instance.ThreadTorrelioJobs.ForEach(delegate (ThreadTORRELIOJobVO executor)
                    {
                        if (!outInstance.ThreadTorrelioJobs.Select(y => y.id).Contains(executor.id))
                        {
                            executor.ColdInstance = _coldInstanceService.FindColdInstanceByThreadJobId(executor.id);
                            // ConnectorInstance is cleared before cloning so the clone carries no
                            // instance. The clone is taken before TorrelioJobs is reloaded, so it
                            // keeps the job list it had when cloned.
                            executor.ConnectorInstance = null;
                            ThreadTORRELIOJobVO clonedExecutor = (ThreadTORRELIOJobVO)executor.Clone();
                            // The executor's job list is replaced by a fresh load from the thread
                            // job service, not taken from the given instance.
                            executor.TorrelioJobs = _threadJobService.GetThreadTORRELIOJobList(executor.id);
                            // Every loaded job points at the clone made above, whose own job list
                            // is the one it had before this reload.
                            executor.TorrelioJobs.ForEach(y => y.ThreadTORRELIOJob = clonedExecutor);
                            // UpdateJob reads its own copy of the instance from cache, and this
                            // executor is not added to outInstance until the next line and not
                            // written until after both loops.
                            executor.TorrelioJobs.ForEach(y => UpdateJob(y));
                            outInstance.ThreadTorrelioJobs.Add(executor);
                            isThreadTorrelioJobs = true;
                        }
                    });

                    // Events executors go through the same remove-then-add-missing pass. Their
                    // jobs are loaded from the events executor service and linked to a clone that
                    // carries no ConnectorInstance.
                    outInstance.EventsExecutors.RemoveAll(x => !instance.EventsExecutors.Select(y => y.id).Contains(x.id));
                    instance.EventsExecutors.ForEach(delegate (EventsExecutorVO executor)
                    {
                        if (!outInstance.EventsExecutors.Select(y => y.id).Contains(executor.id))
                        {
                            executor.ColdInstance = _coldInstanceService.FindColdInstanceByThreadJobId(executor.id);
                            executor.ConnectorInstance = null;
                            EventsExecutorVO clonedExecutor = (EventsExecutorVO)executor.Clone();
                            executor.TorrelioJobs = _eventsExecutorService.GetEventsExecutorJobList(executor.id);
                            // Unlike the thread executor pass, no UpdateJob call is made per job
                            // here; these jobs are handled only by the pass at the end.
                            executor.TorrelioJobs.OfType<dynamic>().ForEach(x => x.EventsExecutor = clonedExecutor);
                            outInstance.EventsExecutors.Add(executor);
                            isEventExecutor = true;
                        }
                    });
                    // The reconciled instance is saved before the job pass, so each UpdateJob call
                    // below reads an instance that already holds the added executors.
                    WriteOnCache(outInstance);
                    // Once anything was added, every job of every thread executor in the instance
                    // is passed to UpdateJob, and each call reads and writes the cached instance
                    // again.
                    if (isThreadTorrelioJobs) outInstance.ThreadTorrelioJobs.ForEach(executor => executor.TorrelioJobs.ForEach(job => UpdateJob(job)));
                    // The jobs are typed dynamic here, so the UpdateJob call is resolved at run
                    // time for each job.
                    if (isEventExecutor) outInstance.EventsExecutors.ForEach(executor => executor.TorrelioJobs.OfType<dynamic>().ForEach(job => UpdateJob(job)));
                }).Start();
            }
        }

        /// <summary>
        /// Replaces the clearable-fields collection on every electronic job whose collection id
        /// matches, then refreshes all CTe entries.
        /// </summary>
        internal static void UpdateClearableFields(ClearableFields cfc)
        {
            var instancias = CacheHelper.GetAllKeys("OutInstance_").Where(x => !x.Contains("_UpdTime"));
            if(instancias.Any())
            Parallel.ForEach(instancias, instanceName => CacheHelper.CreateAndStartThread(delegate()
            {
                var outInstance = CacheHelper.ReadFromCache<ConnectorInstanceVO>(instanceName, true);
                bool instanceChanged = false;
                // Jobs from thread executors and events executors are merged into one list; Union
                // drops entries that compare equal, so a job held by both kinds can be visited
                // once.
                var jobsToUpdate = outInstance.ThreadTorrelioJobs.SelectMany(x => x.TorrelioJobs).Union(outInstance.EventsExecutors.SelectMany(x => x.TorrelioJobs)).ToList();
                jobsToUpdate.ForEach(delegate (TorrelioJobVO job)
                {
                    if(job is TORRELIOEletronicJobVO) {
                        TORRELIOEletronicJobVO torrelioJob = (TORRELIOEletronicJobVO)job;
                        // ClearableFieldsCollection must be non-null on every electronic job, as
                        // it is read without a null check.
                        if (torrelioJob.ClearableFieldsCollection.Id == cfc.Id)
                        {
                            torrelioJob.ClearableFieldsCollection = cfc;
                            // One flag per instance, shared by all its jobs, so an instance with
                            // no match is never rewritten.
                            instanceChanged = true;
                        }
                    }
                });
                if (instanceChanged)
                {
                    WriteOnCache(outInstance);
                }
            }));
            UpdateCacheCTe();
        }

        /// <summary>
        /// Runs on the calling thread, checking only jobs held by thread executors for an
        /// electronic job that uses this mail account; all CTe entries are refreshed afterwards in
        /// every case.
        /// </summary>
        internal static void UpdateMailAccount(EmailAccountVO account)
        {
            var instancias = CacheHelper.GetAllKeys("OutInstance_").Where(x => !x.Contains("_UpdTime"));
            if (instancias.Any())
            foreach (var key in instancias)
            {
                var outInstance = CacheHelper.ReadFromCache<ConnectorInstanceVO>(key, true);

                // Only TORRELIOEletronicJobVO jobs carry a mail account; other job types are skipped.
                if (outInstance.ThreadTorrelioJobs.Any(x => x.TorrelioJobs.Any(y => y is TORRELIOEletronicJobVO && account.Id == ((TORRELIOEletronicJobVO)y).B2BEmailAccountId)))
                {
                }
            }
            UpdateCacheCTe();
        }

        /// <summary>
        /// For each instance whose thread executors hold an electronic job whose mail account
        /// resolves to this server, stores the server id under "B2BInstance" and rewrites the
        /// instance. Events executors are not checked, and the loop runs on the calling thread.
        /// </summary>
        internal static void UpdateMailServer(EmailServerVO server)
        {
            var instancias = CacheHelper.GetAllKeys("OutInstance_").Where(x => !x.Contains("_UpdTime"));
            if (instancias.Any())
                foreach (var key in instancias)
                {
                    var outInstance = CacheHelper.ReadFromCache<ConnectorInstanceVO>(key, true);

                    // Any stops at the first matching job, so the email service is queried once
                    // per electronic job only until a match is found.
                    if (outInstance.ThreadTorrelioJobs.Any(x => x.TorrelioJobs.Any(y => y is TORRELIOEletronicJobVO && server.Id == _emailService.FindEmailServerByAccountId(((TORRELIOEletronicJobVO)y).B2BEmailAccountId)?.Id)))
                    {
                        CacheHelper.WriteOnCache("B2BInstance", server.Id);
                        WriteOnCache(outInstance);
                    }
                }
            UpdateCacheCTe();
        }

        /// <summary>
        /// Every cached instance is read and written back as read, and then all CTe entries are
        /// refreshed.
        /// </summary>
        internal static void UpdateBodySubject(BodySubjectVO bodySubject)
        {
            var instancias = CacheHelper.GetAllKeys("OutInstance_").Where(x => !x.Contains("_UpdTime"));
            if (instancias.Any())
            Parallel.ForEach(instancias, instanceName => CacheHelper.CreateAndStartThread(delegate ()
            {
                var outInstance = CacheHelper.ReadFromCache<ConnectorInstanceVO>(instanceName, true);

                WriteOnCache(outInstance);
            }));

            UpdateCacheCTe();
        }

        /// <summary>
        /// Replaces the format-fields collection on every electronic job whose collection id
        /// matches; FormatFieldsCollection must be non-null on those jobs.
        /// </summary>
        internal static void UpdateFormatFields(FormatFields ffc)
        {
            var instancias = CacheHelper.GetAllKeys("OutInstance_").Where(x => !x.Contains("_UpdTime"));
            if (instancias.Any())
            Parallel.ForEach(instancias, instanceName => CacheHelper.CreateAndStartThread(delegate ()
            {
                var outInstance = CacheHelper.ReadFromCache<ConnectorInstanceVO>(instanceName, true);
                bool instanceChanged = false;
                var jobsToUpdate = outInstance.ThreadTorrelioJobs.SelectMany(x => x.TorrelioJobs).Union(outInstance.EventsExecutors.SelectMany(x => x.TorrelioJobs)).ToList();
                jobsToUpdate.ForEach(delegate (TorrelioJobVO job)
                {
                    if (job is TORRELIOEletronicJobVO)
                    {
                        TORRELIOEletronicJobVO torrelioJob = (TORRELIOEletronicJobVO)job;
                        if (torrelioJob.FormatFieldsCollection.Id == ffc.Id)
                        {
                            torrelioJob.FormatFieldsCollection = ffc;
                            instanceChanged = true;
                        }
                    }
                });
                if (instanceChanged)
                {
                    WriteOnCache(outInstance);
                }
            }));
            UpdateCacheCTe();
        }

        /// <summary>
        /// Replaces the integration on every electronic job whose integration id matches; a job
        /// with no integration compares as null and is skipped.
        /// </summary>
        internal static void UpdateIntegration(AbstractIntegrationVO integration)
        {
            var instancias = CacheHelper.GetAllKeys("OutInstance_").Where(x => !x.Contains("_UpdTime"));

            // Without an Any() guard an empty key set simply makes Parallel.ForEach do nothing.
            Parallel.ForEach(instancias, instanceName => CacheHelper.CreateAndStartThread(delegate ()
            {
                var outInstance = CacheHelper.ReadFromCache<ConnectorInstanceVO>(instanceName, true);
                bool instanceChanged = false;
                var jobsToUpdate = outInstance.ThreadTorrelioJobs.SelectMany(x => x.TorrelioJobs).Union(outInstance.EventsExecutors.SelectMany(x => x.TorrelioJobs)).ToList();
                jobsToUpdate.ForEach(delegate (TorrelioJobVO job)
                {
                    if (job is TORRELIOEletronicJobVO)
                    {
                        TORRELIOEletronicJobVO torrelioJob = (TORRELIOEletronicJobVO)job;
                        if (torrelioJob.Integration?.Id == integration.Id)
                        {
                            torrelioJob.Integration = integration;
                            instanceChanged = true;
                        }
                    }
                });
                if (instanceChanged)
                {
                    WriteOnCache(outInstance);
                }
            }));
            UpdateCacheCTe();
        }

        /// <summary>
        /// Applies to every job kind, not only electronic jobs, so ExportFileFormat must be
        /// non-null on every cached job.
        /// </summary>
        internal static void UpdateExportFileFormat(ExportFileFormatVO exportFile)
        {
            var instancias = CacheHelper.GetAllKeys("OutInstance_").Where(x => !x.Contains("_UpdTime"));

            Parallel.ForEach(instancias, instanceName => CacheHelper.CreateAndStartThread(delegate ()
            {
                var outInstance = CacheHelper.ReadFromCache<ConnectorInstanceVO>(instanceName, true);
                bool instanceChanged = false;
                var jobsToUpdate = outInstance.ThreadTorrelioJobs.SelectMany(x => x.TorrelioJobs).Union(outInstance.EventsExecutors.SelectMany(x => x.TorrelioJobs)).ToList();
                jobsToUpdate.ForEach(delegate (TorrelioJobVO job)
                {
                    if (job.ExportFileFormat.Id == exportFile.Id)
                    {
                        job.ExportFileFormat = exportFile;
                        instanceChanged = true;
                    }
                });
                if (instanceChanged)
                {
                    WriteOnCache(outInstance);
                }
            }));
            UpdateCacheCTe();
        }

        /// <summary>
        /// Replaces the input connection on every job that uses a connection with this id.
        /// </summary>
        public static void UpdateInputConnection(InputConnectionVO input)
        {
            var instancias = CacheHelper.GetAllKeys("OutInstance_").Where(x => !x.Contains("_UpdTime"));
            if (instancias.Any())
            Parallel.ForEach(instancias, instanceName => CacheHelper.CreateAndStartThread(delegate ()
            {
                var outInstance = CacheHelper.ReadFromCache<ConnectorInstanceVO>(instanceName, true);
                var jobsToUpdate = outInstance.ThreadTorrelioJobs.SelectMany(x => x.TorrelioJobs).Union(outInstance.EventsExecutors.SelectMany(x => x.TorrelioJobs));
                // jobsChanged is a lazy query. After the assignments, Any() runs the filter again
                // and finds the same jobs, because their connection id now equals input.id.
                var jobsChanged = jobsToUpdate.Where(y => y.InputConnection?.id == input.id); // Get only jobs that uses this connection
                jobsChanged.ToList().ForEach(x => x.InputConnection = input);
                if(jobsChanged.Any())
                {
                    WriteOnCache(outInstance);
                }
            }));
            UpdateCacheCTe();
        }

        /// <summary>
        /// Replaces a matching output connection on each job's link component, and on NFe jobs also
        /// the SVC connection.
        /// </summary>
        public static void UpdateSefazOutputConnection(OutputConnectionVO outputConnection)
        {
            var instancias = CacheHelper.GetAllKeys("OutInstance_").Where(x => !x.Contains("_UpdTime"));
            Parallel.ForEach(instancias, instanceName => CacheHelper.CreateAndStartThread(delegate ()
            {
                var outInstance = CacheHelper.ReadFromCache<ConnectorInstanceVO>(instanceName, true);
                bool instanceChanged = false;
                var jobsToUpdate = outInstance.ThreadTorrelioJobs.SelectMany(x => x.TorrelioJobs).Union(outInstance.EventsExecutors.SelectMany(x => x.TorrelioJobs)).ToList();
                jobsToUpdate.ForEach(delegate (TorrelioJobVO job)
                {
                    // TORRELIOLinkComponent must be non-null on every job. Only its
                    // OutputConnection may be null.
                    if (job.TORRELIOLinkComponent.OutputConnection?.id == outputConnection.id)
                    {
                        job.TORRELIOLinkComponent.OutputConnection = outputConnection;
                        instanceChanged = true;
                    }

                    if (job is TorrelioNfeJobVO)
                    {
                        TorrelioNfeJobVO nfeJob = (TorrelioNfeJobVO)job;
                        if (nfeJob.SVCConnection?.id == outputConnection.id)
                        {
                            // The cast throws InvalidCastException if a job's SVC connection id
                            // matches but the object passed in is not an NfeConnectionVO.
                            nfeJob.SVCConnection = (NfeConnectionVO)outputConnection;
                            instanceChanged = true;
                        }
                    }
                });
                if (instanceChanged)
                {
                    WriteOnCache(outInstance);
                }
            }));
            UpdateCacheCTe();
        }

        static void UpdateConnection(OutputConnectionVO connectionToUpdate, OutputConnectionVO newConnection, ref bool changed)
        {
            connectionToUpdate = newConnection;
            changed = true;
        }

        /// <summary>
        /// Replaces a matching output connection on each job's link component. When that component
        /// is a group, its direct children are checked as well; components nested deeper are not
        /// visited.
        /// </summary>
        public static void UpdateOutputConnection(OutputConnectionVO outputConnection)
        {
            var instancias = CacheHelper.GetAllKeys("OutInstance_").Where(x => !x.Contains("_UpdTime"));
            Parallel.ForEach(instancias, instanceName => CacheHelper.CreateAndStartThread(delegate ()
            {
                var outInstance = CacheHelper.ReadFromCache<ConnectorInstanceVO>(instanceName, true);
                bool instanceChanged = false;
                var jobsToUpdate = outInstance.ThreadTorrelioJobs.SelectMany(x => x.TorrelioJobs).Union(outInstance.EventsExecutors.SelectMany(x => x.TorrelioJobs)).ToList();
                jobsToUpdate.ForEach(delegate (TorrelioJobVO job)
                {
                    if (job.TORRELIOLinkComponent.OutputConnection?.id == outputConnection.id)
                    {
                        job.TORRELIOLinkComponent.OutputConnection = outputConnection;
                        instanceChanged = true;
                    }

                    if (job.TORRELIOLinkComponent is TORRELIOLinkGroupVO)
                    {
                        (job.TORRELIOLinkComponent as TORRELIOLinkGroupVO).TORRELIOLinkComponent.ForEach(delegate (TORRELIOLinkComponentVO component)
                        {
                            if (component.OutputConnection?.id == outputConnection.id)
                            {
                                component.OutputConnection = outputConnection;
                                instanceChanged = true;
                            }
                        });
                    }
                });
                if (instanceChanged)
                {
                    WriteOnCache(outInstance);
                }
            }));
            UpdateCacheCTe();
        }

        /// <summary>
        /// Applies every printer in the list to every job; only the job kind decides which printer
        /// slots are looked at, and other kinds are left unchanged.
        /// </summary>
        public static void UpdatePrinter(List<PrinterVO> printers)
        {
            var instancias = CacheHelper.GetAllKeys("OutInstance_").Where(x => !x.Contains("_UpdTime"));
            Parallel.ForEach(instancias, instanceName => CacheHelper.CreateAndStartThread(delegate ()
            {
                var outInstance = CacheHelper.ReadFromCache<ConnectorInstanceVO>(instanceName, true);
                bool instanceChanged = false;
                var jobsToUpdate = outInstance.ThreadTorrelioJobs.SelectMany(x => x.TorrelioJobs).Union(outInstance.EventsExecutors.SelectMany(x => x.TorrelioJobs)).ToList();
                jobsToUpdate.ForEach(delegate (TorrelioJobVO job)
                {
                    printers.ForEach(delegate (PrinterVO printer)
                    {
                        switch ((TorrelioJobType)job.kind)
                        {
                            // For PDF jobs the formulary's existing Printer object is kept and
                            // only its name and driver commands are changed; job.Formulary must be
                            // non-null.
                            case TorrelioJobType.TorrelioPdf:
                                job.Formulary.ForEach(delegate (FormularyVO x)
                                {
                                    if (x.Printer?.Id == printer.id)
                                    {
                                        x.Printer.Name = printer.name;
                                        // The driver is rebuilt from the printer's commands each
                                        // time a formulary matches.
                                        x.Printer.Driver = new FormularyDriver { Commands = XMLDataUtil.GetCommandsFromPrinter(printer) };
                                        instanceChanged = true;
                                    }
                                });
                                break;
                            case TorrelioJobType.MDFe:
                                // A job whose kind is MDFe must be a TorrelioMDFeJobVO, or this
                                // cast throws.
                                TorrelioMDFeJobVO mdfeJob = (TorrelioMDFeJobVO)job;
                                // Unlike the PDF branch, the MDFe printer and contingency printer
                                // are replaced by the passed object itself.
                                if (mdfeJob.Printer?.id == printer.id)
                                {
                                    mdfeJob.Printer = printer;
                                    instanceChanged = true;
                                }
                                if (mdfeJob.PrinterContingency?.id == printer.id)
                                {
                                    mdfeJob.PrinterContingency = printer;
                                    instanceChanged = true;
                                }
                                break;
                        }
                    });
                });
                if (instanceChanged)
                {
                    WriteOnCache(outInstance);
                }
            }));
            UpdateCacheCTe();
        }

        /// <summary>
        /// Replaces the dynamic field on every job whose dynamic field id matches; unlike most bulk
        /// updates, CTe entries are not refreshed afterwards.
        /// </summary>
        public static void UpdateDynamicFields(DynamicFields def)
        {
            var instancias = CacheHelper.GetAllKeys("OutInstance_").Where(x => !x.Contains("_UpdTime"));

            Parallel.ForEach(instancias, instanceName => CacheHelper.CreateAndStartThread(delegate ()
            {
                var outInstance = CacheHelper.ReadFromCache<ConnectorInstanceVO>(instanceName, true);
                bool instanceChanged = false;
                var jobsToUpdate = outInstance.ThreadTorrelioJobs.SelectMany(x => x.TorrelioJobs).Union(outInstance.EventsExecutors.SelectMany(x => x.TorrelioJobs)).ToList();
                jobsToUpdate.ForEach(delegate (TorrelioJobVO job)
                {
                    if (job.DynamicField?.ID == def.ID)
                    {
                        job.DynamicField = def;
                        instanceChanged = true;
                    }
                });
                if (instanceChanged)
                {
                    WriteOnCache(outInstance);
                }
            }));
        }

        /// <summary>
        /// Replaces a matching MDFe formulary on MDFe jobs; CTe entries are not refreshed
        /// afterwards.
        /// </summary>
        internal static void UpdateMdfeFormulary(FormularyMDFe formulary)
        {
            var instancias = CacheHelper.GetAllKeys("OutInstance_").Where(x => !x.Contains("_UpdTime"));

            Parallel.ForEach(instancias, instanceName => CacheHelper.CreateAndStartThread(delegate ()
            {
                var outInstance = CacheHelper.ReadFromCache<ConnectorInstanceVO>(instanceName, true);
                bool instanceChanged = false;
                var jobsToUpdate = outInstance.ThreadTorrelioJobs.SelectMany(x => x.TorrelioJobs).Union(outInstance.EventsExecutors.SelectMany(x => x.TorrelioJobs)).ToList();
                jobsToUpdate.ForEach(delegate (TorrelioJobVO job)
                {
                    if (job is TorrelioMDFeJobVO)
                    {
                        TorrelioMDFeJobVO mdfeJob = (TorrelioMDFeJobVO)job;
                        // In the central setup both the portrait and landscape slots are checked;
                        // otherwise only the portrait slot is checked and a landscape match is
                        // left as it is.
                        if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        {
                            if(mdfeJob.PortraitFormularyMDFe?.Id == formulary.Id)
                            {
                                mdfeJob.PortraitFormularyMDFe = formulary;
                                instanceChanged = true;
                            }
                            if (mdfeJob.LandscapeFormularyMDFe?.Id == formulary.Id)
                            {
                                mdfeJob.LandscapeFormularyMDFe = formulary;
                                instanceChanged = true;
                            }
                        }
                        else if(mdfeJob.PortraitFormularyMDFe?.Id == formulary.Id)
                        {
                            mdfeJob.PortraitFormularyMDFe = formulary;
                            instanceChanged = true;
                        }
                    }
                });
                if (instanceChanged)
                {
                    WriteOnCache(outInstance);
                }
            }));
        }

        /// <summary>
        /// Only refreshes all CTe entries; no OutInstance entry is read or written.
        /// </summary>
        internal static void UpdateCTeFormulary(FormularyCTe formulary)
        {
            UpdateCacheCTe();
        }

        /// <summary>
        /// The key is built the same way every read in this class builds it, so an instance is
        /// always stored back under the key it was read from.
        /// </summary>
        private static void WriteOnCache(ConnectorInstanceVO instance)
        {
            CacheHelper.WriteOnCache($"OutInstance_{instance.Id}", instance);
        }

        /// <summary>
        /// Rewrites every "CTeOutInstance_" entry with the number in its own key, so each entry is
        /// stored again with the same value.
        /// </summary>
        private static void UpdateCacheCTe()
        {
            var instancias = CacheHelper.GetAllKeys("CTeOutInstance_").Where(x => !x.Contains("_UpdTime"));

            if (instancias.Any())
                Parallel.ForEach(instancias, instanceName => CacheHelper.CreateAndStartThread(delegate ()
                {
                    // Example: for "CTeOutInstance_42" the first underscore is at index 14, so
                    // index is 15 and the substring is "42".
                    int index = instanceName.IndexOf("_") + 1;

                    // Convert.ToInt64 throws FormatException when the text after the first
                    // underscore is not a number; keys containing "_UpdTime" were filtered out
                    // above.
                    long number = Convert.ToInt64(instanceName.Substring(index, instanceName.Length - index));

                    CacheHelper.WriteOnCache($"CTeOutInstance_{number}", number);
                }));
        }
    }
}
