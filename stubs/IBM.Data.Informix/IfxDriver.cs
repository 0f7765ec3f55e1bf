// Stand-in for the IBM.Data.Informix ADO.NET driver (IBM Informix client, not served and no such server here):
// the driver types the project names, on the stand-in base of StandInDriver.cs. Commands, parameters and
// adapters work as plain ADO.NET objects; opening a connection fails with a clear message.
using System.Data;
using System.Data.Common;

namespace IBM.Data.Informix
{
    public sealed class IfxConnection : StandInConnection<IfxCommand>
    {
        public IfxConnection() { }
        public IfxConnection(string connectionString) : base(connectionString) { }
    }

    public sealed class IfxTransaction : StandInTransaction
    {
        internal IfxTransaction(IfxConnection connection, IsolationLevel isolationLevel) : base(connection, isolationLevel) { }
    }

    public sealed class IfxCommand : StandInCommand<IfxConnection, IfxTransaction, IfxParameter, IfxParameterCollection>
    {
        public IfxCommand() { }
        public IfxCommand(string commandText) { CommandText = commandText; }
        public IfxCommand(string commandText, IfxConnection connection) { CommandText = commandText; Connection = connection; }
        public IfxCommand(string commandText, IfxConnection connection, IfxTransaction transaction)
            : this(commandText, connection) { Transaction = transaction; }
        public new IfxDataReader ExecuteReader() { return (IfxDataReader)ExecuteDbDataReader(CommandBehavior.Default); }
    }

    /// <summary>Rows of an executed command; none exist here, as no connection can open.</summary>
    public abstract class IfxDataReader : DbDataReader
    {
        internal IfxDataReader() { }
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
