// Stand-in for the IBM.Data.Informix ADO.NET driver (IBM Informix client, not served and no such server here):
// the driver types the project names hand every call on to MySqlConnector, as stubs/Informix.Net.Core does, so the
// Informix paths run against the MariaDB database their connection string names. Parameters (on the stand-in base
// of StandInDriver.cs) bind to the "?" markers by position, as Informix binds them. A command's definitions go
// over as MariaDB takes them: Informix column types as their MariaDB equivalents (IfxCommand.ToMariaDb).
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace IBM.Data.Informix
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
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => new IfxTransaction(this, Inner.BeginTransaction(isolationLevel));
        protected override DbCommand CreateDbCommand() => new IfxCommand(string.Empty, this);

        protected override void Dispose(bool disposing)
        {
            if (disposing) Inner.Dispose();
            base.Dispose(disposing);
        }
    }

    public sealed class IfxTransaction : DbTransaction
    {
        private readonly IfxConnection _connection;
        internal readonly MySqlTransaction Inner;

        internal IfxTransaction(IfxConnection connection, MySqlTransaction inner)
        {
            _connection = connection;
            Inner = inner;
        }

        public override IsolationLevel IsolationLevel => Inner.IsolationLevel;
        protected override DbConnection DbConnection => _connection;
        public override void Commit() => Inner.Commit();
        public override void Rollback() => Inner.Rollback();

        protected override void Dispose(bool disposing)
        {
            if (disposing) Inner.Dispose();
            base.Dispose(disposing);
        }
    }

    public sealed class IfxCommand : DbCommand
    {
        private readonly MySqlCommand _inner = new MySqlCommand();
        private IfxConnection _connection;
        private IfxTransaction _transaction;

        public IfxCommand() { }
        public IfxCommand(string commandText) { CommandText = commandText; }
        public IfxCommand(string commandText, IfxConnection connection) { CommandText = commandText; Connection = connection; }
        public IfxCommand(string commandText, IfxConnection connection, IfxTransaction transaction)
            : this(commandText, connection) { Transaction = transaction; }

        public new IfxConnection Connection
        {
            get => _connection;
            set { _connection = value; _inner.Connection = value?.Inner; }
        }

        public new IfxTransaction Transaction
        {
            get => _transaction;
            set { _transaction = value; _inner.Transaction = value?.Inner; }
        }

        public new IfxParameterCollection Parameters { get; } = new IfxParameterCollection();

        private string _commandText;

        /// <summary>
        /// The IBM driver sends the text to the server as written. This setter instead keeps the
        /// given text for the getter and hands MySqlConnector the form rewritten by ToMariaDb, so
        /// reading CommandText back still shows the Informix spelling.
        /// </summary>
        public override string CommandText { get => _commandText; set { _commandText = value; _inner.CommandText = ToMariaDb(value); } }
        public override int CommandTimeout { get => _inner.CommandTimeout; set => _inner.CommandTimeout = value; }
        public override CommandType CommandType { get => _inner.CommandType; set => _inner.CommandType = value; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get => _inner.UpdatedRowSource; set => _inner.UpdatedRowSource = value; }
        protected override DbConnection DbConnection { get => Connection; set => Connection = (IfxConnection)value; }
        protected override DbTransaction DbTransaction { get => Transaction; set => Transaction = (IfxTransaction)value; }
        protected override DbParameterCollection DbParameterCollection => Parameters;

        public override void Cancel() => _inner.Cancel();
        /// <summary>
        /// Prepare does nothing in this stub, whereas the IBM driver prepares the statement on the
        /// server. The text reaches MariaDB only when an Execute method runs.
        /// </summary>
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() => new IfxParameter();

        // What an Informix server takes in a definition and MariaDB spells otherwise, outside quoted text: a column type (a
        // name after "(", ",", ADD or MODIFY before it), a constraint's name written after the constraint, and the
        // constraint mode ENABLED and a sequence's NOORDER, which change nothing on Informix either.
        private static readonly Regex Unquoted = new Regex("[^']+|'(?:[^']|'')*'?");
        private static readonly Regex ColumnType = new Regex(@"(?<=(?:[(,]|\bADD|\bMODIFY)\s*\w+\s+)(?:SERIAL8|SERIAL|INT8|LVARCHAR\((\d+)\)|DATETIME\s+YEAR\s+TO\s+FRACTION\((\d)\)|DATETIME\s+YEAR\s+TO\s+SECOND|DATETIME\s+HOUR\s+TO\s+MINUTE|TEXT|BYTE|FLOAT)(?!\w)", RegexOptions.IgnoreCase);
        private static readonly Regex NamedAfter = new Regex(@"(?:CONSTRAINT\s+)?((?:UNIQUE|PRIMARY\s+KEY|FOREIGN\s+KEY)\s*\([^)]*\)(?:\s*REFERENCES\s+\w+\s*\([^)]*\))?(?:\s*ON\s+DELETE\s+CASCADE)?)\s*CONSTRAINT\s+(\w+)", RegexOptions.IgnoreCase);
        private static readonly Regex NoEffect = new Regex(@"(?<=NOT\s+NULL)\s+ENABLED(?!\w)|\s+NOORDER(?!\w)", RegexOptions.IgnoreCase);

        /// <summary>The command text as MariaDB takes it: each Informix column type as its MariaDB equivalent (a serial as an
        /// auto-increment key, an LVARCHAR longer than a utf8mb4 VARCHAR holds as LONGTEXT), a constraint named before it.</summary>
        private static string ToMariaDb(string text)
        {
            // Quoted literals, including an unterminated one at the end, pass through unchanged,
            // so a type name inside a string value stays as it is. In each unquoted run, column
            // types are replaced first, then constraint names are moved, then ENABLED and NOORDER
            // are dropped.
            return text == null ? null : Unquoted.Replace(text, part => part.Value[0] == '\'' ? part.Value
                : NoEffect.Replace(NamedAfter.Replace(ColumnType.Replace(part.Value, MariaDbType), "CONSTRAINT $2 $1"), string.Empty));
        }

        /// <summary>
        /// For "CREATE TABLE t (id SERIAL, note LVARCHAR(20000), at DATETIME YEAR TO FRACTION(3))"
        /// this gives "id INT AUTO_INCREMENT UNIQUE", then "note LONGTEXT" because 20000 is over
        /// 16383, then "at DATETIME(3)". An LVARCHAR(100) becomes VARCHAR(100), and FLOAT, the only
        /// name that reaches the default branch, becomes DOUBLE.
        /// </summary>
        private static string MariaDbType(Match m)
        {
            if (m.Groups[1].Success) return int.Parse(m.Groups[1].Value) > 16383 ? "LONGTEXT" : "VARCHAR(" + m.Groups[1].Value + ")";
            if (m.Groups[2].Success) return "DATETIME(" + m.Groups[2].Value + ")";
            switch (Regex.Replace(m.Value, @"\s+", " ").ToUpperInvariant())
            {
                case "SERIAL8": return "BIGINT AUTO_INCREMENT UNIQUE";
                case "SERIAL": return "INT AUTO_INCREMENT UNIQUE";
                case "INT8": return "BIGINT";
                case "DATETIME YEAR TO SECOND": return "DATETIME";
                case "DATETIME HOUR TO MINUTE": return "TIME";
                case "TEXT": return "LONGTEXT";
                case "BYTE": return "LONGBLOB";
                default: return "DOUBLE";
            }
        }

        private void CopyParameters()
        {
            // Informix binds "?" markers by position: each parameter goes over in order, unnamed.
            _inner.Parameters.Clear();
            // Only each parameter's Value goes over, with null sent as SQL NULL. ParameterName,
            // DbType, Size and Direction are not copied, so output parameters get nothing back,
            // unlike in the IBM driver.
            foreach (IfxParameter parameter in Parameters)
                _inner.Parameters.Add(new MySqlParameter { Value = parameter.Value ?? DBNull.Value });
        }

        public override int ExecuteNonQuery() { CopyParameters(); return _inner.ExecuteNonQuery(); }
        public override object ExecuteScalar() { CopyParameters(); return _inner.ExecuteScalar(); }
        public new IfxDataReader ExecuteReader() { return (IfxDataReader)ExecuteDbDataReader(CommandBehavior.Default); }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { CopyParameters(); return new IfxDataReader(_inner.ExecuteReader(behavior)); }
    }

    /// <summary>Rows of an executed command, read from the MySqlConnector reader underneath.</summary>
    public sealed class IfxDataReader : DbDataReader
    {
        private readonly DbDataReader _inner;

        internal IfxDataReader(DbDataReader inner)
        {
            _inner = inner;
        }

        public override int Depth => _inner.Depth;
        public override int FieldCount => _inner.FieldCount;
        public override bool HasRows => _inner.HasRows;
        public override bool IsClosed => _inner.IsClosed;
        public override int RecordsAffected => _inner.RecordsAffected;
        public override object this[int ordinal] => _inner[ordinal];
        public override object this[string name] => _inner[name];
        public override bool GetBoolean(int ordinal) => _inner.GetBoolean(ordinal);
        public override byte GetByte(int ordinal) => _inner.GetByte(ordinal);
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) => _inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
        public override char GetChar(int ordinal) => _inner.GetChar(ordinal);
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) => _inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
        public override string GetDataTypeName(int ordinal) => _inner.GetDataTypeName(ordinal);
        public override DateTime GetDateTime(int ordinal) => _inner.GetDateTime(ordinal);
        public override decimal GetDecimal(int ordinal) => _inner.GetDecimal(ordinal);
        public override double GetDouble(int ordinal) => _inner.GetDouble(ordinal);
        public override IEnumerator GetEnumerator() => new DbEnumerator(this);
        public override Type GetFieldType(int ordinal) => _inner.GetFieldType(ordinal);
        public override float GetFloat(int ordinal) => _inner.GetFloat(ordinal);
        public override Guid GetGuid(int ordinal) => _inner.GetGuid(ordinal);
        public override short GetInt16(int ordinal) => _inner.GetInt16(ordinal);
        public override int GetInt32(int ordinal) => _inner.GetInt32(ordinal);
        public override long GetInt64(int ordinal) => _inner.GetInt64(ordinal);
        public override string GetName(int ordinal) => _inner.GetName(ordinal);
        public override int GetOrdinal(string name) => _inner.GetOrdinal(name);
        public override DataTable GetSchemaTable() => _inner.GetSchemaTable();
        public override string GetString(int ordinal) => _inner.GetString(ordinal);
        public override object GetValue(int ordinal) => _inner.GetValue(ordinal);
        public override int GetValues(object[] values) => _inner.GetValues(values);
        public override bool IsDBNull(int ordinal) => _inner.IsDBNull(ordinal);
        public override bool NextResult() => _inner.NextResult();
        public override bool Read() => _inner.Read();
        public override void Close() => _inner.Close();

        protected override void Dispose(bool disposing)
        {
            if (disposing) _inner.Dispose();
            base.Dispose(disposing);
        }
    }

    public sealed class IfxParameter : StandInParameter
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

    public sealed class IfxParameterCollection : StandInParameterCollection<IfxParameter>
    {
        public IfxParameter Add(string parameterName, IfxType type)
        {
            return Added(new IfxParameter(parameterName, type));
        }

        public IfxParameter Add(string parameterName, IfxType type, int size, string sourceColumn)
        {
            return Added(new IfxParameter(parameterName, type) { Size = size, SourceColumn = sourceColumn });
        }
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
