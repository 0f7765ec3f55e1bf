// Stand-in for the IBM.Data.DB2 ADO.NET driver (IBM DB2 client, not served and no such server here):
// the driver types the project names, built on System.Data.Common. Commands, parameters and
// adapters work as plain ADO.NET objects; opening a connection fails with a clear message.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace IBM.Data.DB2
{
    public sealed class DB2Connection : DbConnection
    {
        private string _connectionString;

        public DB2Connection() { }

        public DB2Connection(string connectionString)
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
                "IBM DB2 client driver is not installed on this machine (stand-in IBM.Data.DB2): cannot connect to the IBM DB2 server.");
        }

        public override void Close() { }

        public override void ChangeDatabase(string databaseName)
        {
            throw new InvalidOperationException("The IBM DB2 connection is not open.");
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            throw new InvalidOperationException("The IBM DB2 connection is not open.");
        }

        protected override DbCommand CreateDbCommand()
        {
            return new DB2Command { Connection = this };
        }
    }

    public sealed class DB2Transaction : DbTransaction
    {
        private readonly DB2Connection _connection;
        private readonly IsolationLevel _isolationLevel;

        internal DB2Transaction(DB2Connection connection, IsolationLevel isolationLevel)
        {
            _connection = connection;
            _isolationLevel = isolationLevel;
        }

        public override IsolationLevel IsolationLevel { get { return _isolationLevel; } }
        protected override DbConnection DbConnection { get { return _connection; } }
        public override void Commit() { throw new InvalidOperationException("The IBM DB2 connection is not open."); }
        public override void Rollback() { throw new InvalidOperationException("The IBM DB2 connection is not open."); }
    }

    public sealed class DB2Command : DbCommand
    {
        private readonly DB2ParameterCollection _parameters = new DB2ParameterCollection();

        public DB2Command() { }
        public DB2Command(string commandText) { CommandText = commandText; }
        public DB2Command(string commandText, DB2Connection connection) { CommandText = commandText; Connection = connection; }
        public DB2Command(string commandText, DB2Connection connection, DB2Transaction transaction)
            : this(commandText, connection) { Transaction = transaction; }

        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; } = 30;
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        public new DB2Connection Connection { get; set; }
        public new DB2Transaction Transaction { get; set; }
        public new DB2ParameterCollection Parameters { get { return _parameters; } }

        protected override DbConnection DbConnection
        {
            get { return Connection; }
            set { Connection = (DB2Connection)value; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return Transaction; }
            set { Transaction = (DB2Transaction)value; }
        }

        protected override DbParameterCollection DbParameterCollection { get { return _parameters; } }

        public override void Cancel() { }
        public override void Prepare() { EnsureOpen(); }
        public override int ExecuteNonQuery() { EnsureOpen(); return 0; }
        public override object ExecuteScalar() { EnsureOpen(); return null; }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { EnsureOpen(); return null; }
        protected override DbParameter CreateDbParameter() { return new DB2Parameter(); }

        private void EnsureOpen()
        {
            if (Connection == null || Connection.State != ConnectionState.Open)
                throw new InvalidOperationException("The IBM DB2 connection is not open.");
        }
    }

    public sealed class DB2Parameter : DbParameter
    {
        private DB2Type _type = DB2Type.VarChar;

        public DB2Parameter() { }

        public DB2Parameter(string parameterName, object value)
        {
            ParameterName = parameterName;
            Value = value;
        }

        public DB2Parameter(string parameterName, DB2Type type)
        {
            ParameterName = parameterName;
            DB2Type = type;
        }

        public DB2Type DB2Type
        {
            get { return _type; }
            set { _type = value; DbType = ToDbType(value); }
        }

        public override DbType DbType { get; set; } = DbType.String;
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; }
        public override int Size { get; set; }
        public override string SourceColumn { get; set; }
        public override bool SourceColumnNullMapping { get; set; }
        public override object Value { get; set; }
        public override void ResetDbType() { DbType = DbType.String; }

        private static DbType ToDbType(DB2Type type)
        {
            switch (type)
            {
                case DB2Type.Blob: return DbType.Binary;
                case DB2Type.Clob: return DbType.String;
                case DB2Type.Date: return DbType.Date;
                case DB2Type.Integer: return DbType.Int32;
                case DB2Type.Timestamp: return DbType.DateTime;
                case DB2Type.VarChar: return DbType.String;
                default: return DbType.String;
            }
        }
    }

    public sealed class DB2ParameterCollection : DbParameterCollection
    {
        private readonly List<DB2Parameter> _items = new List<DB2Parameter>();

        public DB2Parameter Add(string parameterName, DB2Type type)
        {
            var parameter = new DB2Parameter(parameterName, type);
            _items.Add(parameter);
            return parameter;
        }

        public DB2Parameter Add(string parameterName, DB2Type type, int size, string sourceColumn)
        {
            var parameter = new DB2Parameter(parameterName, type) { Size = size, SourceColumn = sourceColumn };
            _items.Add(parameter);
            return parameter;
        }

        public override int Count { get { return _items.Count; } }
        public override object SyncRoot { get { return ((ICollection)_items).SyncRoot; } }
        public override int Add(object value) { _items.Add((DB2Parameter)value); return _items.Count - 1; }
        public override void AddRange(Array values) { foreach (var v in values) Add(v); }
        public override void Clear() { _items.Clear(); }
        public override bool Contains(object value) { return _items.Contains(value as DB2Parameter); }
        public override bool Contains(string value) { return IndexOf(value) >= 0; }
        public override void CopyTo(Array array, int index) { ((ICollection)_items).CopyTo(array, index); }
        public override IEnumerator GetEnumerator() { return _items.GetEnumerator(); }
        public override int IndexOf(object value) { return _items.IndexOf(value as DB2Parameter); }
        public override int IndexOf(string parameterName) { return _items.FindIndex(p => p.ParameterName == parameterName); }
        public override void Insert(int index, object value) { _items.Insert(index, (DB2Parameter)value); }
        public override void Remove(object value) { _items.Remove(value as DB2Parameter); }
        public override void RemoveAt(int index) { _items.RemoveAt(index); }
        public override void RemoveAt(string parameterName) { RemoveAt(IndexOf(parameterName)); }
        protected override DbParameter GetParameter(int index) { return _items[index]; }
        protected override DbParameter GetParameter(string parameterName) { return _items[IndexOf(parameterName)]; }
        protected override void SetParameter(int index, DbParameter value) { _items[index] = (DB2Parameter)value; }
        protected override void SetParameter(string parameterName, DbParameter value) { _items[IndexOf(parameterName)] = (DB2Parameter)value; }
    }

    public sealed class DB2DataAdapter : DbDataAdapter
    {
        public DB2DataAdapter() { }
        public DB2DataAdapter(DB2Command selectCommand) { SelectCommand = selectCommand; }
    }

    public enum DB2Type
    {
        Blob, Clob, Date, Integer, Timestamp, VarChar
    }

}
