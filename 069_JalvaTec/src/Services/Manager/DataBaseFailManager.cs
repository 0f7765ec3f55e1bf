/*
 * Tracks whether the database is reachable and polls until it recovers. Either AddNewException
 * overload logs a formatted error report and marks the shared static flag offline. If no timer is
 * running yet, it starts one that calls VerifyDataBaseStatus every 15 seconds. Each tick pauses
 * the timer and runs DataBaseOK. On success it disposes the timer and drops the singleton; on
 * failure it re-arms the timer. DataBaseOK sets the flag back to true, and DataBaseIsOnline
 * exposes it.
 */
using System;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using JalvaTec.Services.Util;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.eForms.Core;
using JalvaTec.Core.DAL;
using System.Data;
using System.Data.OracleClient;
using IBM.Data.Informix;

namespace JalvaTec.Services.Manager
{
    public class DataBaseFailManager
    {
        #region Public Fields
        public const string WaitDataBaseMessage = "Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.";
        public const int WaitTime = 10000;
        #endregion

        #region Public Properties
        /// <summary>
        /// Lazily creates the shared instance under _lockObj. After a recovery clears _instance,
        /// the next read builds a fresh instance that has no timer.
        /// </summary>
        public static DataBaseFailManager Instance
        {
            get
            {
                lock (_lockObj)
                {
                    if (_instance == null)
                        _instance = new DataBaseFailManager();
                }

                return _instance;
            }
        }

        public void AddNewException(IProcessor processor)
        {
            // The placeholders {0} to {7} are filled, in this order, by the string.Format call
            // further down.
            string message = @"Ocorreu um erro de banco de dados na execução do seguinte processo:";
            message += Environment.NewLine + "Nome: {0}";
            message += Environment.NewLine + "ProcessID: {1}";
            message += Environment.NewLine + "JobName: {2}";
            message += Environment.NewLine + "JobID: {3}";
            message += Environment.NewLine + "Arquivo: {4}";
            message += Environment.NewLine + "Comando executado: {5}";
            message += Environment.NewLine + Environment.NewLine + "Detalhes do erro: {6}";
            message += Environment.NewLine + Environment.NewLine + "Ponto do código: {7}";

            string processID = processor.ProcessorData.ProcessID.ToString();
            string processName = string.IsNullOrEmpty(processor.Name) ? "N/A" : processor.Name;
            string jobName = (processor.ProcessorData.TorrelioJob == null) ? "N/A" : processor.ProcessorData.TorrelioJob.jobName;
            string jobID = (processor.ProcessorData.TorrelioJob == null) ? "0" : processor.ProcessorData.TorrelioJob.id.ToString();
            string inputFileName = string.IsNullOrEmpty(processor.ProcessorData.InputFileName) ? "N/A" : processor.ProcessorData.InputFileName;

            string command = "N/A";
            // Any exception that is not one of the first three types must be an
            // ExecuteCommandException, because otherwise the as cast gives null and reading
            // Command throws.
            if (processor.ProcessorData.DBException is OpenConnectionException)
                command = "Abrindo conexão com banco de dados";
            else if (processor.ProcessorData.DBException is TransactiontException)
                command = "Criando transação com banco de dados";
            else if (processor.ProcessorData.DBException is CommitException)
                command = "Comitando transação com banco de dados";
            else
                command = (processor.ProcessorData.DBException as ExecuteCommandException).Command.CommandText;

            // The error details come from the inner exception, while the stack trace comes from
            // the wrapping DBException itself.
            string fullExceptionMsg = HelperXml.FormatExceptionMsg(processor.ProcessorData.DBException.InnerException);

            string stackTrace = HelperXml.GetStackTraceException(processor.ProcessorData.DBException);

            message = string.Format(message, processName, processID, jobName, jobID, inputFileName, command, fullExceptionMsg, stackTrace);

            _log.Error(message);

            // Under the lock, only the first failure creates the timer. Later failures while the
            // timer runs only reset the flag. The first check comes 15000 ms after the error.
            lock (_lockObj)
            {
                _dataBaseIsOnline = false;
                if (_timer == null)
                    _timer = new System.Threading.Timer(VerifyDataBaseStatus, null, 15000, 15000);
            }
        }

        /// <summary>
        /// Same report and offline handling as the processor overload, for callers that have only a
        /// source name and the exception.
        /// </summary>
        public void AddNewException(string source, DataBaseException dbex)
        {
            string message = @"Ocorreu um erro de banco de dados na execução do seguinte processo:";
            message += Environment.NewLine + "Nome: {0}";
            message += Environment.NewLine + "Comando executado: {1}";
            message += Environment.NewLine + Environment.NewLine + "Detalhes do erro: {2}";
            message += Environment.NewLine + Environment.NewLine + "Ponto do código: {3}";

            string command = "N/A";
            // As in the other overload, any other exception type must be an
            // ExecuteCommandException, or reading Command throws.
            if (dbex is OpenConnectionException)
                command = "Abrindo conexão com banco de dados";
            else if (dbex is TransactiontException)
                command = "Criando transação com banco de dados";
            else if (dbex is CommitException)
                command = "Comitando transação com banco de dados";
            else
                command = (dbex as ExecuteCommandException).Command.CommandText;

            string fullExceptionMsg = HelperXml.FormatExceptionMsg(dbex.InnerException);
            string stackTrace = HelperXml.GetStackTraceException(dbex);

            message = string.Format(message, source, command, fullExceptionMsg, stackTrace);

            _log.Error(message);

            lock (_lockObj)
            {
                _dataBaseIsOnline = false;
                if (_timer == null)
                    _timer = new System.Threading.Timer(VerifyDataBaseStatus, null, 15000, 15000);
            }
        }
        #endregion

