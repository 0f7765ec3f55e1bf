/*
 * Builds one fresh MariaDB database for the test collection. The constructor drops and recreates
 * it, then climbs from the test binaries' folder to the first ancestor holding setup/schema and
 * runs the table script. xUnit builds this fixture once for all classes in the "New Core database"
 * collection, so they share the database and remove their own rows.
 */
using System;
using System.IO;
using MySql.Data.MySqlClient;
using Xunit;

namespace JalvaTec.Tests
{
    /// <summary>
    /// A database of its own (newcore_test, schema setup/schema/eforms_tables.sql) on the local
    /// MariaDB for the New Connector's NHibernate tests, made anew once for them.
    /// </summary>
    public sealed class NewCoreDatabase
    {
        public const string Name = "newcore_test";
        public static readonly string ConnectionString = "Server=127.0.0.1;Port=3306;Database=" + Name + ";Uid=backend;Pwd=backend;SslMode=Disabled";

        public NewCoreDatabase()
        {
            // This connection names no database, because the database may not exist yet when it
            // opens.
            Execute("Server=127.0.0.1;Port=3306;Uid=backend;Pwd=backend;SslMode=Disabled",
                "DROP DATABASE IF EXISTS " + Name + "; CREATE DATABASE " + Name + " CHARACTER SET utf8mb4");
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // If no ancestor has setup/schema, dir becomes null and the loop throws.
            while (!Directory.Exists(Path.Combine(dir.FullName, "setup", "schema")))
                dir = dir.Parent;
            // The whole script goes in as one command text, so all its statements run through a
            // single ExecuteNonQuery.
            Execute(ConnectionString, File.ReadAllText(Path.Combine(dir.FullName, "setup", "schema", "eforms_tables.sql")));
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
    }

    [CollectionDefinition("New Core database")]
    public class NewCoreDatabaseCollection : ICollectionFixture<NewCoreDatabase>
    {
    }
}
