using System;
using System.Net;
using System.Net.Sockets;
using JalvaTec.License.Util;
using LicenseServer;
using Microsoft.Win32;
using MySql.Data.MySqlClient;
using Xunit;

namespace JalvaTec.Tests
{
    /// <summary>
    /// Shared set-up of the licence tests: the registry License key (ConnectionString, Provider,
    /// ServerURL, the values the setup gives) pointing at the local MariaDB database "licence" and
    /// at the always-refusing licence server stand-in on 127.0.0.1.
    /// </summary>
    public class LicenceFixture : IDisposable
    {
        public const string ConnectionString = "Server=127.0.0.1;Port=3306;Database=licence;Uid=backend;Pwd=backend;SslMode=Disabled";

        public LicenseServerStub Server { get; }

        private static readonly string[] Valores = { "ConnectionString", "Provider", "ServerURL" };
        private readonly object[] _anteriores;

        public LicenceFixture()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            var url = "http://127.0.0.1:" + port + "/";
            Server = new LicenseServerStub(url);
            Server.Start();

            // The registry values are stored the way RegistryUtil reads them back; the ones found
            // there (the setup's) are put back on Dispose.
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\JalvaTec\License"))
            {
                _anteriores = Array.ConvertAll(Valores, nome => key.GetValue(nome));
                key.SetValue("ConnectionString", Encryption.Encrypt("ENCRYPTION_KEY_PLACEHOLDER", ConnectionString));
                key.SetValue("Provider", "7");
                key.SetValue("ServerURL", Encryption.Encrypt("ENCRYPTION_KEY_PLACEHOLDER", url + "WebServer.asmx"));
            }
        }

        public static void Clean()
        {
            Execute("DELETE FROM TBLICENSE; DELETE FROM TBLICENSECNPJCONTROL; DELETE FROM TBLICENSETRANSMISSION; DELETE FROM TBSTATISTICS; DELETE FROM TBPARAMETERS;");
        }

        public static object Scalar(string sql)
        {
            using (var conn = new MySqlConnection(ConnectionString))
            {
                conn.Open();
                return new MySqlCommand(sql, conn).ExecuteScalar();
            }
        }

        public static void Execute(string sql)
        {
            using (var conn = new MySqlConnection(ConnectionString))
            {
                conn.Open();
                new MySqlCommand(sql, conn).ExecuteNonQuery();
            }
        }

        public void Dispose()
        {
            Server.Stop();
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\JalvaTec\License"))
            {
                for (var i = 0; i < Valores.Length; i++)
                {
                    if (_anteriores[i] == null) key.DeleteValue(Valores[i], false);
                    else key.SetValue(Valores[i], _anteriores[i]);
                }
            }
        }
    }

    // Run alone: the engine licence test loads the general settings through the shared provider registrations.
    [CollectionDefinition("Licence", DisableParallelization = true)]
    public class LicenceCollection : ICollectionFixture<LicenceFixture>
    {
    }
}
