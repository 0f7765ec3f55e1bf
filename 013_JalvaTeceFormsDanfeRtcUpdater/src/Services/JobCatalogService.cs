/*
 * Builds the rows of the job grid. It loads NFe jobs, emission form rows and entry jobs through
 * repositories. For each job it finds page 1 and page 2 form paths and item counts, then combines
 * the TpImp value from the job's last processed document with the layout classified from the form
 * path. JobEligibility turns these into labels and an executable flag. Kind 1 jobs take their
 * forms from the grouped form rows, while other jobs read paths and counts from tags in their
 * entry XML. The processed-document repository is queried once per job.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JalvaTec.eForms.DanfeRtcUpdater.Core;
using JalvaTec.eForms.DanfeRtcUpdater.Data;
using JalvaTec.eForms.DanfeRtcUpdater.Logging;
using JalvaTec.eForms.DanfeRtcUpdater.Models;

namespace JalvaTec.eForms.DanfeRtcUpdater.Services
{
    public sealed class JobCatalogService
    {
        private readonly ConnectionInfo _connection;
        private readonly FileProcessLogger _logger;

        public JobCatalogService(ConnectionInfo connection, FileProcessLogger logger)
        {
            _connection = connection;
            _logger = logger;
        }

        public List<JobGridRow> Load()
        {
            var jobRepository = new JobListRepository(_connection);
            var formularyRepository = new JobFormularyRepository(_connection);
            var entryRepository = new EntryJobRepository(_connection);
            var processedRepository = new ProcessedDocumentRepository(_connection);
            var jobs = jobRepository.GetNfeJobs();
            var formularies = formularyRepository.GetEmissionFormularies();
            // Forms are grouped by job and ordered by NOrder, then Id, so forms[0] and forms[1]
            // below are the lowest-ordered rows. A job with no form rows has no key.
            var formulariesByJob = formularies
                .GroupBy(f => f.JobId)
                .ToDictionary(
                    g => g.Key,
                    g => g.OrderBy(f => f.NOrder).ThenBy(f => f.Id).ToList());

            // Entries are keyed by id and looked up with the job id; ToDictionary throws if two
            // entries share an id.
            var entries = entryRepository.GetEntryJobs().ToDictionary(e => e.Id, e => e);
            var result = new List<JobGridRow>();

            foreach (var job in jobs)
            {
                string currentPath = null;
                string pathPg1 = null;
                string pathPg2 = null;
                int? itemsPg1 = null;
                int? itemsPg2 = null;
                var formCount = 0;
                FormularyRow formPrincipal = null;
                FormularyRow formSecond = null;
                EntryJobInfo entry = null;

                // Kind 1 uses the form table. Any other kind uses the entry job with the same id,
                // and stays without paths if there is none.
                if (job.Kind == 1)
                {
                    List<FormularyRow> forms;
                    if (formulariesByJob.TryGetValue(job.Id, out forms) && forms.Count > 0)
                    {
                        formCount = forms.Count;
                        foreach (var form in forms)
                        {
                            // The first form classified as Page1 and the first classified as Page2
                            // are kept; later matches are ignored.
                            var page = FormNameClassifier.ClassifyPage(form.Path, form.NOrder, form.ParentId);
                            if (page == FormPageKind.Page1 && formPrincipal == null)
                                formPrincipal = form;
                            else if (page == FormPageKind.Page2 && formSecond == null)
                                formSecond = form;
                        }

                        // When classification finds none, the first form becomes PG1 and the
                        // second PG2, so two unclassified forms are assigned in NOrder order.
                        if (formPrincipal == null) formPrincipal = forms[0];
                        if (formSecond == null && forms.Count > 1) formSecond = forms[1];

                        if (formPrincipal != null) pathPg1 = formPrincipal.Path;
                        if (formSecond != null) pathPg2 = formSecond.Path;
                    }
                }
                else if (entries.TryGetValue(job.Id, out entry))
                {
                    // Tags are tried in order and the first non-blank value wins: Formulary1
                    // before FormularyLandscape1, then PortraitWithoutDELIVERYORWithdraw1.
                    pathPg1 = ExtractEntryPath(entry.EntryXml, "Formulary1", "FormularyLandscape1", "PortraitWithoutDELIVERYORWithdraw1");
                    pathPg2 = ExtractEntryPath(entry.EntryXml, "Formulary2", "FormularyLandscape2", "PortraitWithoutDELIVERYORWithdraw2");
                    // Counts the non-blank pages, from 0 to 2, for the eligibility check.
                    formCount = (string.IsNullOrWhiteSpace(pathPg1) ? 0 : 1) + (string.IsNullOrWhiteSpace(pathPg2) ? 0 : 1);
                }

                // The page 1 path represents the job when it exists, otherwise page 2; it is null
                // when neither exists.
                currentPath = pathPg1 ?? pathPg2;

                var tpImp = processedRepository.TryGetTpImpFromLastDocument(job.Id);
                var formLayoutRaw = FormNameClassifier.ClassifyLayout(currentPath);
                // The resolved layout decides which item counts are read below, and it also feeds
                // eligibility.
                var layout = JobEligibility.ResolveLayout(tpImp, formLayoutRaw);

                if (job.Kind == 1)
                {
                    itemsPg1 = ResolveEmissionItems(formPrincipal, layout);
                    itemsPg2 = ResolveEmissionItems(formSecond, layout);
                }
                else if (entry != null)
                {
                    // For landscape the landscape count is tried first and the plain count is the
                    // fallback; otherwise the order is reversed. A missing or non-numeric value
                    // gives null.
                    itemsPg1 = layout == FormLayoutKind.Landscape
                        ? ExtractEntryInt(entry.EntryXml, "QtyItemsFormularyLandscape1", "QtyItemsFormulary1")
                        : ExtractEntryInt(entry.EntryXml, "QtyItemsFormulary1", "QtyItemsFormularyLandscape1");
                    itemsPg2 = layout == FormLayoutKind.Landscape
                        ? ExtractEntryInt(entry.EntryXml, "QtyItemsFormularyLandscape2", "QtyItemsFormulary2")
                        : ExtractEntryInt(entry.EntryXml, "QtyItemsFormulary2", "QtyItemsFormularyLandscape2");
                }

                result.Add(BuildRow(job, currentPath, pathPg1, pathPg2, formCount, itemsPg1, itemsPg2, tpImp, layout));
            }

            _logger.Info("Catálogo carregado: " + result.Count + " job(s) NFe (PG1/PG2 + itens).");
            return result;
        }

        /// <summary>
        /// Null paths become empty strings for the grid. HasDynamicField needs a positive id, so 0
        /// counts as none.
        /// </summary>
        private static JobGridRow BuildRow(
            JobListItem job,
            string currentPath,
            string pathPg1,
            string pathPg2,
            int formCount,
            int? itemsPg1,
            int? itemsPg2,
            TpImpKind? tpImp,
            FormLayoutKind layout)
        {
            // The eligibility result supplies the print type, layout label, planned action,
            // CanExecute and LayoutKind shown in the row.
            var eligibility = JobEligibility.Evaluate(tpImp, layout, formCount, currentPath);
            return new JobGridRow
            {
                Selected = false,
                Id = job.Id,
                JobName = job.JobName,
                Kind = job.Kind,
                JobType = job.Kind == 10 ? "Recepção" : "Emissão",
                PrintType = eligibility.PrintType,
                FormLayout = eligibility.FormLayoutLabel,
                PlannedAction = eligibility.PlannedAction,
                ItemsPg1 = itemsPg1,
                ItemsPg2 = itemsPg2,
                PathPg1 = pathPg1 ?? string.Empty,
                PathPg2 = pathPg2 ?? string.Empty,
                CurrentFormPath = currentPath ?? string.Empty,
                HasDynamicField = job.DynamicFieldId.HasValue && job.DynamicFieldId.Value > 0L,
                CanExecute = eligibility.CanExecute,
                LayoutKind = eligibility.LayoutKind
            };
        }

        /// <summary>
        /// Landscape uses LandscapeNumberItems when it has a value, otherwise NumberItems. For
        /// example, landscape with LandscapeNumberItems null and NumberItems 12 gives 12; a null
        /// form gives null.
        /// </summary>
        private static int? ResolveEmissionItems(FormularyRow form, FormLayoutKind layout)
        {
            if (form == null) return null;
            if (layout == FormLayoutKind.Landscape && form.LandscapeNumberItems.HasValue)
                return form.LandscapeNumberItems;
            return form.NumberItems;
        }

        private static string ExtractEntryPath(string entryXml, params string[] tags)
        {
            var raw = ExtractEntryRaw(entryXml, tags);
            return string.IsNullOrWhiteSpace(raw) ? null : raw;
        }

        /// <summary>
        /// The trimmed text must parse as an int: "15" gives 15, and "15a" gives null.
        /// </summary>
        private static int? ExtractEntryInt(string entryXml, params string[] tags)
        {
            var raw = ExtractEntryRaw(entryXml, tags);
            if (string.IsNullOrWhiteSpace(raw)) return null;
            return int.TryParse(raw.Trim(), out var value) ? (int?)value : null;
        }

        /// <summary>
        /// Works as a plain text search, not XML parsing. It finds the first case-insensitive
        /// opening tag, then the next matching closing tag. Tags with attributes or self-closing
        /// tags are not matched. For example, "&lt;Formulary1&gt;a.pdf&lt;/Formulary1&gt;" moves
        /// start from 0 to 12 (tag length 10 plus 2), finds end at 17, and returns "a.pdf".
        /// </summary>
        private static string ExtractEntryRaw(string entryXml, params string[] tags)
        {
            if (string.IsNullOrWhiteSpace(entryXml) || tags == null) return null;
            foreach (var tag in tags)
            {
                var start = entryXml.IndexOf("<" + tag + ">", StringComparison.OrdinalIgnoreCase);
                if (start < 0) continue;
                start += tag.Length + 2;
                var end = entryXml.IndexOf("</" + tag + ">", start, StringComparison.OrdinalIgnoreCase);
                // end is -1 when no closing tag follows and equals start for an empty element;
                // either case moves on to the next tag.
                if (end <= start) continue;
                var value = entryXml.Substring(start, end - start).Trim();
                // A whitespace-only value also falls through to the next tag, and null is returned
                // when no tag yields text.
                if (!string.IsNullOrWhiteSpace(value)) return value;
            }

            return null;
        }
    }
}
