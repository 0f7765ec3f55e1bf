/*
 * Maps job ids to the instance id of their thread row, falling back to the event executor's row.
 * It returns null for a job when neither row has a positive instance id. Ids are deduplicated and
 * filtered to positive values, then queried in dialect-built IN batches over one open connection.
 * Jobs absent from TBNDDJOB do not appear in the result at all.
 */
using System;
using System.Collections.Generic;
using System.Data;
using JalvaTec.eForms.DanfeRtcUpdater.Connection;
using JalvaTec.eForms.DanfeRtcUpdater.Data.Dialects;
using JalvaTec.eForms.DanfeRtcUpdater.Models;

namespace JalvaTec.eForms.DanfeRtcUpdater.Data
{
    /// <summary>
    /// Resolve o InstanceId de cada job:
    /// TBTHREADJOB.INSTANCEID via THREADID, fallback EVENTEXECUTORID.
    /// </summary>
    public sealed class JobInstanceLookup
    {
        private readonly ConnectionInfo _connection;
        private readonly IDbDialect _dialect;

        public JobInstanceLookup(ConnectionInfo connection)
        {
            _connection = connection;
            _dialect = DbDialect.For(connection.Provider);
        }

        /// <summary>
        /// Returns an empty dictionary for null input, or when no id is positive, without opening a
        /// connection.
        /// </summary>
        public Dictionary<long, long?> GetConnectorInstanceIds(IEnumerable<long> jobIds)
        {
            var results = new Dictionary<long, long?>();
            if (jobIds == null) return results;

            var distinct = new List<long>();
            var seen = new HashSet<long>();
            foreach (var id in jobIds)
            {
                // Zero and negative ids are dropped, and each repeated id is kept only once, in
                // the order first seen.
                if (id > 0 && seen.Add(id)) distinct.Add(id);
            }

            if (distinct.Count == 0) return results;

            using (var conn = DbConnectionFactory.Create(_connection.Provider, _connection.ConnectionString))
            {
                conn.Open();
                // The ids are split into provider-sized chunks, so each command's IN list stays
                // within what that provider's batching allows.
                foreach (var batch in SqlIdBatch.ChunkIds(distinct, _connection.Provider))
                {
                    using (var cmd = conn.CreateCommand())
                    {
                        // The CASE prefers the thread's instance id and takes the event executor's
                        // only when the thread has no positive one. For example, a thread row with
                        // 0 and an executor row with 7 gives 7.
                        cmd.CommandText =
                            "SELECT j.ID, " +
                            "CASE WHEN t.INSTANCEID IS NOT NULL AND t.INSTANCEID > 0 THEN t.INSTANCEID " +
                            "WHEN e.INSTANCEID IS NOT NULL AND e.INSTANCEID > 0 THEN e.INSTANCEID " +
                            "ELSE NULL END AS INSTANCEID " +
                            "FROM TBNDDJOB j " +
                            "LEFT JOIN TBTHREADJOB t ON t.ID = j.THREADID " +
                            "LEFT JOIN TBTHREADJOB e ON e.ID = j.EVENTEXECUTORID " +
                            "WHERE j.ID " + _dialect.AppendInClause(cmd, "JID", batch);

                        using (var reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                var jobId = Convert.ToInt64(reader.GetValue(0));
                                long? instanceId = null;
                                if (!reader.IsDBNull(1))
                                {
                                    var raw = Convert.ToInt64(reader.GetValue(1));
                                    // This repeats the positive check on the C# side, so a
                                    // non-positive value stored for a job is recorded as null.
                                    if (raw > 0) instanceId = raw;
                                }
                                results[jobId] = instanceId;
                            }
                        }
                    }
                }
            }

            return results;
        }
    }
}
