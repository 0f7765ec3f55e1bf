/*
 * Runs a DANFE form update and chooses one of three paths. Without a connection string it only
 * copies the new PDFs into a fallback folder. If the configured parameter type is already
 * Completed and the run is not forced, it takes a cluster path that copies PDFs and recompiles
 * existing Cold masks. Otherwise it deploys files, updates emission and entry jobs, clears dynamic
 * fields, compiles Cold masks, publishes, saves a rollback manifest, refreshes caches and marks
 * the type Completed. Every service shares one UpdateExecutionContext built in the constructor,
 * and each step reports into one UpdateResult.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JalvaTec.eForms.DanfeRtcUpdater.Connection;
using JalvaTec.eForms.DanfeRtcUpdater.Data;
using JalvaTec.eForms.DanfeRtcUpdater.Models;
using JalvaTec.eForms.DanfeRtcUpdater.UpdateServices;

namespace JalvaTec.eForms.DanfeRtcUpdater.Core
{
    public sealed class UpdateOrchestrator
    {
        /// <summary>
        /// One context instance goes to every service, so they all see the same connection, logger,
        /// config and data-center flag.
        /// </summary>
        private readonly UpdateExecutionContext _ctx;
        private readonly FormsDeployCoordinator _deploy;
        private readonly FormularyPathUpdater _formularyUpdater;
        private readonly EntryJobUpdateService _entryUpdater;
        private readonly ColdMaskCompileService _coldCompile;
        private readonly DatacenterPublishService _datacenter;
        private readonly RollbackService _rollback;

        /// <summary>
        /// Config is loaded from baseDirectory and the registry is read once for IsDataCenter, so
        /// the flag stays fixed for the life of this orchestrator.
        /// </summary>
        public UpdateOrchestrator(ConnectionInfo connection, JalvaTec.eForms.DanfeRtcUpdater.Logging.FileProcessLogger logger, string baseDirectory)
        {
            var config = UpdaterConfig.Load(baseDirectory);
            var reader = new RegistryConnectionReader();
            _ctx = new UpdateExecutionContext(connection, logger, baseDirectory, config, reader, reader.IsDataCenter());
            _deploy = new FormsDeployCoordinator(_ctx);
            _formularyUpdater = new FormularyPathUpdater(_ctx);
            _entryUpdater = new EntryJobUpdateService(_ctx);
            _coldCompile = new ColdMaskCompileService(_ctx);
            _datacenter = new DatacenterPublishService(_ctx);
            // The rollback service receives the same Cold compile instance the orchestrator uses,
            // not a new one.
            _rollback = new RollbackService(_ctx, _coldCompile);
        }

        public bool IsDataCenter { get { return _ctx.IsDataCenter; } }
        public UpdaterConfig Config { get { return _ctx.Config; } }

        /// <summary>
        /// Read-only pass: it logs how each form would be mapped and collects warnings, but writes
        /// no files or rows. Success starts true and nothing here sets it false.
        /// </summary>
        public UpdateResult Preview()
        {
            var result = new UpdateResult { Success = true };

            // Without a connection string, only the fallback folder is resolved, with no job paths
            // and no cluster RTC path enforcement.
            if (_ctx.Connection == null || string.IsNullOrWhiteSpace(_ctx.Connection.ConnectionString))
            {
                result.Message = "Sem Connector: preview limitado à pasta FRM.";
                _ctx.Logger.Info(result.Message);
                result.FormsFolder = _deploy.ResolveFallbackFolder(null, false);
                return result;
            }

            var formularies = new JobFormularyRepository(_ctx.Connection).GetEmissionFormularies();
            var entries = new EntryJobRepository(_ctx.Connection).GetEntryJobs();
            // Emission jobs are counted by distinct JobId because one job can have several
            // formulary rows; entries are counted as rows.
            _ctx.Logger.Info("Preview — emissão: " + formularies.Select(f => f.JobId).Distinct().Count() + " | recepção: " + entries.Count);
            _ctx.Logger.Info("IsDataCenter=" + _ctx.IsDataCenter);

            foreach (var form in formularies)
            {
                // A Danfe value of 0 marks a non-DANFE form, which is counted as skipped and gets
                // no mapping line.
                if (form.Danfe == 0)
                {
                    result.FormsSkipped++;
                    _ctx.Logger.Info("SKIP não-DANFE Job=" + form.JobName + " FormId=" + form.Id);
                    continue;
                }

                // The layout comes from the path alone; the page also uses NOrder and ParentId.
                var layout = FormNameClassifier.ClassifyLayout(form.Path);
                var page = FormNameClassifier.ClassifyPage(form.Path, form.NOrder, form.ParentId);
                // Simplified layouts are kept as they are, so they are skipped rather than mapped.
                if (layout == FormLayoutKind.PreserveSimplified)
                {
                    result.FormsSkipped++;
                    _ctx.Logger.Info("SKIP simplificado Job=" + form.JobName + " Path=" + form.Path);
                    continue;
                }

                _ctx.Logger.Info("MAP Job=" + form.JobName + " FormId=" + form.Id + " " + layout + "/" + page + " -> " + _ctx.Config.ResolveTargetFileName(layout, page));
                // A warning is added per form row, so a job with two dynamic rows produces two
                // identical warnings.
                if (form.DynamicFieldId.HasValue && form.DynamicFieldId.Value > 0)
                    result.Warnings.Add("Job com formulário dinâmico: " + form.JobName);
            }

            foreach (var w in result.Warnings) _ctx.Logger.Warn(w);
            result.Message = "Preview concluído.";
            return result;
        }

        /// <summary>
        /// force ignores the Completed mark. A non-empty selectedJobIds switches to manual mode.
        /// forcedLayouts is keyed by job id. A non-null manualSources turns on
        /// preserveBusinessNames. In dry run, Deploy and the updaters still run with the dryRun
        /// flag, but no snapshot, Cold compile, publish, cache refresh or Completed mark happens.
        /// </summary>
        public UpdateResult Execute(
            bool force,
            bool dryRun,
            bool publishDc,
            IList<long> selectedJobIds = null,
            int? page1Items = null,
            int? page2Items = null,
            bool markParameterCompleted = true,
            IDictionary<long, FormLayoutKind> forcedLayouts = null,
            ManualFormSources manualSources = null)
        {
            var result = new UpdateResult();
            try
            {
                // A missing connection string is handled before any repository is created, because
                // every later step queries the database.
                var hasConnection = _ctx.Connection != null && !string.IsNullOrWhiteSpace(_ctx.Connection.ConnectionString);
                if (!hasConnection)
                    return ExecuteEprintOnly(dryRun, result);

                var parameters = new ParametersRepository(_ctx.Connection);
                var manual = selectedJobIds != null && selectedJobIds.Count > 0;
                // If the type is already Completed and the run is not forced, a manual run is
                // refused with Success false and Skipped true. An automatic run falls through to
                // the files-only cluster path.
                var completed = parameters.IsCompleted(_ctx.Config.ParameterType);
                if (!force && completed)
                {
                    if (manual)
                    {
                        result.Success = false;
                        result.Skipped = true;
                        result.Message = "TYPE " + _ctx.Config.ParameterType + " já está Completed. Marque \"Atualizar manual\" para atualizar os formulários novamente.";
                        _ctx.Logger.Warn(result.Message);
                        return result;
                    }

                    return ExecuteFilesOnly(dryRun, result);
                }

                var formRepo = new JobFormularyRepository(_ctx.Connection);
                var entryRepo = new EntryJobRepository(_ctx.Connection);

                List<FormularyRow> formularies;
                List<EntryJobInfo> entries;
                if (manual)
                {
                    // A null result from either repository becomes an empty list, so the path
                    // collection and LINQ calls below never see null.
                    formularies = formRepo.GetEmissionFormulariesByJobIds(selectedJobIds) ?? new List<FormularyRow>();
                    entries = entryRepo.GetEntryJobsByIds(selectedJobIds) ?? new List<EntryJobInfo>();
                    _ctx.Logger.Info("Execução manual — jobs selecionados (" + selectedJobIds.Count + "): " + SqlIdBatch.SummarizeIdsForLog(selectedJobIds, 20));
                }
                else
                {
                    formularies = formRepo.GetEmissionFormularies() ?? new List<FormularyRow>();
                    entries = entryRepo.GetEntryJobs() ?? new List<EntryJobInfo>();
                    _ctx.Logger.Info("Execução automática completa — todos os jobs NFe elegíveis (regras por nome: simplificado/paisagem/retrato). Total forms=" + formularies.Count + " entries=" + entries.Count);
                }

                // The fallback folder is resolved from the jobs' own paths with the cluster RTC
                // path enforced. It is also passed into the deploy-directory collection.
                var fallbackPaths = FormsPathCollector.JobPathsForResolve(formularies, entries);
                var fallback = _deploy.ResolveFallbackFolder(fallbackPaths, enforceClusterRtcPath: true);
                result.FormsFolder = fallback;
                var deployTargets = FormsPathCollector.CollectDeployDirectories(formularies, entries, fallback);

                var preserveBusinessNames = manualSources != null;
                // Cold hints are captured from the loaded rows before Deploy and the updaters run.
                var coldHints = ColdMaskFormHint.Capture(formularies, forcedLayouts, fallback, manualSources);
                result.FilesDeployed = _deploy.Deploy(deployTargets, dryRun, manualSources, forcedLayouts, formularies, fallback, preserveBusinessNames);

                string snapshotFolder = null;
                RollbackManifest manifest = null;
                // In dry run there is no snapshot folder and the manifest stays null, so the
                // updaters and the Cold compile receive null.
                if (!dryRun)
                {
                    snapshotFolder = RollbackManifest.CreateFolder(_ctx.Config.ResolveBackupRoot(), "DanfeRtc_");
                    // CreatedUtc uses the round-trip "o" format, and FormsFolder joins all deploy
                    // targets with ';'.
                    manifest = new RollbackManifest { NtVersion = _ctx.Config.NtVersion, CreatedUtc = DateTime.UtcNow.ToString("o"), FormsFolder = string.Join(";", deployTargets) };
                }

                // Both updaters add job ids to this set, so a job touched on the emission side and
                // the entry side counts once in JobsUpdated.
                var jobsTouched = new HashSet<long>();
                _formularyUpdater.UpdateForms(formularies, formRepo, fallback, dryRun, page1Items, page2Items, forcedLayouts, manifest, result, jobsTouched, preserveBusinessNames, manualSources);
                _entryUpdater.UpdateEntries(entries, entryRepo, fallback, dryRun, page1Items, page2Items, forcedLayouts, manifest, result, jobsTouched);
                new JobDynamicFieldClearService(_ctx).ClearUpdatedJobs(formularies, entries, jobsTouched, dryRun, manifest, result);
                result.JobsUpdated = jobsTouched.Count;

                // Cold masks are compiled against the first deploy target, or against the fallback
                // folder if there are no targets.
                var coldFolder = deployTargets.FirstOrDefault() ?? fallback;
                var coldIds = CollectLinkedColdIds(formularies, entries);
                if (coldIds.Count == 0)
                    _ctx.Logger.Info("Nenhum Cold vinculado aos jobs processados — compilação de máscaras Cold omitida.");
                else
                    _ctx.Logger.Info("Cold vinculados (formulário/ENTRY/conexões de saída): " + string.Join(",", coldIds.OrderBy(x => x)));

                if (!dryRun)
                    result.ColdMasksUpdated = _coldCompile.Compile(coldFolder, snapshotFolder, manifest, result, coldIds, coldHints, preserveBusinessNames);
                else
                    _ctx.Logger.Info("[DRY-RUN] Cold omitido. Vinculados=" + coldIds.Count + " | hints formulário=" + coldHints.Count + " | preserveBusinessNames=" + preserveBusinessNames);

                // Publishing runs when it is requested or when the install is a data center, and
                // never in dry run. For example, publishDc false with IsDataCenter true and dryRun
                // false still publishes, while publishDc true on a non-DC install logs a warning
                // and tries anyway.
                var publishEnabled = (publishDc || _ctx.IsDataCenter) && !dryRun;
                if (publishEnabled)
                {
                    if (!_ctx.IsDataCenter && publishDc)
                        _ctx.Logger.Warn("Publicação solicitada, mas IsDataCenter!=True no registro. Tentando mesmo assim.");

                    result.PublishedFiles = _datacenter.Publish(formularies, entries, parameters.TryGetDatacenterConnection(), result);
                }
                else if ((publishDc || _ctx.IsDataCenter) && dryRun)
                {
                    _ctx.Logger.Info("[DRY-RUN] Publicação DC omitida. IsDataCenter=" + _ctx.IsDataCenter);
                }

                // The manifest is saved after the updaters and the Cold compile have filled it,
                // and the rollback snapshots are recorded with the manual flag.
                if (!dryRun && manifest != null)
                {
                    manifest.Save(snapshotFolder);
                    result.ManifestPath = snapshotFolder;
                    _rollback.SaveSnapshots(manifest, string.Join(";", deployTargets), manual);
                }

                // If any step recorded an error, the run stops here as a failure. The cache
                // refresh and the Completed mark are skipped, but the manifest saved above still
                // allows a rollback.
                if (result.Errors.Count > 0)
                {
                    result.Success = false;
                    result.Message = "Concluído com erros. TYPE " + _ctx.Config.ParameterType + " não marcado Completed.";
                    _ctx.Logger.Error(result.Message, null);
                    return result;
                }

                // Cache work only runs when a real run changed at least one job.
                if (!dryRun && jobsTouched.Count > 0)
                {
                    // A Redis failure or a zero count is only a warning. The TBCACHEUPDATES events
                    // below are enqueued either way.
                    try
                    {
                        var cold = new ConnectorOutCacheRefresher(_ctx.Connection, _ctx.Logger);
                        var outFormsRedisUpdated = cold.RefreshFormularyPaths(formularies, jobsTouched);
                        if (outFormsRedisUpdated <= 0)
                            _ctx.Logger.Warn("Cache Redis imediato: 0 OutInstance atualizado. Confira RedisAddress/ServerGuid e se o serviço de saída está ativo. Cold pode continuar com MascaraID antigo até o cache mudar.");
                    }
                    catch (Exception redisEx)
                    {
                        _ctx.Logger.Warn("Cache Redis imediato falhou: " + redisEx.Message);
                    }

                    EnqueueCacheUpdates(jobsTouched, entries);
                }

                // markParameterCompleted defaults to true. The manifest path is stored relative to
                // the base directory when it lies inside it, and is empty when no manifest was
                // saved.
                if (!dryRun && markParameterCompleted)
                {
                    parameters.SaveCompleted(_ctx.Config.ParameterType, _ctx.Config.NtVersion,
                        result.ManifestPath == null ? string.Empty : FormatManifestPathForStorage(_ctx.BaseDirectory, result.ManifestPath),
                        result.JobsUpdated, result.ColdMasksUpdated);
                    _ctx.Logger.Info("TBPARAMETERS TYPE " + _ctx.Config.ParameterType + " = Completed (" + (manual ? "execução manual" : "execução automática") + ").");
                }

                result.Success = true;
                result.Message = dryRun ? "Dry-run concluído." : "Atualização DANFE RTC concluída.";
                _ctx.Logger.Info(result.Message);
                return result;
            }
            catch (Exception ex)
            {
                // Any exception ends the run as a failure, and the message is also added to
                // Errors. The finally block flushes the logger on every return, including the
                // early ones above.
                result.Success = false;
                result.Message = "Falha geral: " + ex.Message;
                result.Errors.Add(result.Message);
                _ctx.Logger.Error(result.Message, ex);
                return result;
            }
            finally
            {
                _ctx.Logger.Flush();
            }
        }

        /// <summary>Execução manual só com os jobs marcados na grade.</summary>
        public UpdateResult ExecuteManualJobs(
            IList<JobGridRow> selectedRows,
            int page1Items,
            int page2Items,
            bool dryRun,
            bool publishDc,
            ManualFormSources formSources,
            bool force = false)
        {
            // Both manual PDFs must be given and must exist before any job row is looked at.
            if (selectedRows == null || selectedRows.Count == 0)
                return new UpdateResult { Success = false, Message = "Nenhum job selecionado." };

            if (formSources == null || string.IsNullOrWhiteSpace(formSources.Page1Path) || string.IsNullOrWhiteSpace(formSources.Page2Path))
            {
                return new UpdateResult { Success = false, Message = "Selecione o formulário novo da Página 1 e da Página 2 para a execução manual." };
            }

            if (!File.Exists(formSources.Page1Path) || !File.Exists(formSources.Page2Path))
            {
                return new UpdateResult { Success = false, Message = "Arquivo de formulário PG1/PG2 não encontrado. Verifique os caminhos selecionados." };
            }

            var ids = new List<long>();
            var forcedLayouts = new Dictionary<long, FormLayoutKind>();
            foreach (var row in selectedRows)
            {
                // Rows that cannot execute are logged with their planned action and left out of
                // the id list.
                if (!row.CanExecute)
                {
                    _ctx.Logger.Info("Job ignorado Id=" + row.Id + " (" + row.JobName + "): " + row.PlannedAction);
                    continue;
                }

                ids.Add(row.Id);
                // The forced layout uses PathPg1 when present and otherwise the current form path.
                // A null result leaves that job without an override, so Execute classifies it by
                // name.
                var forced = JobEligibility.ResolveManualForcedLayout(row.LayoutKind, row.PathPg1 ?? row.CurrentFormPath);
                if (forced != null)
                    forcedLayouts[row.Id] = forced.Value;
            }

            // If every selected row was ineligible, the result is Success with Skipped and Execute
            // is never called.
            if (ids.Count == 0)
            {
                return new UpdateResult
                {
                    Success = true,
                    Skipped = true,
                    Message = "Nenhum job elegível para atualização entre os selecionados (tpImp 0/3 ou simplificado)."
                };
            }

            // publishDc is combined with IsDataCenter, so publishing in Execute ends up depending
            // on IsDataCenter alone. On a non-DC install nothing is published from this path, even
            // when it is requested.
            return Execute(force, dryRun, publishDc && _ctx.IsDataCenter, ids, page1Items, page2Items, true, forcedLayouts, formSources);
        }

        /// <summary>
        /// Both overloads hand the work to the rollback service, one without a snapshot path and
        /// one with an explicit path.
        /// </summary>
        public UpdateResult Rollback(RollbackKind kind)
        {
            return _rollback.Rollback(kind);
        }

        public UpdateResult Rollback(RollbackKind kind, string snapshotPath)
        {
            return _rollback.Rollback(kind, snapshotPath);
        }

        /// <summary>
        /// The cluster path always loads every eligible job, ignores any manual selection and never
        /// updates job rows. It returns Success and Skipped true, and counts warnings from the Cold
        /// refresh in its message.
        /// </summary>
        private UpdateResult ExecuteFilesOnly(bool dryRun, UpdateResult result)
        {
            _ctx.Logger.Info("TYPE " + _ctx.Config.ParameterType + " já Completed — modo cluster (somente PDFs nos diretórios dos jobs).");

            var formRepo = new JobFormularyRepository(_ctx.Connection);
            var entryRepo = new EntryJobRepository(_ctx.Connection);
            var formularies = formRepo.GetEmissionFormularies() ?? new List<FormularyRow>();
            var entries = entryRepo.GetEntryJobs() ?? new List<EntryJobInfo>();

            var fallbackPaths = FormsPathCollector.JobPathsForResolve(formularies, entries);
            var fallback = _deploy.ResolveFallbackFolder(fallbackPaths, enforceClusterRtcPath: true);
            result.FormsFolder = fallback;

            var deployTargets = FormsPathCollector.CollectDeployDirectories(formularies, entries, fallback);
            // Only the RTC PDFs are copied into each job directory. No forced layouts or manual
            // sources apply here.
            result.FilesDeployed = _deploy.DeployRtcToDirectories(deployTargets, dryRun);

            // Recompila máscaras RTC nos Cold já ligados aos jobs
            result.ColdMasksUpdated = RefreshExistingColdMasks(formularies, entries,
                deployTargets.FirstOrDefault() ?? fallback, dryRun, result);

            // Here publishing depends only on IsDataCenter, because the publishDc argument does
            // not reach this path.
            if (_ctx.IsDataCenter && !dryRun)
            {
                var parameters = new ParametersRepository(_ctx.Connection);
                result.PublishedFiles = _datacenter.Publish(formularies, entries, parameters.TryGetDatacenterConnection(), result);
            }
            else if (_ctx.IsDataCenter && dryRun)
            {
                _ctx.Logger.Info("[DRY-RUN] Publicação DC omitida (cluster). IsDataCenter=True");
            }

            result.Success = true;
            result.Skipped = true;
            result.Message = dryRun
                ? "Dry-run cluster: PDFs seriam copiados em " + deployTargets.Count + " pasta(s); máscaras Cold RTC a recompilar=" + result.ColdMasksUpdated + "."
                : "Cluster files-only: PDFs copiados em " + deployTargets.Count + " pasta(s). Jobs não alterados; máscaras Cold RTC recompiladas=" + result.ColdMasksUpdated
                    + (result.PublishedFiles > 0 ? "; DC publicados=" + result.PublishedFiles : string.Empty)
                    + (result.Warnings.Count > 0 ? "; avisos=" + result.Warnings.Count : string.Empty) + ".";
            _ctx.Logger.Info(result.Message);
            return result;
        }

        /// <summary>
        /// IDs de Cold referenciados por formulários/ENTRY ou por conexões de saída compatíveis com os forms.
        /// </summary>
        private HashSet<long> CollectLinkedColdIds(IList<FormularyRow> forms, IList<EntryJobInfo> entries)
        {
            // Emission JobIds and entry ids are merged into one set, which the output-connection
            // lookup uses to find further Cold ids.
            var entryIds = new HashSet<long>(forms.Select(f => f.JobId)
                .Concat(entries.Select(e => e.Id)));
            var linked = JobColdLinkCollector.CollectLinkedColdIds(forms, entries, null);
            var viaConnections = new ColdConnectionRepository(_ctx.Connection).GetColdIdsLinkedViaOutputConnections(entryIds);
            // Cold ids found through output connections are added to the same set, so an id
            // reached both ways appears once.
            foreach (var id in viaConnections)
                linked.Add(id);
            return linked;
        }

        /// <summary>
        /// Any exception becomes a warning and a return of 0, so a failed recompile does not make
        /// the cluster run fail.
        /// </summary>
        private int RefreshExistingColdMasks(IList<FormularyRow> forms, IList<EntryJobInfo> entries,
            string formsFolder, bool dryRun, UpdateResult result)
        {
            try
            {
                var coldIds = CollectLinkedColdIds(forms, entries);
                if (coldIds.Count == 0)
                {
                    _ctx.Logger.Info("Nenhum Cold vinculado aos jobs — recompilação de máscaras RTC omitida.");
                    return 0;
                }

                _ctx.Logger.Info("Recompilando máscaras RTC existentes nos Cold: " + string.Join(",", coldIds.OrderBy(x => x)));

                string snapshotFolder = null;
                RollbackManifest manifest = null;
                if (!dryRun)
                {
                    snapshotFolder = RollbackManifest.CreateFolder(_ctx.Config.ResolveBackupRoot(), "DanfeRtcRefresh_");
                    manifest = new RollbackManifest
                    {
                        NtVersion = _ctx.Config.NtVersion,
                        CreatedUtc = DateTime.UtcNow.ToString("o"),
                        FormsFolder = formsFolder
                    };
                }

                var updated = _coldCompile.RefreshExistingRtcMasks(formsFolder, snapshotFolder, manifest, result, coldIds, dryRun);
                // The manifest is saved only if at least one Cold mask was backed up. Otherwise
                // the empty snapshot folder is deleted, and any failure to delete it is ignored.
                if (manifest != null && manifest.ColdMasks.Count > 0)
                {
                    manifest.Save(snapshotFolder);
                    _ctx.Logger.Info("Backup das máscaras Cold recompiladas: " + snapshotFolder);
                }
                else if (snapshotFolder != null)
                {
                    try { Directory.Delete(snapshotFolder, true); } catch { }
                }
                return updated;
            }
            catch (Exception ex)
            {
                var msg = "Recompilação Cold RTC não concluída: " + ex.Message;
                result.Warnings.Add(msg);
                _ctx.Logger.Warn(msg);
                return 0;
            }
        }

        /// <summary>
        /// With no database available, the PDFs go only to the fallback folder, resolved without
        /// cluster path enforcement, and the run reports success.
        /// </summary>
        private UpdateResult ExecuteEprintOnly(bool dryRun, UpdateResult result)
        {
            var fallback = _deploy.ResolveFallbackFolder(null, enforceClusterRtcPath: false);
            result.FormsFolder = fallback;
            result.FilesDeployed = _deploy.DeployRtcToFolder(fallback, dryRun);
            result.Success = true;
            result.Message = dryRun
                ? "Dry-run e-Print: PDFs seriam gravados em " + fallback
                : "Somente e-Print: novos formulários gravados em " + fallback;
            _ctx.Logger.Info(result.Message);
            return result;
        }

        /// <summary>
        /// Touched jobs that appear in the entry list are queued as entry jobs, and all others as
        /// output jobs. For example, touched {1,2,3} with entry ids {2} gives recepcao {2} and
        /// saida {1,3}.
        /// </summary>
        private void EnqueueCacheUpdates(HashSet<long> jobsTouched, IList<EntryJobInfo> entries)
        {
            var recepcao = new HashSet<long>();
            if (entries != null)
            {
                foreach (var entry in entries)
                {
                    if (entry != null && jobsTouched.Contains(entry.Id))
                        recepcao.Add(entry.Id);
                }
            }
            var saida = new HashSet<long>();
            foreach (var id in jobsTouched)
                if (!recepcao.Contains(id)) saida.Add(id);
            var eventosInseridos = new CacheUpdateEventRepository(_ctx.Connection, _ctx.Logger).EnqueueJobUpdated(saida, recepcao);
            _ctx.Logger.Info("Cache: " + eventosInseridos + " evento(s) em TBCACHEUPDATES (OutJob=" + saida.Count + ", EntryJob=" + recepcao.Count + "). Propagação típica até ~70s (CacheUpdateInterval + reader Redis).");
        }

        private static string FormatManifestPathForStorage(string baseDir, string manifestPath)
        {
            try
            {
                var full = Path.GetFullPath(manifestPath);
                var root = Path.GetFullPath(baseDir);
                // The trailing separator stops a sibling folder from matching the prefix, so
                // C:\AppOld is not treated as inside C:\App.
                if (!root.EndsWith(Path.DirectorySeparatorChar.ToString())) root += Path.DirectorySeparatorChar;
                // A path under the base directory is stored relative to it, and any other path is
                // stored absolute. If resolving either path throws, the input is returned
                // unchanged.
                if (full.StartsWith(root, StringComparison.OrdinalIgnoreCase))
                    return MakeRelative(baseDir, full);
                return full;
            }
            catch
            {
                return manifestPath;
            }
        }

        private static string MakeRelative(string root, string path)
        {
            try
            {
                // A trailing backslash makes the Uri treat the root as a directory. Without it,
                // MakeRelativeUri would drop the last segment of the root.
                var rootUri = new Uri(root.EndsWith("\\") ? root : root + "\\");
                var pathUri = new Uri(path);
                // The URI result uses '/' and escaped characters, so slashes become the platform
                // separator and sequences such as %20 are unescaped. Any failure returns the path
                // unchanged.
                return Uri.UnescapeDataString(rootUri.MakeRelativeUri(pathUri).ToString().Replace('/', Path.DirectorySeparatorChar));
            }
            catch
            {
                return path;
            }
        }
    }
}
