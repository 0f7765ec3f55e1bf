/*
 * Finds the print type of a job's latest processed document. The dialect's query returns that
 * document's XML for a job id, a regex pulls out the tpImp value, and TpImpMapper turns it into a
 * TpImpKind. A missing document, an unmatched or unmapped value, or any database error all give
 * null.
 */
using System;
using System.Text.RegularExpressions;
using JalvaTec.eForms.DanfeRtcUpdater.Connection;
using JalvaTec.eForms.DanfeRtcUpdater.Core;
using JalvaTec.eForms.DanfeRtcUpdater.Data.Dialects;
using JalvaTec.eForms.DanfeRtcUpdater.Models;

namespace JalvaTec.eForms.DanfeRtcUpdater.Data
{
    public sealed class ProcessedDocumentRepository
    {
        private readonly ConnectionInfo _connection;
        private readonly IDbDialect _dialect;

        public ProcessedDocumentRepository(ConnectionInfo connection)
        {
            _connection = connection;
            _dialect = DbDialect.For(connection.Provider);
        }

        public TpImpKind? TryGetTpImpFromLastDocument(long jobId)
        {
            try
            {
                using (var conn = DbConnectionFactory.Create(_connection.Provider, _connection.ConnectionString))
                {
                    conn.Open();
                    using (var cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = _dialect.SelectLatestDocumentXmlSql;
                        SqlIdBatch.ApplyCommandTimeout(cmd);
                        cmd.Parameters.Add(_dialect.CreateParameter(cmd, "JOBID", jobId));
                        var raw = cmd.ExecuteScalar();
                        if (raw == null || raw == DBNull.Value) return null;
                        return ExtractTpImp(Convert.ToString(raw));
                    }
                }
            }
            catch
            {
                // Connection and query errors are swallowed, so callers see null just as when the
                // job has no document.
                return null;
            }
        }

        public static TpImpKind? ExtractTpImp(string xml)
        {
            if (string.IsNullOrWhiteSpace(xml)) return null;
            try
            {
                // Only a single digit between the tags matches, with optional whitespace. For
                // example, "<TPIMP> 1 </TPIMP>" yields "1", since case is ignored and the first
                // match wins.
                var m = Regex.Match(xml, @"<tpImp>\s*(\d)\s*</tpImp>", RegexOptions.IgnoreCase);
                if (!m.Success) return null;
                TpImpKind k;
                return TpImpMapper.TryParse(m.Groups[1].Value, out k) ? k : (TpImpKind?)null;
            }
            catch
            {
                return null;
            }
        }
    }
}
