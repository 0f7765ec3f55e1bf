/*
 * Runs the dialect's clear and restore statements for a job's DYNAMICFIELDID on the operational
 * database. Clear and Restore check their arguments and then pass SQL and a parameter-binding
 * callback to Execute, which opens a connection, applies a 600 timeout value and runs the
 * statement.
 */
using System;
using System.Data;
using JalvaTec.eForms.DanfeRtcUpdater.Connection;
using JalvaTec.eForms.DanfeRtcUpdater.Data.Dialects;
using JalvaTec.eForms.DanfeRtcUpdater.Models;

namespace JalvaTec.eForms.DanfeRtcUpdater.Data
{
    /// <summary>Vínculo job de entrada → máscara via DYNAMICFIELDID.</summary>
    public sealed class JobDynamicFieldRepository
    {
        private readonly ConnectionInfo _connection;
        private readonly IDbDialect _dialect;

        public JobDynamicFieldRepository(ConnectionInfo connection)
        {
            _connection = connection;
            _dialect = DbDialect.For(connection.Provider);
        }

        public void Clear(long jobId)
        {
            // A non-positive job ID throws before any connection is opened.
            if (jobId <= 0) throw new ArgumentOutOfRangeException("jobId");
            Execute(_dialect.ClearDynamicFieldIdSql, cmd =>
            {
                cmd.Parameters.Add(_dialect.CreateParameter(cmd, "ID", jobId));
            });
        }

        public void Restore(long jobId, long dynamicFieldId)
        {
            if (jobId <= 0) throw new ArgumentOutOfRangeException("jobId");
            // The upper bound exists because the value is narrowed with Convert.ToInt32 below; for
            // example, 2147483648 throws ArgumentOutOfRangeException here instead of
            // OverflowException from the conversion.
            if (dynamicFieldId <= 0 || dynamicFieldId > int.MaxValue) throw new ArgumentOutOfRangeException("dynamicFieldId");
            Execute(_dialect.RestoreDynamicFieldIdSql, cmd =>
            {
                cmd.Parameters.Add(_dialect.CreateParameter(cmd, "DYNAMICFIELDID", Convert.ToInt32(dynamicFieldId)));
                cmd.Parameters.Add(_dialect.CreateParameter(cmd, "ID", jobId));
            });
        }

        private void Execute(string sql, Action<IDbCommand> bind)
        {
            using (var conn = DbConnectionFactory.Create(_connection.Provider, _connection.ConnectionString))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    SqlIdBatch.ApplyCommandTimeout(cmd, 600);
                    // Both callers pass a callback, which must add every parameter the SQL needs
                    // before execution.
                    bind(cmd);
                    // The affected row count is ignored, so a job ID that matches no row raises no
                    // error.
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
