using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.Data.SqlClient;
using System.Linq;
using System.Xml.Linq;
using JalvaTec.eForms.TotalInstanceUpdate.Util;
using JalvaTec.eForms.UpdateDatabase.Business.Utils;
using Microsoft.Win32;
using MySql.Data.MySqlClient;

namespace JalvaTec.eForms.TotalInstanceUpdate.Services
{
    /// <summary>
    /// Brings the instance counters the settings console keeps in the registry (InstanceTotal,
    /// InstanceTotal1, ColdInstanceTotal, ColdFileGeneratorInstanceTotal) in line with the instance
    /// records of the eForms database, and the REGISTERED flag of each record in line with the
    /// Windows services installed on this machine. The database is the one the Connector key names
    /// (ConnectionString encrypted with CryptographyHelper.DefaultKey or in clear, Provider 2, 3 or 6).
    /// </summary>
    public class TotalInstanceUpdateServices
    {
        public const string ProductKey = @"SOFTWARE\JalvaTec\eForms";
        private const string ServicesKey = @"SYSTEM\CurrentControlSet\Services\";
        private const string NFeMDFeVersionDll = "1.0";
        private const string CTeVersionDll = "2.0";
        private const int ParametersCold = 2;

        /// <summary>
        /// Default settings of an NFe connection, as the installation script writes them.
        /// </summary>
        private const string DefaultNFeConnectionConfig = "<NFeConnectionConfig><fields><ControlCancelTime>False</ControlCancelTime><TimeLimitCanc>1440</TimeLimitCanc><TimeZone>0</TimeZone><USEONLYDEFAULTNAMESPACE>False</USEONLYDEFAULTNAMESPACE><CurrentStatus>1</CurrentStatus><FillDestFieldsNT>False</FillDestFieldsNT><SupportedEvents><Event><Description>Cancelamento</Description><Code>110111</Code></Event></SupportedEvents><ProcessCancAsEvent>True</ProcessCancAsEvent><CompactedSending>False</CompactedSending></fields></NFeConnectionConfig>";

        private readonly string _connectionString;
        private readonly int _provider;

        /// <summary>
        /// Reads the connection from the Connector key and opens it once, so a missing or wrong
        /// setting fails here (Program maps it to ErroConexaoBanco).
        /// </summary>
        public TotalInstanceUpdateServices()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(ProductKey + @"\Connector", false))
            {
                if (key == null)
                    throw new InvalidOperationException("Chave do Connector não encontrada: HKLM\\" + ProductKey + "\\Connector");

                _connectionString = Convert.ToString(key.GetValue("ConnectionString"));
                // As DatabaseContext reads the same value: a connection string stored in clear is taken as it is.
                try { _connectionString = CryptographyHelper.Decrypt(CryptographyHelper.DefaultKey, _connectionString); }
                catch (FormatException) { }
                _provider = Convert.ToInt32(key.GetValue("Provider", 0));
            }

