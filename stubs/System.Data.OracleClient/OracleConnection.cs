// Stand-in for System.Data.OracleClient.OracleConnection (.NET Framework): every call goes to an
// Oracle.ManagedDataAccess.Client.OracleConnection (ODP.NET Core) on the same connection string.
using System.Data;
using System.Data.Common;
using Odp = Oracle.ManagedDataAccess.Client;

namespace System.Data.OracleClient
{
    public sealed class OracleConnection : DbConnection
    {
        private readonly Odp.OracleConnection _inner;

        public OracleConnection() : this(null) { }

        public OracleConnection(string connectionString)
        {
            _inner = new Odp.OracleConnection(connectionString);
        }

        public override string ConnectionString
        {
            get { return _inner.ConnectionString; }
            set { _inner.ConnectionString = value; }
        }

        public override string Database => _inner.Database;
        public override string DataSource => _inner.DataSource;
        public override string ServerVersion => _inner.ServerVersion;
        public override ConnectionState State => _inner.State;

        public override void ChangeDatabase(string databaseName) => _inner.ChangeDatabase(databaseName);
        public override void Open() => _inner.Open();
        public override void Close() => _inner.Close();

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => _inner.BeginTransaction(isolationLevel);

        /// <summary>
        /// CreateCommand gives an Oracle.ManagedDataAccess OracleCommand, and BeginTransaction
        /// gives its transaction, not the System.Data.OracleClient types that the .NET Framework
        /// class returns, so casts to those types fail.
        /// </summary>
        protected override DbCommand CreateDbCommand() => _inner.CreateCommand();

        protected override void Dispose(bool disposing)
        {
            if (disposing) _inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
