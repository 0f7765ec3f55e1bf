/*
 * Rewrites the form paths and item counts stored in each ENTRY job's XML, one job at a time, and
 * writes the changed XML back through the repository unless this is a dry run. Before any change
 * is tried, the original XML of every non-blank entry is added to the rollback manifest when one
 * is given. The results for each job go into the shared UpdateResult counters and into the
 * jobsTouched set, which later steps receive from the caller. A failure on one job is recorded in
 * result.Errors and logged, and the loop moves on to the next job.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.DanfeRtcUpdater.Core;
using JalvaTec.eForms.DanfeRtcUpdater.Data;
using JalvaTec.eForms.DanfeRtcUpdater.Models;

namespace JalvaTec.eForms.DanfeRtcUpdater.UpdateServices
{
    public sealed class EntryJobUpdateService
    {
        private readonly UpdateExecutionContext _ctx;
        public EntryJobUpdateService(UpdateExecutionContext ctx) { _ctx = ctx; }

        public void UpdateEntries(IList<EntryJobInfo> entries, EntryJobRepository entryRepo,
            string fallbackFolder, bool dryRun, int? page1Items, int? page2Items,
            IDictionary<long, FormLayoutKind> forcedLayouts, RollbackManifest manifest,
            UpdateResult result, HashSet<long> jobsTouched)
        {
            var total = entries.Count;
            var processed = 0;

            foreach (var e in entries)
            {
                processed++;
                try
                {
                    if (string.IsNullOrWhiteSpace(e.EntryXml)) continue;
                    if (manifest != null)
                        manifest.EntryJobs.Add(new EntryJobBackupItem
                        {
                            JobId = e.Id,
                            JobName = e.JobName,
                            EntryXml = e.EntryXml
                        });

                    var formsFolder = FormsPathCollector.ResolveEntryFolder(e, fallbackFolder);
                    FormLayoutKind? layout = null;
                    // A forced layout is used only when it is Portrait or Landscape. Any other
                    // forced value leaves layout null, so ApplyRtcPaths classifies each form name
                    // itself.
                    if (forcedLayouts != null && forcedLayouts.TryGetValue(e.Id, out var forcedLayout) &&
                        (forcedLayout == FormLayoutKind.Portrait || forcedLayout == FormLayoutKind.Landscape))
                        layout = forcedLayout;

                    var updated = EntryXmlRtcUpdater.ApplyRtcPaths(
                        e.EntryXml, _ctx.Config, formsFolder, page1Items, page2Items,
                        out var fieldsChanged, out var fieldsSkipped, layout);

                    result.FormsSkipped += fieldsSkipped;
                    if (fieldsChanged == 0) continue;

                    // Dry runs still add to FormsUpdated and jobsTouched below, so the summary
                    // reports what would have changed.
                    if (dryRun)
                        _ctx.Logger.Info($"[DRY-RUN] ENTRY Job={e.JobName} campos={fieldsChanged}");
                    else
                        entryRepo.UpdateEntryXml(e.Id, updated);

                    _ctx.Logger.Info($"ENTRY atualizado: {e.JobName}");
                    result.FormsUpdated += fieldsChanged;
                    jobsTouched.Add(e.Id);

                    if ((processed % 100) == 0 || processed == total)
                        _ctx.Logger.Info($"Progresso ENTRY: {processed}/{total} processados");
                }
                catch (Exception ex)
                {
                    result.Errors.Add($"ENTRY Job={e.Id}: {ex.Message}");
                    _ctx.Logger.Error(result.Errors.Last(), ex);
                }
            }
        }
    }
}
