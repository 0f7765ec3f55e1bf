/*
 * Builds, from formulary rows, one hint per eligible DANFE form. Each hint records the RTC mask
 * name and PDF file name the form should map to, along with its page, layout and folder. Capture
 * filters the rows, classifies layout and page through FormNameClassifier, and takes names either
 * from ManualFormSources or by deriving them with ColdMaskNameMapper. FormsPathHelper then picks
 * the directory. The returned list keeps input order and is empty, never null, when nothing
 * qualifies.
 */
using System.Collections.Generic;
using JalvaTec.eForms.DanfeRtcUpdater.Models;

namespace JalvaTec.eForms.DanfeRtcUpdater.Core
{
    /// <summary>
    /// Metadados de um form Portrait/Landscape capturados antes do update.
    /// </summary>
    public sealed class ColdMaskFormHint
    {
        public long JobId { get; set; }
        /// <summary>
        /// The name the targets are derived from: the manual selection when manual sources are
        /// given, otherwise the same value as JobOriginalFormName.
        /// </summary>
        public string OriginalFormName { get; set; }
        /// <summary>
        /// Always the base name taken from the row's own path, even in manual mode.
        /// </summary>
        public string JobOriginalFormName { get; set; }
        public string TargetMaskName { get; set; }
        public string TargetFileName { get; set; }
        public string FormsDirectory { get; set; }
        public FormPageKind Page { get; set; }
        public FormLayoutKind Layout { get; set; }
        /// <summary>
        /// Copied unchanged from the row.
        /// </summary>
        public long? ColdConnectionId { get; set; }

        public static List<ColdMaskFormHint> Capture(IList<FormularyRow> forms, IDictionary<long, FormLayoutKind> forcedLayouts, string fallbackFolder = null, ManualFormSources manualSources = null)
        {
            List<ColdMaskFormHint> hints = new List<ColdMaskFormHint>();
            if (forms == null)
            {
                return hints;
            }

            foreach (FormularyRow row in forms)
            {
                // Skips null rows, rows whose Danfe is 0, and paths with an extension other than
                // .pdf. A path with no extension is accepted.
                if (row == null || row.Danfe == 0 || !FormNameClassifier.IsEligiblePath(row.Path))
                {
                    continue;
                }

                FormLayoutKind layout = FormNameClassifier.ClassifyLayout(row.Path);
                // Simplified forms are dropped entirely, even when a forced layout exists for the
                // job.
                if (layout == FormLayoutKind.PreserveSimplified)
                {
                    continue;
                }

                FormLayoutKind effectiveLayout = layout;
                FormLayoutKind forced;
                // A forced layout overrides the name-based one only when it is Portrait or
                // Landscape. For example, "retrato (21).pdf" is classified Portrait, but a forced
                // Landscape makes it Landscape.
                if (forcedLayouts != null && forcedLayouts.TryGetValue(row.JobId, out forced)
                    && (forced == FormLayoutKind.Portrait || forced == FormLayoutKind.Landscape))
                {
                    effectiveLayout = forced;
                }

                // The page comes from name tokens first, then from the row's parent id and order.
                FormPageKind page = FormNameClassifier.ClassifyPage(row.Path, row.NOrder, row.ParentId);
                string jobOriginalName = ColdMaskNameMapper.BaseNameFromPath(row.Path);
                string originalName;
                string targetMaskName;
                string targetFileName;
                if (manualSources != null)
                {
                    // In manual mode the names depend only on the page, so all rows of the same
                    // page get the same targets whatever their own path.
                    originalName = manualSources.ResolveSelectedBaseName(page);
                    targetMaskName = manualSources.ResolveRtcMaskName(page);
                    targetFileName = manualSources.ResolveRtcFileName(page);
                }
                else
                {
                    originalName = jobOriginalName;
                    targetMaskName = ColdMaskNameMapper.ToRtcMaskName(originalName);
                    targetFileName = ColdMaskNameMapper.ToRtcFileName(originalName);
                }

                // A row is skipped when any of the three names cannot be resolved, so no hint
                // carries a blank name.
                if (string.IsNullOrWhiteSpace(originalName)
                    || string.IsNullOrWhiteSpace(targetMaskName)
                    || string.IsNullOrWhiteSpace(targetFileName))
                {
                    continue;
                }

                // FormsDirectory prefers the folder of the row's path, then fallbackFolder, and
                // can be null.
                hints.Add(new ColdMaskFormHint
                {
                    JobId = row.JobId,
                    OriginalFormName = originalName,
                    JobOriginalFormName = jobOriginalName,
                    TargetMaskName = targetMaskName,
                    TargetFileName = targetFileName,
                    FormsDirectory = FormsPathHelper.ResolveDirectory(row.Path, fallbackFolder),
                    Page = page,
                    Layout = effectiveLayout,
                    ColdConnectionId = row.ColdConnectionId
                });
            }

            return hints;
        }
    }
}
