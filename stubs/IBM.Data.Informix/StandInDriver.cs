// The part the IBM.Data.Informix and IBM.Data.DB2 driver stand-ins share (this file is compiled into both,
// DB2 with the constant DB2): plain ADO.NET parameters, and the connection that never opens and the commands
// that need an open one, over System.Data.Common, which only DB2 names its types on (Informix hands on to
// MySqlConnector). Each driver's file names its own types on these.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

#if DB2
namespace IBM.Data.DB2
#else
namespace IBM.Data.Informix
#endif
{
    internal static class StandIn
    {
#if DB2
        internal const string Server = "IBM DB2", Assembly = "IBM.Data.DB2";
#else
        internal const string Server = "IBM Informix", Assembly = "IBM.Data.Informix";
#endif
        internal const string NotOpen = "The " + Server + " connection is not open.";
    }

    public abstract class StandInConnection<TCommand> : DbConnection where TCommand : DbCommand, new()
    {
        private string _connectionString;

        protected StandInConnection() { }

        protected StandInConnection(string connectionString)
        {
            _connectionString = connectionString;
        }

        public override string ConnectionString
        {
            get { return _connectionString; }
            set { _connectionString = value; }
        }

        public override string Database { get { return string.Empty; } }
        public override string DataSource { get { return string.Empty; } }
        public override string ServerVersion { get { return string.Empty; } }
        public override ConnectionState State { get { return ConnectionState.Closed; } }

        public override void Open()
        {
            throw new InvalidOperationException(
                StandIn.Server + " client driver is not installed on this machine (stand-in " + StandIn.Assembly + "): cannot connect to the " + StandIn.Server + " server.");
        }

        public override void Close() { }

        public override void ChangeDatabase(string databaseName)
        {
            throw new InvalidOperationException(StandIn.NotOpen);
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            throw new InvalidOperationException(StandIn.NotOpen);
        }

        protected override DbCommand CreateDbCommand()
        {
            return new TCommand { Connection = this };
        }
    }

    public abstract class StandInTransaction : DbTransaction
    {
        private readonly DbConnection _connection;
        private readonly IsolationLevel _isolationLevel;

        internal StandInTransaction(DbConnection connection, IsolationLevel isolationLevel)
        {
            _connection = connection;
            _isolationLevel = isolationLevel;
        }

        public override IsolationLevel IsolationLevel { get { return _isolationLevel; } }
        protected override DbConnection DbConnection { get { return _connection; } }
        public override void Commit() { throw new InvalidOperationException(StandIn.NotOpen); }
        public override void Rollback() { throw new InvalidOperationException(StandIn.NotOpen); }
    }

    public abstract class StandInCommand<TConnection, TTransaction, TParameter, TParameterCollection> : DbCommand
        where TConnection : DbConnection where TTransaction : DbTransaction
        where TParameter : DbParameter, new() where TParameterCollection : DbParameterCollection, new()
    {
        private readonly TParameterCollection _parameters = new TParameterCollection();

        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; } = 30;
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        public new TConnection Connection { get; set; }
        public new TTransaction Transaction { get; set; }
        public new TParameterCollection Parameters { get { return _parameters; } }

        protected override DbConnection DbConnection
        {
            get { return Connection; }
            set { Connection = (TConnection)value; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return Transaction; }
            set { Transaction = (TTransaction)value; }
        }

        protected override DbParameterCollection DbParameterCollection { get { return _parameters; } }

        public override void Cancel() { }
        public override void Prepare() { EnsureOpen(); }
        public override int ExecuteNonQuery() { EnsureOpen(); return 0; }
        public override object ExecuteScalar() { EnsureOpen(); return null; }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { EnsureOpen(); return null; }
        protected override DbParameter CreateDbParameter() { return new TParameter(); }

        private void EnsureOpen()
        {
            if (Connection == null || Connection.State != ConnectionState.Open)
                throw new InvalidOperationException(StandIn.NotOpen);
        }
    }

    public abstract class StandInParameter : DbParameter
    {
        public override DbType DbType { get; set; } = DbType.String;
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; }
        public override int Size { get; set; }
        public override string SourceColumn { get; set; }
        public override bool SourceColumnNullMapping { get; set; }
        public override object Value { get; set; }
        public override void ResetDbType() { DbType = DbType.String; }
    }

    public abstract class StandInParameterCollection<TParameter> : DbParameterCollection where TParameter : DbParameter
    {
        private readonly List<TParameter> _items = new List<TParameter>();

        protected TParameter Added(TParameter parameter)
        {
            _items.Add(parameter);
            return parameter;
        }

        public override int Count { get { return _items.Count; } }
        public override object SyncRoot { get { return ((ICollection)_items).SyncRoot; } }
        public override int Add(object value) { _items.Add((TParameter)value); return _items.Count - 1; }
        public override void AddRange(Array values) { foreach (var v in values) Add(v); }
        public override void Clear() { _items.Clear(); }
        public override bool Contains(object value) { return _items.Contains(value as TParameter); }
        public override bool Contains(string value) { return IndexOf(value) >= 0; }
        public override void CopyTo(Array array, int index) { ((ICollection)_items).CopyTo(array, index); }
        public override IEnumerator GetEnumerator() { return _items.GetEnumerator(); }
        public override int IndexOf(object value) { return _items.IndexOf(value as TParameter); }
        public override int IndexOf(string parameterName) { return _items.FindIndex(p => p.ParameterName == parameterName); }
        public override void Insert(int index, object value) { _items.Insert(index, (TParameter)value); }
        public override void Remove(object value) { _items.Remove(value as TParameter); }
        public override void RemoveAt(int index) { _items.RemoveAt(index); }
        public override void RemoveAt(string parameterName) { RemoveAt(IndexOf(parameterName)); }
        protected override DbParameter GetParameter(int index) { return _items[index]; }
        protected override DbParameter GetParameter(string parameterName) { return _items[IndexOf(parameterName)]; }
        protected override void SetParameter(int index, DbParameter value) { _items[index] = (TParameter)value; }
        protected override void SetParameter(string parameterName, DbParameter value) { _items[IndexOf(parameterName)] = (TParameter)value; }
    }
}