        #region Private Methods

        private void VerifyDataBaseStatus(object state)
        {
            // Stops the timer before checking, so a check that takes longer than 15 seconds is not
            // overlapped by the next tick.
            _timer.Change(System.Threading.Timeout.Infinite, 0);

            // On failure, the timer is re-armed for another check 15000 ms later.
            if (DataBaseOK())
            {
                if (_timer != null)
                {
                    _timer.Dispose();
                    _timer = null;
                    // After recovery, polling ends and the singleton is dropped. The static online
                    // flag was already set to true by DataBaseOK and keeps that value.
                    _instance = null;
                }
            }
            else
                _timer.Change(15000, 15000);
        }

        /// <summary>
        /// Static, so it reads the flag shared by all instances, including after the singleton has
        /// been dropped.
        /// </summary>
        public static bool DataBaseIsOnline
        {
            get
            {
                return _dataBaseIsOnline;
            }
        }

        /// <summary>
        /// Returns true only if a new connection opens and both TBPROCESS and TBLOGDOCMESSAGE can
        /// be queried. Any exception is logged and returns false.
        /// </summary>
        private bool DataBaseOK()
        {
            IDbConnection connection = null;
            IDbCommand command = null;
            try
            {
                _log.Debug("Verificando disponibilidade do banco de dados...");
                connection = DatabaseContext.Instance.Provider.CreateConnection(null);

                _log.Debug("Abrindo conexão...");
                connection.Open();
                _log.Debug("Conexão aberta com sucesso!");

                _log.Debug("Executando comandos...");

                string selectCommand;

                // Each dialect reads at most 1000 rows: ROWNUM < 1001 on Oracle, FIRST 1000 on
                // Informix, LIMIT 1000 on MySQL, TOP 1000 otherwise.
                if (connection is OracleConnection)
                    selectCommand = "SELECT * FROM TBPROCESS WHERE ROWNUM < 1001";
                else if (connection is IfxConnection)
                    selectCommand = "SELECT FIRST 1000 * FROM TBPROCESS";
                else if (connection is MySql.Data.MySqlClient.MySqlConnection)
                    selectCommand = "SELECT * FROM TBPROCESS LIMIT 1000";
                else
                    selectCommand = "SELECT TOP 1000 * FROM TBPROCESS";

                command = connection.CreateCommand();
                // The command gets the same timeout as the connection.
                command.CommandTimeout = connection.ConnectionTimeout;
                command.CommandText = selectCommand;
                // The same SELECT is run through ExecuteNonQuery, ExecuteScalar and ExecuteReader,
                // and all three must succeed for the check to pass. The reader is disposed
                // immediately.
                command.ExecuteNonQuery();
                command.ExecuteScalar();
                command.ExecuteReader().Dispose();

                // The connection must close and open again before the second table is read.
                connection.Close();
                connection.Open();

                if (connection is OracleConnection)
                    selectCommand = "SELECT * FROM TBLOGDOCMESSAGE WHERE ROWNUM < 1001";
                else if (connection is IfxConnection)
                    selectCommand = "SELECT FIRST 1000 * FROM TBLOGDOCMESSAGE";
                else if (connection is MySql.Data.MySqlClient.MySqlConnection)
                    selectCommand = "SELECT * FROM TBLOGDOCMESSAGE LIMIT 1000";
                else
                    selectCommand = "SELECT TOP 1000 * FROM TBLOGDOCMESSAGE";

                command.CommandText = selectCommand;
                command.ExecuteNonQuery();
                command.ExecuteScalar();
                command.ExecuteReader().Dispose();
                _log.Debug("Comandos executados com sucesso!");

                // Set under the same lock that AddNewException uses to clear the flag.
                lock (_lockObj)
                {
                    _dataBaseIsOnline = true;
                }

                _log.Debug("Comunicação restabelecida!");

                return true;
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro verificando disponibilidade do banco de dados. Detalhes: {0}", HelperXml.FormatExceptionMsg(ex));
                return false;
            }
            finally
            {
                // Disposal runs on both success and failure.
                if (command != null)
                    command.Dispose();
                if (connection != null)
                    connection.Dispose();
            }

        }
        #endregion

        #region Private Fields
        private static DataBaseFailManager _instance;
        private static object _lockObj = new object();
        /// <summary>
        /// Starts as true, so the database counts as online until the first reported error.
        /// </summary>
        private static bool _dataBaseIsOnline = true;
        /// <summary>
        /// Belongs to each instance and is null whenever no recovery polling is running.
        /// </summary>
        private System.Threading.Timer _timer = null;
        private log4net.ILog _log = LogFactory.Instance.GetLogger(LogFactory.DataBaseFailManager);
        #endregion
    }
}
