/*
 * Restores formulary rows, entry job XML, job dynamic field ids and cold masks from a saved
 * rollback manifest, and writes the snapshots that later rollbacks read. Rollback takes the
 * manifest from an explicit snapshot path or else from a chain of local stores and backup folders,
 * then replays the backed-up values. Only when no error was recorded does it mark the parameter
 * type rolled back, refresh the connector cache and queue cache update events. SaveSnapshots
 * decides which stores a run writes: always the local store, plus either a pre-manual snapshot or
 * a client baseline written only when none exists yet. Exceptions inside Rollback end as a failed
 * result, and the logger is flushed on every exit.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JalvaTec.eForms.DanfeRtcUpdater.Core;
using JalvaTec.eForms.DanfeRtcUpdater.Data;
using JalvaTec.eForms.DanfeRtcUpdater.Models;

namespace JalvaTec.eForms.DanfeRtcUpdater.UpdateServices
{
    public sealed class RollbackService
    {
        private readonly UpdateExecutionContext _ctx;
        private readonly ColdMaskCompileService _cold;

        public RollbackService(UpdateExecutionContext ctx, ColdMaskCompileService cold)
        {
            _ctx = ctx;
            _cold = cold;
        }

        /// <summary>
        /// Passes no snapshot path, so the manifest comes from the local store chain.
        /// </summary>
        public UpdateResult Rollback(RollbackKind kind) { return Rollback(kind, null); }

        public UpdateResult Rollback(RollbackKind kind, string snapshotPath)
        {
            UpdateResult result = new UpdateResult();
            string backupRoot = _ctx.Config.ResolveBackupRoot();
            try
            {
                RollbackManifest manifest;
                string loadedManifestPath;
                string coldFolderHint;

                // An explicit snapshot path wins. Note that result.ManifestPath receives the cold
                // folder hint returned by the load, not the snapshot path itself.
                if (!string.IsNullOrWhiteSpace(snapshotPath))
                {
                    manifest = RollbackManifest.LoadFromSnapshotPath(snapshotPath, backupRoot, _ctx.BaseDirectory, out coldFolderHint);
                    loadedManifestPath = Path.GetFullPath(snapshotPath);
                    result.ManifestPath = coldFolderHint;
                }
                else
                {
                    // Manual prefers the pre-manual snapshot and Automatic prefers the client
                    // baseline. Both fall back to the local rollback store and then to the latest
                    // manifest folder under backupRoot.
                    string preName = kind == RollbackKind.Manual
                        ? _ctx.Config.PreManualConfigName
                        : _ctx.Config.ClientBaselineConfigName;
                    string fallbackName = _ctx.Config.LocalRollbackConfigName;
                    LocalRollbackStore clientStore = new LocalRollbackStore(_ctx.BaseDirectory, preName);
                    LocalRollbackStore fallbackStore = new LocalRollbackStore(_ctx.BaseDirectory, fallbackName);

                    if (clientStore.Exists())
                    {
                        manifest = clientStore.Load();
                        loadedManifestPath = clientStore.FilePath;
                        coldFolderHint = RollbackManifest.ResolveColdFolder(backupRoot, _ctx.BaseDirectory, manifest);
                    }
                    else if (fallbackStore.Exists())
                    {
                        manifest = fallbackStore.Load();
                        loadedManifestPath = fallbackStore.FilePath;
                        coldFolderHint = RollbackManifest.ResolveColdFolder(backupRoot, _ctx.BaseDirectory, manifest);
                        _ctx.Logger.Warn("Snapshot preferencial não encontrado (" + preName + "). Usando " + fallbackName + ".");
                    }
                    else
                    {
                        string snapFolder = RollbackManifest.FindLatestManifestFolder(backupRoot, _ctx.BaseDirectory);
                        // Null means no store and no backup folder was found, so the call returns
                        // a failed result before anything is written.
                        if (snapFolder == null)
                        {
                            result.Success = false;
                            result.Message = "Nenhum snapshot de rollback encontrado (" + preName
                                + " / " + fallbackName + " / " + backupRoot + ").";
                            _ctx.Logger.Error(result.Message, null);
                            return result;
                        }
                        manifest = RollbackManifest.Load(snapFolder);
                        loadedManifestPath = snapFolder;
                        coldFolderHint = snapFolder;
                        result.ManifestPath = snapFolder;
                    }
                }

                _ctx.Logger.Info("Rollback (" + kind + ") a partir de: " + loadedManifestPath);
                if (!string.IsNullOrWhiteSpace(coldFolderHint))
                    _ctx.Logger.Info("Pasta Cold/binários do backup: " + coldFolderHint);

                JobFormularyRepository formularyRepo = new JobFormularyRepository(_ctx.Connection);
                EntryJobRepository entryRepo = new EntryJobRepository(_ctx.Connection);

                // There is no per-item catch here, so an exception jumps to the outer catch with
                // the earlier rows already written back.
                foreach (FormularyBackupItem item in manifest.Formularies)
                {
                    formularyRepo.UpdateFormulary(new FormularyRow
                    {
                        Id = item.FormularyId,
                        Path = item.Path,
                        NumberItems = item.NumberItems,
                        ContingencyPath = item.ContingencyPath,
                        NItemsConting = item.NItemsConting,
                        LandscapePath = item.LandscapePath,
                        LandscapeNumberItems = item.LandscapeNumberItems,
                        WithoutDeliveryOrWithdrawPath = item.WithoutDeliveryOrWithdrawPath,
                        WithoutDeliveryOrWithdrawItens = item.WithoutDeliveryOrWithdrawItens,
                        WithoutDeliveryOrWithdrawPathLandscape = item.WithoutDeliveryOrWithdrawPathLandscape,
                        WithoutDeliveryOrWithdrawItensLandscape = item.WithoutDeliveryOrWithdrawItensLandscape
                    });
                    result.FormsUpdated++;
                    _ctx.Logger.Info("Rollback FormId=" + item.FormularyId);
                }

                foreach (EntryJobBackupItem item in manifest.EntryJobs)
                {
                    entryRepo.UpdateEntryXml(item.JobId, item.EntryXml);
                    result.JobsUpdated++;
                }

                // Unlike the loops above, failures here are collected in result.Errors, and the
                // remaining items still run.
                RestoreDynamicFieldIds(manifest, result);

                // With no hint yet, tries the stored manifest path, then the folder resolved from
                // the manifest, then the latest backup folder.
                if (string.IsNullOrWhiteSpace(coldFolderHint))
                    coldFolderHint = result.ManifestPath
                        ?? RollbackManifest.ResolveColdFolder(backupRoot, _ctx.BaseDirectory, manifest)
                        ?? RollbackManifest.FindLatestManifestFolder(backupRoot, _ctx.BaseDirectory);
                result.ManifestPath = coldFolderHint;
                // Cold masks are restored after the database rows and receive result, so errors
                // they record also count in the check below.
                _cold.RollbackColdMasks(coldFolderHint, manifest, result);

                // Trimming is needed for folders: GetFileName of backups/snap1/ returns an empty
                // string, while backups/snap1 gives snap1.
                string usedSnapshot = Directory.Exists(loadedManifestPath)
                    ? Path.GetFileName(loadedManifestPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar))
                    : Path.GetFileName(loadedManifestPath);

                // Any recorded error leaves the parameter type unmarked and skips the cache
                // refresh and the queued events.
                if (result.Errors.Count > 0)
                {
                    result.Success = false;
                    result.Message = "Rollback (" + kind + ") concluído com erros a partir de " + usedSnapshot
                        + ". TYPE " + _ctx.Config.ParameterType + " não foi limpo (status mantido).";
                    _ctx.Logger.Error(result.Message, null);
                }
                else
                {
                    ParametersRepository paramsRepo = new ParametersRepository(_ctx.Connection);
                    // Marked before the cache refresh, so a cache failure below does not undo it.
                    paramsRepo.MarkRolledBack(_ctx.Config.ParameterType);
                    try
                    {
                        List<FormularyRow> restoredForms = new List<FormularyRow>();
                        if (manifest.Formularies != null)
                        {
                            foreach (FormularyBackupItem item in manifest.Formularies)
                            {
                                if (item == null) continue;
                                // JobId is filled here, unlike in the restore loop, because the
                                // job set below is built from it.
                                restoredForms.Add(new FormularyRow
                                {
                                    Id = item.FormularyId,
                                    JobId = item.JobId,
                                    Path = item.Path,
                                    NumberItems = item.NumberItems,
                                    ContingencyPath = item.ContingencyPath,
                                    NItemsConting = item.NItemsConting,
                                    LandscapePath = item.LandscapePath,
                                    LandscapeNumberItems = item.LandscapeNumberItems,
                                    WithoutDeliveryOrWithdrawPath = item.WithoutDeliveryOrWithdrawPath,
                                    WithoutDeliveryOrWithdrawItens = item.WithoutDeliveryOrWithdrawItens,
                                    WithoutDeliveryOrWithdrawPathLandscape = item.WithoutDeliveryOrWithdrawPathLandscape,
                                    WithoutDeliveryOrWithdrawItensLandscape = item.WithoutDeliveryOrWithdrawItensLandscape
                                });
                            }
                        }

                        // The job set holds the formulary job ids as they are, plus entry job ids
                        // that are positive.
                        HashSet<long> jobs = new HashSet<long>(restoredForms.Select(f => f.JobId));
                        if (manifest.EntryJobs != null)
                        {
                            foreach (EntryJobBackupItem item in manifest.EntryJobs)
                                if (item != null && item.JobId > 0) jobs.Add(item.JobId);
                        }

                        ConnectorOutCacheRefresher cacheRefresh = new ConnectorOutCacheRefresher(_ctx.Connection, _ctx.Logger);
                        cacheRefresh.RefreshFormularyPaths(restoredForms, jobs);
                    }
                    catch (Exception cacheEx)
                    {
                        // A cache refresh failure only logs a warning, and the rollback is still
                        // reported as successful.
                        _ctx.Logger.Warn("Cache Redis (rollback) falhou: " + cacheEx.Message);
                    }
                    EnqueueCacheUpdatesAfterRollback(manifest);
                    result.Success = true;
                    result.Message = "Rollback (" + kind + ") concluído a partir de " + usedSnapshot + ".";
                    _ctx.Logger.Info(result.Message);
                }
                return result;
            }
            catch (Exception ex)
            {
                // Turns any exception into a failed result. Rows already written before it stay
                // written.
                result.Success = false;
                result.Message = "Falha no rollback: " + ex.Message;
                _ctx.Logger.Error(result.Message, ex);
                return result;
            }
            finally
            {
                // Runs on every exit, including the early return and the catch.
                _ctx.Logger.Flush();
            }
        }

        /// <summary>
        /// Skips an empty manifest and any item whose job or field id is not positive. Each restore
        /// failure becomes an error, which later keeps the parameter type from being marked.
        /// </summary>
        private void RestoreDynamicFieldIds(RollbackManifest manifest, UpdateResult result)
        {
            if (manifest == null || manifest.JobDynamicFields == null || manifest.JobDynamicFields.Count == 0)
                return;

            JobDynamicFieldRepository djfRepo = new JobDynamicFieldRepository(_ctx.Connection);
            foreach (JobDynamicFieldBackupItem item in manifest.JobDynamicFields)
            {
                if (item == null || item.JobId <= 0 || item.DynamicFieldId <= 0) continue;
                try
                {
                    djfRepo.Restore(item.JobId, item.DynamicFieldId);
                    _ctx.Logger.Info("Rollback DYNAMICFIELDID JobId=" + item.JobId
                        + " -> " + item.DynamicFieldId);
                }
                catch (Exception ex)
                {
                    string err = "Rollback DYNAMICFIELDID JobId=" + item.JobId + ": " + ex.Message;
                    result.Errors.Add(err);
                    _ctx.Logger.Error(err, ex);
                }
            }
        }

        /// <summary>
        /// A job appears as EntryJob if the manifest has entry XML for it, otherwise as OutJob. For
        /// example, formulary jobs {5, 7} and entry jobs {7} give OutJob {5} and EntryJob {7}.
        /// Nothing is queued when both sets are empty.
        /// </summary>
        private void EnqueueCacheUpdatesAfterRollback(RollbackManifest manifest)
        {
            if (manifest == null) return;

            HashSet<long> outCandidates = new HashSet<long>();
            if (manifest.Formularies != null)
            {
                foreach (FormularyBackupItem item in manifest.Formularies)
                {
                    if (item != null && item.JobId > 0) outCandidates.Add(item.JobId);
                }
            }

            HashSet<long> entryCandidates = new HashSet<long>();
            if (manifest.EntryJobs != null)
            {
                foreach (EntryJobBackupItem item in manifest.EntryJobs)
                {
                    if (item != null && item.JobId > 0)
                    {
                        entryCandidates.Add(item.JobId);
                        outCandidates.Remove(item.JobId);
                    }
                }
            }

            if (outCandidates.Count == 0 && entryCandidates.Count == 0) return;

            CacheUpdateEventRepository repo = new CacheUpdateEventRepository(_ctx.Connection, _ctx.Logger);
            int queued = repo.EnqueueJobUpdated(outCandidates, entryCandidates);
            _ctx.Logger.Info("Cache (rollback): " + queued + " evento(s) em TBCACHEUPDATES (OutJob="
                + outCandidates.Count + ", EntryJob=" + entryCandidates.Count + ").");
        }

        /// <summary>
        /// The local rollback store is saved on every call. Partial manual runs also save the
        /// pre-manual snapshot that Manual rollback prefers. Other runs write the client baseline
        /// that Automatic rollback prefers, but only when it does not exist yet, so later full runs
        /// keep the first baseline.
        /// </summary>
        public void SaveSnapshots(RollbackManifest manifest, string formsFolderSummary, bool isPartialManual)
        {
            LocalRollbackStore backupStore = new LocalRollbackStore(_ctx.BaseDirectory, _ctx.Config.LocalRollbackConfigName);
            backupStore.Save(manifest, formsFolderSummary);
            _ctx.Logger.Info("Parâmetros anteriores salvos em: " + backupStore.FilePath);

            if (isPartialManual)
            {
                LocalRollbackStore preManual = new LocalRollbackStore(_ctx.BaseDirectory, _ctx.Config.PreManualConfigName);
                preManual.Save(manifest, formsFolderSummary);
                _ctx.Logger.Info("Snapshot pré-manual salvo em: " + preManual.FilePath);
            }
            else
            {
                LocalRollbackStore baseline = new LocalRollbackStore(_ctx.BaseDirectory, _ctx.Config.ClientBaselineConfigName);
                if (!baseline.Exists())
                {
                    baseline.Save(manifest, formsFolderSummary);
                    _ctx.Logger.Info("Baseline do cliente salvo em: " + baseline.FilePath);
                }
                else
                    _ctx.Logger.Info("Baseline do cliente já existia - mantido: " + baseline.FilePath);
            }
        }
    }
}
