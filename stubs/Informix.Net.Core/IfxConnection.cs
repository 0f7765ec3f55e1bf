// Stand-in for Informix.Net.Core.IfxConnection (IBM Informix .NET Core provider): hands on to MySqlConnector.
using System.Data;
using System.Data.Common;
using MySqlConnector;

namespace Informix.Net.Core
{
    public sealed class IfxConnection : DbConnection
    {
        internal readonly MySqlConnection Inner;

        public IfxConnection() : this(string.Empty) { }

        public IfxConnection(string connectionString)
        {
            Inner = new MySqlConnection(connectionString);
        }

        public override string ConnectionString { get => Inner.ConnectionString; set => Inner.ConnectionString = value; }
        public override string Database => Inner.Database;
        public override string DataSource => Inner.DataSource;
        public override string ServerVersion => Inner.ServerVersion;
        public override ConnectionState State => Inner.State;
        public override void ChangeDatabase(string databaseName) => Inner.ChangeDatabase(databaseName);
        public override void Close() => Inner.Close();
        public override void Open() => Inner.Open();
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => Inner.BeginTransaction(isolationLevel);
        protected override DbCommand CreateDbCommand() => new IfxCommand(string.Empty, this);

        protected override void Dispose(bool disposing)
        {
            if (disposing) Inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
