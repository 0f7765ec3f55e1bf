/*
 * Splits a connection string into server, database, user, password and leftover fields for each
 * provider, and rebuilds a provider-specific string from those fields, storing an encrypted copy
 * as well. SeparateConnectionStringFields reads ConnectionString and Provider, so both must be set
 * first. MountConnectionString reads the fields and overwrites ConnectionString and
 * CryptConnectionString. ExtraInfo is appended to and never reset, so parsing twice on one
 * instance repeats the leftover fields.
 */
using System.Text.RegularExpressions;
using JalvaTec.Core.DAL;

namespace JalvaTec.eForms.UpdateDatabase.Business.Utils
{
    public class ConfigDatabaseConnection
    {
        /// <summary>
        /// Every string field starts empty and its setter turns null into empty, so the Create
        /// methods never format a null.
        /// </summary>
        private string _tableName = string.Empty;
        private string _cryptConnectionString = string.Empty;
        private string _extraInfo = string.Empty;
        private string _server = string.Empty;
        private string _database = string.Empty;
        private string _user = string.Empty;
        private string _password = string.Empty;
        private string _connectionString = string.Empty;

        public string TableName
        {
            get => _tableName;
            set => _tableName = value ?? string.Empty;
        }

        public string CryptConnectionString
        {
            get => _cryptConnectionString;
            set => _cryptConnectionString = value ?? string.Empty;
        }

        public string ExtraInfo
        {
            get => _extraInfo;
            set => _extraInfo = value ?? string.Empty;
        }

        public string Server
        {
            get => _server;
            set => _server = value ?? string.Empty;
        }

        public string Database
        {
            get => _database;
            set => _database = value ?? string.Empty;
        }

        public string User
        {
            get => _user;
            set => _user = value ?? string.Empty;
        }

        public string Password
        {
            get => _password;
            set => _password = value ?? string.Empty;
        }

        public string ConnectionString
        {
            get => _connectionString;
            set => _connectionString = value ?? string.Empty;
        }

        public DBProviders Provider
        {
            get;
            set;
        }

        public void SeparateConnectionStringFields()
        {
            // For Firebird the "password;masterkey" form is normalised here, ignoring case, and
            // parsed values keep their original case.
            if (Provider == DBProviders.Firebird)
            {
                ConnectionString = Regex.Replace(ConnectionString, "password;masterkey", "password:masterkey", RegexOptions.IgnoreCase);
            }

            // Empty segments such as the one after a trailing ';' are dropped.
            var strCampos = ConnectionString.Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);

            // Remote mode is decided once from the whole string, accepting both the ':' and the
            // '=' form, before any field is read.
            var remoto = Provider == DBProviders.Firebird && (ConnectionString.ToLower().IndexOf("datasource:remote") > -1 || ConnectionString.ToLower().IndexOf("datasource=remote") > -1);

