// Stand-in for the IBM.Data.DB2 ADO.NET driver (IBM DB2 client, not served and no such server here):
// the driver types the project names, on the stand-in base of StandInDriver.cs. Commands, parameters and
// adapters work as plain ADO.NET objects; opening a connection fails with a clear message.
using System.Data;
using System.Data.Common;

namespace IBM.Data.DB2
{
    public sealed class DB2Connection : StandInConnection<DB2Command>
    {
        public DB2Connection() { }
        public DB2Connection(string connectionString) : base(connectionString) { }
    }

    public sealed class DB2Transaction : StandInTransaction
    {
        internal DB2Transaction(DB2Connection connection, IsolationLevel isolationLevel) : base(connection, isolationLevel) { }
    }

    public sealed class DB2Command : StandInCommand<DB2Connection, DB2Transaction, DB2Parameter, DB2ParameterCollection>
    {
        public DB2Command() { }
        public DB2Command(string commandText) { CommandText = commandText; }
        public DB2Command(string commandText, DB2Connection connection) { CommandText = commandText; Connection = connection; }
        public DB2Command(string commandText, DB2Connection connection, DB2Transaction transaction)
            : this(commandText, connection) { Transaction = transaction; }
    }

    public sealed class DB2Parameter : StandInParameter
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

    public sealed class DB2ParameterCollection : StandInParameterCollection<DB2Parameter>
    {
        public DB2Parameter Add(string parameterName, DB2Type type)
        {
            return Added(new DB2Parameter(parameterName, type));
        }

        public DB2Parameter Add(string parameterName, DB2Type type, int size, string sourceColumn)
        {
            return Added(new DB2Parameter(parameterName, type) { Size = size, SourceColumn = sourceColumn });
        }
    }

    public sealed class DB2DataAdapter : DbDataAdapter
    {
        public DB2DataAdapter() { }
        public DB2DataAdapter(DB2Command selectCommand) { SelectCommand = selectCommand; }
    }

    /// <summary>
    /// The library's DB2Type has many more members (BigInt, Char, Decimal, Double and others); only
    /// these six exist here, so the default branch of ToDbType is reached only by an undefined
    /// value cast to the enum.
    /// </summary>
    public enum DB2Type
    {
        Blob, Clob, Date, Integer, Timestamp, VarChar
    }

}
