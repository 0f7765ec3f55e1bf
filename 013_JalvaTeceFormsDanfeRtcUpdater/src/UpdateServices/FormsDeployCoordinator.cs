/*
 * Chooses the folder that form files go to when a job names none, and copies form files into the
 * target directories. Each call builds a fresh FormFileDeployer from the shared execution context.
 * Deploy picks one of three modes: manual sources keeping the business form names, manual page 1
 * and page 2 files, or the standard RTC forms. Each call returns the deployer's count and keeps no
 * state between calls.
 */
using System.Collections.Generic;
using JalvaTec.eForms.DanfeRtcUpdater.Core;
using JalvaTec.eForms.DanfeRtcUpdater.Models;
using JalvaTec.eForms.DanfeRtcUpdater.Services;

namespace JalvaTec.eForms.DanfeRtcUpdater.UpdateServices
{
    public sealed class FormsDeployCoordinator
    {
        private readonly UpdateExecutionContext _ctx;
        public FormsDeployCoordinator(UpdateExecutionContext ctx) { _ctx = ctx; }

        public string ResolveFallbackFolder(IEnumerable<string> jobPaths, bool enforceClusterRtcPath)
        {
            var resolver = new FormsFolderResolver(_ctx.Registry, _ctx.Logger, _ctx.BaseDirectory);
            return resolver.Resolve(enforceClusterRtcPath, _ctx.IsDataCenter, jobPaths);
        }

        public int Deploy(HashSet<string> deployDirs, bool dryRun, ManualFormSources manualSources,
            IDictionary<long, FormLayoutKind> forcedLayouts, IList<FormularyRow> forms,
            string fallbackFolder = null, bool preserveBusinessFormNames = false)
        {
            var deployer = new FormFileDeployer(_ctx.Config, _ctx.Logger, _ctx.BaseDirectory);
            int deployed;
            // This branch needs both the preserve flag and a non-empty form list. It deploys by
            // each selected form name using fallbackFolder, and deployDirs is not passed to it.
            if (manualSources != null && preserveBusinessFormNames && forms != null && forms.Count > 0)
            {
                deployed = deployer.DeployManualFromSelectedNames(forms, manualSources, fallbackFolder, dryRun);
                _ctx.Logger.Info("Deploy manual: nome do formulário selecionado na UI + RTC (FRM).");
            }
            else if (manualSources != null)
            {
                // The layouts set gathers the forced layouts plus the classified layout of each
                // form's Path. It then keeps only Portrait and Landscape, so only those two
                // layouts reach DeployCustomPages.
                var layouts = new HashSet<FormLayoutKind>(forcedLayouts?.Values ?? System.Linq.Enumerable.Empty<FormLayoutKind>());
                if (forms != null)
                    foreach (var f in forms)
                        layouts.Add(FormNameClassifier.ClassifyLayout(f.Path));
                layouts.RemoveWhere(l => l != FormLayoutKind.Portrait && l != FormLayoutKind.Landscape);
                deployed = deployer.DeployCustomPages(deployDirs, manualSources.Page1Path, manualSources.Page2Path, layouts, dryRun);
                _ctx.Logger.Info("Deploy manual PG1/PG2 com nomes padrão DANFE_RTC_*.");
            }
            else
            {
                deployed = deployer.DeployRtcForms(deployDirs, dryRun);
            }
            // deployDirs is read here in every branch, so it must not be null.
            _ctx.Logger.Info($"Pastas de formulário atualizadas: {deployDirs.Count}");
            return deployed;
        }

        public int DeployRtcToFolder(string folder, bool dryRun)
        {
            var deployer = new FormFileDeployer(_ctx.Config, _ctx.Logger, _ctx.BaseDirectory);
            return deployer.DeployRtcForms(folder, dryRun);
        }

        public int DeployRtcToDirectories(HashSet<string> deployDirs, bool dryRun)
        {
            var deployer = new FormFileDeployer(_ctx.Config, _ctx.Logger, _ctx.BaseDirectory);
            return deployer.DeployRtcForms(deployDirs, dryRun);
        }
    }
}
