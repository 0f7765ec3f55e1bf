// Stand-in for the IBM.Data.Informix ADO.NET driver (IBM Informix client, not served and no such server here):
// the driver types the project names, built on System.Data.Common. Commands, parameters and
// adapters work as plain ADO.NET objects; opening a connection fails with a clear message.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace IBM.Data.Informix
{
    public sealed class IfxConnection : DbConnection
    {
        private string _connectionString;

        public IfxConnection() { }

        public IfxConnection(string connectionString)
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
                "IBM Informix client driver is not installed on this machine (stand-in IBM.Data.Informix): cannot connect to the IBM Informix server.");
        }

        public override void Close() { }

        public override void ChangeDatabase(string databaseName)
        {
            throw new InvalidOperationException("The IBM Informix connection is not open.");
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            throw new InvalidOperationException("The IBM Informix connection is not open.");
        }

        protected override DbCommand CreateDbCommand()
        {
            return new IfxCommand { Connection = this };
        }
    }

    public sealed class IfxTransaction : DbTransaction
    {
        private readonly IfxConnection _connection;
        private readonly IsolationLevel _isolationLevel;

        internal IfxTransaction(IfxConnection connection, IsolationLevel isolationLevel)
        {
            _connection = connection;
            _isolationLevel = isolationLevel;
        }

        public override IsolationLevel IsolationLevel { get { return _isolationLevel; } }
        protected override DbConnection DbConnection { get { return _connection; } }
        public override void Commit() { throw new InvalidOperationException("The IBM Informix connection is not open."); }
        public override void Rollback() { throw new InvalidOperationException("The IBM Informix connection is not open."); }
    }

    public sealed class IfxCommand : DbCommand
    {
        private readonly IfxParameterCollection _parameters = new IfxParameterCollection();

        public IfxCommand() { }
        public IfxCommand(string commandText) { CommandText = commandText; }
        public IfxCommand(string commandText, IfxConnection connection) { CommandText = commandText; Connection = connection; }
        public IfxCommand(string commandText, IfxConnection connection, IfxTransaction transaction)
            : this(commandText, connection) { Transaction = transaction; }

        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; } = 30;
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        public new IfxConnection Connection { get; set; }
        public new IfxTransaction Transaction { get; set; }
        public new IfxParameterCollection Parameters { get { return _parameters; } }

        protected override DbConnection DbConnection
        {
            get { return Connection; }
            set { Connection = (IfxConnection)value; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return Transaction; }
            set { Transaction = (IfxTransaction)value; }
        }

        protected override DbParameterCollection DbParameterCollection { get { return _parameters; } }

        public override void Cancel() { }
        public override void Prepare() { EnsureOpen(); }
        public override int ExecuteNonQuery() { EnsureOpen(); return 0; }
        public override object ExecuteScalar() { EnsureOpen(); return null; }
        public new IfxDataReader ExecuteReader() { return (IfxDataReader)ExecuteDbDataReader(CommandBehavior.Default); }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { EnsureOpen(); return null; }
        protected override DbParameter CreateDbParameter() { return new IfxParameter(); }

        private void EnsureOpen()
        {
            if (Connection == null || Connection.State != ConnectionState.Open)
                throw new InvalidOperationException("The IBM Informix connection is not open.");
        }
    }

    /// <summary>Rows of an executed command; none exist here, as no connection can open.</summary>
    public abstract class IfxDataReader : DbDataReader
    {
        internal IfxDataReader() { }
    }

    public sealed class IfxParameter : DbParameter
    {
        private IfxType _type = IfxType.VarChar;

        public IfxParameter() { }

        public IfxParameter(string parameterName, object value)
        {
            ParameterName = parameterName;
            Value = value;
        }

        public IfxParameter(string parameterName, IfxType type)
        {
            ParameterName = parameterName;
            IfxType = type;
        }

        public IfxType IfxType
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

        private static DbType ToDbType(IfxType type)
        {
            switch (type)
            {
                case IfxType.BigInt: return DbType.Int64;
                case IfxType.Blob: return DbType.Binary;
                case IfxType.Char: return DbType.StringFixedLength;
                case IfxType.DateTime: return DbType.DateTime;
                case IfxType.Decimal: return DbType.Decimal;
                case IfxType.Integer: return DbType.Int32;
                case IfxType.LVarChar: return DbType.String;
                case IfxType.SmallInt: return DbType.Int16;
                case IfxType.VarChar: return DbType.String;
                default: return DbType.String;
            }
        }
    }

    public sealed class IfxParameterCollection : DbParameterCollection
    {
        private readonly List<IfxParameter> _items = new List<IfxParameter>();

        public IfxParameter Add(string parameterName, IfxType type)
        {
            var parameter = new IfxParameter(parameterName, type);
            _items.Add(parameter);
            return parameter;
        }

        public IfxParameter Add(string parameterName, IfxType type, int size, string sourceColumn)
        {
            var parameter = new IfxParameter(parameterName, type) { Size = size, SourceColumn = sourceColumn };
            _items.Add(parameter);
            return parameter;
        }

        public override int Count { get { return _items.Count; } }
        public override object SyncRoot { get { return ((ICollection)_items).SyncRoot; } }
        public override int Add(object value) { _items.Add((IfxParameter)value); return _items.Count - 1; }
        public override void AddRange(Array values) { foreach (var v in values) Add(v); }
        public override void Clear() { _items.Clear(); }
        public override bool Contains(object value) { return _items.Contains(value as IfxParameter); }
        public override bool Contains(string value) { return IndexOf(value) >= 0; }
        public override void CopyTo(Array array, int index) { ((ICollection)_items).CopyTo(array, index); }
        public override IEnumerator GetEnumerator() { return _items.GetEnumerator(); }
        public override int IndexOf(object value) { return _items.IndexOf(value as IfxParameter); }
        public override int IndexOf(string parameterName) { return _items.FindIndex(p => p.ParameterName == parameterName); }
        public override void Insert(int index, object value) { _items.Insert(index, (IfxParameter)value); }
        public override void Remove(object value) { _items.Remove(value as IfxParameter); }
        public override void RemoveAt(int index) { _items.RemoveAt(index); }
        public override void RemoveAt(string parameterName) { RemoveAt(IndexOf(parameterName)); }
        protected override DbParameter GetParameter(int index) { return _items[index]; }
        protected override DbParameter GetParameter(string parameterName) { return _items[IndexOf(parameterName)]; }
        protected override void SetParameter(int index, DbParameter value) { _items[index] = (IfxParameter)value; }
        protected override void SetParameter(string parameterName, DbParameter value) { _items[IndexOf(parameterName)] = (IfxParameter)value; }
    }

    public sealed class IfxDataAdapter : DbDataAdapter
    {
        public IfxDataAdapter() { }
        public IfxDataAdapter(IfxCommand selectCommand) { SelectCommand = selectCommand; }
    }

    public enum IfxType
    {
        BigInt, Blob, Char, DateTime, Decimal, Integer, LVarChar, SmallInt, VarChar
    }

    /// <summary>Informix DECIMAL value (up to 38 digits), held as a SqlDecimal.</summary>
    public struct IfxDecimal
    {
        private readonly System.Data.SqlTypes.SqlDecimal _value;

        private IfxDecimal(System.Data.SqlTypes.SqlDecimal value)
        {
            _value = value;
        }

        public static IfxDecimal Parse(string s)
        {
            return new IfxDecimal(System.Data.SqlTypes.SqlDecimal.Parse(s));
        }

        public override string ToString()
        {
            return _value.ToString();
        }
    }

}