            using (IDbConnection conn = CreateConnection())
                conn.Open();
        }

        #region Update: registry counters from the database

        public void UpdateConnectorServicesNFeMDFeInstances()
        {
            WriteTotal("Connector", "InstanceTotal", CountRegistered("TBINSTANCE", "VERSIONDLL", NFeMDFeVersionDll));
        }

        public void UpdateConnectorServicesCTeInstances()
        {
            WriteTotal("Connector", "InstanceTotal1", CountRegistered("TBINSTANCE", "VERSIONDLL", CTeVersionDll));
        }

        public void UpdateDFeInstances()
        {
            WriteTotal("DFe", "InstanceTotal", CountRegistered("TBDFEINSTANCE", null, null));
        }

        public void UpdateTotalEntryInstances()
        {
            WriteTotal("Entry", "InstanceTotal", CountRegistered("TBENTRYINSTANCE", null, null));
        }

        /// <summary>
        /// A blank ColdServerIdentifier in the Connector key takes the ServerId of the Cold settings
        /// stored in the database; a value already there is kept.
        /// </summary>
        public void UpdateColdServerIdentifier()
        {
            if (!string.IsNullOrWhiteSpace(GetColdServerIdentifier()))
                return;

            string xml = Convert.ToString(ExecuteScalar("SELECT PARAMETERSXML FROM TBPARAMETERS WHERE TYPE = " + P("TYPE"), new Dictionary<string, object> { { "TYPE", ParametersCold } }));
            if (string.IsNullOrWhiteSpace(xml))
                return;

            string serverId = XDocument.Parse(xml).Descendants().Where(x => x.Name.LocalName == "ServerId").Select(x => x.Value).FirstOrDefault();
            if (!string.IsNullOrWhiteSpace(serverId))
                SetValue("Connector", "ColdServerIdentifier", serverId);
        }

        /// <summary>
        /// The Cold installer passes the server identifier it was given; it is stored before the
        /// Cold instances are counted. Null keeps the current one.
        /// </summary>
        public void UpdateColdInstances(string idIndustrial)
        {
            if (!string.IsNullOrWhiteSpace(idIndustrial))
                SetValue("Connector", "ColdServerIdentifier", idIndustrial);

            WriteTotal("Connector", "ColdInstanceTotal", CountRegistered("TBCOLDINSTANCE", null, null));
        }

        /// <summary>
        /// File generators belong to one Cold server: only those named after this server count.
        /// </summary>
        public void UpdateColdFileGeneratorInstances()
        {
            WriteTotal("Connector", "ColdFileGeneratorInstanceTotal", CountRegistered("TBCOLDFILEGENERATORINSTANCE", "SERVERNAME", GetColdServerIdentifier() ?? string.Empty));
        }

        /// <summary>
        /// NFe connections without settings (rows from before CONFIGXML existed) get the default
        /// settings of the installation script.
        /// </summary>
        public void UpdateNFeConnections()
        {
            ExecuteNonQuery("UPDATE TBNFECONNECTION SET CONFIGXML = " + P("CONFIGXML") + " WHERE CONFIGXML IS NULL",
                new Dictionary<string, object> { { "CONFIGXML", DefaultNFeConnectionConfig } });
        }

        #endregion

        #region Sync: REGISTERED flags from the installed services

        public void SyncConnnectorServiceNFeMDFeInstances()
        {
            SyncRegistered("TBINSTANCE", "VERSIONDLL", NFeMDFeVersionDll);
        }

        public void SyncConnnectorServiceCTeInstances()
        {
            SyncRegistered("TBINSTANCE", "VERSIONDLL", CTeVersionDll);
        }

        public void SyncColdServiceInstances(string idIndustrial, string cpfCnpj)
        {
            SyncRegistered("TBCOLDINSTANCE", null, null);
        }

        public void SyncDFeServiceInstances()
        {
            SyncRegistered("TBDFEINSTANCE", null, null);
        }

        public void SyncColdFileGeneratorServiceInstances()
        {
            SyncRegistered("TBCOLDFILEGENERATORINSTANCE", "SERVERNAME", GetColdServerIdentifier() ?? string.Empty);
        }

        public void SyncEntryServiceInstances()
        {
            SyncRegistered("TBENTRYINSTANCE", null, null);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// A record is registered when the service it names is installed here (its key exists
        /// under SYSTEM\CurrentControlSet\Services); only records whose flag differs are written.
        /// </summary>
        private void SyncRegistered(string table, string filterColumn, string filterValue)
        {
            var where = filterColumn == null ? string.Empty : " WHERE " + filterColumn + " = " + P("FILTER");
            var parameters = filterColumn == null ? new Dictionary<string, object>() : new Dictionary<string, object> { { "FILTER", filterValue } };

            var rows = new List<Tuple<long, string, bool>>();
            using (IDbConnection conn = CreateConnection())
            {
                conn.Open();
                using (IDbCommand cmd = CreateCommand(conn, "SELECT ID, SERVICENAME, REGISTERED FROM " + table + where, parameters))
                using (IDataReader dr = cmd.ExecuteReader())
                    while (dr.Read())
                        rows.Add(Tuple.Create(Convert.ToInt64(dr["ID"]), Convert.ToString(dr["SERVICENAME"]), dr["REGISTERED"] != DBNull.Value && Convert.ToBoolean(dr["REGISTERED"])));
            }

            foreach (var row in rows)
            {
                bool installed = IsServiceInstalled(row.Item2);
                if (installed == row.Item3)
                    continue;

                ExecuteNonQuery("UPDATE " + table + " SET REGISTERED = " + P("REGISTERED") + " WHERE ID = " + P("ID"),
                    new Dictionary<string, object> { { "REGISTERED", installed ? 1 : 0 }, { "ID", row.Item1 } });
                Utility.WriteInfoOnEventViewer(string.Format("{0} {1}: REGISTERED = {2}", table, row.Item2, installed ? 1 : 0));
            }
        }

        private static bool IsServiceInstalled(string serviceName)
        {
            if (string.IsNullOrWhiteSpace(serviceName))
                return false;

            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(ServicesKey + serviceName, false))
                return key != null;
        }

        private int CountRegistered(string table, string filterColumn, string filterValue)
        {
            var sql = "SELECT COUNT(*) FROM " + table + " WHERE REGISTERED = 1";
            var parameters = new Dictionary<string, object>();
            if (filterColumn != null)
            {
                sql += " AND " + filterColumn + " = " + P("FILTER");
                parameters.Add("FILTER", filterValue);
            }

            return Convert.ToInt32(ExecuteScalar(sql, parameters));
        }

        /// <summary>
        /// Counters are kept as text, as the settings console writes them.
        /// </summary>
        private static void WriteTotal(string module, string name, int total)
        {
            SetValue(module, name, total.ToString());
            Utility.WriteInfoOnEventViewer(string.Format("{0}\\{1} = {2}", module, name, total));
        }

        private static void SetValue(string module, string name, string value)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ProductKey + "\\" + module))
                key.SetValue(name, value);
        }

        private static string GetColdServerIdentifier()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(ProductKey + @"\Connector", false))
                return key == null ? null : key.GetValue("ColdServerIdentifier") as string;
        }

        private IDbConnection CreateConnection()
        {
            switch (_provider)
            {
                case 2:
                    return new SqlConnection(_connectionString);
                case 3:
                    return new OracleConnection(_connectionString);
                case 6:
                    return new MySqlConnection(_connectionString);
                default:
                    throw new NotSupportedException("Provider não suportado: " + _provider);
            }
        }

        private string P(string name)
        {
            return (_provider == 3 ? ":" : "@") + name;
        }

        private IDbCommand CreateCommand(IDbConnection conn, string sql, IDictionary<string, object> parameters)
        {
            IDbCommand cmd = conn.CreateCommand();
            cmd.CommandText = sql;
            foreach (var p in parameters)
            {
                IDbDataParameter prm = cmd.CreateParameter();
                prm.ParameterName = P(p.Key);
                prm.Value = p.Value ?? DBNull.Value;
                cmd.Parameters.Add(prm);
            }
            return cmd;
        }

        private object ExecuteScalar(string sql, IDictionary<string, object> parameters)
        {
            using (IDbConnection conn = CreateConnection())
            {
                conn.Open();
                using (IDbCommand cmd = CreateCommand(conn, sql, parameters))
                    return cmd.ExecuteScalar();
            }
        }

        private void ExecuteNonQuery(string sql, IDictionary<string, object> parameters)
        {
            using (IDbConnection conn = CreateConnection())
            {
                conn.Open();
                using (IDbCommand cmd = CreateCommand(conn, sql, parameters))
                    cmd.ExecuteNonQuery();
            }
        }

        #endregion
    }
}
