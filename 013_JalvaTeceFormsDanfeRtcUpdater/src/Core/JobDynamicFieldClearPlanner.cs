/*
 * Gathers one backup record (job id, job name and dynamic field id) for each touched job that has
 * a dynamic field. Formulary rows are scanned first and entry records second. A job already
 * recorded is not added again, so when both sources name the same job, the formulary row's values
 * win.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.DanfeRtcUpdater.Models;

namespace JalvaTec.eForms.DanfeRtcUpdater.Core
{
    public static class JobDynamicFieldClearPlanner
    {
        public static List<JobDynamicFieldBackupItem> Collect(IList<FormularyRow> forms, IList<EntryJobInfo> entries, ICollection<long> jobsTouched)
        {
            List<JobDynamicFieldBackupItem> backups = new List<JobDynamicFieldBackupItem>();
            // With no touched jobs the result is empty, even if forms and entries are present.
            if (jobsTouched == null || jobsTouched.Count == 0)
            {
                return backups;
            }

            // Holds job ids that already have a backup; Add returns false for a duplicate.
            HashSet<long> registered = new HashSet<long>();

            if (forms != null)
            {
                foreach (FormularyRow row in forms)
                {
                    if (row == null || row.JobId <= 0 || !jobsTouched.Contains(row.JobId))
                    {
                        continue;
                    }

                    // A null or non-positive field id means there is no field to back up.
                    if (!row.DynamicFieldId.HasValue || row.DynamicFieldId.Value <= 0)
                    {
                        continue;
                    }

                    // Only the first qualifying row per job is kept, so a job with PG1 and PG2
                    // forms yields one item.
                    if (!registered.Add(row.JobId))
                    {
                        continue;
                    }

                    backups.Add(new JobDynamicFieldBackupItem
                    {
                        JobId = row.JobId,
                        JobName = row.JobName,
                        DynamicFieldId = row.DynamicFieldId.Value
                    });
                }
            }

            if (entries != null)
            {
                foreach (EntryJobInfo entry in entries)
                {
                    if (entry == null || entry.Id <= 0 || !jobsTouched.Contains(entry.Id))
                    {
                        continue;
                    }

                    if (!entry.DynamicFieldId.HasValue || entry.DynamicFieldId.Value <= 0)
                    {
                        continue;
                    }

                    // Entries only add jobs that no formulary row already covered.
                    if (!registered.Add(entry.Id))
                    {
                        continue;
                    }

                    backups.Add(new JobDynamicFieldBackupItem
                    {
                        JobId = entry.Id,
                        JobName = entry.JobName,
                        DynamicFieldId = entry.DynamicFieldId.Value
                    });
                }
            }

            return backups;
        }
    }
}
