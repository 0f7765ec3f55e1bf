/*
 * Converts connection strings for SQL Server, Oracle and Informix to and from SqlConnectionParts,
 * and renders a masked summary. Parse splits on semicolons outside parentheses, so Oracle TNS
 * descriptors stay whole. It matches keys case-insensitively against alias lists and routes the
 * data source value by provider. Build returns the stored raw string unless provider-relevant
 * structured fields are filled; otherwise it composes a provider-specific string from the
 * non-blank fields. MaskForDisplay reuses Parse and prints asterisks in place of the password.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace JalvaTec.eForms.DanfeRtcUpdater.Connection
{
    public static class SqlConnectionStringBuilderHelper
    {
        public static SqlConnectionParts Parse(string connectionString, DbProviderKind provider = DbProviderKind.SqlServer)
        {
            // Defaults that survive unless the string overrides them: port 1521 for Oracle, 9090
            // for Informix, empty for SQL Server, and a timeout of 150.
            var parts = new SqlConnectionParts
            {
                Provider = provider,
                Port = provider == DbProviderKind.Oracle ? "1521" : provider == DbProviderKind.Informix ? "9090" : "",
                Timeout = 150,
                Encrypt = false
            };

            // Null becomes empty, so Build's raw-string check always sees a string.
            parts.FullConnectionString = connectionString ?? string.Empty;

            // Blank input returns only the defaults, with no structured fields set.
            if (string.IsNullOrWhiteSpace(connectionString))
                return parts;

            // Pairs are applied in order, so a repeated key overwrites the earlier value, apart
            // from the guarded Informix data source case below.
            foreach (var pair in EnumeratePairs(connectionString))
            {
                var key = pair.Key;
                var value = pair.Value;

                // Keys arrive trimmed and are compared ignoring case. Note that "Service" maps to
                // Port, and unrecognised keys are dropped, so a string rebuilt by Build loses
                // them.
                if (EqualsAny(key, "Data Source", "Server", "Address", "Addr", "Network Address"))
                {
                    // For Informix, a data source value fills InformixServer only while it is
                    // still empty and the value differs from a Host already read. For example,
                    // "Host=db1;Server=db1" leaves it empty, but "Server=db1;Host=db1" sets it
                    // because Host comes later.
                    if (provider == DbProviderKind.SqlServer)
                        parts.Server = value;
                    else if (provider == DbProviderKind.Oracle)
                        TryParseOracleDataSourceValue(value, parts);
                    else if (provider == DbProviderKind.Informix && string.IsNullOrWhiteSpace(parts.InformixServer)
                             && !string.Equals(value, parts.Host, StringComparison.OrdinalIgnoreCase))
                        parts.InformixServer = value;
                }
                else if (EqualsAny(key, "Host", "Hostname"))
                    parts.Host = value;
                else if (EqualsAny(key, "Service", "Port"))
                    parts.Port = value;
                else if (EqualsAny(key, "Informix Server", "INFORMIXSERVER", "Server Name"))
                {
                    // Explicit Informix server keys overwrite unconditionally, even a value taken
                    // from a Server key, and are ignored for other providers.
                    if (provider == DbProviderKind.Informix)
                        parts.InformixServer = value;
                }
                else if (EqualsAny(key, "Initial Catalog", "Database", "DB"))
                    parts.Database = value;
                else if (EqualsAny(key, "SID", "Service Name", "ServiceName"))
                    parts.SidOrService = value;
                else if (EqualsAny(key, "User ID", "UID", "User", "UserId"))
                    parts.UserId = value;
                else if (EqualsAny(key, "Password", "PWD"))
                    parts.Password = value;
                else if (EqualsAny(key, "Connect Timeout", "Connection Timeout", "Timeout"))
                {
                    // A non-numeric timeout keeps the previous value, 150 by default.
                    if (int.TryParse(value, out var timeout))
                        parts.Timeout = timeout;
                }
                else if (EqualsAny(key, "Encrypt"))
                    parts.Encrypt = IsTrue(value);
                else if (EqualsAny(key, "Integrated Security", "Trusted_Connection"))
                    parts.IntegratedSecurity = IsTrue(value);
            }

            return parts;
        }

        public static string Build(SqlConnectionParts parts)
        {
            // Null parts yield an empty string rather than an exception.
            if (parts == null)
                return string.Empty;

            // Example: Parse("Server=x;Database=y;Foo=1") has structured fields, so it rebuilds as
            // "Data Source=x;Initial Catalog=y;Connect Timeout=150;Encrypt=False".
            if (!string.IsNullOrWhiteSpace(parts.FullConnectionString) && !HasStructuredInput(parts))
                return parts.FullConnectionString.Trim();

            switch (parts.Provider)
            {
                case DbProviderKind.Oracle:
                    return BuildOracle(parts);
                case DbProviderKind.Informix:
                    return BuildInformix(parts);
                // Any provider value other than Oracle or Informix is built as SQL Server.
                default:
                    return BuildSqlServer(parts);
            }
        }

        public static string MaskForDisplay(string connectionString, DbProviderKind provider = DbProviderKind.SqlServer)
        {
            if (string.IsNullOrWhiteSpace(connectionString))
                return "(não configurada)";

            // The provider must match the string's dialect, because data source routing in Parse
            // depends on it.
            var parts = Parse(connectionString, provider);
            var user = string.IsNullOrWhiteSpace(parts.UserId) ? "?" : parts.UserId;

            if (provider == DbProviderKind.Oracle)
            {
                var host = string.IsNullOrWhiteSpace(parts.Host) ? "?" : parts.Host;
                var service = string.IsNullOrWhiteSpace(parts.SidOrService)
                    ? (parts.Database ?? "?")
                    : parts.SidOrService;
                // The ?? only replaces null, so an empty port parsed from "host:/svc" prints as
                // empty rather than 1521.
                return "Oracle · " + host + ":" + (parts.Port ?? "1521") + " / " + service + " / " + user + " / ********";
            }

            if (provider == DbProviderKind.Informix)
            {
                var host = string.IsNullOrWhiteSpace(parts.Host) ? "?" : parts.Host;
                var database = string.IsNullOrWhiteSpace(parts.Database) ? "?" : parts.Database;
                var server = string.IsNullOrWhiteSpace(parts.InformixServer) ? "?" : parts.InformixServer;
                return "Informix · " + host + ":" + (parts.Port ?? "9090") + " / " + database + " / " + server
                       + " / " + user + " / ********";
            }

            var serverName = string.IsNullOrWhiteSpace(parts.Server) ? "?" : parts.Server;
            var db = string.IsNullOrWhiteSpace(parts.Database) ? "?" : parts.Database;

            // With Windows authentication no user is shown, even if the string contains one.
            if (parts.IntegratedSecurity)
                return "SQL Server · " + serverName + " / " + db + " (Windows Auth)";

            return "SQL Server · " + serverName + " / " + db + " / " + user + " / ********";
        }

        /// <summary>
        /// Decides whether Build should compose a string. Credentials alone do not count, so parts
        /// with only UserId and a raw string return the raw string.
        /// </summary>
        private static bool HasStructuredInput(SqlConnectionParts parts)
        {
            if (parts.Provider == DbProviderKind.SqlServer)
                return !string.IsNullOrWhiteSpace(parts.Server) || !string.IsNullOrWhiteSpace(parts.Database);
            if (parts.Provider == DbProviderKind.Oracle)
                return !string.IsNullOrWhiteSpace(parts.Host) || !string.IsNullOrWhiteSpace(parts.SidOrService);
            return !string.IsNullOrWhiteSpace(parts.Host) || !string.IsNullOrWhiteSpace(parts.Database)
                   || !string.IsNullOrWhiteSpace(parts.InformixServer);
        }

        /// <summary>
        /// Blank fields are omitted by Append. A timeout of zero or less becomes 150, and Encrypt
        /// is always emitted.
        /// </summary>
        private static string BuildSqlServer(SqlConnectionParts parts)
        {
            var sb = new StringBuilder();

            Append(sb, "Data Source", parts.Server);
            Append(sb, "Initial Catalog", parts.Database);

            // Integrated security omits User ID and Password even when they are set.
            if (parts.IntegratedSecurity)
                Append(sb, "Integrated Security", "True");
            else
            {
                Append(sb, "User ID", parts.UserId);
                Append(sb, "Password", parts.Password);
            }

            Append(sb, "Connect Timeout", parts.Timeout > 0 ? parts.Timeout.ToString() : "150");
            Append(sb, "Encrypt", parts.Encrypt ? "True" : "False");

            return sb.ToString();
        }

        /// <summary>
        /// Builds an EZConnect-style host:port/service data source. Example: Host "db", blank Port
        /// and SidOrService "ORCL" give "Data Source=db:1521/ORCL". If both service and Database
        /// are blank, the result still ends with a bare "/".
        /// </summary>
        private static string BuildOracle(SqlConnectionParts parts)
        {
            var host = string.IsNullOrWhiteSpace(parts.Host) ? "localhost" : parts.Host.Trim();
            var port = string.IsNullOrWhiteSpace(parts.Port) ? "1521" : parts.Port.Trim();
            var service = string.IsNullOrWhiteSpace(parts.SidOrService)
                ? (parts.Database ?? string.Empty).Trim()
                : parts.SidOrService.Trim();

            var dataSource = host + ":" + port + "/" + service;

            var sb = new StringBuilder();
            Append(sb, "Data Source", dataSource);
            Append(sb, "User Id", parts.UserId);
            Append(sb, "Password", parts.Password);

            return sb.ToString();
        }

        /// <summary>
        /// Port falls back to 9090, and Protocol is always onsoctcp; blank host, server, database
        /// or credentials are left out.
        /// </summary>
        private static string BuildInformix(SqlConnectionParts parts)
        {
            var sb = new StringBuilder();
            Append(sb, "Host", parts.Host);
            Append(sb, "Service", string.IsNullOrWhiteSpace(parts.Port) ? "9090" : parts.Port);
            Append(sb, "Server", parts.InformixServer);
            Append(sb, "Database", parts.Database);
            Append(sb, "Protocol", "onsoctcp");
            Append(sb, "UID", parts.UserId);
            Append(sb, "Password", parts.Password);
            return sb.ToString();
        }

        /// <summary>
        /// Accepts three shapes: a TNS descriptor in parentheses, host[:port]/service, or a bare
        /// service. Null parts or a blank value change nothing.
        /// </summary>
        internal static void TryParseOracleDataSourceValue(string value, SqlConnectionParts parts)
        {
            if (string.IsNullOrWhiteSpace(value) || parts == null)
                return;

            value = value.Trim();

            // A descriptor is recognised by "(DESCRIPTION" anywhere, or by a leading "(" together
            // with "(HOST".
            if (value.IndexOf("(DESCRIPTION", StringComparison.OrdinalIgnoreCase) >= 0
                || (value.StartsWith("(", StringComparison.Ordinal) && value.IndexOf("(HOST", StringComparison.OrdinalIgnoreCase) >= 0))
            {
                TryParseOracleTnsDescriptor(value, parts);
                return;
            }

            // The last slash and first colon are used. For "db01:1521/ORCL", colon=4 and slash=9
            // give Host db01, Port 1521 and service ORCL.
            int slash = value.LastIndexOf('/');
            int colon = value.IndexOf(':');

            if (slash > 0 && colon > 0 && colon < slash)
            {
                parts.Host = value.Substring(0, colon).Trim();
                parts.Port = value.Substring(colon + 1, slash - colon - 1).Trim();
                parts.SidOrService = value.Substring(slash + 1).Trim();
                return;
            }

            // For "db01/ORCL", Host and service are set and Port keeps its default. The same
            // branch handles a colon that appears after the slash.
            if (slash > 0)
            {
                parts.Host = value.Substring(0, slash).Trim();
                parts.SidOrService = value.Substring(slash + 1).Trim();
                return;
            }

            // A leading "(" that did not qualify as a descriptor above is ignored entirely.
            if (!value.StartsWith("(", StringComparison.Ordinal))
            {
                // SID/service simples sem host na Data Source (ex.: XE)
                parts.SidOrService = value;
            }
        }

        /// <summary>
        /// Parameters not found leave existing fields untouched, and SID takes precedence over
        /// SERVICE_NAME.
        /// </summary>
        private static void TryParseOracleTnsDescriptor(string tns, SqlConnectionParts parts)
        {
            if (TryExtractTnsParam(tns, "HOST", out var host))
                parts.Host = host;

            if (TryExtractTnsParam(tns, "PORT", out var port))
                parts.Port = port;

            if (TryExtractTnsParam(tns, "SID", out var sid))
                parts.SidOrService = sid;
            else if (TryExtractTnsParam(tns, "SERVICE_NAME", out var service))
                parts.SidOrService = service;
        }

        /// <summary>
        /// Extrai valor de um parâmetro dentro do DESCRIPTION (ex.: HOST, PORT, SID).
        /// Funciona com TNS aninhado, sem regex com backreference.
        /// </summary>
        private static bool TryExtractTnsParam(string tns, string name, out string value)
        {
            value = null;
            if (string.IsNullOrEmpty(tns) || string.IsNullOrEmpty(name))
                return false;

            // Searches for "(NAME" ignoring case and requires "=" after optional whitespace. For
            // example, HOST does not match "(HOSTNAME=x"; the search resumes one character later.
            // The value runs to the next ")" and is trimmed, so "(HOST = db01)" gives "db01".
            var needle = "(" + name;
            var searchFrom = 0;

            while (searchFrom < tns.Length)
            {
                var start = tns.IndexOf(needle, searchFrom, StringComparison.OrdinalIgnoreCase);
                if (start < 0)
                    return false;

                var i = start + needle.Length;
                while (i < tns.Length && char.IsWhiteSpace(tns[i]))
                    i++;

                if (i >= tns.Length || tns[i] != '=')
                {
                    searchFrom = start + 1;
                    continue;
                }

                i++; // '='
                while (i < tns.Length && char.IsWhiteSpace(tns[i]))
                    i++;

                var valueEnd = i;
                while (valueEnd < tns.Length && tns[valueEnd] != ')')
                    valueEnd++;

                value = tns.Substring(i, valueEnd - i).Trim();
                // An empty value returns false without searching later occurrences.
                return value.Length > 0;
            }

            return false;
        }

        /// <summary>
        /// Lazy iterator that tracks parenthesis depth so semicolons inside a TNS descriptor do not
        /// split pairs. A stray ")" is clamped to depth 0. Example: "Data
        /// Source=(DESCRIPTION=(HOST=a));User Id=u" yields two pairs.
        /// </summary>
        private static IEnumerable<KeyValuePair<string, string>> EnumeratePairs(string connectionString)
        {
            var depth = 0;
            var start = 0;

            for (var i = 0; i < connectionString.Length; i++)
            {
                var c = connectionString[i];
                if (c == '(') depth++;
                else if (c == ')') depth = Math.Max(0, depth - 1);
                else if (c == ';' && depth == 0)
                {
                    var segment = connectionString.Substring(start, i - start);
                    if (TrySplitKeyValue(segment, out var pair))
                        yield return pair;
                    start = i + 1;
                }
            }

            // The text after the last top-level ";" is the final pair; a trailing ";" leaves an
            // empty segment that TrySplitKeyValue rejects.
            if (TrySplitKeyValue(connectionString.Substring(start), out var last))
                yield return last;
        }

        private static bool TrySplitKeyValue(string segment, out KeyValuePair<string, string> pair)
        {
            pair = default;

            if (string.IsNullOrWhiteSpace(segment))
                return false;

            // Splits at the first "=", so values may contain "=". A segment with no "=" or a
            // leading "=" is rejected.
            var eq = segment.IndexOf('=');
            if (eq <= 0)
                return false;

            var key = segment.Substring(0, eq).Trim();
            var value = segment.Substring(eq + 1).Trim();

            if (key.Length == 0)
                return false;

            pair = new KeyValuePair<string, string>(key, value);
            return true;
        }

        private static void Append(StringBuilder sb, string key, string value)
        {
            // Blank values are skipped entirely, and ";" goes only between entries, with none
            // trailing.
            if (string.IsNullOrWhiteSpace(value))
                return;

            if (sb.Length > 0)
                sb.Append(';');

            sb.Append(key).Append('=').Append(value);
        }

        private static bool EqualsAny(string key, params string[] names)
        {
            foreach (var name in names)
            {
                if (string.Equals(key, name, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }

        private static bool IsTrue(string value)
        {
            // Only true, yes, 1 and sspi count (letters case-insensitive); any other value,
            // including null, is false.
            return string.Equals(value, "true", StringComparison.OrdinalIgnoreCase)
                   || string.Equals(value, "yes", StringComparison.OrdinalIgnoreCase)
                   || value == "1"
                   || string.Equals(value, "sspi", StringComparison.OrdinalIgnoreCase);
        }
    }
}
