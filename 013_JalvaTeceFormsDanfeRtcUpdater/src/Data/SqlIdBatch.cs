/*
 * Provides batching and command helpers for the repositories. Id lists are de-duplicated and cut
 * into batches no larger than the dialect's IN-clause limit. Commands get a shared timeout, and
 * long id lists are shortened for log messages.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using JalvaTec.eForms.DanfeRtcUpdater.Connection;
using JalvaTec.eForms.DanfeRtcUpdater.Data.Dialects;

namespace JalvaTec.eForms.DanfeRtcUpdater.Data
{
    /// <summary>
    /// Consultas por lotes de NDDJOBIDs (IN pequeno por SQL).
    /// </summary>
    public static class SqlIdBatch
    {
        public const int DefaultCommandTimeoutSeconds = 600;

        public static int MaxIdsPerInClause(DbProviderKind provider) =>
            DbDialect.For(provider).MaxIdsPerInClause;

        public static IEnumerable<List<T>> Chunk<T>(IEnumerable<T> source, int size)
        {
            if (source == null) yield break;
            // A size below 1 is raised to 1 so batching still advances. For example, 5 items with
            // size 2 yield 2, 2 and 1, and an empty source yields nothing.
            if (size < 1) size = 1;
            var batch = new List<T>(size);
            foreach (var item in source)
            {
                batch.Add(item);
                if (batch.Count >= size)
                {
                    yield return batch;
                    // A fresh list starts after each yield, so a batch already handed to the
                    // caller is never changed later.
                    batch = new List<T>(size);
                }
            }
            if (batch.Count > 0) yield return batch;
        }

        public static IEnumerable<List<long>> ChunkIds(IEnumerable<long> ids, DbProviderKind provider) =>
            Chunk(ids.Distinct(), MaxIdsPerInClause(provider));

        public static void ApplyCommandTimeout(IDbCommand cmd, int seconds = DefaultCommandTimeoutSeconds)
        {
            if (cmd == null) return;
            // If setting the timeout throws, the exception is ignored and the command keeps its
            // previous timeout.
            try { cmd.CommandTimeout = seconds; } catch { }
        }

        public static string SummarizeIdsForLog(IEnumerable<long> ids, int maxShow = 20)
        {
            if (ids == null) return string.Empty;
            var list = ids as IList<long> ?? ids.ToList();
            if (list.Count == 0) return string.Empty;
            if (list.Count <= maxShow) return string.Join(", ", list);
            var head = list.Take(maxShow);
            // For example, 25 ids with maxShow 20 give the first 20 ids followed by " … (+5 ids)".
            return string.Join(", ", head) + " … (+" + (list.Count - maxShow) + " ids)";
        }
    }
}
