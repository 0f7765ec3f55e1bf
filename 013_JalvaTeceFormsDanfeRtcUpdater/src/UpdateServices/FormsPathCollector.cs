/*
 * Gathers the form file paths a run refers to, taken from DANFE form rows and from the form tags
 * inside ENTRY job XML, and turns them into directories. CollectDeployDirectories and
 * JobPathsForResolve build the same path sequence. The first reduces it to distinct directories
 * with a fallback, and the second returns it raw for folder resolution. Null lists are treated as
 * empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.DanfeRtcUpdater.Core;
using JalvaTec.eForms.DanfeRtcUpdater.Models;

namespace JalvaTec.eForms.DanfeRtcUpdater.UpdateServices
{
    public static class FormsPathCollector
    {
        public static HashSet<string> CollectDeployDirectories(IList<FormularyRow> forms,
            IList<EntryJobInfo> entries, string fallbackFolder)
        {
            forms = forms ?? new List<FormularyRow>();
            entries = entries ?? new List<EntryJobInfo>();
            // Only rows with a non-zero Danfe value contribute, and both their Path and
            // LandscapePath are taken.
            var rawPaths = forms.Where(f => f.Danfe != 0).Select(f => f.Path)
                .Concat(forms.Where(f => f.Danfe != 0).Select(f => f.LandscapePath))
                .Concat(entries.SelectMany(ExtractEntryPaths));
            return FormsPathHelper.CollectDistinctDirectories(
                rawPaths.Where(p => !string.IsNullOrWhiteSpace(p)), fallbackFolder);
        }

        public static IEnumerable<string> JobPathsForResolve(IList<FormularyRow> forms, IList<EntryJobInfo> entries)
        {
            forms = forms ?? new List<FormularyRow>();
            entries = entries ?? new List<EntryJobInfo>();
            // The sequence is lazy, so it is built only when the caller enumerates it.
            return forms.Where(f => f.Danfe != 0).Select(f => f.Path)
                .Concat(forms.Where(f => f.Danfe != 0).Select(f => f.LandscapePath))
                .Concat(entries.SelectMany(ExtractEntryPaths))
                .Where(p => !string.IsNullOrWhiteSpace(p));
        }

        /// <summary>Resolve a pasta do Job a partir do XML ENTRY; tenta todos os caminhos antes do fallback global.</summary>
        public static string ResolveEntryFolder(EntryJobInfo entry, string fallbackFolder)
        {
            foreach (var raw in ExtractEntryPaths(entry))
            {
                var dir = FormsPathHelper.ResolveDirectory(raw, null);
                if (!string.IsNullOrWhiteSpace(dir))
                    return dir;
            }
            // Reached only when no extracted path resolves to a directory; the fallback folder is
            // then resolved on its own.
            return FormsPathHelper.ResolveDirectory(null, fallbackFolder);
        }

        public static IEnumerable<string> ExtractEntryPaths(EntryJobInfo entry)
        {
            if (entry == null || string.IsNullOrWhiteSpace(entry.EntryXml)) yield break;
            var tags = new[]
            {
                "Formulary1", "Formulary2",
                "FormularyLandscape1", "FormularyLandscape2",
                "PortraitWithoutDELIVERYORWithdraw1", "PortraitWithoutDELIVERYORWithdraw2"
            };
            foreach (var tag in tags)
            {
                // A plain text search that ignores case finds only the first occurrence of each
                // tag. A tag written with attributes does not match.
                var start = entry.EntryXml.IndexOf("<" + tag + ">", StringComparison.OrdinalIgnoreCase);
                if (start < 0) continue;
                // Example: "Formulary1" has 10 characters, so start moves 12 past the match, over
                // "<" and ">", to the first character of the value.
                start += tag.Length + 2;
                var end = entry.EntryXml.IndexOf("</" + tag + ">", start, StringComparison.OrdinalIgnoreCase);
                // An empty element such as <Formulary2></Formulary2> gives end equal to start and
                // is skipped.
                if (end <= start) continue;
                yield return entry.EntryXml.Substring(start, end - start).Trim();
            }
        }
    }
}
