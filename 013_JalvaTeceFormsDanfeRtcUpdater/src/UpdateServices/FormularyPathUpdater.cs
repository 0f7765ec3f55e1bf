/*
 * Rewrites each DANFE formulary row so its primary, contingency and optional paths point at target
 * files in the job's folder, with matching item counts, and stores the row unless running dry.
 * Rows that are not DANFE, are classified as simplified, or have an ineligible path are counted as
 * skipped and left as they are. Before any field changes, the row's original values go into the
 * rollback manifest, so RollbackService can later write them back. File names come from
 * ResolveTargetFileName and item counts from ResolveItems, and a failure on one row is recorded in
 * the result without stopping the loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using JalvaTec.eForms.DanfeRtcUpdater.Core;
using JalvaTec.eForms.DanfeRtcUpdater.Data;
using JalvaTec.eForms.DanfeRtcUpdater.Models;

namespace JalvaTec.eForms.DanfeRtcUpdater.UpdateServices
{
    public sealed class FormularyPathUpdater
    {
        private readonly UpdateExecutionContext _ctx;
        public FormularyPathUpdater(UpdateExecutionContext ctx) { _ctx = ctx; }

        /// <summary>
        /// Mutates each row in forms in place and adds to result and jobsTouched. In a dry run only
        /// the repository write is skipped: the manifest, counters, jobsTouched and the in-memory
        /// rows change exactly as in a real run.
        /// </summary>
        public void UpdateForms(
            IList<FormularyRow> forms,
            JobFormularyRepository formularyRepo,
            string fallbackFolder,
            bool dryRun,
            int? page1Items,
            int? page2Items,
            IDictionary<long, FormLayoutKind> forcedLayouts,
            RollbackManifest manifest,
            UpdateResult result,
            HashSet<long> jobsTouched,
            bool preserveBusinessFormNames = false,
            ManualFormSources manualSources = null)
        {
            int totalForms = forms.Count;
            int processedForms = 0;

            foreach (FormularyRow form in forms)
            {
                processedForms++;
                try
                {
                    // Danfe equal to 0 marks a form that is kept untouched and, since the manifest
                    // is filled later, not backed up.
                    if (form.Danfe == 0)
                    {
                        result.FormsSkipped++;
                        _ctx.Logger.Info("Preservado (não-DANFE): FormId=" + form.Id + " Job=" + form.JobName);
                        continue;
                    }

                    // A dynamic field id only adds a warning, and the row is still processed.
                    if (form.DynamicFieldId.HasValue && form.DynamicFieldId.Value > 0)
                    {
                        string warn = "Job emissão com formulário dinâmico: " + form.JobName;
                        result.Warnings.Add(warn);
                        _ctx.Logger.Warn(warn);
                    }

                    // Classified from the current path before any forced layout is applied, so a
                    // simplified form is preserved even when a layout is forced for its job.
                    FormLayoutKind layout = FormNameClassifier.ClassifyLayout(form.Path);
                    if (layout == FormLayoutKind.PreserveSimplified)
                    {
                        result.FormsSkipped++;
                        _ctx.Logger.Info("Preservado (simplificado): " + form.Path);
                        continue;
                    }

                    FormLayoutKind effectiveLayout = layout;
                    FormLayoutKind forced;
                    // Only a forced Portrait or Landscape replaces the classified layout, while a
                    // forced None or PreserveSimplified, or no entry for the job, keeps it. For
                    // example, a portrait path whose job has Landscape forced gets landscape file
                    // names and item counts.
                    if (forcedLayouts != null && forcedLayouts.TryGetValue(form.JobId, out forced)
                        && (forced == FormLayoutKind.Portrait || forced == FormLayoutKind.Landscape))
                    {
                        effectiveLayout = forced;
                    }

                    // Checked after the layout override but before any folder lookup, and an
                    // ineligible row is skipped without a log line.
                    if (!FormNameClassifier.IsEligiblePath(form.Path))
                    {
                        result.FormsSkipped++;
                        continue;
                    }

                    // May come back null or blank, in which case the target path is built with
                    // fallbackFolder and the folder is recomputed from the target further down.
                    string sourceFolder = FormsPathHelper.ResolveDirectory(form.Path, fallbackFolder);
                    FormPageKind page = FormNameClassifier.ClassifyPage(form.Path, form.NOrder, form.ParentId);
                    string targetFileName = ResolveTargetFileName(preserveBusinessFormNames, manualSources,
                        form.Path, effectiveLayout, page);
                    string targetPath = FormsPathHelper.BuildTargetPath(
                        form.Path,
                        sourceFolder ?? fallbackFolder,
                        targetFileName);

                    // A blank target is an error rather than a skip, and the row stays unchanged
                    // and unsaved.
                    if (string.IsNullOrWhiteSpace(targetPath))
                    {
                        result.Errors.Add("Formulário Id=" + form.Id + ": pasta do job não resolvida (Path=" + form.Path + ").");
                        continue;
                    }

                    // The optional paths are built in this folder, so it has to be set; a target
                    // of jobs/A/rtc.frm gives jobs/A.
                    if (string.IsNullOrWhiteSpace(sourceFolder))
                        sourceFolder = Path.GetDirectoryName(targetPath) ?? fallbackFolder;

                    int items = ResolveItems(page, page1Items, page2Items, effectiveLayout);

                    // The original values are copied before the assignments below overwrite them,
                    // and moving this after them would make rollback restore the new paths. The
                    // entry stays even if a later step throws for this row.
                    if (manifest != null)
                    {
                        manifest.Formularies.Add(new FormularyBackupItem
                        {
                            FormularyId = form.Id,
                            JobId = form.JobId,
                            JobName = form.JobName,
                            Path = form.Path,
                            NumberItems = form.NumberItems,
                            ContingencyPath = form.ContingencyPath,
                            NItemsConting = form.NItemsConting,
                            LandscapePath = form.LandscapePath,
                            LandscapeNumberItems = form.LandscapeNumberItems,
                            WithoutDeliveryOrWithdrawPath = form.WithoutDeliveryOrWithdrawPath,
                            WithoutDeliveryOrWithdrawItens = form.WithoutDeliveryOrWithdrawItens,
                            WithoutDeliveryOrWithdrawPathLandscape = form.WithoutDeliveryOrWithdrawPathLandscape,
                            WithoutDeliveryOrWithdrawItensLandscape = form.WithoutDeliveryOrWithdrawItensLandscape
                        });
                    }

                    form.Path = targetPath;
                    form.NumberItems = items;

                    // The contingency path is rewritten only when it is set and not simplified,
                    // and in both branches it takes the primary item count.
                    if (!string.IsNullOrWhiteSpace(form.ContingencyPath)
                        && FormNameClassifier.ClassifyLayout(form.ContingencyPath) != FormLayoutKind.PreserveSimplified)
                    {
                        // With manual sources, the contingency file is chosen by its own page and
                        // falls back to the primary target when no path can be built; otherwise
                        // the contingency simply shares the primary target path.
                        if (preserveBusinessFormNames && manualSources != null)
                        {
                            FormPageKind cpage = FormNameClassifier.ClassifyPage(
                                form.ContingencyPath, form.NOrder, form.ParentId);
                            string cfile = manualSources.ResolveRtcFileName(cpage);
                            form.ContingencyPath = FormsPathHelper.BuildTargetPath(
                                form.ContingencyPath, sourceFolder, cfile) ?? targetPath;
                        }
                        else
                        {
                            form.ContingencyPath = targetPath;
                        }
                        form.NItemsConting = items;
                    }

                    ApplyOptionalPaths(form, sourceFolder, page1Items, page2Items,
                        effectiveLayout, preserveBusinessFormNames, manualSources);

                    if (dryRun)
                        _ctx.Logger.Info("[DRY-RUN] UPDATE TBFORMULARY Id=" + form.Id + " -> " + targetPath);
                    else
                    {
                        formularyRepo.UpdateFormulary(form);
                        _ctx.Logger.Info("Atualizado FormId=" + form.Id + " -> " + targetPath);
                    }

                    result.FormsUpdated++;
                    jobsTouched.Add(form.JobId);

                    // Logged when the position is a multiple of 100 or is the last row, but only
                    // if that row got this far; with 250 rows, lines appear at rows 100, 200 and
                    // 250 only when those rows are updated.
                    if (processedForms % 100 == 0 || processedForms == totalForms)
                        _ctx.Logger.Info("Progresso formulários: " + processedForms + "/" + totalForms
                            + " processados; atualizados=" + result.FormsUpdated);
                }
                catch (Exception ex)
                {
                    // Any exception is recorded with the form id, and the loop goes on to the next
                    // row.
                    result.Errors.Add("Formulário Id=" + form.Id + ": " + ex.Message);
                    _ctx.Logger.Error(result.Errors[result.Errors.Count - 1], ex);
                }
            }
        }

        /// <summary>
        /// Rewrites the landscape, without-delivery and without-delivery landscape paths the same
        /// way as the primary one. Each path is handled only when it is set and not simplified.
        /// When BuildTargetPath returns null, the old path and count are kept and a warning is
        /// logged.
        /// </summary>
        private void ApplyOptionalPaths(
            FormularyRow form,
            string jobFolder,
            int? page1Items,
            int? page2Items,
            FormLayoutKind primaryLayout,
            bool preserveBusinessFormNames,
            ManualFormSources manualSources)
        {
            if (form == null) return;

            if (!string.IsNullOrWhiteSpace(form.LandscapePath)
                && FormNameClassifier.ClassifyLayout(form.LandscapePath) != FormLayoutKind.PreserveSimplified)
            {
                FormPageKind p = FormNameClassifier.ClassifyPage(form.LandscapePath, form.NOrder, form.ParentId);
                string fileName = ResolveTargetFileName(preserveBusinessFormNames, manualSources,
                    form.LandscapePath, FormLayoutKind.Landscape, p);
                string path = FormsPathHelper.BuildTargetPath(form.LandscapePath, jobFolder, fileName);
                if (path != null)
                {
                    form.LandscapePath = path;
                    form.LandscapeNumberItems = ResolveItems(p, page1Items, page2Items, FormLayoutKind.Landscape);
                }
                else
                {
                    _ctx.Logger.Warn("LANDSCAPEPATH ignorado (pasta não resolvida) FormId=" + form.Id + " Path=" + form.LandscapePath);
                }
            }

            if (!string.IsNullOrWhiteSpace(form.WithoutDeliveryOrWithdrawPath)
                && FormNameClassifier.ClassifyLayout(form.WithoutDeliveryOrWithdrawPath) != FormLayoutKind.PreserveSimplified)
            {
                FormPageKind p = FormNameClassifier.ClassifyPage(form.WithoutDeliveryOrWithdrawPath, form.NOrder, form.ParentId);
                // This path follows the primary layout when that is Landscape; otherwise its own
                // classification decides, with None mapped to Portrait. For example, a portrait
                // primary and a path classified None give portrait names and counts.
                FormLayoutKind lay = primaryLayout == FormLayoutKind.Landscape
                    ? FormLayoutKind.Landscape
                    : FormNameClassifier.ClassifyLayout(form.WithoutDeliveryOrWithdrawPath);
                if (lay == FormLayoutKind.None || lay == FormLayoutKind.PreserveSimplified) lay = FormLayoutKind.Portrait;
                string fileName = ResolveTargetFileName(preserveBusinessFormNames, manualSources,
                    form.WithoutDeliveryOrWithdrawPath, lay, p);
                string path = FormsPathHelper.BuildTargetPath(form.WithoutDeliveryOrWithdrawPath, jobFolder, fileName);
                if (path != null)
                {
                    form.WithoutDeliveryOrWithdrawPath = path;
                    form.WithoutDeliveryOrWithdrawItens = ResolveItems(p, page1Items, page2Items, lay);
                }
                else _ctx.Logger.Warn("WITHOUTDELIVERY path ignorado FormId=" + form.Id);
            }

            if (!string.IsNullOrWhiteSpace(form.WithoutDeliveryOrWithdrawPathLandscape)
                && FormNameClassifier.ClassifyLayout(form.WithoutDeliveryOrWithdrawPathLandscape) != FormLayoutKind.PreserveSimplified)
            {
                FormPageKind p = FormNameClassifier.ClassifyPage(form.WithoutDeliveryOrWithdrawPathLandscape, form.NOrder, form.ParentId);
                string fileName = ResolveTargetFileName(preserveBusinessFormNames, manualSources,
                    form.WithoutDeliveryOrWithdrawPathLandscape, FormLayoutKind.Landscape, p);
                string path = FormsPathHelper.BuildTargetPath(form.WithoutDeliveryOrWithdrawPathLandscape, jobFolder, fileName);
                if (path != null)
                {
                    form.WithoutDeliveryOrWithdrawPathLandscape = path;
                    form.WithoutDeliveryOrWithdrawItensLandscape = ResolveItems(p, page1Items, page2Items, FormLayoutKind.Landscape);
                }
                else _ctx.Logger.Warn("WITHOUTDELIVERY landscape path ignorado FormId=" + form.Id);
            }
        }

        /// <summary>
        /// Naming precedence: first the manual sources by page, when names are preserved and
        /// sources are given; then a name mapped from the current path, when only names are
        /// preserved; otherwise the configured name for the layout and page. Layout matters only in
        /// the last case.
        /// </summary>
        private string ResolveTargetFileName(bool preserveBusinessFormNames, ManualFormSources manualSources,
            string currentPath, FormLayoutKind layout, FormPageKind page)
        {
            if (preserveBusinessFormNames && manualSources != null)
                return manualSources.ResolveRtcFileName(page);
            if (preserveBusinessFormNames)
                return ColdMaskNameMapper.ToRtcFileName(currentPath);
            return _ctx.Config.ResolveTargetFileName(layout, page);
        }

        /// <summary>
        /// An explicit count for the page wins, otherwise the configured count for the layout and
        /// page is used. For example, page2Items of 40 gives 40 for any Page2 form, while a null
        /// page1Items falls back to the configuration for Page1.
        /// </summary>
        private int ResolveItems(FormPageKind page, int? page1Items, int? page2Items, FormLayoutKind layout)
        {
            if (page == FormPageKind.Page2)
                return page2Items ?? _ctx.Config.ResolveNumberItems(layout, page);
            return page1Items ?? _ctx.Config.ResolveNumberItems(layout, page);
        }
    }
}
