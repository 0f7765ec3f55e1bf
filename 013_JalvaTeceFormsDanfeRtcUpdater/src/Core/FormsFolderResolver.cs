/*
 * Decides which folder holds a job's form PDFs and logs each decision. With a connector or
 * DataCenter, it uses the directory of the first job form path whose folder exists on disk.
 * Otherwise, or when no path qualifies, it asks the registry reader for the default FRM folder. As
 * a last resort it returns an FRM subfolder of the base directory, which is neither checked nor
 * created.
 */
using System.Collections.Generic;
using System.IO;
using JalvaTec.eForms.DanfeRtcUpdater.Connection;
using JalvaTec.eForms.DanfeRtcUpdater.Logging;
using JalvaTec.eForms.DanfeRtcUpdater.Models;

namespace JalvaTec.eForms.DanfeRtcUpdater.Core
{
    /// <summary>
    /// Regras de pasta Forms/FRM:
    /// - Sem Connector: Registry Forms → FolderFRM.
    /// - Com Connector/DataCenter: primeiro form do Job → DirectoryName(path).
    /// </summary>
    public sealed class FormsFolderResolver
    {
        private readonly RegistryConnectionReader _registry;
        private readonly FileProcessLogger _logger;
        /// <summary>
        /// Used only to build the final fallback folder.
        /// </summary>
        private readonly string _baseDirectory;

        public FormsFolderResolver(RegistryConnectionReader registry, FileProcessLogger logger, string baseDirectory)
        {
            _registry = registry;
            _logger = logger;
            _baseDirectory = baseDirectory;
        }

        public string Resolve(bool hasConnector, bool isDataCenter, IEnumerable<string> jobFormPaths)
        {
            if (hasConnector || isDataCenter)
            {
                string folder = FirstExistingDirectory(jobFormPaths);
                if (!string.IsNullOrWhiteSpace(folder))
                {
                    _logger.Info("Pasta de formulários obtida do primeiro formulário do Job" + (isDataCenter ? " (DataCenter)" : "") + ": " + folder);
                    return folder;
                }

                // Falls through to the same registry lookup used when no connector is installed.
                _logger.Warn("Connector/DC sem path de formulário válido no Job. Usando pasta FRM padrão.");
            }
            else
            {
                _logger.Info("Connector não instalado. Usando pasta FRM padrão (e-Print).");
            }

            // Consulted only when the job's own paths give no usable folder.
            string frm = _registry.ResolveDefaultFrmFolder();
            if (!string.IsNullOrWhiteSpace(frm))
            {
                _logger.Info("Pasta FRM padrão: " + frm);
                return frm;
            }

            // For example, base directory "C:\App" gives "C:\App\FRM".
            string fallback = Path.Combine(_baseDirectory, "FRM");
            _logger.Warn("Registry Forms/FRM não encontrado. Fallback: " + fallback);
            return fallback;
        }

        /// <summary>
        /// Returns the directory of the first non-blank path whose parent folder exists, so the
        /// order of paths decides the result. Returns null when no path qualifies.
        /// </summary>
        private static string FirstExistingDirectory(IEnumerable<string> paths)
        {
            if (paths == null)
            {
                return null;
            }

            foreach (string path in paths)
            {
                if (string.IsNullOrWhiteSpace(path))
                {
                    continue;
                }

                // Errors from a malformed path or from the existence check are swallowed, so one
                // bad path just moves the search to the next.
                try
                {
                    string dir = Path.GetDirectoryName(path);
                    if (!string.IsNullOrWhiteSpace(dir) && Directory.Exists(dir))
                    {
                        return dir;
                    }
                }
                catch
                {
                }
            }

            return null;
        }
    }
}
