/*
 * Records cache-invalidation events by inserting one "Updated" row per distinct positive job id
 * for outbound jobs and entry jobs. It first tries to resolve each job's connector instance id in
 * a single lookup over both lists. If that lookup fails, it logs a warning and inserts the rows
 * with a null INSTANCEID instead. It then opens one connection and enqueues the outbound jobs
 * before the entry jobs. A failed row is logged and skipped rather than aborting the batch, and
 * the return value counts only the rows that were inserted.
 */
using System;
using System.Collections.Generic;
using System.Data;
using JalvaTec.eForms.DanfeRtcUpdater.Connection;
using JalvaTec.eForms.DanfeRtcUpdater.Data.Dialects;
using JalvaTec.eForms.DanfeRtcUpdater.Logging;
using JalvaTec.eForms.DanfeRtcUpdater.Models;

namespace JalvaTec.eForms.DanfeRtcUpdater.Data
{
    /// <summary>
    /// Gera eventos Updated em TBCACHEUPDATES para os jobs de saída e de entrada.
    /// </summary>
    public sealed class CacheUpdateEventRepository
    {
        private readonly ConnectionInfo _connection;
        /// <summary>
        /// Chosen once from the connection's provider. It supplies both the insert SQL and the
        /// provider-specific parameters.
        /// </summary>
        private readonly IDbDialect _dialect;
        /// <summary>
        /// Optional. Every logging call checks for null, so the repository works without one.
        /// </summary>
        private readonly FileProcessLogger _logger;

        public CacheUpdateEventRepository(ConnectionInfo connection, FileProcessLogger logger = null)
        {
            _connection = connection;
            _dialect = DbDialect.For(connection.Provider);
            _logger = logger;
        }

        public int EnqueueJobUpdated(IEnumerable<long> outJobIds, IEnumerable<long> entryJobIds)
        {
            // Stays null if the lookup throws. Enqueue then writes DBNull for INSTANCEID.
            Dictionary<long, long?> instanceByJob = null;
            try
            {
                // Both lists are merged so the instance ids come from one lookup. Either list may
                // be null.
                var allIds = new List<long>();
                if (outJobIds != null)
                    allIds.AddRange(outJobIds);
                if (entryJobIds != null)
                    allIds.AddRange(entryJobIds);
                instanceByJob = new JobInstanceLookup(_connection).GetConnectorInstanceIds(allIds);
            }
            catch (Exception lookupEx)
            {
                if (_logger != null)
                    _logger.Warn("Cache: não foi possível resolver INSTANCEID dos jobs: " + lookupEx.Message);
            }

            int queued = 0;
            // A failure to create or open the connection is not caught here and propagates to the
            // caller.
            using (var conn = DbConnectionFactory.Create(_connection.Provider, _connection.ConnectionString))
            {
                conn.Open();
                queued += Enqueue(conn, outJobIds, CacheUpdateEntityKind.OutJob, instanceByJob);
                queued += Enqueue(conn, entryJobIds, CacheUpdateEntityKind.EntryJob, instanceByJob);
            }

            return queued;
        }

        /// <summary>
        /// Duplicates are removed per call, so an id present in both the outbound and entry lists
        /// gets one row for each kind. Example: ids [5, 5, 0, 7] insert rows for 5 and 7 and return
        /// 2.
        /// </summary>
        private int Enqueue(IDbConnection conn, IEnumerable<long> jobIds, CacheUpdateEntityKind entityKind, IDictionary<long, long?> instanceByJob)
        {
            if (jobIds == null)
                return 0;

            var seen = new HashSet<long>();
            int n = 0;
            foreach (var jobId in jobIds)
            {
                if (jobId <= 0)
                    continue;
                if (!seen.Add(jobId))
                    continue;

                long? instanceId = null;
                if (instanceByJob != null)
                {
                    long? fromMap;
                    // A job the lookup did not return keeps a null instance id.
                    if (instanceByJob.TryGetValue(jobId, out fromMap))
                        instanceId = fromMap;
                }

                // Each insert is isolated, so one failing row is logged, not counted, and the loop
                // continues.
                try
                {
                    InsertUpdated(conn, jobId, entityKind, instanceId);
                    n++;
                    if (_logger != null)
                        _logger.Info("Cache: evento TBCACHEUPDATES enfileirado JobId="
                            + jobId + " Kind=" + entityKind
                            + (instanceId.HasValue ? " InstanceId=" + instanceId.Value : string.Empty)
                            + " (Updated).");
                }
                catch (Exception ex)
                {
                    if (_logger != null)
                        _logger.Warn("Cache: falha ao enfileirar JobId=" + jobId + " (" + entityKind + "): " + ex.Message);
                }
            }

            return n;
        }

        private void InsertUpdated(IDbConnection conn, long jobId, CacheUpdateEntityKind entityKind, long? instanceId)
        {
            using (var cmd = conn.CreateCommand())
            {
                // Parameter names must match the placeholders in the dialect's SQL. The enum
                // values are sent as shorts, and CREATEDATE uses local time.
                cmd.CommandText = _dialect.InsertCacheUpdateEventSql;
                cmd.Parameters.Add(_dialect.CreateParameter(cmd, "ENTITYID", jobId));
                cmd.Parameters.Add(_dialect.CreateParameter(cmd, "ENTITYKIND", (short)entityKind));
                cmd.Parameters.Add(_dialect.CreateParameter(cmd, "OPERATIONKIND", (short)CacheUpdateOperationKind.Updated));
                cmd.Parameters.Add(_dialect.CreateParameter(cmd, "INSTANCEID", instanceId.HasValue ? (object)instanceId.Value : DBNull.Value));
                cmd.Parameters.Add(_dialect.CreateParameter(cmd, "CREATEDATE", DateTime.Now));
                cmd.ExecuteNonQuery();
            }
        }
    }
}
