/*
 * Runs SQL text or stored procedures on an ADO.NET connection and returns a DataSet, a reader, a
 * scalar or an affected-row count. The ExecuteDataSet, ExecuteReader, ExecuteScalar and
 * ExecuteNonQuery overloads forward, directly or through another overload, to one full method of
 * their kind. Each full method calls PrepareCommand, which validates input, opens a closed
 * connection, rewrites Informix text, and attaches the transaction and parameters.
 * PrepareCommand's keepOpenedConnection flag tells the caller whether it opened the connection
 * itself. Failures in the full methods are logged and rethrown as ExecuteCommandException by
 * HandleDatabaseException. Overloads without a connection use the static DefaultConnection, and
 * separate helpers build reusable prepared commands and INSERT text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Diagnostics;
using JalvaTec.Util;
using JalvaTec.eForms.Core;

namespace JalvaTec.Core.DAL
{
    public sealed class DataBaseHelper
    {
        #region Atributos

        private static char[] IfxBreakCommandChars = { ' ', ',', ';', ')', '\n', '\r' };
        /// <summary>
        /// Backing store for DefaultConnection: one static connection shared by every overload that
        /// takes no connection argument. If it is null, those calls fail at CreateCommand inside
        /// the full method's try, and the error comes back as ExecuteCommandException.
        /// </summary>
        private static IDbConnection _defaultConnection;

        #endregion Atributos

        #region Propriedades

        public static IDbConnection DefaultConnection
        {
            get { return DataBaseHelper._defaultConnection; }
            set { DataBaseHelper._defaultConnection = value; }
        }

        #endregion Propriedades

        #region ExecuteDataSet

        /// <summary>
        /// Runs plain SQL text on the given connection with no transaction, no parameters and the
        /// context's provider; timeout 0 means the connection's ConnectionTimeout is used.
        /// </summary>
        public static DataSet ExecuteDataSet(
            IDbConnection dbconnection,
            string commandText)
        {
            return ExecuteDataSet(
                dbconnection,
                null,
                CommandType.Text,
                commandText,
                null, null, 0);
        }

        /// <summary>
        /// Overloads without a connection run on DefaultConnection; those taking only a name run it
        /// as a stored procedure, and the others use the CommandType given.
        /// </summary>
        public static DataSet ExecuteDataSet(string storeProcedureName)
        {
            return ExecuteDataSet(DataBaseHelper._defaultConnection,
                              null,
                              CommandType.StoredProcedure,
                              storeProcedureName,
                              null, null, 0);
        }

        public static DataSet ExecuteDataSet(string storeProcedureName,
            DataBaseParameters parameters)
        {
            return ExecuteDataSet(DataBaseHelper._defaultConnection,
                              null,
                              CommandType.StoredProcedure,
                              storeProcedureName,
                              parameters, null, 0);
        }

        public static DataSet ExecuteDataSet(CommandType commandType,
            string commandText)
        {
            return ExecuteDataSet(DataBaseHelper._defaultConnection,
                                 null,
                                 commandType,
                                 commandText,
                                 null, null, 0);
        }

        /// <summary>
        /// From here on, the overloads take an explicit connection. All of them end in the
        /// seven-argument ExecuteDataSet with provider null and timeout 0 unless those are passed.
        /// </summary>
        public static DataSet ExecuteDataSet(IDbConnection dbconnection,
            string storeProcedureName,
            DataBaseParameters parameters)
        {
            return ExecuteDataSet(dbconnection,
                                  null,
                                  CommandType.StoredProcedure,
                                  storeProcedureName,
                                  parameters, null, 0);
        }

        public static DataSet ExecuteDataSet(IDbConnection dbconnection,
            CommandType commandType,
            string commandText)
        {
            return ExecuteDataSet(dbconnection,
                                 null,
                                 commandType,
                                 commandText,
                                 null, null, 0);
        }

        /// <summary>
        /// Transaction overloads attach the transaction to the command; PrepareCommand rejects a
        /// transaction whose Connection is null.
        /// </summary>
        public static DataSet ExecuteDataSet(IDbConnection dbconnection,
            IDbTransaction transaction,
            string storeProcedureName)
        {
            return ExecuteDataSet(dbconnection,
                                  transaction,
                                  CommandType.StoredProcedure,
                                  storeProcedureName,
                                  null, null, 0);
        }

        public static DataSet ExecuteDataSet(IDbConnection dbconnection,
            IDbTransaction transaction,
            string storeProcedureName,
            DataBaseParameters parameters)
        {
            return ExecuteDataSet(dbconnection,
                                  transaction,
                                  CommandType.StoredProcedure,
                                  storeProcedureName,
                                  parameters, null, 0);
        }

        public static DataSet ExecuteDataSet(IDbConnection dbconnection,
            IDbTransaction transaction,
            CommandType commandType,
            string commandText)
        {
            return ExecuteDataSet(dbconnection,
                                    transaction,
                                     commandType,
                                     commandText,
                                     null, null, 0);
        }

        /// <summary>
        /// A non-null provider supplies the data adapter in place of
        /// DatabaseContext.Instance.Provider.
        /// </summary>
        public static DataSet ExecuteDataSet(IDbConnection dbconnection,
            IDbTransaction transaction,
            CommandType commandType,
            string commandText,
            IProvider provider)
        {
            return ExecuteDataSet(dbconnection,
                                    transaction,
                                     commandType,
                                     commandText,
                                     null, provider, 0);
        }

        public static DataSet ExecuteDataSet(IDbConnection dbconnection,
            IDbTransaction transaction,
            CommandType commandType,
            string commandText,
            DataBaseParameters parameters)
        {
            return ExecuteDataSet(dbconnection,
                                    transaction,
                                     commandType,
                                     commandText,
                                     parameters, null, 0);
        }

        /// <summary>
        /// The only ExecuteDataSet overload, besides the full one, that takes a timeout; a value of
        /// 0 or less falls back to the connection timeout.
        /// </summary>
        public static DataSet ExecuteDataSet(IDbConnection dbconnection,
            IDbTransaction transaction,
            CommandType commandType,
            string commandText,
            DataBaseParameters parameters, int commandTimeout)
        {
            return ExecuteDataSet(dbconnection,
                                    transaction,
                                     commandType,
                                     commandText,
                                     parameters, null, commandTimeout);
        }

        public static DataSet ExecuteDataSet(IDbConnection dbconnection,
            IDbTransaction transaction,
            CommandType commandType,
            string commandText,
            DataBaseParameters parameters, IProvider provider)
        {
            return ExecuteDataSet(dbconnection,
                                    transaction,
                                     commandType,
                                     commandText,
                                     parameters, provider, 0);
        }

       /// <summary>
       /// Reads the command's rows one at a time instead of filling through the adapter. It copies
       /// the first two to four columns as text into a new single table with columns Content,
       /// MascaraID, EXTRADOCS and XML_DADOSADIC. The adapter only carries the SelectCommand here
       /// and reflects the provider choice. PrepareCommand is called outside any try, so an
       /// OpenConnectionException reaches the caller directly.
       /// </summary>
       public static DataSet ExecuteDataSetWithExtendedBuffer(IDbConnection dbconnection,
            IDbTransaction transaction,
            CommandType commandType,
            string commandText,
            DataBaseParameters parameters, IProvider provider, int commandTimeout)
        {
            
            bool keepOpenedConnection;
            DataSet dataSet = new DataSet();
            using (IDbCommand command = dbconnection.CreateCommand())
            {
                // A commandTimeout of 0 or less falls back to the connection's ConnectionTimeout;
                // e.g. 0 with a 15-second connection timeout gives 15.
                if(commandTimeout>0)
                    command.CommandTimeout = commandTimeout;
                else
                    command.CommandTimeout = dbconnection.ConnectionTimeout;
                // May open the connection; keepOpenedConnection is then false, and the connection
                // is closed after reading below.
                PrepareCommand(dbconnection, transaction, command, commandType, commandText, parameters, out keepOpenedConnection);
                IDbDataAdapter dataAdapter;
                if (provider == null)
                    dataAdapter = DatabaseContext.Instance.Provider.CreateDataAdapter();
                else
                    dataAdapter = provider.CreateDataAdapter();

                dataAdapter.SelectCommand = command;

                IDataReader reader = null;
                try
                {
                    // SequentialAccess means columns must be read in ascending ordinal order,
                    // which the steps below follow. The reader is closed once reading ends.
                    reader = dataAdapter.SelectCommand.ExecuteReader(CommandBehavior.SequentialAccess);
                    // The table and its columns are built by hand because Fill is not used;
                    // columns added by name alone are of type string.
                    dataSet.Tables.Add(new DataTable());
                    dataSet.Tables[0].Columns.Add("Content");
                    dataSet.Tables[0].Columns.Add("MascaraID");
                    dataSet.Tables[0].Columns.Add("EXTRADOCS");
                    dataSet.Tables[0].Columns.Add("XML_DADOSADIC");
                    // Each value is read as at most 200000 characters starting at character offset
                    // 0, so a longer value keeps only its first 200000 characters.
                    int bufSize = 200000;
                    int bufSizePlus = 200000;
                    long startIdx = 0;
                    while (reader.Read())
                    {
                        // A fresh zero-filled buffer for each value: the unused tail stays '\0'
                        // and Replace strips it, so a 5-character value yields a 5-character
                        // string, not 200000 characters.
                        char[] buffer = new char[bufSizePlus];
                        reader.GetChars(0, startIdx, buffer, 0, bufSize);
                        string resultCol1 = new String(buffer).Replace("\0", "");

                        buffer = new char[bufSizePlus];
                        reader.GetChars(1, startIdx, buffer, 0, bufSize);
                        string resultCol2 = new String(buffer).Replace("\0", "");

                        buffer = new char[bufSizePlus];
                        string resultCol3 = null;
                        // The third value is read only when the result has at least three columns,
                        // and the fourth only when it has exactly four; otherwise null is stored.
                        // E.g. a two-column result gives rows with null EXTRADOCS and
                        // XML_DADOSADIC, and a five-column result fills EXTRADOCS but not
                        // XML_DADOSADIC.
                        if (reader.FieldCount >= 3)
                        {
                            reader.GetChars(2, startIdx, buffer, 0, bufSize);
                            resultCol3 = new String(buffer).Replace("\0", "");
                        }
                        string resultCol4 = null;
                        if (reader.FieldCount == 4)
                        {
                            buffer = new char[bufSizePlus];
                            reader.GetChars(3, startIdx, buffer, 0, bufSize);
                            resultCol4 = new String(buffer).Replace("\0", "");
                        }


                        // Values line up with the four table columns by position.
                        dataSet.Tables[0].Rows.Add(new object[] { resultCol1, resultCol2, resultCol3, resultCol4 });
                    }
                }
                catch (Exception)
                { }
                finally
                {
                    if (reader != null)
                        reader.Close();
                }


                // Closed only when PrepareCommand opened it, so a connection the caller already
                // had open, for instance one carrying a transaction, stays open.
                if (!keepOpenedConnection)
                {
                    dbconnection.Close();
                }

                // IDbDataAdapter does not itself extend IDisposable, so disposal goes through a
                // runtime type check.
                IDisposable dataAdapterDispose = dataAdapter as IDisposable;
                if (dataAdapterDispose != null)
                {
                    dataAdapterDispose.Dispose();
                }

                return dataSet;
            }
        }

       

       /// <summary>
       /// Full path for every ExecuteDataSet overload: sets the timeout, prepares the command,
       /// fills a new DataSet through a provider adapter, and closes the connection when this call
       /// opened it. Any exception, including an OpenConnectionException raised while opening, is
       /// rewrapped by HandleDatabaseException.
       /// </summary>
       public static DataSet ExecuteDataSet(IDbConnection dbconnection,
            IDbTransaction transaction,
            CommandType commandType,
            string commandText,
            DataBaseParameters parameters, IProvider provider, int commandTimeout)
        {
            // Declared outside the try so the catch can pass the command, or null if CreateCommand
            // failed, into the exception.
            IDbCommand command = null;
            DataSet dataSet = null;

            try
            {
                bool keepOpenedConnection;
                using (command = dbconnection.CreateCommand())
                {
                    command.CommandTimeout = commandTimeout > 0 ? commandTimeout : dbconnection.ConnectionTimeout;

                    PrepareCommand(dbconnection, transaction, command, commandType, commandText, parameters, out keepOpenedConnection);

                    // A null provider falls back to DatabaseContext.Instance.Provider for the
                    // adapter.
                    IDbDataAdapter dataAdapter = provider == null ? DatabaseContext.Instance.Provider.CreateDataAdapter() : provider.CreateDataAdapter();
                    dataAdapter.SelectCommand = command;
                    dataSet = new DataSet();
                    // Fill adds one table per result set, named Table, Table1 and so on.
                    dataAdapter.Fill(dataSet);
                    if (!keepOpenedConnection)
                    {
                        dbconnection.Close();
                    }

                    IDisposable dataAdapterDispose = dataAdapter as IDisposable;
                    if (dataAdapterDispose != null)
                    {
                        dataAdapterDispose.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                HandleDatabaseException(commandText, command, ex);
            }

            return dataSet;
        }

        #endregion ExecuteDataSet

        #region ExecuteReader

        /// <summary>
        /// Reader overloads without a connection use DefaultConnection; a name argument means a
        /// stored procedure, and otherwise the CommandType given applies.
        /// </summary>
        public static IDataReader ExecuteReader(string storeProcedureName)
        {
            return ExecuteReader(DataBaseHelper._defaultConnection,
                                 null,
                                 CommandType.StoredProcedure,
                                 storeProcedureName,
                                 null);
        }

        public static IDataReader ExecuteReader(string storeProcedureName,
            DataBaseParameters parameters)
        {
            return ExecuteReader(DataBaseHelper._defaultConnection,
                                 null,
                                 CommandType.StoredProcedure,
                                 storeProcedureName,
                                 parameters);
        }

        public static IDataReader ExecuteReader(CommandType commandType,
            string commandText)
        {
            return ExecuteReader(DataBaseHelper._defaultConnection,
                                 null,
                                 commandType,
                                 commandText,
                                 null);
        }

        public static IDataReader ExecuteReader(IDbConnection dbconnection,
            string storeProcedureName)
        {
            return ExecuteReader(dbconnection,
                                 null,
                                 CommandType.StoredProcedure,
                                 storeProcedureName,
                                 null);
        }

        public static IDataReader ExecuteReader(IDbConnection dbconnection,
            string storeProcedureName,
            DataBaseParameters parameters)
        {
            return ExecuteReader(dbconnection,
                                 null,
                                 CommandType.StoredProcedure,
                                 storeProcedureName,
                                 parameters);
        }

        public static IDataReader ExecuteReader(IDbConnection dbconnection,
            CommandType commandType,
            string commandText)
        {
            return ExecuteReader(dbconnection,
                                 null,
                                 commandType,
                                 commandText,
                                 null);
        }

        /// <summary>
        /// Transaction overloads run the reader inside the caller's transaction; no overload sets a
        /// command timeout.
        /// </summary>
        public static IDataReader ExecuteReader(IDbConnection dbconnection,
            IDbTransaction transaction,
            string storeProcedureName)
        {
            return ExecuteReader(dbconnection,
                                 transaction,
                                 CommandType.StoredProcedure,
                                 storeProcedureName,
                                 null);
        }

        public static IDataReader ExecuteReader(IDbConnection dbconnection,
            IDbTransaction transaction,
            string storeProcedureName,
            DataBaseParameters parameters)
        {
            return ExecuteReader(dbconnection,
                                 transaction,
                                 CommandType.StoredProcedure,
                                 storeProcedureName,
                                 parameters);
        }

        public static IDataReader ExecuteReader(IDbConnection dbconnection,
            IDbTransaction transaction,
            CommandType commandType,
            string commandText)
        {
            return ExecuteReader(dbconnection,
                                 transaction,
                                 commandType,
                                 commandText,
                                 null);
        }

        /// <summary>
        /// Public entry with the same five parameters as the private full ExecuteReader, to which
        /// it forwards unchanged.
        /// </summary>
        public static IDataReader ExecuteReader1(IDbConnection dbconnection,
            IDbTransaction transaction,
            CommandType commandType,
            string commandText,
            DataBaseParameters parameters)
        {
            return ExecuteReader(dbconnection,
                                 transaction,
                                 commandType,
                                 commandText,
                                 parameters);
        }

        /// <summary>
        /// No CommandTimeout is set here, so the provider's default for the command applies. When
        /// PrepareCommand opened the connection, CommandBehavior.CloseConnection makes closing the
        /// returned reader close that connection too. Otherwise the caller's connection is left as
        /// it was.
        /// </summary>
        private static IDataReader ExecuteReader(IDbConnection dbconnection,
            IDbTransaction transaction,
            CommandType commandType,
            string commandText,
            DataBaseParameters parameters)
        {
            IDbCommand command = null;
            IDataReader result = null;

            try
            {
                bool keepOpenedConnection = true;
                using (command = dbconnection.CreateCommand())
                {
                    PrepareCommand(dbconnection, transaction, command, commandType, commandText, parameters, out keepOpenedConnection);
                    result = keepOpenedConnection ? command.ExecuteReader() : command.ExecuteReader(CommandBehavior.CloseConnection);
                }
            }
            catch (Exception ex)
            {
                HandleDatabaseException(commandText, command, ex);
            }

            return result;
        }

        #endregion ExecuteReader

        #region ExecuteScalar

        /// <summary>
        /// Scalar overloads without a connection use DefaultConnection, and a name argument means a
        /// stored procedure. All of them reach the six-argument ExecuteScalar with timeout 0,
        /// except the overload that takes commandTimeout.
        /// </summary>
        public static object ExecuteScalar(string storeProcedureName)
        {
            return ExecuteScalar(DataBaseHelper._defaultConnection,
                                 null,
                                 CommandType.StoredProcedure,
                                 storeProcedureName,
                                 null);
        }

        public static object ExecuteScalar(string storeProcedureName,
            DataBaseParameters parameters)
        {
            return ExecuteScalar(DataBaseHelper._defaultConnection,
                                 null,
                                 CommandType.StoredProcedure,
                                 storeProcedureName,
                                 parameters);
        }

        public static object ExecuteScalar(CommandType commandType,
            string commandText)
        {
            return ExecuteScalar(DataBaseHelper._defaultConnection,
                                 null,
                                 commandType,
                                 commandText,
                                 null);
        }

        public static object ExecuteScalar(IDbConnection dbconnection,
            string storeProcedureName)
        {
            return ExecuteScalar(dbconnection,
                                 null,
                                 CommandType.StoredProcedure,
                                 storeProcedureName,
                                 null);
        }

        public static object ExecuteScalar(IDbConnection dbconnection,
            string storeProcedureName,
            DataBaseParameters parameters)
        {
            return ExecuteScalar(dbconnection,
                                 null,
                                 CommandType.StoredProcedure,
                                 storeProcedureName,
                                 parameters);
        }

        public static object ExecuteScalar(IDbConnection dbconnection,
            CommandType commandType,
            string commandText)
        {
            return ExecuteScalar(dbconnection,
                                 null,
                                 commandType,
                                 commandText,
                                 null);
        }


        /// <summary>
        /// Runs without a transaction or parameters, but passes its own timeout straight to the
        /// full method.
        /// </summary>
        public static object ExecuteScalar(IDbConnection dbconnection,
            CommandType commandType,
            string commandText, int commandTimeout)
        {
            return ExecuteScalar(dbconnection,
                                 null,
                                 commandType,
                                 commandText,
                                 null, commandTimeout);
        }


        public static object ExecuteScalar(IDbConnection dbconnection,
            IDbTransaction transaction,
            string storeProcedureName)
        {
            return ExecuteScalar(dbconnection,
                                 transaction,
                                 CommandType.StoredProcedure,
                                 storeProcedureName,
                                 null);
        }

        public static object ExecuteScalar(IDbConnection dbconnection,
            IDbTransaction transaction,
            string storeProcedureName,
            DataBaseParameters parameters)
        {
            return ExecuteScalar(dbconnection,
                                 transaction,
                                 CommandType.StoredProcedure,
                                 storeProcedureName,
                                 parameters);
        }

        public static object ExecuteScalar(IDbConnection dbconnection,
            IDbTransaction transaction,
            CommandType commandType,
            string commandText)
        {
            return ExecuteScalar(dbconnection,
                                 transaction,
                                 commandType,
                                 commandText,
                                 null);
        }

        public static object ExecuteScalar(IDbConnection dbconnection,
            IDbTransaction transaction,
            CommandType commandType,
            string commandText,
            DataBaseParameters parameters)
        {
            return ExecuteScalar(dbconnection, transaction, commandType, commandText, parameters, 0);
        }

        /// <summary>
        /// Returns the first column of the first row, or null when there are no rows, as
        /// IDbCommand.ExecuteScalar does; a database NULL comes back as DBNull.Value. The timeout
        /// rule matches ExecuteDataSet, where 0 or less means ConnectionTimeout.
        /// </summary>
        public static object ExecuteScalar(IDbConnection dbconnection,
            IDbTransaction transaction,
            CommandType commandType,
            string commandText,
            DataBaseParameters parameters, int commandTimeout)
        {
            IDbCommand command = null;
            object result = null;

            try
            {
                bool keepOpenedConnection = true;

                using (command = dbconnection.CreateCommand())
                {
                    command.CommandTimeout= commandTimeout > 0 ? commandTimeout : dbconnection.ConnectionTimeout;
                    PrepareCommand(dbconnection, transaction, command, commandType, commandText, parameters, out keepOpenedConnection);

                   result = command.ExecuteScalar();
                }
            }
            catch (Exception ex)
            {
                HandleDatabaseException(commandText, command, ex);
            }

            return result;
        }

        #endregion ExecuteScalar

        #region ExecutePrepared

        public static IDbCommand PreparaCommand(IDbConnection conn, IDbTransaction tran, string cmd)
        {
            if (conn is IBM.Data.Informix.IfxConnection)
                cmd = PrepareInformixCommand(conn, tran, CommandType.Text, cmd);

            IDbCommand command = conn.CreateCommand();
            command.CommandText = cmd;
            command.Transaction = tran;
            command.Prepare();
            return command;
        }

        /// <summary>
        /// Clears and rebinds the parameters on every call, so one prepared command can run many
        /// times with a new DataBaseParameters each time; returns the affected-row count.
        /// </summary>
        public static int ExecutePrepared(IDbCommand command, DataBaseParameters parameters)
        {
            command.Parameters.Clear();

            foreach (IDataParameter parameter in parameters)
                command.Parameters.Add(parameter);

            return command.ExecuteNonQuery();
        }

        public static long ExecutePreparedReturnId(IDbCommand command, DataBaseParameters parameters)
        {
            command.Parameters.Clear();

            foreach (IDataParameter parameter in parameters)
                command.Parameters.Add(parameter);

            int result = command.ExecuteNonQuery();

            if (result > 0)
            {
                // Replaces CommandText on the same command while the insert's parameters stay
                // attached, so after a nonzero result the command holds this query instead of the
                // prepared statement.
                command.CommandText = "SELECT @@IDENTITY";
                object value = command.ExecuteScalar();

                if (value != System.DBNull.Value)
                    return Convert.ToInt64(value);
            }

            return 0;
        }

        #endregion ExecutePrepared

        #region ExecuteNonQuery

        /// <summary>
        /// Every ExecuteNonQuery overload reaches the seven-argument one, with no transaction or
        /// parameters unless given, and with returnIdentity false and timeout 0 unless given.
        /// Overloads without a connection use DefaultConnection, and a name argument means a stored
        /// procedure.
        /// </summary>
        public static int ExecuteNonQuery(IDbConnection dbconnection, string commandText)
        {
            return ExecuteNonQuery(dbconnection, null, CommandType.Text, commandText, null, false, 0);
        }

        public static int ExecuteNonQuery(string storeProcedureName)
        {
            return ExecuteNonQuery(DataBaseHelper._defaultConnection,
                                  null,
                                  CommandType.StoredProcedure,
                                  storeProcedureName,
                                  null, false, 0);
        }

        public static int ExecuteNonQuery(string storeProcedureName,
            DataBaseParameters parameters)
        {
            return ExecuteNonQuery(DataBaseHelper._defaultConnection,
                                  null,
                                  CommandType.StoredProcedure,
                                  storeProcedureName,
                                  parameters, false, 0);
        }

        public static int ExecuteNonQuery(CommandType commandType,
            string commandText)
        {
            return ExecuteNonQuery(DataBaseHelper._defaultConnection,
                                  null,
                                  commandType,
                                  commandText,
                                  null, false, 0);
        }

        /// <summary>
        /// Overloads taking returnIdentity go through the six-argument version, which adds timeout
        /// 0.
        /// </summary>
        public static int ExecuteNonQuery(CommandType commandType,
            string commandText, bool returnItentity)
        {
            return ExecuteNonQuery(DataBaseHelper._defaultConnection,
                                   null,
                                   commandType,
                                   commandText,
                                   null, returnItentity);
        }

        public static int ExecuteNonQuery(IDbConnection dbconnection,
            string storeProcedureName,
            DataBaseParameters parameters)
        {
            return ExecuteNonQuery(dbconnection,
                                  null,
                                  CommandType.StoredProcedure,
                                  storeProcedureName,
                                  parameters, false, 0);
        }

        public static int ExecuteNonQuery(IDbConnection dbconnection,
            CommandType commandType,
            string commandText)
        {
            return ExecuteNonQuery(dbconnection,
                                  null,
                                  commandType,
                                  commandText,
                                  null, false, 0);
        }

        public static int ExecuteNonQuery(IDbConnection dbconnection,
            CommandType commandType,
            string commandText, bool returnIdentity)
        {
            return ExecuteNonQuery(dbconnection,
                                  null,
                                  commandType,
                                  commandText,
                                  null, returnIdentity);
        }

        public static int ExecuteNonQuery(IDbConnection dbconnection,
            IDbTransaction transaction,
            string storeProcedureName)
        {
            return ExecuteNonQuery(dbconnection,
                                  transaction,
                                  CommandType.StoredProcedure,
                                  storeProcedureName,
                                  null, false, 0);
        }

        public static int ExecuteNonQuery(IDbConnection dbconnection,
            IDbTransaction transaction,
            string storeProcedureName,
            DataBaseParameters parameters)
        {
            return ExecuteNonQuery(dbconnection,
                                  transaction,
                                  CommandType.StoredProcedure,
                                  storeProcedureName,
                                  parameters, false, 0);
        }

        public static int ExecuteNonQuery(IDbConnection dbconnection,
            IDbTransaction transaction,
            CommandType commandType,
            string commandText)
        {
            return ExecuteNonQuery(dbconnection,
                                  transaction,
                                  commandType,
                                  commandText,
                                  null, false, 0);
        }

        /// <summary>
        /// The only overload, besides the full one, that takes a timeout; it passes no parameters
        /// and returnIdentity false.
        /// </summary>
        public static int ExecuteNonQuery(IDbConnection dbconnection,
            IDbTransaction transaction,
            CommandType commandType,
            string commandText,
            int commandTimeout)
        {
            return ExecuteNonQuery(dbconnection,
                                  transaction,
                                  commandType,
                                  commandText,
                                  null, false, commandTimeout);
        }

        public static int ExecuteNonQuery(IDbConnection dbconnection,
            IDbTransaction transaction,
            CommandType commandType,
            string commandText, bool returnIdentity)
        {
            return ExecuteNonQuery(dbconnection,
                                  transaction,
                                  commandType,
                                  commandText,
                                  null, returnIdentity);
        }

        public static int ExecuteNonQuery(IDbConnection dbconnection,
            IDbTransaction transaction,
            CommandType commandType,
            string commandText,
            DataBaseParameters parameters)
        {
            return ExecuteNonQuery(dbconnection, transaction, commandType, commandText, parameters, false, 0);
        }

        public static int ExecuteNonQuery(IDbConnection dbconnection,
            IDbTransaction transaction,
            CommandType commandType,
            string commandText,
            DataBaseParameters parameters,
            bool returnIdentity)
        {
            return ExecuteNonQuery(dbconnection, transaction, commandType, commandText, parameters, returnIdentity, 0);
        }


        public static int ExecuteNonQuery(IDbConnection dbconnection,
            IDbTransaction transaction,
            CommandType commandType,
            string commandText,
            DataBaseParameters parameters,
            bool returnIdentity, int commandTimeout)
        {
            IDbCommand command = null;
            int result = 0;

            try
            {
                bool keepOpenedConnection = true;

                using (command = dbconnection.CreateCommand())
                {
                    command.CommandTimeout = commandTimeout > 0 ? commandTimeout : dbconnection.ConnectionTimeout;

                    PrepareCommand(dbconnection, transaction, command, commandType, commandText, parameters, out keepOpenedConnection);
                    result = command.ExecuteNonQuery();


                    if (returnIdentity)
                    {
                        command.CommandText = "SELECT @@IDENTITY";
                        // The identity must parse as an int: a NULL identity turns into empty text
                        // and an identity above int.MaxValue overflows. Either failure raises an
                        // exception that HandleDatabaseException rewraps.
                        result = int.Parse(command.ExecuteScalar().ToString());
                    }
                }

            }
            catch (Exception ex)
            {
                HandleDatabaseException(commandText, command, ex);
            }

            return result;
        }

        #endregion ExecuteNonQuery

        #region PrepareCommand

        /// <summary>
        /// Shared setup for the execute methods. It checks the text, then the connection, opens the
        /// connection if it is closed, rewrites Informix text, attaches the transaction and adds
        /// each parameter to command.Parameters. keepOpenedConnection is false only when this call
        /// opened the connection, which tells the caller to close it afterwards.
        /// </summary>
        public static void PrepareCommand(
             IDbConnection dbconnection,
             IDbTransaction transaction,
             IDbCommand command,
             CommandType commandType,
             string commandText,
             DataBaseParameters parameters,
             out bool keepOpenedConnection
             )
        {
            // Null and empty text are both rejected, and this check runs before the connection is
            // looked at.
            if (string.IsNullOrEmpty(commandText))
            {
                throw new ArgumentNullException("commandText");
            }

            if (dbconnection == null)
            {
                throw new ArgumentNullException("dbconnection");
            }

            // Any state other than Closed counts as open and is left as it is.
            if (dbconnection.State == ConnectionState.Closed)
            {
                keepOpenedConnection = false;
                OpenDataBase(dbconnection);
            }
            else
            {
                keepOpenedConnection = true;
            }

            command.CommandType = commandType;
            // The Informix rewrite comes after opening because it may execute a SET statement on
            // the same connection.
            if (dbconnection is IBM.Data.Informix.IfxConnection)
                commandText = PrepareInformixCommand(dbconnection, transaction, commandType, commandText);
            command.CommandText = commandText;

            if (transaction != null)
            {
                // A null Connection on the transaction is taken to mean the transaction has
                // already been committed or rolled back.
                if (transaction.Connection == null) throw new ArgumentException("The transaction was rollbacked or commited, please provide an open transaction.", "transaction");
                command.Transaction = transaction;
            }

            if (parameters != null)
            {
                foreach (IDataParameter commandParameter in parameters)
                {
                    command.Parameters.Add(commandParameter);
                }
            }
        }

        public static string PrepareInformixCommand(IDbConnection dbconnection, IDbTransaction transaction, CommandType commandType, string commandText)
        {
            // concatena o string de comando removendo as aspas duplas
            commandText = commandText.Replace("\"", "");

            // Each pass rewrites the first remaining @, so the loop ends once none is left; every
            // @ in the text is treated as the start of a parameter name.
            for (int pos = commandText.IndexOf("@"); pos > -1; pos = commandText.IndexOf("@"))
            {
                // The name ends at the first break character after the @, or at the end of the
                // text; e.g. in 'A = @a)' the ')' ends '@a'.
                int endParamPos = commandText.IndexOfAny(IfxBreakCommandChars, pos);
                if (endParamPos == -1)
                    endParamPos = commandText.Length;

                string param = commandText.Substring(pos, endParamPos - pos);
                // Inserting ? first shifts the name one place right, so the removal starts at pos
                // + 1. E.g. '@a' at position 4 becomes '?@a', and 2 characters are removed
                // starting at 5.
                commandText = commandText.Insert(pos, "?");
                commandText = commandText.Remove(pos + 1, param.Length);
            }

            // adiciona tag para evitar lock em R/W simultaneos
            if (commandType == CommandType.Text)
            {
                // SELECT text gets dirty-read isolation, and other text gets lock-wait mode. Text
                // that already starts with 'set' gets nothing, which ends the chain, because the
                // injected statement passes back through PrepareCommand and this method.
                if (commandText.Trim().ToLower().StartsWith("select"))
                    ExecuteNonQuery(dbconnection, transaction, CommandType.Text, "SET ISOLATION TO DIRTY READ;");
                else if (!commandText.ToLower().StartsWith("set"))
                    ExecuteNonQuery(dbconnection, transaction, CommandType.Text, "set lock mode to wait;");
            }

            return commandText;
        }

        #region HELPER METHODs

        /// <summary>
        /// Writes the failure to the event log and rethrows it as OpenConnectionException with the
        /// original error as the inner exception. In the full ExecuteDataSet, ExecuteReader,
        /// ExecuteScalar and ExecuteNonQuery methods, this exception arrives inside their try and
        /// is wrapped again as ExecuteCommandException.
        /// </summary>
        private static void OpenDataBase(IDbConnection idbConnection)
        {
            try
            {
                idbConnection.Open();
            }
            catch (Exception ex)
            {
                uUtil.WriteExceptionOnEventViewer(ex);
                throw new OpenConnectionException("Falha ao tentar abrir conexão com a base de dados!", ex);
            }
        }

        /// <summary>
        /// Creates a reusable command with no parameters and does not open the connection;
        /// ExecutePreparedCommand binds the parameters on its first run.
        /// </summary>
        public static IDbCommand PrepareCommand(
            IDbConnection dbconnection,
            IDbTransaction transaction,
            CommandType commandType,
            string commandText)
        {
            if (dbconnection is IBM.Data.Informix.IfxConnection)
                commandText = PrepareInformixCommand(dbconnection, transaction, commandType, commandText);


            IDbCommand command;

            command = dbconnection.CreateCommand();
            command.CommandType = commandType;
            command.CommandText = commandText;

            command.Transaction = transaction;
            // MySql.Data prepares at once and needs the parameters, which are bound on the first execute.
            if (!(dbconnection is global::MySql.Data.MySqlClient.MySqlConnection))
                command.Prepare();

            return command;
        }

        /// <summary>
        /// Parameters are bound only while the command has none, so later calls ignore their
        /// parameters argument and rerun with the objects bound first. To change values, set Value
        /// on those objects. E.g. call 1 with id=1 binds that parameter, and call 2 with a new
        /// collection holding id=2 still runs with id=1. A null parameters argument throws if the
        /// command has no parameters yet.
        /// </summary>
        public static int ExecutePreparedCommand(IDbCommand command,
            DataBaseParameters parameters)
        {
            if (command.Parameters.Count == 0)
            {
                foreach (IDataParameter commandParameter in parameters)
                {
                    command.Parameters.Add(commandParameter);
                }
            }

            int result = command.ExecuteNonQuery();

            return result;
        }
        #endregion HELPER METHODs

        #endregion PrepareCommand

        public static string SimpleCreateInsertSql(string table, List<string> fields, List<string> parameters, string dbParameterPrefix)
        {
            int c = 0;
            StringBuilder sql = new StringBuilder("INSERT INTO ");

            sql.Append(table);
            sql.Append("(");

            foreach (string field in fields)
            {
                if (c > 0)
                {
                    sql.Append(", ");
                }
                sql.Append(field);
                c++;
            }

            sql.Append(") VALUES(");

            c = 0;
            foreach (string param in parameters)
            {
                if (c > 0)
                {
                    sql.Append(", ");
                }
                sql.Append(param);
                c++;
            }
            sql.Append(")");
            // string.Format fills {0} with dbParameterPrefix, so any other brace in the table,
            // field or parameter text is read as a format item as well.
            return string.Format(sql.ToString(), dbParameterPrefix);
        }

        public static string CreateInsertSql(string table, List<string> fields, DataBaseParameters parameters, string dbParameterPrefix)
        {
            StringBuilder sql = new StringBuilder("INSERT INTO ");

            sql.Append(table);
            sql.Append("(");

            for (int i = 0; i < fields.Count; i++)
            {
                if (i > 0) sql.Append(", ");
                // COUNT, PASSWORD and DOMAIN are wrapped in double quotes, and the match is
                // case-sensitive, so 'count' stays bare. On Informix connections
                // PrepareInformixCommand strips these quotes again.
                if (fields[i].Equals("COUNT") || fields[i].Equals("PASSWORD") || fields[i].Equals("DOMAIN")) sql.Append("\"");
                sql.Append(fields[i]);
                if (fields[i].Equals("COUNT") || fields[i].Equals("PASSWORD") || fields[i].Equals("DOMAIN")) sql.Append("\"");
            }

            sql.Append(") VALUES(");

            for (int i = 0; i < fields.Count; i++)
            {
                if (i > 0) sql.Append(", ");
                sql.Append(dbParameterPrefix).Append(fields[i]);
                // Appends one Input parameter per field, named without the prefix and with a null
                // value, after whatever the collection already holds. The caller sets the values
                // afterwards by index, starting at the collection's previous Count.
                parameters.Add(fields[i], null);
            }
            sql.Append(")");
            // The text usually holds no {0}, so Format returns it unchanged unless a name contains
            // braces.
            return string.Format(sql.ToString(), dbParameterPrefix);
        }

        #region HELPER METHODs

        /// <summary>
        /// Builds a message from the error text, the command text as the caller passed it (before
        /// any Informix rewrite) and the current Environment.StackTrace rather than the exception's
        /// own trace. It writes that message to the event log as an Error entry.
        /// </summary>
        private static void HandleDatabaseException(string commandText, IDbCommand command, Exception ex)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Falha na execução de comando!");
            sb.AppendLine();
            sb.AppendLine("Mensagem:");
            sb.AppendLine(ex.Message);
            sb.AppendLine();
            sb.AppendLine("Comando executado:");
            sb.AppendLine(commandText);
            sb.AppendLine();
            sb.AppendLine("StackTrace:");
            sb.AppendLine(!string.IsNullOrEmpty(Environment.StackTrace) ? Environment.StackTrace : string.Empty);

            string errorMsg = sb.ToString();

            uUtil.WriteMessageOnEventViewer(errorMsg, EventLogEntryType.Error, string.Empty);

            // Always ends by throwing, so the code after the catch in the execute methods, the
            // return statement, runs only when the command succeeded; the exception carries the
            // original error and the command, which is null if CreateCommand failed.
            throw new ExecuteCommandException(errorMsg, ex, command);
        }

        #endregion HELPER METHODs
    }
}
