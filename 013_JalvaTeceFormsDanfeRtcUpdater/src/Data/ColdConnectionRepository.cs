/*
 * Reads cold connection catalog rows from the operational database and, for some queries, reduces
 * them to one row per distinct target database. Each public method opens its own connection from
 * the stored ConnectionInfo. The ID-list methods split their input through SqlIdBatch into chunks,
 * and each chunk is sent with a dialect-built IN clause and a 600 timeout value. GetByIds and
 * Query map rows the same way: null text columns become null, a null PROVIDERKIND falls back to
 * provider kind 2, and COMPILED is true only when the column is present, non-null and equal to 1.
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
    /// <summary>Leitura de TBCOLDCONNECTION no banco operacional.</summary>
    public sealed class ColdConnectionRepository
    {
        private readonly ConnectionInfo _connection;
        private readonly IDbDialect _dialect;

        public ColdConnectionRepository(ConnectionInfo connection)
        {
            _connection = connection;
            // The dialect is resolved once from the operational provider and reused for every IN
            // clause this instance builds.
            _dialect = DbDialect.For(connection.Provider);
        }

        public List<ColdConnectionInfo> GetAll()
        {
            // Returns every catalog row in ID order with no deduplication, so several rows may
            // share one connection string.
            return Query("SELECT ID, TABLENAME, DATABASECONNECTION, PROVIDERKIND, COMPILED FROM TBCOLDCONNECTION ORDER BY ID");
        }

        /// <summary>
        /// Conexões frias com COMPILED = 1.
        /// </summary>
        public List<ColdConnectionInfo> GetCompiledActive()
        {
            var all = Query("SELECT ID, TABLENAME, DATABASECONNECTION, PROVIDERKIND, COMPILED FROM TBCOLDCONNECTION WHERE COMPILED = 1 ORDER BY ID");
            // Deduplication runs after the COMPILED = 1 filter, so a compiled row is kept even
            // when a lower-ID uncompiled row shares its connection string.
            return DeduplicateByConnection(all);
        }

        public List<ColdConnectionInfo> GetByIds(IEnumerable<long> ids)
        {
            var list = new List<ColdConnectionInfo>();
            // Null input, zero and negative IDs, and repeats are dropped before batching; if
            // nothing remains, the method returns an empty list without opening a connection.
            var distinct = ids == null ? new List<long>() : ids.Where(id => id > 0).Distinct().ToList();
            if (distinct.Count == 0) return list;
            // Each chunk opens and disposes its own connection, and its rows are appended in turn,
            // ordered by ID within that chunk.
            foreach (var chunk in SqlIdBatch.ChunkIds(distinct, _connection.Provider))
            {
                using (var conn = DbConnectionFactory.Create(_connection.Provider, _connection.ConnectionString))
                {
                    conn.Open();
                    using (var cmd = conn.CreateCommand())
                    {
                        SqlIdBatch.ApplyCommandTimeout(cmd, 600);
                        // The dialect receives the command and the chunk and returns the IN clause
                        // text that is spliced into the SQL below.
                        var inClause = _dialect.AppendInClause(cmd, "CID", chunk);
                        cmd.CommandText =
                            "SELECT ID, TABLENAME, DATABASECONNECTION, PROVIDERKIND, COMPILED FROM TBCOLDCONNECTION WHERE ID " + inClause + " ORDER BY ID";
                        using (var r = cmd.ExecuteReader())
                        {
                            while (r.Read())
                            {
                                list.Add(new ColdConnectionInfo
                                {
                                    Id = Convert.ToInt64(r["ID"]),
                                    TableName = r["TABLENAME"] == DBNull.Value ? null : Convert.ToString(r["TABLENAME"]),
                                    DatabaseConnection = r["DATABASECONNECTION"] == DBNull.Value ? null : Convert.ToString(r["DATABASECONNECTION"]),
                                    Provider = (DbProviderKind)(r["PROVIDERKIND"] == DBNull.Value ? 2 : Convert.ToInt32(r["PROVIDERKIND"])),
                                    Compiled = HasColumn(r, "COMPILED") && r["COMPILED"] != DBNull.Value && Convert.ToInt32(r["COMPILED"]) == 1
                                });
                            }
                        }
                    }
                }
            }

            // Rows from all chunks are deduplicated together, so a connection string repeated
            // across two chunks still yields one entry: the one met first.
            return DeduplicateByConnection(list);
        }

        /// <summary>
        /// Mais de uma linha no catálogo pode apontar para a mesma base fria (mesma connection string).
        /// Mantém a primeira linha por chave {provider}|{connection string}.
        /// </summary>
        private static List<ColdConnectionInfo> DeduplicateByConnection(IEnumerable<ColdConnectionInfo> all)
        {
            var seenKeys = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var list = new List<ColdConnectionInfo>();
            foreach (var c in all)
            {
                // Rows with a null, empty or blank connection string are removed from the result
                // altogether, not just deduplicated.
                if (c == null || string.IsNullOrWhiteSpace(c.DatabaseConnection)) continue;
                // Example: provider 1 with "Data Source=x" and provider 1 with " data source=X "
                // trim to keys that differ only in case, and the set ignores case, so only the
                // first row survives; the same string under another provider gives a different key
                // and is kept.
                var key = ((int)c.Provider) + "|" + c.DatabaseConnection.Trim();
                if (!seenKeys.Add(key)) continue;
                list.Add(c);
            }

            return list;
        }

        /// <summary>
        /// Ids de TBCOLDCONNECTION referenciados pelos grupos de TBNDDLINKCOMPONENT dos jobs informados.
        /// </summary>
        public HashSet<long> GetColdIdsLinkedViaOutputConnections(IEnumerable<long> jobIds)
        {
            var set = new HashSet<long>();
            // Same input cleanup as GetByIds: null, non-positive and repeated job IDs are dropped,
            // and an empty input returns an empty set without querying.
            var distinct = jobIds == null ? new List<long>() : jobIds.Where(id => id > 0).Distinct().ToList();
            if (distinct.Count == 0) return set;
            foreach (var chunk in SqlIdBatch.ChunkIds(distinct, _connection.Provider))
            {
                using (var conn = DbConnectionFactory.Create(_connection.Provider, _connection.ConnectionString))
                {
                    conn.Open();
                    using (var cmd = conn.CreateCommand())
                    {
                        SqlIdBatch.ApplyCommandTimeout(cmd, 600);
                        var inClause = _dialect.AppendInClause(cmd, "JID", chunk);
                        // The query goes from each job to its root link component, then to every
                        // link component whose GROUPID is that root, and takes each one's
                        // OUTPUTID; the inner join with TBCOLDCONNECTION keeps only IDs that exist
                        // in the catalog.
                        cmd.CommandText =
                            "SELECT DISTINCT LC.OUTPUTID AS COLDID FROM TBNDDJOB J INNER JOIN TBNDDLINKCOMPONENT LNKROOT ON LNKROOT.ID = J.NDDLINKCOMPONENTID INNER JOIN TBNDDLINKCOMPONENT LC ON LC.GROUPID = LNKROOT.ID INNER JOIN TBCOLDCONNECTION C ON C.ID = LC.OUTPUTID WHERE J.ID " + inClause;
                        using (var r = cmd.ExecuteReader())
                        {
                            while (r.Read())
                            {
                                // Null and non-positive IDs are skipped, and the HashSet merges
                                // IDs returned by more than one chunk.
                                if (r["COLDID"] == DBNull.Value) continue;
                                var v = Convert.ToInt64(r["COLDID"]);
                                if (v > 0) set.Add(v);
                            }
                        }
                    }
                }
            }

            return set;
        }

        /// <summary>
        /// Shared reader for the fixed-SQL lookups; unlike the batched methods, it applies no
        /// command timeout and returns rows in the order the SQL gives.
        /// </summary>
        private List<ColdConnectionInfo> Query(string sql)
        {
            var list = new List<ColdConnectionInfo>();
            using (var conn = DbConnectionFactory.Create(_connection.Provider, _connection.ConnectionString))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    using (var r = cmd.ExecuteReader())
                    {
                        while (r.Read())
                        {
                            list.Add(new ColdConnectionInfo
                            {
                                Id = Convert.ToInt64(r["ID"]),
                                TableName = r["TABLENAME"] == DBNull.Value ? null : Convert.ToString(r["TABLENAME"]),
                                DatabaseConnection = r["DATABASECONNECTION"] == DBNull.Value ? null : Convert.ToString(r["DATABASECONNECTION"]),
                                Provider = (DbProviderKind)(r["PROVIDERKIND"] == DBNull.Value ? 2 : Convert.ToInt32(r["PROVIDERKIND"])),
                                Compiled = HasColumn(r, "COMPILED") && r["COMPILED"] != DBNull.Value && Convert.ToInt32(r["COMPILED"]) == 1
                            });
                        }
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Scans the reader's column names, ignoring case; returning false for an absent column
        /// lets COMPILED map to false instead of failing on a missing field.
        /// </summary>
        private static bool HasColumn(IDataRecord r, string name)
        {
            for (var i = 0; i < r.FieldCount; i++)
            {
                if (string.Equals(r.GetName(i), name, StringComparison.OrdinalIgnoreCase)) return true;
            }

            return false;
        }
    }
}
