// Stand-in for Informix.Net.Core.IfxCommand, IfxParameter, IfxParameterCollection and IfxType (IBM Informix
// .NET Core provider): the command and its positional "?" parameters hand on to a MySqlConnector command.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using MySqlConnector;

namespace Informix.Net.Core
{
    public enum IfxType
    {
        BigInt, Blob, Char, DateTime, Decimal, Integer, LVarChar, SmallInt, VarChar
    }

    public sealed class IfxCommand : DbCommand
    {
        private readonly MySqlCommand _inner = new MySqlCommand();
        private IfxConnection _connection;

        public IfxCommand() { }

        public IfxCommand(string commandText, IfxConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public new IfxParameterCollection Parameters { get; } = new IfxParameterCollection();

        public override string CommandText { get => _inner.CommandText; set => _inner.CommandText = value; }
        public override int CommandTimeout { get => _inner.CommandTimeout; set => _inner.CommandTimeout = value; }
        public override CommandType CommandType { get => _inner.CommandType; set => _inner.CommandType = value; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get => _inner.UpdatedRowSource; set => _inner.UpdatedRowSource = value; }

        protected override DbConnection DbConnection
        {
            get => _connection;
            set { _connection = (IfxConnection)value; _inner.Connection = _connection?.Inner; }
        }

        protected override DbParameterCollection DbParameterCollection => Parameters;

        protected override DbTransaction DbTransaction
        {
            get => _inner.Transaction;
            set => _inner.Transaction = (MySqlTransaction)value;
        }

        public override void Cancel() => _inner.Cancel();
        /// <summary>
        /// Prepare does nothing here, whereas the IBM provider prepares the statement on the
        /// server.
        /// </summary>
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() => new IfxParameter();

        private void CopiarParametros()
        {
            // Informix binds "?" markers by position: each parameter goes over in order, unnamed.
            _inner.Parameters.Clear();
            // Only Value is copied, with null sent as SQL NULL. DbType, IfxType, Size and
            // Direction are dropped, so output parameters stay unset, unlike with the IBM
            // provider.
            foreach (IfxParameter parametro in Parameters)
                _inner.Parameters.Add(new MySqlParameter { Value = parametro.Value ?? DBNull.Value });
        }

        public override int ExecuteNonQuery() { CopiarParametros(); return _inner.ExecuteNonQuery(); }
        public override object ExecuteScalar() { CopiarParametros(); return _inner.ExecuteScalar(); }
        /// <summary>
        /// The reader given back is MySqlConnector's own, not an IfxDataReader as the IBM provider
        /// returns, so a cast of the result to IfxDataReader does not succeed.
        /// </summary>
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { CopiarParametros(); return _inner.ExecuteReader(behavior); }
    }

    public sealed class IfxParameter : DbParameter
    {
        public IfxType IfxType { get; set; }
        public override DbType DbType { get; set; }
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; } = true;
        public override string ParameterName { get; set; }
        public override string SourceColumn { get; set; }
        public override object Value { get; set; }
        public override bool SourceColumnNullMapping { get; set; }
        public override int Size { get; set; }
        public override void ResetDbType() => DbType = DbType.Object;
    }

    public sealed class IfxParameterCollection : DbParameterCollection
    {
        private readonly List<IfxParameter> _itens = new List<IfxParameter>();

        public IfxParameter Add(string parameterName, IfxType tipo)
        {
            var parametro = new IfxParameter { ParameterName = parameterName, IfxType = tipo };
            _itens.Add(parametro);
            return parametro;
        }

        public override int Count => _itens.Count;
        public override object SyncRoot => ((ICollection)_itens).SyncRoot;
        public override int Add(object value) { _itens.Add((IfxParameter)value); return _itens.Count - 1; }
        public override void AddRange(Array values) { foreach (var v in values) Add(v); }
        public override void Clear() => _itens.Clear();
        public override bool Contains(object value) => _itens.Contains(value as IfxParameter);
        public override bool Contains(string value) => IndexOf(value) >= 0;
        public override void CopyTo(Array array, int index) => ((ICollection)_itens).CopyTo(array, index);
        public override IEnumerator GetEnumerator() => _itens.GetEnumerator();
        public override int IndexOf(object value) => _itens.IndexOf(value as IfxParameter);
        public override int IndexOf(string parameterName) => _itens.FindIndex(p => p.ParameterName == parameterName);
        public override void Insert(int index, object value) => _itens.Insert(index, (IfxParameter)value);
        public override void Remove(object value) => _itens.Remove(value as IfxParameter);
        public override void RemoveAt(int index) => _itens.RemoveAt(index);
        public override void RemoveAt(string parameterName) => RemoveAt(IndexOf(parameterName));
        protected override DbParameter GetParameter(int index) => _itens[index];
        protected override DbParameter GetParameter(string parameterName) => _itens.First(p => p.ParameterName == parameterName);
        protected override void SetParameter(int index, DbParameter value) => _itens[index] = (IfxParameter)value;
        protected override void SetParameter(string parameterName, DbParameter value) => _itens[IndexOf(parameterName)] = (IfxParameter)value;
    }
}
