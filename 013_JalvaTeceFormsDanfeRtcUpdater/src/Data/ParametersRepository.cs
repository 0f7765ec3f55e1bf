/*
 * Keeps status records as XML in a parameters table keyed by an integer type, using dialect SQL
 * for select, insert and update. SaveCompleted and MarkRolledBack build a DanfeRtcUpdate element
 * with a Status and a UTC timestamp. Upsert then inserts it when no XML exists for the type, or
 * overwrites it otherwise. IsCompleted reads the record back and checks Status.
 * TryGetDatacenterConnection reads the type-14 record to build connection details. Malformed XML
 * makes these readers return false or null instead of throwing.
 */
using System;
using System.Data;
using System.Xml.Linq;
using JalvaTec.eForms.DanfeRtcUpdater.Connection;
using JalvaTec.eForms.DanfeRtcUpdater.Data.Dialects;
using JalvaTec.eForms.DanfeRtcUpdater.Models;

namespace JalvaTec.eForms.DanfeRtcUpdater.Data
{
    public sealed class ParametersRepository
    {
        private readonly ConnectionInfo _connection;
        private readonly IDbDialect _dialect;

        public ParametersRepository(ConnectionInfo connection)
        {
            _connection = connection;
            _dialect = DbDialect.For(connection.Provider);
        }

        public bool IsCompleted(int parameterType)
        {
            var xml = ReadXml(parameterType);
            // A missing row, a NULL value or blank text all count as not completed.
            if (string.IsNullOrWhiteSpace(xml)) return false;
            try
            {
                var doc = XDocument.Parse(xml);
                // Status is read as a child of the root, and the comparison ignores case, so
                // "completed" also returns true. Any parse error goes to the catch and gives
                // false.
                var status = (string)doc.Root?.Element("Status");
                return string.Equals(status, "Completed", StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                return false;
            }
        }

        public string ReadXml(int parameterType)
        {
            using (var conn = DbConnectionFactory.Create(_connection.Provider, _connection.ConnectionString))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = _dialect.SelectParametersXmlSql;
                    cmd.Parameters.Add(_dialect.CreateParameter(cmd, "TYPE", parameterType));
                    var v = cmd.ExecuteScalar();
                    // ExecuteScalar returns null when no row matches and DBNull when the column is
                    // NULL; both become null.
                    return v == null || v == DBNull.Value ? null : Convert.ToString(v);
                }
            }
        }

        public void SaveCompleted(int parameterType, string ntVersion, string manifestRelativePath, int jobsUpdated, int coldMasksUpdated)
        {
            // Formatting is disabled so the stored XML is one line. The timestamp uses the
            // round-trip "o" format, and a null manifest path is stored as an empty element.
            var xml = new XElement("DanfeRtcUpdate",
                new XElement("NtVersion", ntVersion),
                new XElement("Status", "Completed"),
                new XElement("ExecutedUtc", DateTime.UtcNow.ToString("o")),
                new XElement("ManifestRelativePath", manifestRelativePath ?? string.Empty),
                new XElement("JobsUpdated", jobsUpdated),
                new XElement("ColdMasksUpdated", coldMasksUpdated)).ToString(SaveOptions.DisableFormatting);
            Upsert(parameterType, xml);
        }

        public void MarkRolledBack(int parameterType)
        {
            // This record holds only Status and time, replacing any earlier version and counts, so
            // IsCompleted returns false afterwards.
            var xml = new XElement("DanfeRtcUpdate",
                new XElement("Status", "RolledBack"),
                new XElement("ExecutedUtc", DateTime.UtcNow.ToString("o"))).ToString(SaveOptions.DisableFormatting);
            Upsert(parameterType, xml);
        }

        public DatacenterConnectionInfo TryGetDatacenterConnection()
        {
            var xml = ReadXml(14);
            if (string.IsNullOrWhiteSpace(xml)) return null;
            try
            {
                var root = XDocument.Parse(xml).Root;
                if (root == null) return null;
                var cs = (string)root.Element("ConnectionString");
                // A non-blank plain ConnectionString is used as is; the encrypted form is
                // decrypted only when the plain one is missing or blank.
                if (string.IsNullOrWhiteSpace(cs))
                {
                    var crypt = (string)root.Element("CryptConnectionString");
                    if (!string.IsNullOrWhiteSpace(crypt))
                        cs = CryptographyHelper.Decrypt(CryptographyHelper.DefaultKey, crypt);
                }
                if (string.IsNullOrWhiteSpace(cs)) return null;

                int provider;
                // Provider falls back to DestProvider and then to "2" when both are absent. Text
                // that is not an integer also gives 2. The number is cast to DbProviderKind
                // without a range check.
                if (!int.TryParse((string)root.Element("Provider") ?? (string)root.Element("DestProvider") ?? "2", out provider))
                    provider = 2;

                return new DatacenterConnectionInfo
                {
                    ConnectionString = cs,
                    Provider = (DbProviderKind)provider,
                    TableName = (string)root.Element("TableName") ?? "TBPUBLISHING"
                };
            }
            catch
            {
                // Any failure, including during decryption, gives null, the same as having no
                // record.
                return null;
            }
        }

        private void Upsert(int parameterType, string xml)
        {
            using (var conn = DbConnectionFactory.Create(_connection.Provider, _connection.ConnectionString))
            {
                conn.Open();
                // The existence check runs on the same open connection just before the write.
                // Getting any XML back selects the update branch, and getting null selects the
                // insert branch.
                var current = ReadXmlInternal(conn, parameterType);
                using (var cmd = conn.CreateCommand())
                {
                    if (current == null)
                    {
                        cmd.CommandText = _dialect.InsertParametersSql;
                        cmd.Parameters.Add(_dialect.CreateParameter(cmd, "TYPE", parameterType));
                        cmd.Parameters.Add(_dialect.CreateParameter(cmd, "PARAMETERSXML", xml));
                    }
                    else
                    {
                        // The two branches add TYPE and PARAMETERSXML in opposite orders. For a
                        // dialect that binds by position, each order must match the markers in
                        // InsertParametersSql or UpdateParametersSql.
                        cmd.CommandText = _dialect.UpdateParametersSql;
                        cmd.Parameters.Add(_dialect.CreateParameter(cmd, "PARAMETERSXML", xml));
                        cmd.Parameters.Add(_dialect.CreateParameter(cmd, "TYPE", parameterType));
                    }
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Runs the same query as ReadXml, but on the caller's already open connection instead of a
        /// new one.
        /// </summary>
        private string ReadXmlInternal(IDbConnection conn, int parameterType)
        {
            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText = _dialect.SelectParametersXmlSql;
                cmd.Parameters.Add(_dialect.CreateParameter(cmd, "TYPE", parameterType));
                var v = cmd.ExecuteScalar();
                return v == null || v == DBNull.Value ? null : Convert.ToString(v);
            }
        }
    }
}
