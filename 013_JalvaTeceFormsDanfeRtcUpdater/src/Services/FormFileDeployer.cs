/*
 * Copies form files into forms folders in three ways, and each returns the number of copies it
 * made or, in dry-run mode, the number it would make. DeployRtcForms copies the four configured
 * layout/page sources under names from UpdaterConfig. DeployCustomPages copies two operator files
 * under those same config names for the chosen layouts. DeployManualFromSelectedNames takes its
 * target folders from form rows and copies the operator's two files under names derived from the
 * files themselves. Folder lists are de-duplicated case-insensitively, and a dry run logs each
 * planned copy instead of creating folders or copying.
 */
using System;
using System.Collections.Generic;
using System.IO;
using JalvaTec.eForms.DanfeRtcUpdater.Core;
using JalvaTec.eForms.DanfeRtcUpdater.Logging;
using JalvaTec.eForms.DanfeRtcUpdater.Models;

namespace JalvaTec.eForms.DanfeRtcUpdater.Services
{
    public sealed class FormFileDeployer
    {
        private readonly UpdaterConfig _config;
        private readonly FileProcessLogger _logger;
        /// <summary>
        /// Passed to UpdaterConfig.ResolveSourceFile to resolve the source path for each layout and
        /// page.
        /// </summary>
        private readonly string _baseDirectory;

        public FormFileDeployer(UpdaterConfig config, FileProcessLogger logger, string baseDirectory)
        {
            _config = config;
            _logger = logger;
            _baseDirectory = baseDirectory;
        }

        /// <summary>
        /// Wraps one folder in an array; a null or blank folder is then skipped, and the method
        /// returns 0.
        /// </summary>
        public int DeployRtcForms(string formsFolder, bool dryRun)
        {
            return DeployRtcForms(new[] { formsFolder }, dryRun);
        }

        public int DeployRtcForms(IEnumerable<string> formsFolders, bool dryRun)
        {
            // Fixed set of the four layout/page combinations, so every distinct folder receives
            // four copies. For example, two folders give a return value of 8.
            var pages = new[]
            {
                Tuple.Create(FormLayoutKind.Portrait, FormPageKind.Page1),
                Tuple.Create(FormLayoutKind.Portrait, FormPageKind.Page2),
                Tuple.Create(FormLayoutKind.Landscape, FormPageKind.Page1),
                Tuple.Create(FormLayoutKind.Landscape, FormPageKind.Page2)
            };

            var copied = 0;
            // The case-insensitive set means a repeated folder, or one that differs only in letter
            // case, is processed once, because Add returns false for it.
            var visited = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var formsFolder in formsFolders)
            {
                if (string.IsNullOrWhiteSpace(formsFolder) || !visited.Add(formsFolder)) continue;
                if (!dryRun && !Directory.Exists(formsFolder))
                    Directory.CreateDirectory(formsFolder);

                foreach (var item in pages)
                {
                    var layout = item.Item1;
                    var page = item.Item2;
                    // The source depends on layout and page, and the target name comes from
                    // config, so it is the same in every folder.
                    var source = _config.ResolveSourceFile(_baseDirectory, layout, page);
                    var target = Path.Combine(formsFolder, _config.ResolveTargetFileName(layout, page));
                    // A dry run counts the copy as done, so its total matches what a real run
                    // would return.
                    if (dryRun)
                    {
                        _logger.Info("[DRY-RUN] Copiar " + source + " -> " + target);
                        copied++;
                        continue;
                    }

                    // Overwrites an existing target. A missing source throws, which stops the
                    // remaining copies and leaves the earlier ones in place.
                    File.Copy(source, target, true);
                    _logger.Info("Formulário disponibilizado: " + target);
                    copied++;
                }
            }

            // Warns only when at least one copy was made or planned.
            if (copied > 0)
                _logger.Warn("OVL em lote: PDF atualizado. A geração manual do arquivo BIN permanece sob responsabilidade de Operações.");
            return copied;
        }

        /// <summary>
        /// Disponibiliza os dois formulários enviados pelo operador (PG1/PG2) com os mesmos nomes RTC
        /// que o catalogador gravaria para os layouts original Retrato/Paisagem.
        /// </summary>
        public int DeployCustomPages(IEnumerable<string> formsFolders, string sourcePage1, string sourcePage2, IEnumerable<FormLayoutKind> layouts, bool dryRun)
        {
            // Both sources are checked before any folder is touched, even in a dry run, so a
            // missing PG2 fails with no partial copies.
            if (string.IsNullOrWhiteSpace(sourcePage1) || !File.Exists(sourcePage1))
                throw new FileNotFoundException("Formulário novo PG1 não encontrado.", sourcePage1);
            if (string.IsNullOrWhiteSpace(sourcePage2) || !File.Exists(sourcePage2))
                throw new FileNotFoundException("Formulário novo PG2 não encontrado.", sourcePage2);

            // Null or empty layouts default to both portrait and landscape, and duplicate values
            // collapse in the set.
            var selected = new HashSet<FormLayoutKind>(layouts ?? new FormLayoutKind[0]);
            if (selected.Count == 0)
            {
                selected.Add(FormLayoutKind.Portrait);
                selected.Add(FormLayoutKind.Landscape);
            }

            var copied = 0;
            var visited = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var formsFolder in formsFolders)
            {
                if (string.IsNullOrWhiteSpace(formsFolder) || !visited.Add(formsFolder)) continue;
                if (!dryRun && !Directory.Exists(formsFolder))
                    Directory.CreateDirectory(formsFolder);

                foreach (var layout in selected)
                {
                    // Other layout values are skipped and add nothing. For example, layouts
                    // {Portrait} with one folder return 2, while the default returns 4 per folder.
                    if (layout != FormLayoutKind.Portrait && layout != FormLayoutKind.Landscape) continue;
                    copied += CopyOne(sourcePage1, formsFolder, layout, FormPageKind.Page1, dryRun);
                    copied += CopyOne(sourcePage2, formsFolder, layout, FormPageKind.Page2, dryRun);
                }
            }

