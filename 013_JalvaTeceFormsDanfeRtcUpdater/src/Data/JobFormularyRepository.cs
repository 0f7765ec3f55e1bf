/*
 * Reads formulary rows joined to their jobs and writes one row's path and item-count columns back,
 * using the provider's dialect for the shared SELECT column list, the UPDATE text and parameter
 * creation. It reads either every row whose job has KIND 1 or only the rows for given job ids. The
 * id form splits the ids into batches that fit the dialect's IN limit and merges the results. Each
 * public call opens its own connection and disposes it before returning, so no connection or
 * transaction spans calls. Both read paths return rows ordered by job id, NORDER, then row id.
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
    public sealed class JobFormularyRepository
    {
        private readonly ConnectionInfo _connection;
        private readonly IDbDialect _dialect;

        public JobFormularyRepository(ConnectionInfo connection)
        {
            _connection = connection;
            // The dialect is picked once from the provider, so a repository stays tied to that
            // provider for its whole life.
            _dialect = DbDialect.For(connection.Provider);
        }

        public List<FormularyRow> GetEmissionFormularies()
        {
            var sql = _dialect.SelectFormularyColumnsSql + " WHERE J.KIND = 1 ORDER BY J.ID, F.NORDER, F.ID";
            return Query(sql, null);
        }

        public List<FormularyRow> GetEmissionFormulariesByJobIds(IEnumerable<long> jobIds)
        {
            // Null or empty input returns an empty list without opening a connection.
            if (jobIds == null) return new List<FormularyRow>();
            // Duplicate ids are removed here so each job is queried once; ChunkIds also
            // de-duplicates.
            var distinct = jobIds.Distinct().ToList();
            if (distinct.Count == 0) return new List<FormularyRow>();

            var all = new List<FormularyRow>();
            // Each batch runs as its own query on a fresh connection; for example, 2,500 ids with
            // an IN limit of 1,000 run three queries of 1,000, 1,000 and 500 ids.
            foreach (var batch in SqlIdBatch.ChunkIds(distinct, _connection.Provider))
            {
                all.AddRange(QueryByJobIdBatch(batch));
            }

            // SQL sorts each batch, but batches follow input order and can interleave job ids, so
            // the merged list is sorted again into the same order GetEmissionFormularies uses.
            return all.OrderBy(f => f.JobId).ThenBy(f => f.NOrder).ThenBy(f => f.Id).ToList();
        }

        public void UpdateFormulary(FormularyRow row)
        {
            using (var conn = DbConnectionFactory.Create(_connection.Provider, _connection.ConnectionString))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = _dialect.UpdateFormularySql;
                    SqlIdBatch.ApplyCommandTimeout(cmd);
                    // If the dialect binds parameters by position, this add order must match the
                    // columns in UpdateFormularySql, with ID added last for the WHERE clause.
                    Add(cmd, "PATH", row.Path);
                    // Nullable values without a value are sent as DBNull, so the column is set to
                    // NULL rather than left unchanged.
                    Add(cmd, "NUMBERITEMS", row.NumberItems.HasValue ? (object)row.NumberItems.Value : DBNull.Value);
                    Add(cmd, "CONTINGENCYPATH", row.ContingencyPath ?? (object)DBNull.Value);
                    Add(cmd, "NITEMSCONTING", row.NItemsConting.HasValue ? (object)row.NItemsConting.Value : DBNull.Value);
                    // The landscape and without-delivery values are added only when the dialect
                    // reports that its UPDATE includes those columns. This keeps the parameter
                    // count matched to the statement.
                    if (_dialect.SupportsLandscapeFormularyColumns)
                    {
                        Add(cmd, "LANDSCAPEPATH", row.LandscapePath ?? (object)DBNull.Value);
                        Add(cmd, "LANDSCAPENUMBERITEMS", row.LandscapeNumberItems.HasValue ? (object)row.LandscapeNumberItems.Value : DBNull.Value);
                    }
                    if (_dialect.SupportsWithoutDeliveryFormularyColumns)
                    {
                        Add(cmd, "WITHOUTDELIVERYORWITHDRAWPATH", row.WithoutDeliveryOrWithdrawPath ?? (object)DBNull.Value);
                        Add(cmd, "WITHOUTDELIVERYORWITHDRAWITENS", row.WithoutDeliveryOrWithdrawItens.HasValue ? (object)row.WithoutDeliveryOrWithdrawItens.Value : DBNull.Value);
                        Add(cmd, "WITHOUTDELIVERYORWITHDRAWPATHLANDSCAPE", row.WithoutDeliveryOrWithdrawPathLandscape ?? (object)DBNull.Value);
                        Add(cmd, "WITHOUTDELIVERYORWITHDRAWITENSLANDSCAPE", row.WithoutDeliveryOrWithdrawItensLandscape.HasValue
                            ? (object)row.WithoutDeliveryOrWithdrawItensLandscape.Value : DBNull.Value);
                    }
                    Add(cmd, "ID", row.Id);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        private List<FormularyRow> QueryByJobIdBatch(IList<long> batch)
        {
            using (var conn = DbConnectionFactory.Create(_connection.Provider, _connection.ConnectionString))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    // The IN clause is built before CommandText is set, because AppendInClause
                    // adds the id parameters to cmd while it writes the placeholders.
                    SqlIdBatch.ApplyCommandTimeout(cmd);
                    var inClause = _dialect.AppendInClause(cmd, "JID", batch);
                    cmd.CommandText = _dialect.SelectFormularyColumnsSql
                        + " WHERE J.KIND = 1 AND J.ID " + inClause
                        + " ORDER BY J.ID, F.NORDER, F.ID";
                    return ReadRows(cmd);
                }
            }
        }

        /// <summary>
        /// bind may be null, as GetEmissionFormularies passes, for a query with no parameters.
        /// </summary>
        private List<FormularyRow> Query(string sql, Action<IDbCommand> bind)
        {
            using (var conn = DbConnectionFactory.Create(_connection.Provider, _connection.ConnectionString))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    SqlIdBatch.ApplyCommandTimeout(cmd);
                    bind?.Invoke(cmd);
                    return ReadRows(cmd);
                }
            }
        }

        private static List<FormularyRow> ReadRows(IDbCommand cmd)
        {
            var list = new List<FormularyRow>();
            using (var r = cmd.ExecuteReader())
            {
                while (r.Read())
                {
                    // ID, NDDJOBID, JOBNAME and KIND are converted directly. DANFE and NORDER
                    // become 0 when NULL, and the other optional columns become null. The
                    // landscape without-delivery values come from the aliases WDWP_LS and WDWI_LS.
                    list.Add(new FormularyRow
                    {
                        Id = Convert.ToInt64(r["ID"]),
                        JobId = Convert.ToInt64(r["NDDJOBID"]),
                        JobName = Convert.ToString(r["JOBNAME"]),
                        JobKey = r["JOBKEY"] == DBNull.Value ? null : Convert.ToString(r["JOBKEY"]),
                        Kind = Convert.ToInt32(r["KIND"]),
                        Path = r["PATH"] == DBNull.Value ? null : Convert.ToString(r["PATH"]),
                        NumberItems = r["NUMBERITEMS"] == DBNull.Value ? (int?)null : Convert.ToInt32(r["NUMBERITEMS"]),
                        Danfe = r["DANFE"] == DBNull.Value ? 0 : Convert.ToInt32(r["DANFE"]),
                        NOrder = r["NORDER"] == DBNull.Value ? 0 : Convert.ToInt32(r["NORDER"]),
                        ParentId = r["PARENTID"] == DBNull.Value ? (long?)null : Convert.ToInt64(r["PARENTID"]),
                        ContingencyPath = NullStr(r, "CONTINGENCYPATH"),
                        NItemsConting = NullInt(r, "NITEMSCONTING"),
                        LandscapePath = NullStr(r, "LANDSCAPEPATH"),
                        LandscapeNumberItems = NullInt(r, "LANDSCAPENUMBERITEMS"),
                        WithoutDeliveryOrWithdrawPath = NullStr(r, "WITHOUTDELIVERYORWITHDRAWPATH"),
                        WithoutDeliveryOrWithdrawItens = NullInt(r, "WITHOUTDELIVERYORWITHDRAWITENS"),
                        WithoutDeliveryOrWithdrawPathLandscape = NullStr(r, "WDWP_LS"),
                        WithoutDeliveryOrWithdrawItensLandscape = NullInt(r, "WDWI_LS"),
                        DynamicFieldId = r["DYNAMICFIELDID"] == DBNull.Value ? (long?)null : Convert.ToInt64(r["DYNAMICFIELDID"]),
                        ColdConnectionId = NullLong(r, "COLDCONNECTIONID")
                    });
                }
            }
            return list;
        }

        private void Add(IDbCommand cmd, string name, object value)
        {
            // The dialect creates the parameter so its name and type suit the provider.
            cmd.Parameters.Add(_dialect.CreateParameter(cmd, name, value));
        }

        private static string NullStr(IDataReader r, string c) =>
            r[c] == DBNull.Value ? null : Convert.ToString(r[c]);

        private static int? NullInt(IDataReader r, string c) =>
            r[c] == DBNull.Value ? (int?)null : Convert.ToInt32(r[c]);

        private static long? NullLong(IDataReader r, string c)
        {
            // COLDCONNECTIONID is read only if the result set contains it, so a SELECT without
            // that column still maps. A value of 0 or less counts as absent: 0 becomes null and 7
            // stays 7.
            if (!HasColumn(r, c) || r[c] == DBNull.Value) return null;
            var v = Convert.ToInt64(r[c]);
            return v > 0 ? v : (long?)null;
        }

        private static bool HasColumn(IDataRecord r, string name)
        {
            for (var i = 0; i < r.FieldCount; i++)
            {
                // Names are compared ignoring case, so a column reported as "coldconnectionid"
                // still matches.
                if (string.Equals(r.GetName(i), name, StringComparison.OrdinalIgnoreCase)) return true;
            }
            return false;
        }
    }
}
