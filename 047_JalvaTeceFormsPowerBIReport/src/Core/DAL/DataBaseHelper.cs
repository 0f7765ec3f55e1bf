/*
 * Runs SQL through a caller-supplied IDbConnection. Every Execute overload funnels into one full
 * version. That version creates a command, sets its timeout and calls PrepareCommand, which
 * validates input, opens a closed connection, rewrites Informix text, and attaches the transaction
 * and parameters before the command runs. Any exception on that path goes to
 * HandleDatabaseException, which writes to the event log and always throws
 * ExecuteCommandException, so callers see either a result or that exception. Only ExecuteDataSet
 * closes a connection it opened itself; ExecuteNonQuery and ExecuteScalar leave it open.
 */
using JalvaTec.eForms.PowerBIReport.Helper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace JalvaTec.eForms.PowerBIReport.Core.DAL
{
    public class DataBaseHelper
    {
        #region Connecting

        #region Properties

        /// <summary>
        /// Process-wide static slot with a plain get and set; nothing in this class assigns it.
        /// </summary>
        private static IDbConnection _defaultConnection;

        public static IDbConnection DefaultConnection
        {
            get
            {
                return _defaultConnection;
            }
            set
            {
                _defaultConnection = value;
            }
        }

        #endregion

        #endregion

        #region Command Execution
        /// <summary>
        /// Uses the context provider's data adapter and the connection's own timeout.
        /// </summary>
        public static DataSet ExecuteDataSet(IDbConnection dbconnection, IDbTransaction transaction, CommandType commandType, string commandText, DataBaseParameters parameters)
        {
            return ExecuteDataSet(dbconnection, transaction, commandType, commandText, parameters, null, 0);
        }

        public static DataSet ExecuteDataSet(IDbConnection dbconnection, IDbTransaction transaction, CommandType commandType, string commandText)
        {
            return ExecuteDataSet(dbconnection, transaction, commandType, commandText, null, null, 0);
        }

        /// <summary>
        /// Fills a new DataSet through the given provider's adapter, or through the context
        /// provider's adapter when provider is null. The adapter must match the connection's type.
        /// </summary>
        public static DataSet ExecuteDataSet(IDbConnection dbconnection, IDbTransaction transaction, CommandType commandType, string commandText, DataBaseParameters parameters, IProvider provider, int commandTimeout)
        {
            IDbCommand command = null;
            DataSet rDataSet = null;

            try
            {
                bool keepOpenned;

                using (command = dbconnection.CreateCommand())
                {
                    // A timeout of zero or less falls back to the connection's ConnectionTimeout;
                    // e.g. 0 with a 15-second connection timeout gives the command 15 seconds.
                    command.CommandTimeout = commandTimeout > 0 ? commandTimeout : dbconnection.ConnectionTimeout;
                    // keepOpenned comes back false only when PrepareCommand had to open the
                    // connection itself.
                    PrepareCommand(dbconnection, transaction, command, commandType, commandText, parameters, out keepOpenned);
                    IDbDataAdapter dataAdapter = provider == null ? DataBaseContext.Instance.Provider.CreateDataAdapter() : provider.CreateDataAdapter();

                    dataAdapter.SelectCommand = command;
                    rDataSet = new DataSet();
                    // Fill adds one DataTable for each result set returned by the command.
                    dataAdapter.Fill(rDataSet);

                    // Closing only what this call opened keeps a caller's open connection, and any
                    // transaction on it, usable.
                    if (!keepOpenned)
                    {
                        dbconnection.Close();
                    }

                    // Reached only on success; when an exception occurs, the adapter is not
                    // disposed here.
                    if (dataAdapter is IDisposable)
                    {
                        ((IDisposable)dataAdapter).Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                // HandleDatabaseException never returns, so the return below is reached only on
                // success.
                HandleDatabaseException(commandText, command, ex);
            }

            return rDataSet;
        }

        /// <summary>
        /// Forwards with the connection's own timeout.
        /// </summary>
        public static int ExecuteNonQuery(IDbConnection dbconnection, IDbTransaction transaction, CommandType commandType, string commandText, DataBaseParameters parameters, bool returnIdentity)
        {
            return ExecuteNonQuery(dbconnection, transaction, commandType, commandText, parameters, returnIdentity, 0);
        }

        public static int ExecuteNonQuery(IDbConnection dbconnection, IDbTransaction transaction, CommandType commandType, string commandText, DataBaseParameters parameters)
        {
            return ExecuteNonQuery(dbconnection, transaction, commandType, commandText, parameters, false, 0);
        }

        public static int ExecuteNonQuery(IDbConnection dbconnection, IDbTransaction transaction, CommandType commandType, string commandText)
        {
            return ExecuteNonQuery(dbconnection, transaction, commandType, commandText, null, false, 0);
        }

        public static int ExecuteNonQuery(IDbConnection dbconnection, IDbTransaction transaction, CommandType commandType, string commandText, bool returnIdentity)
        {
            return ExecuteNonQuery(dbconnection, transaction, commandType, commandText, null, returnIdentity, 0);
        }

        public static int ExecuteNonQuery(IDbConnection dbconnection, IDbTransaction transaction, CommandType commandType, string commandText, DataBaseParameters parameters, bool returnIdentity, int commandTimeout)
        {
            IDbCommand command = null;
            int rNumber = 0;

            try
            {
                // Placeholder only; PrepareCommand overwrites it through its out parameter.
                bool keepOpenned = true;

                using (command = dbconnection.CreateCommand())
                {
                    command.CommandTimeout = commandTimeout > 0 ? commandTimeout : dbconnection.ConnectionTimeout;
                    PrepareCommand(dbconnection, transaction, command, commandType, commandText, parameters, out keepOpenned);

                    rNumber = command.ExecuteNonQuery();

                    if (returnIdentity)
                    {
                        // The same command is reused with new text, and its transaction and
                        // parameters stay attached. A null result, or one that int.Parse rejects,
                        // throws and is routed to HandleDatabaseException.
                        command.CommandText = "SELECT @@IDENTITY";
                        rNumber = int.Parse(command.ExecuteScalar().ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                HandleDatabaseException(commandText, command, ex);
            }

            return rNumber;
        }

        public static object ExecuteScalar(IDbConnection dbconnection, IDbTransaction transaction, CommandType commandType, string commandText, DataBaseParameters parameters)
        {
            return ExecuteScalar(dbconnection, transaction, commandType, commandText, parameters, 0);
        }

        public static object ExecuteScalar(IDbConnection dbconnection, IDbTransaction transaction, CommandType commandType, string commandText)
        {
            return ExecuteScalar(dbconnection, transaction, commandType, commandText, null, 0);
        }

        /// <summary>
        /// Returns the first column of the first row, or null when the command yields no rows, as
        /// IDbCommand.ExecuteScalar does.
        /// </summary>
        public static object ExecuteScalar(IDbConnection dbconnection, IDbTransaction transaction, CommandType commandType, string commandText, DataBaseParameters parameters, int commandTimeout)
        {
            IDbCommand command = null;
            object rObjeto = null;
            try
            {
                bool keepOpened = true;

                using (command = dbconnection.CreateCommand())
                {
                    command.CommandTimeout = commandTimeout > 0 ? commandTimeout : dbconnection.ConnectionTimeout;
                    PrepareCommand(dbconnection, transaction, command, commandType, commandText, parameters, out keepOpened);
                    rObjeto = command.ExecuteScalar();
                }
            }
            catch (Exception ex)
            {
                HandleDatabaseException(commandText, command, ex);
            }

            return rObjeto;
        }
        #endregion

        #region Auxiliary Functions
        /// <summary>
        /// Runs its steps in a fixed order: validate arguments, open the connection if it is
        /// closed, set the type, apply the Informix rewrite, set the text, attach the transaction,
        /// then add parameters. Exceptions thrown here occur inside each caller's try block, so
        /// they also surface as ExecuteCommandException.
        /// </summary>
        public static void PrepareCommand(IDbConnection dbconnection, IDbTransaction transaction, IDbCommand command, CommandType commandType, string commandText, DataBaseParameters parameters, out bool keepOpenedConnection)
        {
            if (string.IsNullOrEmpty(commandText))
            {
                throw new ArgumentNullException("commandText");
            }

            if (dbconnection == null)
            {
                throw new ArgumentNullException("dbconnection");
            }

            // Only the Closed state triggers an open. Any other state counts as already open and
            // makes keepOpenedConnection true.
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

            // The rewrite runs before CommandText is set, and it can itself run extra statements
            // on the same connection and transaction.
            if (dbconnection is IBM.Data.Informix.IfxConnection)
                commandText = PrepareInformixCommand(dbconnection, transaction, commandType, commandText);

            command.CommandText = commandText;

            if (transaction != null)
            {
                // A transaction whose Connection is null has already been committed or rolled
                // back, so it is rejected.
                if (transaction.Connection == null)
                    throw new ArgumentException("The transaction was rollbacked or commited, please provide an open transaction.", "transaction");
                command.Transaction = transaction;
            }

            if (parameters != null)
            {
                // Parameters are added in list order, and that order is what binds values to the
                // positional ? markers produced for Informix.
                foreach (IDataParameter parameter in parameters)
                {
                    command.Parameters.Add(parameter);
                }
            }
        }

        /// <summary>
        /// Characters that end a parameter name in PrepareInformixCommand. Any other character,
        /// including '=' or '+', stays part of the name.
        /// </summary>
        static char[] IfxBreakCommandChars = new char[] { ' ', ',', ';', ')', '\n', '\r' };

        public static string PrepareInformixCommand(IDbConnection dbconnection, IDbTransaction transaction, CommandType commandType, string commandText)
        {
            commandText = commandText.Replace("\"", "");

            // Each pass removes one '@', so the loop ends; an '@' inside a quoted literal is
            // replaced too.
            for (int indexOf = commandText.IndexOf("@"); indexOf > -1; indexOf = commandText.IndexOf("@"))
            {
                var lastIndexOf = commandText.IndexOfAny(IfxBreakCommandChars, indexOf);
                // A name that runs to the end of the text ends at the text's length.
                if (lastIndexOf == -1)
                    lastIndexOf = commandText.Length;

                var parameterName = commandText.Substring(indexOf, lastIndexOf - indexOf);
                commandText = commandText.Insert(indexOf, "?");
                commandText = commandText.Remove(indexOf + 1, parameterName.Length);
            }

            if (commandType == CommandType.Text)
            {
                // A select first sets dirty-read isolation; other text not starting with "set"
                // first sets lock mode to wait. The nested ExecuteNonQuery passes through
                // PrepareCommand again, but its own text starts with "set", so no further
                // statement is issued.
                if (commandText.Trim().ToLower().StartsWith("select"))
                    ExecuteNonQuery(dbconnection, transaction, CommandType.Text, "SET ISOLATION TO DIRTY READ;");
                else if (!commandText.ToLower().StartsWith("set"))
                    ExecuteNonQuery(dbconnection, transaction, CommandType.Text, "set lock mode to wait;");
            }

            return commandText;
        }

        /// <summary>
        /// Logs the failure and wraps it in OpenConnectionException; the Execute methods in this
        /// class then wrap that again as ExecuteCommandException.
        /// </summary>
        private static void OpenDataBase(IDbConnection idbConnection)
        {
            try
            {
                idbConnection.Open();
            }
            catch (Exception ex)
            {
                ex.WriteExceptionOnEventViewer();
                throw new DataBaseExceptions.OpenConnectionException("Falha ao tentar abrir conexão com a base de dados!", ex);
            }
        }

        /// <summary>
        /// Logs an error entry with the command text as the caller passed it, before any Informix
        /// rewrite, and then always throws. command may be null when CreateCommand failed;
        /// otherwise the using block has already disposed it.
        /// </summary>
        private static void HandleDatabaseException(string commandText, IDbCommand command, Exception ex)
        {
            StringBuilder message = new StringBuilder();
            message.AppendLine("Falha na execução de comando!");
            message.AppendLine();

            message.AppendLine("Mensagem:");
            message.AppendLine(ex.Message);
            message.AppendLine();

            message.AppendLine("Comando executado:");
            message.AppendLine(commandText);
            message.AppendLine();

            message.AppendLine("StackTrace:");
            // Environment.StackTrace is the stack of this handler call, so the failing call's own
            // trace is only in ex.
            message.AppendLine(!string.IsNullOrEmpty(Environment.StackTrace) ? Environment.StackTrace : string.Empty);

            string msg = message.ToString();
            msg.WriteMessageOnEventViewer(System.Diagnostics.EventLogEntryType.Error, string.Empty);
            throw new DataBaseExceptions.ExecuteCommandException(msg, ex, command);
        }

        #endregion
    }
}