            return copied;
        }

        /// <summary>
        /// Returns 1 per copy so callers can sum the results. It does not create the folder; the
        /// calling loop has already done that.
        /// </summary>
        private int CopyOne(string source, string folder, FormLayoutKind layout, FormPageKind page, bool dryRun)
        {
            var target = Path.Combine(folder, _config.ResolveTargetFileName(layout, page));
            if (dryRun)
            {
                _logger.Info("[DRY-RUN] Copiar (manual) " + source + " -> " + target);
                return 1;
            }

            File.Copy(source, target, true);
            _logger.Info("Formulário manual disponibilizado: " + target);
            return 1;
        }

        /// <summary>
        /// Copia os formulários selecionados na grade (PG1/PG2, retrato ou paisagem) para as pastas
        /// operacionais dos jobs dessa combinação, sempre com o nome RTC derivado da seleção do operador.
        /// </summary>
        public int DeployManualFromSelectedNames(
            IList<FormularyRow> forms,
            ManualFormSources sources,
            string fallbackFolder,
            bool dryRun)
        {
            // Arguments are checked in this order: sources, then file existence, then derivable
            // RTC names. Any failure throws before the form rows are examined, even when forms is
            // empty.
            if (sources == null) throw new ArgumentNullException("sources");
            if (string.IsNullOrWhiteSpace(sources.Page1Path) || !File.Exists(sources.Page1Path))
                throw new FileNotFoundException("Formulário novo PG1 não encontrado.", sources.Page1Path);
            if (string.IsNullOrWhiteSpace(sources.Page2Path) || !File.Exists(sources.Page2Path))
                throw new FileNotFoundException("Formulário novo PG2 não encontrado.", sources.Page2Path);

            // Target names come from the selected files through ColdMaskNameMapper, not from
            // config, so each folder gets one PG1 name and one PG2 name whatever the layout.
            var page1Target = sources.ResolveRtcFileName(FormPageKind.Page1);
            var page2Target = sources.ResolveRtcFileName(FormPageKind.Page2);
            if (string.IsNullOrWhiteSpace(page1Target) || string.IsNullOrWhiteSpace(page2Target))
                throw new InvalidOperationException("Não foi possível derivar o nome RTC dos formulários selecionados.");

            // With no rows nothing is copied, even if fallbackFolder is set.
            if (forms == null || forms.Count == 0) return 0;

            var folders = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var form in forms)
            {
                if (form == null || form.Danfe == 0) continue;
                // Each of the five path columns can add its own directory, and the set merges rows
                // that share a folder.
                AddFolder(folders, form.Path, fallbackFolder);
                AddFolder(folders, form.LandscapePath, fallbackFolder);
                AddFolder(folders, form.WithoutDeliveryOrWithdrawPath, fallbackFolder);
                AddFolder(folders, form.WithoutDeliveryOrWithdrawPathLandscape, fallbackFolder);
                AddFolder(folders, form.ContingencyPath, fallbackFolder);
            }

            // If every path was skipped or resolved to nothing, the fallback folder alone receives
            // the files.
            if (folders.Count == 0 && !string.IsNullOrWhiteSpace(fallbackFolder))
                folders.Add(fallbackFolder);

            var copied = 0;
            // Every folder gets both pages, so the total is twice the folder count; three distinct
            // folders return 6.
            foreach (var folder in folders)
            {
                copied += CopyNamed(sources.Page1Path, folder, page1Target, dryRun);
                copied += CopyNamed(sources.Page2Path, folder, page2Target, dryRun);
            }

            return copied;
        }

        /// <summary>
        /// Ignores paths that FormNameClassifier rejects or classifies as PreserveSimplified, then
        /// adds the directory that FormsPathHelper resolves with the fallback folder. Blank results
        /// are dropped.
        /// </summary>
        private static void AddFolder(HashSet<string> folders, string formPath, string fallbackFolder)
        {
            if (!FormNameClassifier.IsEligiblePath(formPath)) return;
            if (FormNameClassifier.ClassifyLayout(formPath) == FormLayoutKind.PreserveSimplified) return;
            var folder = FormsPathHelper.ResolveDirectory(formPath, fallbackFolder);
            if (!string.IsNullOrWhiteSpace(folder)) folders.Add(folder);
        }

        /// <summary>
        /// Creates the folder if it is missing, because folders here come from stored form paths
        /// rather than a prepared list. The copy overwrites any existing file.
        /// </summary>
        private int CopyNamed(string source, string folder, string targetFileName, bool dryRun)
        {
            var target = Path.Combine(folder, targetFileName);
            if (dryRun)
            {
                _logger.Info("[DRY-RUN] Copiar (manual/selecionado+RTC) " + source + " -> " + target);
                return 1;
            }

            if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);
            File.Copy(source, target, true);
            _logger.Info("Formulário manual disponibilizado: " + target);
            return 1;
        }
    }
}