            foreach (string stCampoValor in strCampos)
            {
                // The split happens at the first '=' only, so "Password=a=b" gives the key
                // "Password" and the value "a=b".
                string[] split = stCampoValor.Split(new char[] { '=' }, 2);
                if (split.Length == 1)
                {
                    // Entries without '=' are split on every ':'; for example, "user:sysdba" gives
                    // the key "user" and the value "sysdba".
                    split = stCampoValor.Split(new char[] { ':' });
                }

                // Keys are compared in lower case, so "User ID" and "user id" both match. A
                // provider with no case here, such as DB2, leaves every field unchanged.
                switch (Provider)
                {
                    case DBProviders.Firebird:
                        switch (split[0].ToLower())
                        {
                            case "user":
                                User = split[1];
                                break;
                            case "password":
                                Password = split[1];
                                break;
                            case "database":
                                if (remoto)
                                {
                                    // A remote value is split at its first ':' into server and
                                    // path; for example, "dbhost:/data/x.fdb" gives Server
                                    // "dbhost" and Database "/data/x.fdb".
                                    Server = split[1].Substring(0, split[1].IndexOf(":"));
                                    Database = split[1].Substring(split[1].IndexOf(":") + 1, split[1].Length - (split[1].IndexOf(":") + 1));
                                }
                                else
                                {
                                    // Setting "localhost" makes CreateFirebirdString emit the
                                    // local form again.
                                    Server = "localhost";
                                    Database = split[1];
                                }
                                break;
                            default:
                                // Unknown Firebird entries are kept, except those mentioning
                                // datasource, because CreateFirebirdString writes DataSource
                                // itself.
                                ExtraInfo += (stCampoValor.ToLower().IndexOf("datasource") == -1 ? stCampoValor + ";" : "");
                                break;
                        }
                        break;
                    case DBProviders.SQLServer:
                        switch (split[0].ToLower())
                        {
                            // Two key pairs both map to one field ("database"/"initial catalog"
                            // and "server"/"data source"), and whichever appears later in the
                            // string wins.
                            case "user id":
                                User = split[1];
                                break;
                            case "password":
                                Password = split[1];
                                break;
                            case "database":
                                Database = split[1];
                                break;
                            case "initial catalog":
                                Database = split[1];
                                break;
                            case "server":
                                Server = split[1];
                                break;
                            case "data source":
                                Server = split[1];
                                break;
                            default:
                                ExtraInfo += stCampoValor + ";";
                                break;
                        }
                        break;
                    case DBProviders.Informix:
                        switch (split[0].ToLower())
                        {
                            case "user id":
                                User = split[1];
                                break;
                            case "password":
                                Password = split[1];
                                break;
                            case "database":
                                Database = split[1];
                                break;
                            // Informix names the server "host", and CreateInformixString writes it
                            // back as Host.
                            case "host":
                                Server = split[1];
                                break;
                            default:
                                ExtraInfo += stCampoValor + ";";
                                break;
                        }
                        break;
                    case DBProviders.Oracle:
                        switch (split[0].ToLower())
                        {
                            case "user id":
                                User = split[1];
                                break;
                            case "password":
                                Password = split[1];
                                break;
                            // For Oracle the data source is stored in Database, and
                            // CreateOracleString writes Database back out as Data Source.
                            case "data source":
                                Database = split[1];
                                break;
                            default:
                                ExtraInfo += stCampoValor + ";";
                                break;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// A provider without a case here leaves ConnectionString as it is, but it is still
        /// encrypted below.
        /// </summary>
        public void MountConnectionString()
        {
            switch (Provider)
            {
                case DBProviders.Firebird:
                    this.ConnectionString = CreateFirebirdString();
                    break;

                case DBProviders.SQLServer:
                    this.ConnectionString = CreateSqlServerString();
                    break;

                case DBProviders.Informix:
                    this.ConnectionString = CreateInformixString();
                    break;

                case DBProviders.Oracle:
                    this.ConnectionString = CreateOracleString();
                    break;
                case DBProviders.DB2:
                    this.ConnectionString = CreateDB2String();
                    break;
            }

            // The encrypted copy always uses the Cryptography class's DefaultKey, whatever the
            // provider.
            CryptConnectionString = Cryptography.Encrypt(Cryptography.DefaultKey, ConnectionString);
        }

        public string CreateSqlServerString()
        {
            // ExtraInfo already ends in ';' when not empty. For example, Password "p", Server
            // "srv", Database "db", User "u" and no extras give "Password=p;Data
            // Source=srv;Initial Catalog=db;User ID=u;".
            return string.Format("Password={0};Data Source={1};Initial Catalog={2};User ID={3};{4}"
                                  , Password
                                  , Server
                                  , Database
                                  , User
                                  , ExtraInfo);
        }

        public string CreateFirebirdString()
        {
            // This is a case-sensitive prefix test, so "localhost/3050" also counts as local. Any
            // other server produces the remote form, with DataBase set to server:database.
            if (Server.StartsWith("localhost") || Server.StartsWith("127.0.0.1"))
            {
                return string.Format("Password={0};User={1};DataSource={2};DataBase={3};{4}"
                    , Password
                    , User
                    , Server
                    , Database
                    , ExtraInfo);
            }
            else
            {
                return string.Format("Password={0};User={1};DataSource=remote;DataBase={2}:{3};{4}"
                   , Password
                   , User
                   , Server
                   , Database
                   , ExtraInfo);
            }
        }

        public string CreateInformixString()
        {
            return string.Format("Password={0};User ID={1};Host={2};Database={3};{4}"
                   , Password
                   , User
                   , Server
                   , Database
                   , ExtraInfo);
        }

        public string CreateOracleString()
        {
            // Only the password, user and data source are written here.
            return string.Format("Password={0};User ID={1};Data Source={2}"
                   , Password
                   , User
                   , Database);
        }

        public string CreateDB2String()
        {
            // The Server clause is added only when Server is non-empty.
            if (string.IsNullOrEmpty(this.Server))
                return string.Format("Password={0};UID={1};DATABASE={2}"
                    , Password
                    , User
                    , Database);
            else
                return string.Format("Password={0};UID={1};DATABASE={2};Server={3}"
                    , Password
                    , User
                    , Database
                    , Server);
        }
    }
}
