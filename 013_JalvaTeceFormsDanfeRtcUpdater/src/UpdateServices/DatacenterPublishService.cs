/*
 * Gathers PDF paths from form rows and entry jobs and records each one in the Datacenter
 * publishing table. Publish checks the connection and the table, then takes a de-duplicated item
 * list from Collect and reports files missing on disk as one warning. It then publishes each file
 * that exists and returns the summed counts. Any exception becomes a warning and a zero result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JalvaTec.eForms.DanfeRtcUpdater.Data;
using JalvaTec.eForms.DanfeRtcUpdater.Models;

namespace JalvaTec.eForms.DanfeRtcUpdater.UpdateServices
{
    /// <summary>Coleta caminhos .pdf para TBPUBLISHING (KIND = 2), sem duplicar o mesmo caminho por JobKey.</summary>
    public static class DatacenterFormPublishCollector
    {
        /// <summary>
        /// One path for one job key. After Add, JobKey is never null, and Path is trimmed.
        /// </summary>
        public sealed class Item
        {
            public string Path { get; set; }
            public string JobKey { get; set; }
            public string JobName { get; set; }
        }

        /// <summary>
        /// Items keep the order they are found in: form rows first, with five path fields each,
        /// then each entry's extracted paths. The first occurrence of a key wins, and null lists
        /// are skipped.
        /// </summary>
        public static List<Item> Collect(IList<FormularyRow> forms, IList<EntryJobInfo> entries)
        {
            var result = new List<Item>();
            var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            if (forms != null)
            {
                foreach (var form in forms)
                {
                    Add(result, seen, form.Path, form.JobKey, form.JobName);
                    Add(result, seen, form.ContingencyPath, form.JobKey, form.JobName);
                    Add(result, seen, form.LandscapePath, form.JobKey, form.JobName);
                    Add(result, seen, form.WithoutDeliveryOrWithdrawPath, form.JobKey, form.JobName);
                    Add(result, seen, form.WithoutDeliveryOrWithdrawPathLandscape, form.JobKey, form.JobName);
                }
            }

            if (entries != null)
            {
                foreach (var entry in entries)
                {
                    foreach (var path in FormsPathCollector.ExtractEntryPaths(entry))
                        Add(result, seen, path, entry.JobKey, entry.JobName);
                }
            }

            return result;
        }

        private static void Add(List<Item> result, HashSet<string> seen, string path, string jobKey, string jobName)
        {
            if (string.IsNullOrWhiteSpace(path))
                return;

            // The key joins the job key and the trimmed path and is compared ignoring case.
            // "K1|C:\a.pdf" and "k1|c:\A.PDF" collapse into one item, while the same path under
            // two job keys yields two items. Blank paths are ignored.
            var key = (jobKey ?? string.Empty) + "|" + path.Trim();
            if (!seen.Add(key))
                return;

            result.Add(new Item
            {
                Path = path.Trim(),
                JobKey = jobKey ?? string.Empty,
                JobName = jobName
            });
        }

        /// <summary>
        /// Returns, in item order, the paths not found on disk. A null list or blank items yield
        /// nothing.
        /// </summary>
        public static List<string> FindMissingFiles(IEnumerable<Item> items)
        {
            var missing = new List<string>();
            if (items == null)
                return missing;

            foreach (var item in items)
            {
                if (item == null || string.IsNullOrWhiteSpace(item.Path))
                    continue;
                if (!File.Exists(item.Path))
                    missing.Add(item.Path);
            }

            return missing;
        }
    }

    public sealed class DatacenterPublishService
    {
        private readonly UpdateExecutionContext _ctx;

        public DatacenterPublishService(UpdateExecutionContext ctx)
        {
            _ctx = ctx;
        }

        /// <summary>Publica cada .pdf no DC (KIND = 2). Um registro por caminho único + JobKey.</summary>
        public int Publish(IList<FormularyRow> forms, IList<EntryJobInfo> entries,
            DatacenterConnectionInfo dcInfo, UpdateResult result)
        {
            // Every step is wrapped, so a failure here never ends the caller's run with an error,
            // only with a warning.
            try
            {
                if (dcInfo == null)
                {
                    _ctx.Logger.Warn("IsDataCenter/publish sem connection TYPE 14 utilizável.");
                    return 0;
                }

                var repo = new DatacenterPublishRepository(dcInfo);
                // A missing table stops the method before any paths are collected.
                if (!repo.TableExists())
                {
                    var warn = "A tabela TBPUBLISHING não existe no banco de dados do Datacenter.";
                    result.Warnings.Add(warn);
                    _ctx.Logger.Warn(warn);
                    return 0;
                }

                var items = DatacenterFormPublishCollector.Collect(forms, entries);
                if (items.Count == 0)
                {
                    _ctx.Logger.Warn("Publicação DC: nenhum formulário encontrado para publicar.");
                    return 0;
                }

                var missing = DatacenterFormPublishCollector.FindMissingFiles(items);
                if (missing.Count > 0)
                {
                    // Only the first ten paths are listed. Example: 13 missing gives ten lines
                    // plus "… (+3)".
                    var preview = string.Join(Environment.NewLine, missing.Take(10));
                    if (missing.Count > 10)
                        preview += Environment.NewLine + "… (+" + (missing.Count - 10) + ")";
                    var warnMissing = "Publicação DC: " + missing.Count + " arquivo(s) não encontrado(s):"
                                      + Environment.NewLine + preview;
                    result.Warnings.Add(warnMissing);
                    _ctx.Logger.Warn(warnMissing);
                }

                var userName = Environment.UserName;
                int totalPublished = 0;
                int skippedMissing = 0;

                foreach (var item in items)
                {
                    // Existence is checked again, so files reported missing are counted as
                    // skipped, not published.
                    if (!File.Exists(item.Path))
                    {
                        skippedMissing++;
                        continue;
                    }

                    // The return value of PublishFile is added up, so the total reflects the
                    // repository's count rather than the number of items.
                    var n = repo.PublishFile(item.Path, item.JobKey, userName);
                    totalPublished += n;
                    _ctx.Logger.Info("Publicado DC (PDF/KIND=2): " + Path.GetFileName(item.Path)
                                     + " JobKey=" + (string.IsNullOrEmpty(item.JobKey) ? "(vazio)" : item.JobKey)
                                     + (string.IsNullOrWhiteSpace(item.JobName) ? string.Empty : " Job=" + item.JobName));
                }

                _ctx.Logger.Info("Publicação DC formulários: " + totalPublished + " registro(s) em TBPUBLISHING"
                                 + (skippedMissing > 0 ? " (" + skippedMissing + " omitido(s) por arquivo ausente)" : string.Empty)
                                 + ".");

                return totalPublished;
            }
            catch (Exception ex)
            {
                // The message is added to the warnings and then logged through Last(), so both
                // hold the same text.
                result.Warnings.Add("Falha publicação DC (aviso): " + ex.Message);
                _ctx.Logger.Warn(result.Warnings.Last());
                return 0;
            }
        }
    }
}
