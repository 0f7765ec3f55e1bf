/*
 * Reads entry jobs (TBNDDJOB rows with KIND = 10) from the operational database and writes back
 * their ENTRYXML. All reads share SelectSql and map rows through ReadRows. GetEntryJobs does this
 * in one query, while GetEntryJobsByIds queries ID chunks from SqlIdBatch and then merges and
 * sorts the results. Every command gets a fresh connection and a 600 timeout value through
 * SqlIdBatch.ApplyCommandTimeout.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using JalvaTec.eForms.DanfeRtcUpdater.Connection;
using JalvaTec.eForms.DanfeRtcUpdater.Data.Dialects;
using JalvaTec.eForms.DanfeRtcUpdater.Models;

namespace JalvaTec.eForms.DanfeRtcUpdater.Data
{
    public sealed class EntryJobRepository
    {
        /// <summary>
        /// The base query ends in a WHERE clause, so callers can append " AND ..." and " ORDER BY
        /// ID".
        /// </summary>
        private const string SelectSql = "SELECT ID, JOBNAME, JOBKEY, ENTRYXML, DYNAMICFIELDID FROM TBNDDJOB WHERE KIND = 10";
        private readonly ConnectionInfo _connection;
        private readonly IDbDialect _dialect;

        public EntryJobRepository(ConnectionInfo connection)
        {
            _connection = connection;
            _dialect = DbDialect.For(connection.Provider);
        }

        public List<EntryJobInfo> GetEntryJobs()
        {
            // No bind callback is needed because this SQL has no parameters.
            return Query(SelectSql + " ORDER BY ID", null);
        }

        /// <summary>
        /// Jobs de entrada (KIND = 10) com ID em <paramref name="jobIds"/>, consultados em lotes de IDs.
        /// </summary>
        public List<EntryJobInfo> GetEntryJobsByIds(IEnumerable<long> jobIds)
        {
            if (jobIds == null) return new List<EntryJobInfo>();

            // Repeated IDs are removed, but unlike the cold connection lookups, zero and negative
            // IDs are kept and sent in the IN clause.
            var distinct = jobIds.Distinct().ToList();
            if (distinct.Count == 0) return new List<EntryJobInfo>();

            var rows = new List<EntryJobInfo>();
            foreach (var chunk in SqlIdBatch.ChunkIds(distinct, _connection.Provider))
            {
                using (var conn = DbConnectionFactory.Create(_connection.Provider, _connection.ConnectionString))
                {
                    conn.Open();
                    using (var cmd = conn.CreateCommand())
                    {
                        SqlIdBatch.ApplyCommandTimeout(cmd, 600);
                        var inClause = _dialect.AppendInClause(cmd, "EID", chunk);
                        // The KIND = 10 filter in SelectSql still applies, so the ID of a job with
                        // another kind returns no row.
                        cmd.CommandText =
                            SelectSql + " AND ID " + inClause + " ORDER BY ID";
                        rows.AddRange(ReadRows(cmd));
                    }
                }
            }

            // Chunks are queried one after another, so the combined list is sorted by ID again.
            return rows.OrderBy(e => e.Id).ToList();
        }

        public void UpdateEntryXml(long jobId, string entryXml)
        {
            using (var conn = DbConnectionFactory.Create(_connection.Provider, _connection.ConnectionString))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    // The row to update is chosen by the ID parameter; the affected row count is
                    // not checked, so a call that matches no row raises no error.
                    cmd.CommandText = _dialect.UpdateEntryXmlSql;
                    SqlIdBatch.ApplyCommandTimeout(cmd, 600);
                    cmd.Parameters.Add(_dialect.CreateParameter(cmd, "ENTRYXML", entryXml));
                    cmd.Parameters.Add(_dialect.CreateParameter(cmd, "ID", jobId));
                    cmd.ExecuteNonQuery();
                }
            }
        }

        private List<EntryJobInfo> Query(string sql, Action<IDbCommand> bind)
        {
            using (var conn = DbConnectionFactory.Create(_connection.Provider, _connection.ConnectionString))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    SqlIdBatch.ApplyCommandTimeout(cmd, 600);
                    // The optional callback binds parameters after the SQL and the timeout are
                    // set.
                    if (bind != null) bind(cmd);
                    return ReadRows(cmd);
                }
            }
        }

        private static List<EntryJobInfo> ReadRows(IDbCommand cmd)
        {
            var list = new List<EntryJobInfo>();
            using (var r = cmd.ExecuteReader())
            {
                while (r.Read())
                {
                    // A null JOBNAME becomes an empty string, because Convert.ToString returns
                    // String.Empty for DBNull, while the other nullable columns map to null.
                    list.Add(new EntryJobInfo
                    {
                        Id = Convert.ToInt64(r["ID"]),
                        JobName = Convert.ToString(r["JOBNAME"]),
                        JobKey = r["JOBKEY"] == DBNull.Value ? null : Convert.ToString(r["JOBKEY"]),
                        EntryXml = r["ENTRYXML"] == DBNull.Value ? null : Convert.ToString(r["ENTRYXML"]),
                        DynamicFieldId = r["DYNAMICFIELDID"] == DBNull.Value ? (long?)null : Convert.ToInt64(r["DYNAMICFIELDID"])
                    });
                }
            }

            return list;
        }
    }
}
