/*
 * Gathers the COLD connection ids that jobs point to, from two sources: the ColdConnectionId value
 * of formulary rows and the NFeColdConnectionID element inside each entry job's XML. Both sources
 * feed one HashSet, so an id referenced by several forms or jobs appears once. An optional job id
 * filter applies the same way to both sources. Entry XML is parsed as a document first, and
 * scanned with a regular expression when parsing fails or finds no usable value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using JalvaTec.eForms.DanfeRtcUpdater.Models;

namespace JalvaTec.eForms.DanfeRtcUpdater.Core
{
    public static class JobColdLinkCollector
    {
        /// <summary>
        /// Fallback for entry XML that XDocument cannot parse, such as a fragment with two roots.
        /// It matches only an unsigned run of digits, so a signed or decimal value never matches.
        /// </summary>
        private static readonly Regex NfeColdIdRegex = new Regex(
            @"<NFeColdConnectionID>\s*(\d+)\s*</NFeColdConnectionID>",
            RegexOptions.IgnoreCase | RegexOptions.Compiled);

        public static HashSet<long> CollectLinkedColdIds(
            IEnumerable<FormularyRow> forms,
            IEnumerable<EntryJobInfo> entries,
            ISet<long> restrictToJobIds = null)
        {
            var linked = new HashSet<long>();
            if (forms != null)
            {
                foreach (var f in forms)
                {
                    if (f == null)
                    {
                        continue;
                    }

                    // A null filter keeps every job, while an empty set drops every row.
                    if (restrictToJobIds != null && !restrictToJobIds.Contains(f.JobId))
                    {
                        continue;
                    }

                    // Zero and negative ids count as unlinked, the same rule
                    // TryParseEntryColdConnectionId applies to entry XML.
                    if (f.ColdConnectionId.HasValue && f.ColdConnectionId.Value > 0)
                    {
                        linked.Add(f.ColdConnectionId.Value);
                    }
                }
            }

            if (entries != null)
            {
                foreach (var j in entries)
                {
                    if (j == null)
                    {
                        continue;
                    }

                    if (restrictToJobIds != null && !restrictToJobIds.Contains(j.Id))
                    {
                        continue;
                    }

                    var id = TryParseEntryColdConnectionId(j.EntryXml);
                    if (id.HasValue)
                    {
                        linked.Add(id.Value);
                    }
                }
            }

            return linked;
        }

        /// <summary>
        /// <c>&lt;NFeColdConnectionID&gt;</c> no EntryXml do job. Ignora vazio ou 0.
        /// </summary>
        public static long? TryParseEntryColdConnectionId(string entryXml)
        {
            if (string.IsNullOrWhiteSpace(entryXml))
            {
                return null;
            }

            try
            {
                var doc = XDocument.Parse(entryXml, LoadOptions.None);
                // Matches on local name with case ignored, so a namespaced or differently cased
                // element still counts. Only the first match in document order is read.
                var el = doc.Descendants().FirstOrDefault(
                    e => string.Equals(e.Name.LocalName, "NFeColdConnectionID", StringComparison.OrdinalIgnoreCase));
                if (el != null)
                {
                    var text = (el.Value ?? string.Empty).Trim();
                    long id;
                    if (long.TryParse(text, out id) && id > 0)
                    {
                        return id;
                    }
                }
            }
            catch
            {
            }

            // Reached when parsing threw, the element is absent, or its text is not a positive
            // long. For example, "<a>1</a><NFeColdConnectionID> 42 </NFeColdConnectionID>" has two
            // roots, so Parse throws and the regex yields 42.
            var m = NfeColdIdRegex.Match(entryXml);
            long parsed;
            if (m.Success && long.TryParse(m.Groups[1].Value, out parsed) && parsed > 0)
            {
                return parsed;
            }

            return null;
        }
    }
}
