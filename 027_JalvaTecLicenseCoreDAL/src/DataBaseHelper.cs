/*
 * Runs a single ADO.NET command on a given connection and optional transaction, returning a
 * DataSet, reader, scalar or affected-row count. PrepareCommand is shared by all four: it
 * validates input, opens a closed connection, and attaches the transaction and parameters. On
 * Informix it also rewrites @name placeholders to ? and runs session set statements. A connection
 * opened by PrepareCommand is closed again by the DataSet, scalar and non-query paths, and closes
 * with the reader in the reader path. A connection that was already open is left as it is. Errors
 * are logged and rethrown wrapped in Exception.
 */
using IBM.Data.Informix;
using System;
using System.Data;

namespace JalvaTec.License.Core.DAL
{
    internal class DataBaseHelper
    {
        private static char[] IfxBreakCommandChars = { ' ', ',', ';', ')', '\n', '\r' };

        private static IDbConnection _defaultConnection;
        public static IDbConnection DefaultConnection
        {
            get { return _defaultConnection; }
            set { _defaultConnection = value; }
        }

        #region Public

        #region Commands

        /// <summary>
        /// The data adapter comes from the provider of the calling thread's active context, not
        /// from the connection passed in. That context must therefore be set and be of the same
        /// database kind.
        /// </summary>
        public static DataSet ExecuteDataSet(IDbConnection dbconnection, IDbTransaction transaction, CommandType commandType, string commandText, DataBaseParameters parameters, int timeout)
        {
            IDbCommand cmd = null;

            try
            {
                using (cmd = dbconnection.CreateCommand())
                {
                    // A timeout of zero or less falls back to the connection's ConnectionTimeout
                    // value.
                    cmd.CommandTimeout = timeout > 0 ? timeout : dbconnection.ConnectionTimeout;

                    bool mustCloseConnection;

                    PrepareCommand(dbconnection, transaction, cmd, commandType, commandText, parameters, timeout, out mustCloseConnection);

                    var adapter = DataBaseContextManager.GetProvider().CreateDataAdapter();

                    adapter.SelectCommand = cmd;

                    var dataSet = new DataSet();

                    adapter.Fill(dataSet);

                    // PrepareCommand reports true when the connection was already open. Only a
                    // connection it opened itself is closed here, so a caller's open connection
                    // and transaction survive.
                    if (!mustCloseConnection)
                    {
                        dbconnection.Close();
                    }

                    if (adapter is IDisposable)
                    {
                        ((IDisposable)adapter).Dispose();
                    }

                    return dataSet;
                }
            }
            catch (Exception ex)
            {
                LogEvent.EventWriteErrorFormat("Falha na execução de comando! Erro: {0}", ex.Message);
                // Every failure is logged and rethrown as a new Exception carrying the original as
                // InnerException.
                throw new Exception("Falha na execução de comando!", ex);
            }
        }

        public static IDataReader ExecuteReader(IDbConnection dbconnection, IDbTransaction transaction, CommandType commandType, string commandText, DataBaseParameters parameters, int timeout)
        {
            IDbCommand cmd = null;
            IDataReader dataReader = null;
            bool succeeded = false;

            try
            {
                bool mustCloseConnection = true;
                using (cmd = dbconnection.CreateCommand())
                {
                    cmd.CommandTimeout = timeout > 0 ? timeout : dbconnection.ConnectionTimeout;

                    PrepareCommand(dbconnection, transaction, cmd, commandType, commandText, parameters, timeout, out mustCloseConnection);

                    // A reader on a connection opened here closes it on close. The finally block
                    // closes the reader only when the call fails.
                    dataReader = mustCloseConnection ? cmd.ExecuteReader() : cmd.ExecuteReader(CommandBehavior.CloseConnection);
                }
                succeeded = true;
                return dataReader;
            }
            catch (Exception ex)
            {

                LogEvent.EventWriteErrorFormat("Falha na execução de comando! Erro: {0}", ex.Message);
                throw new Exception("Falha na execução de comando!", ex);
            }
            finally
            {
                if (!succeeded && dataReader != null && !dataReader.IsClosed)
                {
                    dataReader.Close();
                }
            }
        }

        public static object ExecuteScalar(IDbConnection dbconnection, IDbTransaction transaction, CommandType commandType, string commandText, DataBaseParameters parameters, int timeout)
        {
            IDbCommand cmd = null;

            try
            {
                using (cmd = dbconnection.CreateCommand())
                {
                    cmd.CommandTimeout = timeout > 0 ? timeout : dbconnection.ConnectionTimeout;

                    bool mustCloseConnection = true;
                    PrepareCommand(dbconnection, transaction, cmd, commandType, commandText, parameters, timeout, out mustCloseConnection);

                    var result = cmd.ExecuteScalar();

                    if (!mustCloseConnection)
                    {
                        dbconnection.Close();
                    }

                    return result;
                }
            }
            catch (Exception ex)
            {
                LogEvent.EventWriteErrorFormat("Falha na execução de comando! Erro: {0}", ex.Message);
                throw new Exception("Falha na execução de comando!", ex);
            }
        }

