/*
 * Works out where an RTC PDF should be written. The folder of the form's own path wins, and the
 * caller's fallback folder is used only when that path yields no directory. BuildTargetPath and
 * CollectDistinctDirectories both rely on ResolveDirectory for this choice.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace JalvaTec.eForms.DanfeRtcUpdater.Core
{
    public static class FormsPathHelper
    {
        /// <summary>Pasta do formulário (prioridade máxima para gravar o PDF RTC).</summary>
        public static string ResolveDirectory(string formPath, string fallbackFolder)
        {
            if (!string.IsNullOrWhiteSpace(formPath))
            {
                try
                {
                    // A bare file name such as "x.pdf" gives an empty directory and falls back; a
                    // path that makes GetDirectoryName throw also falls back.
                    string dir = Path.GetDirectoryName(formPath);
                    if (!string.IsNullOrWhiteSpace(dir))
                    {
                        return dir;
                    }
                }
                catch
                {
                }
            }

            // A whitespace-only fallback is returned as null.
            return string.IsNullOrWhiteSpace(fallbackFolder) ? null : fallbackFolder;
        }

        public static string BuildTargetPath(string formPath, string fallbackFolder, string targetFileName)
        {
            if (string.IsNullOrWhiteSpace(targetFileName))
            {
                return null;
            }

            string directory = ResolveDirectory(formPath, fallbackFolder);
            if (string.IsNullOrWhiteSpace(directory))
            {
                return null;
            }

            // Returns null when there is no file name or no folder can be resolved.
            return Path.Combine(directory, targetFileName);
        }

        public static HashSet<string> CollectDistinctDirectories(IEnumerable<string> paths, string fallbackFolder)
        {
            HashSet<string> dirs = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            // The paths sequence is enumerated directly and must not be null. Directories are
            // compared ignoring case, so "C:\Forms" and "c:\forms" count once.
            foreach (string path in paths)
            {
                string dir = ResolveDirectory(path, fallbackFolder);
                if (!string.IsNullOrWhiteSpace(dir))
                {
                    dirs.Add(dir);
                }
            }

            // Reached only with an empty sequence, because any path already resolves to a
            // non-blank fallback.
            if (dirs.Count == 0 && !string.IsNullOrWhiteSpace(fallbackFolder))
            {
                dirs.Add(ResolveDirectory(null, fallbackFolder));
            }

            return dirs;
        }
    }
}
