/*
 * Serves as the shared fixture of the tool tests. It snapshots three HKLM registry keys when
 * created, gives the tests SQL helpers against tools_test, and restores those keys on dispose.
 * Tests call Reset to start from the bare schema and SetConnector to point the tools at it.
 * Dispose deletes every value added since the snapshot and writes the saved values back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using MySql.Data.MySqlClient;
using Xunit;

namespace JalvaTec.Tests
{
    /// <summary>
    /// A database of its own (tools_test, schema setup/schema/eforms_tools.sql) on the local MariaDB
    /// for the tool tests, and the Connector registry key saved before and put back after them:
    /// the tools read their connection from HKLM\SOFTWARE\JalvaTec\eForms\Connector.
    /// </summary>
    public sealed class ToolsDatabase : IDisposable
    {
        public const string Name = "tools_test";
        public const string ConnectorKey = @"SOFTWARE\JalvaTec\eForms\Connector";
        public static readonly string ConnectionString = "Server=127.0.0.1;Port=3306;Database=" + Name + ";Uid=backend;Pwd=backend;SslMode=Disabled;AllowUserVariables=true";
        private static readonly string[] SavedKeys = { ConnectorKey, @"SOFTWARE\JalvaTec\eForms\DFe", @"SOFTWARE\JalvaTec\eForms\Entry" };
        /// <summary>
        /// Maps each key path present at construction to its value names and values; a key absent
        /// then has no entry.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, object>> _saved = new Dictionary<string, Dictionary<string, object>>();

        public ToolsDatabase()
        {
            foreach (var path in SavedKeys)
                using (var key = Registry.LocalMachine.OpenSubKey(path, false))
                {
                    // A missing key gets no entry, which Dispose reads as a key to empty and
                    // delete.
                    if (key == null) continue;
                    var values = new Dictionary<string, object>();
                    foreach (var name in key.GetValueNames()) values[name] = key.GetValue(name);
                    _saved[path] = values;
                }
        }

        /// <summary>Drops and recreates tools_test with the tools schema.</summary>
        public void Reset()
        {
            // Connects with no database named so it can drop and recreate tools_test. The schema
            // script then runs against the new database.
            Execute("Server=127.0.0.1;Port=3306;Uid=backend;Pwd=backend;SslMode=Disabled",
                "DROP DATABASE IF EXISTS " + Name + "; CREATE DATABASE " + Name + " CHARACTER SET utf8mb4");
            Execute(ConnectionString, File.ReadAllText(Path.Combine(RepoRoot(), "setup", "schema", "eforms_tools.sql")));
        }

        public static void Execute(string sql)
        {
            Execute(ConnectionString, sql);
        }

        public static long Scalar(string sql)
        {
            using (var conn = new MySqlConnection(ConnectionString))
            {
                conn.Open();
                using (var cmd = new MySqlCommand(sql, conn))
                    return Convert.ToInt64(cmd.ExecuteScalar());
            }
        }

        public static void SetConnector(string connectionString, int provider)
        {
            using (var key = Registry.LocalMachine.CreateSubKey(ConnectorKey))
            {
                key.SetValue("ConnectionString", connectionString);
                key.SetValue("Provider", provider);
            }
        }

        private static void Execute(string connectionString, string sql)
        {
            using (var conn = new MySqlConnection(connectionString))
            {
                conn.Open();
                using (var cmd = new MySqlCommand(sql, conn))
                    cmd.ExecuteNonQuery();
            }
        }

        public static string RepoRoot()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up from the test binaries until a folder holds setup/schema. If none does, dir
            // ends null and FullName throws.
            while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "setup", "schema")))
                dir = dir.Parent;
            return dir.FullName;
        }

        public void Dispose()
        {
            foreach (var path in SavedKeys)
            {
                // values stays null when the key was absent at construction.
                _saved.TryGetValue(path, out var values);
                using (var key = Registry.LocalMachine.OpenSubKey(path, true))
                {
                    // A key removed during the tests is not recreated.
                    if (key == null) continue;
                    // Values added since the snapshot are deleted first, then the saved ones are
                    // written back over the rest.
                    foreach (var name in key.GetValueNames())
                        if (values == null || !values.ContainsKey(name)) key.DeleteValue(name, false);
                    if (values != null)
                        foreach (var v in values) key.SetValue(v.Key, v.Value);
                }
                // A key that did not exist before is removed if it has no subkeys.
                if (values == null && Registry.LocalMachine.OpenSubKey(path).SubKeyCount == 0)
                    Registry.LocalMachine.DeleteSubKey(path, false);
            }
        }
    }

    // Not run beside other collections: it rewrites the Connector registry key that the engine tests read.
    [CollectionDefinition("Tools database", DisableParallelization = true)]
    public class ToolsDatabaseCollection : ICollectionFixture<ToolsDatabase> { }
}
