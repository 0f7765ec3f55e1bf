/*
 * Splits a provider-specific connection string into Server, Database, User, Password and leftover
 * ExtraInfo, and builds a string back from those fields. SeparateConnectionStringFields reads
 * ConnectionString according to Provider. MountConnectionString writes it back in Provider's
 * format and refreshes the encrypted copy, while MountDestConnectionString writes it in
 * DestProvider's format without encrypting. Mounting reads only the fields, so they must be filled
 * first, either by separating or by setting them. ExtraInfo is appended to and never reset, so
 * separating twice repeats its entries.
 */
using JalvaTec.Security;
using JalvaTec.Core.DAL;
using JalvaTec.Util;
using JalvaTec.Util.Manager;
using System;
using System.Data.SqlTypes;
using System.Text.RegularExpressions;

namespace JalvaTec.eForms.Services.Business.Config
{
    /// <summary>
    /// Adds no members: the same connection settings under their own type name.
    /// </summary>
    public class ConfigDatacenterVO : ConfigDatabaseConnectionVO
    {
    }
    public class ConfigDatabaseConnectionVO
    {
        public string TableName { get; set; }
        public string CryptConnectionString { get; set; }
        public string ExtraInfo { get; set; }
        public string Server { get; set; }
        public string Database { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// True when the uppercased ExtraInfo contains SERVER=(DESCRIPTION. When ExtraInfo is null,
        /// the ?. chain yields null, and the lifted comparison turns that into false.
        /// </summary>
        public bool IsOracleCompleteString
        {
            get
            {
                return this.ExtraInfo?.ToUpper().IndexOf("SERVER=(DESCRIPTION") > -1;
            }
        }

        /// <summary>
        /// Returns the text that follows SERVICE_NAME= (13 characters, any letter case) up to the
        /// next closing parenthesis. For example, ExtraInfo
        /// "Server=(DESCRIPTION=(CONNECT_DATA=(SERVICE_NAME=ORCL)));" gives "ORCL". It returns an
        /// empty string when ExtraInfo holds no descriptor or no service name.
        /// </summary>
        public string OracleCompleteDatabase
        {
            get
            {
                if (IsOracleCompleteString)
                {
                    // The search runs on an uppercased copy so any letter case matches. The
                    // Substring reads the original ExtraInfo, so the returned name keeps its own
                    // letter case.
                    var index = (ExtraInfo == null ? 0 : ExtraInfo.ToUpper().IndexOf("SERVICE_NAME="));

                    if (index > -1)
                    {
                        var indexSplit = ExtraInfo.IndexOf(")", index);
                        return ExtraInfo.Substring(index + 13, (indexSplit - (index + 13)));
                    }

                }

                return "";
            }
        }

        public DBProviders Provider { get; set; }
        /// <summary>
        /// Read only by MountDestConnectionString in this class; it defaults to SQLServer.
        /// </summary>
        public DBProviders DestProvider { get; set; } = DBProviders.SQLServer;
        public string ConnectionString { get; set; }

        /// <summary>
        /// Splits ConnectionString on semicolons, dropping empty entries. Each entry is split on =,
        /// or on : when it has no =. Known keys, matched in any letter case, fill the fields for
        /// the current Provider, and every other entry is appended to ExtraInfo with its semicolon.
        /// For SQLServer, "Data Source=srv;Initial Catalog=db;User ID=u;Password=p;Encrypt=True"
        /// sets Server srv, Database db, User u and Password p, and appends "Encrypt=True;".
        /// ConnectionString must not be null.
        /// </summary>
        public void SeparateConnectionStringFields()
        {
            // password;masterkey, in any letter case, is rewritten into the key:value form that
            // the split below reads. The letter case of the values is kept.
            if (Provider == DBProviders.Firebird)
                this.ConnectionString = Regex.Replace(this.ConnectionString, "(password);(masterkey)", "$1:$2", RegexOptions.IgnoreCase);

            var split = this.ConnectionString.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            // The remote form is detected by datasource:remote or datasource=remote anywhere in the lowercased string.
            bool remoteInformix = Provider == DBProviders.Firebird && (ConnectionString.ToLower().IndexOf("datasource:remote") > -1 || ConnectionString.ToLower().IndexOf("datasource=remote") > -1);

            foreach (var csField in split)
            {
                var fieldSplit = csField.Split(new[] { '=' });
                // The : fallback is what lets the rewritten Firebird entry password:masterkey set
                // Password to masterkey.
                if (fieldSplit.Length == 1) fieldSplit = csField.Split(new[] { ':' });

                switch (this.Provider)
                {
                    case DBProviders.Firebird:
                        switch (fieldSplit[0].ToLower())
                        {
                            case "user": this.User = fieldSplit[1]; break;
                            case "password": this.Password = fieldSplit[1]; break;
                            case "database":
                                {
                                    // Remote form: the value is server:path, split at its first
                                    // colon. For example, "dbhost:C:\db.fdb" gives Server dbhost
                                    // and Database C:\db.fdb.
                                    if (remoteInformix)
                                    {
                                        this.Server = fieldSplit[1].Substring(0, fieldSplit[1].IndexOf(":"));
                                        this.Database = fieldSplit[1].Substring(fieldSplit[1].IndexOf(":") + 1, fieldSplit[1].Length - (fieldSplit[1].IndexOf(":") + 1));
                                    }
                                    else
                                    {
                                        // Local form: the whole value is the path and Server is
                                        // fixed to localhost, which CreateFirebirdString turns
                                        // back into the local form.
                                        this.Server = "localhost";
                                        this.Database = fieldSplit[1];
                                    }

                                    break;
                                }
                            // Entries that mention datasource are dropped rather than kept,
                            // because CreateFirebirdString writes its own DataSource entry.
                            default: this.ExtraInfo = ExtraInfo + (csField.ToLower().IndexOf("datasource") > -1 ? "" : csField + ";"); break;
                        }
                        break;

                    case DBProviders.SQLServer:
                        switch (fieldSplit[0].ToLower())
                        {
                            // Each pair of key names fills the same field, so when a string holds
                            // both names, the later entry wins.
                            case "user id": this.User = fieldSplit[1]; break;
                            case "password": this.Password = fieldSplit[1]; break;
                            case "database": this.Database = fieldSplit[1]; break;
                            case "initial catalog": this.Database = fieldSplit[1]; break;
                            case "server": this.Server = fieldSplit[1]; break;
                            case "data source": this.Server = fieldSplit[1]; break;
                            default: this.ExtraInfo = ExtraInfo + csField + ";"; break;
                        }
                        break;

                    case DBProviders.Informix:
                        switch (fieldSplit[0].ToLower())
                        {
                            case "user id": this.User = fieldSplit[1]; break;
                            case "password": this.Password = fieldSplit[1]; break;
                            case "database": this.Database = fieldSplit[1]; break;
                            case "host": this.Server = fieldSplit[1]; break;
                            default: this.ExtraInfo = ExtraInfo + csField + ";"; break;
                        }
                        break;

                    case DBProviders.Oracle:
                        switch (fieldSplit[0].ToLower())
                        {
                            case "user id": this.User = fieldSplit[1]; break;
                            case "password": this.Password = fieldSplit[1]; break;
                            // Data Source is stored as Database, not Server, and
                            // CreateOracleString writes it back as Data Source. Server is left
                            // unset.
                            case "data source": this.Database = fieldSplit[1]; break;
                            default: this.ExtraInfo = ExtraInfo + csField + ";"; break;
                        }
                        break;

                    // MySQL (MySqlConnector): server, database, user and password by either of their usual names.
                    case DBProviders.MySql:
                        switch (fieldSplit[0].ToLower())
                        {
                            case "uid": case "user id": case "user": this.User = fieldSplit[1]; break;
                            case "pwd": case "password": this.Password = fieldSplit[1]; break;
                            case "database": this.Database = fieldSplit[1]; break;
                            case "server": case "host": this.Server = fieldSplit[1]; break;
                            default: this.ExtraInfo = ExtraInfo + csField + ";"; break;
                        }
                        break;
                    // DB2 and every other provider without a case here are not parsed, so their
                    // fields keep whatever values they already had.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Rebuilds ConnectionString in DestProvider's format from the current fields. It leaves
        /// CryptConnectionString untouched, and a DestProvider with no case leaves ConnectionString
        /// unchanged.
        /// </summary>
        public void MountDestConnectionString()
        {
            switch (this.DestProvider)
            {
                case DBProviders.Firebird: this.ConnectionString = this.CreateFirebirdString(); break;
                case DBProviders.SQLServer: this.ConnectionString = this.CreateSqlServerString(); break;
                case DBProviders.Informix: this.ConnectionString = this.CreateInformixString(); break;
                case DBProviders.Oracle: this.ConnectionString = this.CreateOracleString(); break;
                case DBProviders.DB2: this.ConnectionString = this.CreateDB2String(); break;
                case DBProviders.MySql: this.ConnectionString = this.CreateMySqlString(); break;
            }
        }

        /// <summary>
        /// Rebuilds ConnectionString in Provider's format and always encrypts the result into
        /// CryptConnectionString with Cryptography.DefaultKey. A Provider with no case re-encrypts
        /// the existing string unchanged.
        /// </summary>
        public void MountConnectionString()
        {
            switch (Provider)
            {
                case DBProviders.Firebird: this.ConnectionString = this.CreateFirebirdString(); break;
                case DBProviders.SQLServer: this.ConnectionString = this.CreateSqlServerString(); break;
                case DBProviders.Informix: this.ConnectionString = this.CreateInformixString(); break;
                case DBProviders.Oracle: this.ConnectionString = this.CreateOracleString(); break;
                case DBProviders.DB2: this.ConnectionString = this.CreateDB2String(); break;
                case DBProviders.MySql: this.ConnectionString = this.CreateMySqlString(); break;
            }

            this.CryptConnectionString = Cryptography.Encrypt(Cryptography.DefaultKey, this.ConnectionString);
        }

        private string CreateSqlServerString()
        {
            // ExtraInfo is appended as it stands: separation leaves it ending in a semicolon, and
            // a null ExtraInfo formats as empty. For example, srv, db, u, p and "Encrypt=True;"
            // give "Password=p;Data Source=srv;Initial Catalog=db;User ID=u;Encrypt=True;".
            return String.Format("Password={0};Data Source={1};Initial Catalog={2};User ID={3};{4}", this.Password, this.Server, this.Database, this.User, this.ExtraInfo);
        }

        private string CreateFirebirdString()
        {
            if (Server.StartsWith("localhost") || Server.StartsWith("127.0.0.1"))
                return String.Format("Password={0};User={1};DataSource={2};DataBase={3};{4}", this.Password, this.User, this.Server, this.Database, this.ExtraInfo);
            else
                return String.Format("Password={0};User={1};DataSource=remote;DataBase={2}:{3};{4}", this.Password, this.User, this.Server, this.Database, this.ExtraInfo);
        }

        private string CreateMySqlString()
        {
            // Fields never separated (no Server): the stored string stays as it is (none: empty).
            if (string.IsNullOrEmpty(this.Server))
                return this.ConnectionString ?? string.Empty;
            // Uses the Uid and Pwd names, which the MySql case of SeparateConnectionStringFields
            // reads back.
            return String.Format("Server={0};Database={1};Uid={2};Pwd={3};{4}", this.Server, this.Database, this.User, this.Password, this.ExtraInfo);
        }

        private string CreateInformixString()
        {
            // Writes Host and Database, the keys the Informix case reads back, followed by
            // ExtraInfo.
            return String.Format("Password={0};User ID={1};Host={2};Database={3};{4}", this.Password, this.User, this.Server, this.Database, this.ExtraInfo);
        }

        private string CreateOracleString()
        {
            // Only Password, User ID and Data Source (taken from Database) are written; ExtraInfo
            // and Server are not part of the result.
            return String.Format("Password={0};User ID={1};Data Source={2}", this.Password, this.User, this.Database);
        }

        private string CreateDB2String()
        {
            // Server is added only when set. No ExtraInfo is written, and DB2 strings are never
            // parsed here, so these fields must be set directly.
            if (string.IsNullOrEmpty(this.Server))
                return String.Format("Password={0};UID={1};DATABASE={2}", this.Password, this.User, this.Database);
            else
                return String.Format("Password={0};UID={1};DATABASE={2};Server={3}", this.Password, this.User, this.Database, this.Server);
        }
    }
}
