/*
 * Filters job grid rows by job kind, form layout and a name substring, lazily yielding only the
 * rows that pass all three tests.
 */
using System;
using System.Collections.Generic;
using JalvaTec.eForms.DanfeRtcUpdater.Models;

namespace JalvaTec.eForms.DanfeRtcUpdater.UI
{
    public static class JobGridFilter
    {
        public static IEnumerable<JobGridRow> Apply(
            IEnumerable<JobGridRow> source,
            string jobFilter,
            string formFilter,
            string nameFilter)
        {
            // Null filters mean no filtering. Because this is an iterator, these defaults and any
            // error from source take effect only when the result is enumerated.
            jobFilter = jobFilter ?? "Todos";
            formFilter = formFilter ?? "Todos";
            nameFilter = (nameFilter ?? string.Empty).Trim();

            foreach (var row in source)
            {
                // Only "Emissão" and "Recepção" restrict by Kind, to 1 and 10; any other value
                // passes every kind.
                if (jobFilter == "Emissão" && row.Kind != 1)
                    continue;
                if (jobFilter == "Recepção" && row.Kind != 10)
                    continue;
                if (formFilter != "Todos" && !string.Equals(row.FormLayout, formFilter, StringComparison.OrdinalIgnoreCase))
                    continue;
                // Case-insensitive substring match, e.g. "nfe" matches "Envio NFe". With a name
                // filter set, rows whose JobName is null are dropped.
                if (nameFilter.Length > 0 && (row.JobName == null || row.JobName.IndexOf(nameFilter, StringComparison.OrdinalIgnoreCase) < 0))
                    continue;

                yield return row;
            }
        }
    }
}
