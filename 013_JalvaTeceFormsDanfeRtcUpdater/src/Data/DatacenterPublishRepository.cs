/*
 * Inserts documents as rows of a publishing table in the datacenter database, using the table name
 * from DatacenterConnectionInfo or TBPUBLISHING when that name is blank. PublishFile reads a file
 * from disk and passes its bytes to PublishDocument under PdfKind. TableExists lets callers probe
 * the same table before publishing. Each call opens its own connection, and the dialect resolved
 * in the constructor supplies the insert SQL and the parameter objects.
 */
using System;
using System.IO;
using JalvaTec.eForms.DanfeRtcUpdater.Connection;
using JalvaTec.eForms.DanfeRtcUpdater.Data.Dialects;
using JalvaTec.eForms.DanfeRtcUpdater.Models;

namespace JalvaTec.eForms.DanfeRtcUpdater.Data
{
    public sealed class DatacenterPublishRepository
    {
        /// <summary>Kind usado para DANFE em PDF (publicação pelo updater).</summary>
        public const int PdfKind = 2;

        private readonly DatacenterConnectionInfo _datacenter;
        private readonly IDbDialect _dialect;

        public DatacenterPublishRepository(DatacenterConnectionInfo datacenter)
        {
            _datacenter = datacenter;
            _dialect = DbDialect.For(datacenter.Provider);
        }

        public int PublishFile(string filePath, string jobKey, string userName)
        {
            // A blank path or a missing file returns 0, the same value as an insert that affected
            // no row.
            if (string.IsNullOrWhiteSpace(filePath) || !File.Exists(filePath)) return 0;
            // The whole file is read into memory, and only the file name, without its directory,
            // is stored as FILENAME.
            return PublishDocument(Path.GetFileName(filePath), File.ReadAllBytes(filePath), PdfKind, jobKey, userName);
        }

        public int PublishDocument(string fileName, byte[] documentData, int kind, string jobKey, string userName)
        {
            // Null or empty content returns 0 without connecting.
            if (documentData == null || documentData.Length == 0) return 0;
            var tableName = string.IsNullOrWhiteSpace(_datacenter.TableName) ? "TBPUBLISHING" : _datacenter.TableName;

            using (var conn = DbConnectionFactory.Create(_datacenter.Provider, _datacenter.ConnectionString))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = _dialect.InsertPublishingSql(tableName);
                    SqlIdBatch.ApplyCommandTimeout(cmd, 600);
                    // Missing values get defaults: a null file name is stored as database null, a
                    // null job key as an empty string and a null user as "DanfeRtcUpdater"; STATUS
                    // is always 0 and PUBLISHDATE is local time.
                    cmd.Parameters.Add(_dialect.CreateParameter(cmd, "FILENAME", (object)fileName ?? DBNull.Value));
                    cmd.Parameters.Add(_dialect.CreateParameter(cmd, "DOCUMENTDATA", documentData));
                    cmd.Parameters.Add(_dialect.CreateParameter(cmd, "KIND", kind));
                    cmd.Parameters.Add(_dialect.CreateParameter(cmd, "JOBKEY", jobKey ?? string.Empty));
                    cmd.Parameters.Add(_dialect.CreateParameter(cmd, "PUBLISHDATE", DateTime.Now));
                    cmd.Parameters.Add(_dialect.CreateParameter(cmd, "USERNAME", userName ?? "DanfeRtcUpdater"));
                    cmd.Parameters.Add(_dialect.CreateParameter(cmd, "STATUS", 0));
                    return cmd.ExecuteNonQuery();
                }
            }
        }

        public bool TableExists()
        {
            var tableName = string.IsNullOrWhiteSpace(_datacenter.TableName) ? "TBPUBLISHING" : _datacenter.TableName;
            try
            {
                using (var conn = DbConnectionFactory.Create(_datacenter.Provider, _datacenter.ConnectionString))
                {
                    conn.Open();
                    using (var cmd = conn.CreateCommand())
                    {
                        // WHERE 1=0 matches no rows, so the statement only checks that the table
                        // can be queried.
                        cmd.CommandText = "SELECT 1 FROM " + tableName + " WHERE 1=0";
                        SqlIdBatch.ApplyCommandTimeout(cmd, 600);
                        cmd.ExecuteNonQuery();
                        return true;
                    }
                }
            }
            catch
            {
                // Any exception, including a failed connection, is reported as false, so false
                // does not tell a missing table from an unreachable database.
                return false;
            }
        }
    }
}