        public static int ExecuteNonQuery(IDbConnection dbconnection, IDbTransaction transaction, CommandType commandType, string commandText, DataBaseParameters parameters, int timeout)
        {
            IDbCommand cmd = null;

            try
            {
                bool mustCloseConnection = true;
                using (cmd = dbconnection.CreateCommand())
                {
                    cmd.CommandTimeout = timeout > 0 ? timeout : dbconnection.ConnectionTimeout;

                    PrepareCommand(dbconnection, transaction, cmd, commandType, commandText, parameters, timeout, out mustCloseConnection);

                    var i = cmd.ExecuteNonQuery();

                    if (!mustCloseConnection)
                    {
                        dbconnection.Close();
                    }

                    return i;
                }
            }
            catch (Exception ex)
            {
                LogEvent.EventWriteErrorFormat("Falha na execução de comando! Erro: {0}", ex.Message);
                throw new Exception("Falha na execução de comando!", ex);
            }
        }

        #endregion

        #endregion

        #region Privates

        #region Commands

        /// <summary>
        /// Reports through keepOpenedConnection whether it opened the connection: false means it
        /// was opened here and the caller must close it; true means it was already open.
        /// commandText is checked first, so an empty command throws before any connection is
        /// opened.
        /// </summary>
        private static void PrepareCommand(IDbConnection dbconnection, IDbTransaction transaction, IDbCommand command, CommandType commandType, string commandText, DataBaseParameters parameters, int timeout, out bool keepOpenedConnection)
        {
            if (string.IsNullOrEmpty(commandText))
                throw new ArgumentNullException("commandText");

            if (dbconnection == null)
                throw new ArgumentNullException("dbconnection");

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

            // On Informix, placeholders are rewritten and session statements run before the text
            // is assigned to the command.
            if (dbconnection is IfxConnection)
            {
                commandText = PrepareInformixCommand(dbconnection, transaction, commandType, commandText, timeout);
            }

            command.CommandText = commandText;

            if (transaction != null)
            {
                // A transaction whose Connection is null has already been committed or rolled
                // back, and is rejected.
                if (transaction.Connection == null)
                    throw new ArgumentException("The transaction was rollbacked or commited, please provide an open transaction.", "transaction");

                command.Transaction = transaction;
            }

            if (parameters != null)
            {
                foreach (IDataParameter param in parameters)
                {
                    command.Parameters.Add(param);
                }
            }
        }

        private static string PrepareInformixCommand(IDbConnection dbconnection, IDbTransaction transaction, CommandType commandType, string commandText, int timeout)
        {
            commandText = commandText.Replace("\"", "");

            int intIndexOfAt = commandText.IndexOf("@");
            while (intIndexOfAt > -1)
            {
                int intIndexOfBreak = commandText.IndexOfAny(IfxBreakCommandChars, intIndexOfAt);
                if (intIndexOfBreak == -1)
                    intIndexOfBreak = commandText.Length;

                string tmpValue = commandText.Substring(intIndexOfAt, intIndexOfBreak - intIndexOfAt);
                // Inserting ? before the name and then removing the name leaves the rest intact.
                // Searching again from the start works because every earlier @ is already gone.
                commandText = commandText.Insert(intIndexOfAt, "?");
                commandText = commandText.Remove(intIndexOfAt + 1, tmpValue.Length);

                //buscando o proximo atributo
                intIndexOfAt = commandText.IndexOf("@");
            }

            // A text SELECT first sets the session to dirty read; other statements set lock wait
            // mode. These run through ExecuteNonQuery on the same open connection and transaction.
            // Both begin with set, so their own preparation adds no further statement and the
            // recursion stops.
            if (commandType == CommandType.Text)
            {
                if (commandText.Trim().ToLower().StartsWith("select"))
                {
                    ExecuteNonQuery(dbconnection, transaction, CommandType.Text, "SET ISOLATION TO DIRTY READ;", null, timeout);
                }
                else if (!commandText.ToLower().StartsWith("set"))
                {
                    ExecuteNonQuery(dbconnection, transaction, CommandType.Text, "set lock mode to wait;", null, timeout);
                }
            }

            return commandText;
        }
        #endregion

        #region DataBase

        /// <summary>
        /// Logs an open failure and rethrows it wrapped, with the original as InnerException.
        /// </summary>
        private static void OpenDataBase(IDbConnection idbConnection)
        {
            try
            {
                idbConnection.Open();
            }
            catch (Exception ex)
            {
                LogEvent.EventWriteErrorFormat("Falha ao tentar abrir conexão com a base de dados! Erro: {0}", ex.Message);
                throw new Exception("Falha ao tentar abrir conexão com a base de dados!", ex);
            }
        }

        #endregion
        #endregion
    }
}
