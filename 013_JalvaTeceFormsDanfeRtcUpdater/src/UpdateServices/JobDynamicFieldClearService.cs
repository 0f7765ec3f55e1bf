/*
 * Clears the DYNAMICFIELDID column of TBNDDJOB for the jobs an update run touched, using the rows
 * that JobDynamicFieldClearPlanner collects. In a dry run it only logs each planned change. A real
 * run needs the rollback manifest, because each job's previous value is stored there before its
 * column is cleared.
 */
using System.Collections.Generic;
using JalvaTec.eForms.DanfeRtcUpdater.Core;
using JalvaTec.eForms.DanfeRtcUpdater.Data;
using JalvaTec.eForms.DanfeRtcUpdater.Models;

namespace JalvaTec.eForms.DanfeRtcUpdater.UpdateServices
{
    public sealed class JobDynamicFieldClearService
    {
        private readonly UpdateExecutionContext _ctx;
        public JobDynamicFieldClearService(UpdateExecutionContext ctx) { _ctx = ctx; }

        public void ClearUpdatedJobs(IList<FormularyRow> forms, IList<EntryJobInfo> entries,
            ICollection<long> jobsTouched, bool dryRun, RollbackManifest manifest, UpdateResult result)
        {
            var rows = JobDynamicFieldClearPlanner.Collect(forms, entries, jobsTouched);
            if (rows.Count == 0) return;

            if (dryRun)
            {
                foreach (var row in rows)
                    _ctx.Logger.Info($"[DRY-RUN] TBNDDJOB.DYNAMICFIELDID = NULL JobId={row.JobId} ({row.JobName}) valor anterior={row.DynamicFieldId}");
                return;
            }

            // Without a manifest the whole step is refused and reported as one error, so no value
            // is cleared without a record to restore it from.
            if (manifest == null)
            {
                const string msg = "DYNAMICFIELDID não foi removido: backup da execução não está disponível.";
                result.Errors.Add(msg);
                _ctx.Logger.Error(msg, null);
                return;
            }

            if (manifest.JobDynamicFields == null)
                manifest.JobDynamicFields = new List<JobDynamicFieldBackupItem>();

            var repo = new JobDynamicFieldRepository(_ctx.Connection);
            foreach (var row in rows)
            {
                // The row goes into the manifest before the clear is tried, so a job whose clear
                // fails is still recorded. Such a failure is logged and the loop continues.
                manifest.JobDynamicFields.Add(row);
                try
                {
                    repo.Clear(row.JobId);
                    _ctx.Logger.Info($"TBNDDJOB.DYNAMICFIELDID removido JobId={row.JobId} ({row.JobName}) valor anterior={row.DynamicFieldId}");
                }
                catch (System.Exception ex)
                {
                    var msg = $"DYNAMICFIELDID JobId={row.JobId}: {ex.Message}";
                    result.Errors.Add(msg);
                    _ctx.Logger.Error(msg, ex);
                }
            }
        }
    }
}
