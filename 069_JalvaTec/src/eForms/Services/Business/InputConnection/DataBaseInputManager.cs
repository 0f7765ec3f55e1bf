/*
 * Polls database input tables on one dedicated thread per input connection, hands each retrieved
 * row to a subclass through the abstract per-row ProcessDBFile, and marks the handled row IDs as
 * processed in the source table. Each reader thread loops while the service instance is alive and
 * the stop flag is unset. It pauses while the database is reported offline and spaces out attempts
 * after failures, using two dictionaries keyed by the connection id as a string. Rows from one
 * read are processed in parallel, and the IDs of rows whose result is not JobMoved are written
 * back and verified, with one retry before the error is rethrown. Helper methods build input file
 * names from a row's ID and KIND columns and from markers found in the decompressed document.
 */
using log4net;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Util;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.InputConnection;
using JalvaTec.Util;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace JalvaTec.eForms.Services.Business.InputConnection
{
    /// <summary>
    /// Base for database input managers: subclasses supply ProcessDBFile(DataRow), and the reader
    /// loop reads _instanceJobKeys, which this class never assigns, so it has to be set before any
    /// reader thread reaches its first read.
    /// </summary>
    public abstract class DataBaseInputManager : InputManager
    {    

        #region data
        /// <summary>
        /// Time of the last failed attempt per connection id string, in local time (DateTime.Now);
        /// written by RegistryFail and by CheckShouldProcessInputConnection when it grants a new
        /// attempt.
        /// </summary>
        private ConcurrentDictionary<string, DateTime> _lastConnectionFail = new ConcurrentDictionary<string, DateTime>();
        /// <summary>
        /// Failure count per connection id string; CheckShouldProcessInputConnection waits 1 minute
        /// between attempts while the count is 5 or less and 10 minutes once it is above 5.
        /// </summary>
        private ConcurrentDictionary<string, int> _totalConnectionFail = new ConcurrentDictionary<string, int>();
        /// <summary>
        /// Passed as the source to uUtil.WriteLogOnEventViewer in RegistryFail; it stays null
        /// unless something assigns it.
        /// </summary>
        protected string ServiceName = null;
        #endregion

        /// <summary>
        /// Reader thread per connection id, stored by CreateAndStartInputConnectionThread; starting
        /// a second thread for the same id overwrites the entry without touching the first thread.
        /// </summary>
        protected ConcurrentDictionary<long, Thread> _inputConnectionReaderThreads = new ConcurrentDictionary<long, Thread>();
        /// <summary>
        /// Registered connections; NeedAddDataBaseInput scans it to merge a new registration into
        /// an existing entry.
        /// </summary>
        protected List<DbInputConnectionOrganizerVO> DBInputConnections = new List<DbInputConnectionOrganizerVO>();
        protected bool _loadingInputConnections = false;
        /// <summary>
        /// Checked only at the top of each reader loop iteration, so a thread that is sleeping or
        /// in the middle of a read finishes that step before it stops.
        /// </summary>
        protected bool _stopDbInputConnectionsThreads = false;

        // Cache para o último tempo de leitura
        private DateTime _lastRead = DateTime.MinValue;

        // identificador do Job associado a esta instance
        protected ConcurrentDictionary<long, IEnumerable<string>> _instanceJobKeys;


        #region protected methods
        /// <summary>
        /// Called concurrently for up to 50 rows of the same batch, so implementations must
        /// tolerate parallel calls. Any result other than JobMoved gets the row's ID marked as
        /// processed, and an exception aborts the rest of the batch.
        /// </summary>
        protected abstract InputProcessResultEnum ProcessDBFile(DataRow dr);

        /// <summary>
        /// Returns true when objDbInput should be added as a new connection. A match needs the same
        /// connection string and table name, compared case-insensitively, and the same executor id.
        /// On a match, jobKey is appended to the existing entry's JobKeys and false is returned;
        /// otherwise jobKey goes into objDbInput's own JobKeys. Example: registering "SERVER=A" /
        /// "IN_TABLE" for executor 1 when "server=a" / "in_table" for executor 1 exists returns
        /// false.
        /// </summary>
        protected bool NeedAddDataBaseInput(DataBaseInputConnectionVO objDbInput, string jobKey, long executorId)
        {
            var needAddDataBaseInput = true;
            foreach (var item in DBInputConnections)
            {
                // ToLower is called on both sides, so a null ConnectionString or TableName on
                // either object throws here.
                if (objDbInput.ConnectionString.ToLower() == item.dbInputConnection.ConnectionString.ToLower() &&
                    objDbInput.TableName.ToLower() == item.dbInputConnection.TableName.ToLower() &&
                    executorId == item.ExecutorId)
                {
                    needAddDataBaseInput = false;
                    // The break means only the first matching entry receives the job key.
                    item.dbInputConnection.JobKeys.Add(jobKey);
                    break;
                }
            }
            if (needAddDataBaseInput)
                objDbInput.JobKeys.Add(jobKey);

            return needAddDataBaseInput;
        }


        /// <summary>
        /// Starts a thread named "TDI_" plus the connection id (id 42 gives "TDI_42"). The thread
        /// repeats these steps: wait while offline, check the failure window, snapshot the job
        /// keys, read rows, process them, mark them processed, and sleep one second.
        /// </summary>
        protected void CreateInputReaderThread(DataBaseInputConnectionVO connection)
        {
            CreateAndStartInputConnectionThread(string.Format("TDI_{0}", connection.id), connection.id, () =>
            {
                while (ServiceInstanceIsAlive() && !_stopDbInputConnectionsThreads)
                {

                    // While the database is reported offline, the thread only sleeps 10 seconds
                    // and rechecks; no read is attempted and no failure is recorded.
                    if (!JalvaTec.Services.Manager.DataBaseFailManager.DataBaseIsOnline)
                    {
                        _log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                        Thread.Sleep(10000);
                        continue;
                    }

                    var processJob = false;
                    // A new service object is built on every iteration and bound to this
                    // connection, so no connection state carries over between reads.
                    var dbService = new DataBaseInputServiceImpl();
                    dbService.ConnectionData = connection;

                    var acknowledgeDBRegisters = new List<long>(10);
                    // processJob starts false and becomes true only when there is no failure
                    // record or the waiting window has passed.
                    processJob = CheckShouldProcessInputConnection(connection, processJob);


                    // When the attempt is not granted, the iteration ends here with no sleep, and
                    // the loop goes straight back to the liveness, offline and window checks.
                    if (processJob)
                    {
                        // Failure tracking is wiped before each attempt, so a failure in this
                        // attempt makes RegistryFail start the count again from 1.
                        ClearConnectionFailLists(connection);
                        // ToList takes a snapshot, so the query uses a fixed set of keys even if
                        // the stored sequence for this connection is replaced meanwhile.
                        var jobKeys = (_instanceJobKeys.ContainsKey(connection.id)) ?
                            _instanceJobKeys[connection.id].ToList() : null;

                        if (jobKeys == null)
                        {
                            _log.DebugFormat("Encerrando thread de monitoramento da conexão de entrada {0}. Não existem mais jobs nessa instância vinculados a esta conexão.", connection.id);
                            // Returning ends the thread's delegate, so the thread exits; its entry
                            // in _inputConnectionReaderThreads is left in place.
                            return;
                        }

                        try
                        {
                            // The result's first table is assumed to exist; an empty or missing
                            // table set throws and is handled as a connection failure below.
                            DataSet dsRegisters = dbService.RetrieveRows(connection.TableName, jobKeys);
                            if (dsRegisters.Tables[0].Rows.Count > 0)
                            {
                                LogRetrievedRecords(connection, dsRegisters.Tables[0].Rows.Count, jobKeys);
                                // If processing any row throws, the rows that completed are marked
                                // as processed first, and the exception then reaches the catch
                                // below before anything is assigned here.
                                acknowledgeDBRegisters = ProcessDBFile(dsRegisters, dbService, connection);

                                // When every row returned JobMoved, the list is empty and no
                                // status update is sent.
                                if (acknowledgeDBRegisters.Count > 0)
                                    TryUpdateProcessedStatus(dbService, ref acknowledgeDBRegisters, connection);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Exceptions from the read, from row processing or from the status
                            // update all end up here and count as a connection failure, which
                            // delays the next attempt by the failure window.
                            HandleGeneralException(dbService, connection, ex);
                        }

                        // One-second pause after every granted attempt, successful or not, before
                        // polling again.
                        Thread.Sleep(1000);
                    }
                }
            });
        }

        /// <summary>
        /// Logs the row count on every read, and the job keys at most once per two minutes.
        /// _lastRead is shared by all reader threads of this instance, so within one window only
        /// the first connection to read gets its keys logged. Example: keys logged at minute 0,
        /// skipped at minute 1, logged again at minute 2.5.
        /// </summary>
        private void LogRetrievedRecords(DataBaseInputConnectionVO connection, int recordCount, List<string> jobKeys)
        {
            _log.DebugFormat($"Quantidade de registros capturados da {connection.TableName}: {recordCount}");

            if (_lastRead == DateTime.MinValue || DateTime.UtcNow.Subtract(_lastRead).TotalMinutes > 2)
            {
                _log.DebugFormat($"JobKeys: {string.Join(", ", jobKeys)} consultadas na tabela: {connection.TableName} Id: {connection.id}.");
                _lastRead = DateTime.UtcNow;
            }
        }

        /// <summary>
        /// Runs the per-row handler over the first table of the read and returns the IDs to mark as
        /// processed. On an exception it first writes back the IDs collected so far, then rethrows.
        /// </summary>
        private List<long> ProcessDBFile(DataSet dsRegisters, DataBaseInputServiceImpl dbService, DataBaseInputConnectionVO connection)
        {
            var processedRegisters = new List<long>(10);

            // Processar de forma paralela
            var enumerable = dsRegisters.Tables[0].AsEnumerable();
            try
            {
            // At most 50 rows run at once. Parallel.ForEach waits for running rows to finish and
            // then throws their exceptions wrapped in an AggregateException.
            Parallel.ForEach(enumerable, new ParallelOptions { MaxDegreeOfParallelism = 50 }, (dr) =>
            {
                // The ID column is parsed before the handler runs, so a non-numeric ID throws a
                // FormatException for that row without calling the handler.
                var id = Convert.ToInt64(dr["ID"].ToString());
                var result = ProcessDBFile(dr);
                // JobMoved rows are left out of the list and are not marked as processed.
                if(result != InputProcessResultEnum.JobMoved)
                {
                    // The lock is needed because List<long> is not safe for concurrent Add calls
                    // from the parallel workers.
                    lock (processedRegisters)
                        processedRegisters.Add(id);
                }
            });
            }
            catch
            {
                // Rows that completed before the failure are marked now, so they are not left
                // unmarked just because another row failed.
                if (processedRegisters.Count > 0)
                    TryUpdateProcessedStatus(dbService, ref processedRegisters, connection);
                // If the status update above throws, that exception propagates instead of the
                // original processing exception.
                throw;
            }

            return processedRegisters;
        }

        /// <summary>
        /// Writes the IDs back, and on any exception runs one retry through
        /// HandleUpdateStatusException and then rethrows. The list is cleared in every case, so the
        /// caller's list is empty after the call.
        /// </summary>
        private void TryUpdateProcessedStatus(DataBaseInputServiceImpl dbService, ref List<long> processedRegisters, DataBaseInputConnectionVO connection)
        {
            try
            {
                UpdateProcessedStatus(dbService, processedRegisters, connection);
            }
            catch (Exception ex)
            {
                HandleUpdateStatusException(ex, dbService, processedRegisters, connection);
                // The rethrow happens even when the retry inside HandleUpdateStatusException
                // succeeded, so the reader loop still records the attempt as a failure.
                throw;
            }
            finally
            {
                // Clearing even on failure means IDs that could not be written are not retried
                // from this list.
                processedRegisters.Clear();
            }
        }

        /// <summary>
        /// Sets the processed status and then reads it back. A failed check does not throw here; it
        /// hands a built exception to the retry handler, which only logs unless the retry itself
        /// throws.
        /// </summary>
        private void UpdateProcessedStatus(DataBaseInputServiceImpl dbService, List<long> processedRegisters, DataBaseInputConnectionVO connection)
        {
            _log.DebugFormat("Atualizando {0} registros processados da tabela de entrada {1}. Ids: {2}",
                processedRegisters.Count, connection.TableName, string.Join(", ", processedRegisters));

            UpdateProcessedInputStatus(dbService, processedRegisters, connection);

            bool hasUpdated = HasUpdatedSatus(dbService, processedRegisters, connection);

            if (hasUpdated)
            {
                _log.DebugFormat("Registros processados da tabela de entrada {0} atualizados com sucesso", connection.TableName);
            }
            else
            {
                _log.DebugFormat("Registros processados da tabela de entrada {0} NÃO foram atualizados com sucesso para o status 1. Será feita uma nova tentativa.", connection.TableName);
                // This exception object is only passed along for its message in the error log; it
                // is never thrown.
                var messageException = new Exception($"Falha ao atualizar os registros processados da tabela " +
                    $"{connection.TableName} para o status 1.");
                HandleUpdateStatusException(messageException, dbService, processedRegisters, connection);
            }
        }

        /// <summary>
        /// Logs the original error, then retries the set-and-verify once. A retry that runs but
        /// fails verification is only logged. A retry that throws is logged as fatal, blocks this
        /// thread for a minute, and is rethrown.
        /// </summary>
        private void HandleUpdateStatusException(Exception ex, DataBaseInputServiceImpl dbService, List<long> processedRegisters, DataBaseInputConnectionVO connection)
        {
            _log.ErrorFormat("Erro atualizando {0} registros processados na tabela de entrada {1}. Detalhes {2}",
                processedRegisters.Count, connection.TableName, HelperXml.FormatExceptionMsg(ex));

            try
            {
                _log.DebugFormat("Tentando atualizar novamente os {0} registros processados da tabela de entrada {1}",
                    processedRegisters.Count, connection.TableName);
                UpdateProcessedInputStatus(dbService, processedRegisters, connection);

                bool hasUpdated = HasUpdatedSatus(dbService, processedRegisters, connection);

                if (hasUpdated)
                {
                    _log.DebugFormat("{0} Registros processados da tabela de entrada {1} atualizados com sucesso", 
                        processedRegisters.Count, connection.TableName);
                }
                else
                {
                    _log.DebugFormat("A nova tentativa de atualizar os registros processados da tabela de entrada {0} FALHOU. Uma nova tentativa será feita quando a aplicação retomar o ciclo de processamento.", connection.TableName);
                }
            }
            catch (Exception exn)
            {
                _log.FatalFormat("Erro atualizando {0} registros processados na tabela de entrada {1}. Detalhes {2}",
                    processedRegisters.Count, connection.TableName, HelperXml.FormatExceptionMsg(exn));
                // The sleep runs on the connection's reader thread, so polling of this connection
                // stops for that minute.
                Thread.Sleep(TimeSpan.FromMinutes(1));
                // The exception rethrown is the one from the retry (exn), not the original ex.
                throw;
            }
        }
        private static bool HasUpdatedSatus(DataBaseInputServiceImpl dbService, List<long> processedRegisters, DataBaseInputConnectionVO connection)
        {
            // Returns the service's read-back check that the given IDs now carry the processed
            // status in the table.
            bool hasUpdated = dbService.HasUpdatedToProcessed(processedRegisters, connection.TableName);
            return hasUpdated;
        }

        private void HandleGeneralException(DataBaseInputServiceImpl dbService, DataBaseInputConnectionVO connection, Exception ex)
        {
            // Only the formatted message of the exception is recorded; the connection's failure
            // count and timestamp are updated through RegistryFail.
            RegistryFail(connection, HelperXml.FormatExceptionMsg(ex));
        }
        private static void UpdateProcessedInputStatus(DataBaseInputServiceImpl dbService, List<long> processedRegisters, DataBaseInputConnectionVO connection)
        {
            // An empty list skips the database call entirely.
            if (processedRegisters.Count < 1)
                return;

            dbService.SetProcessed(processedRegisters, connection.TableName);
        }

        /// <summary>
        /// Removes both the timestamp and the count for this connection, so the next
        /// CheckShouldProcessInputConnection grants an attempt immediately.
        /// </summary>
        private void ClearConnectionFailLists(DataBaseInputConnectionVO connection)
        {
            if (_lastConnectionFail.ContainsKey(connection.id.ToString()))
            {
                DateTime di;
                _lastConnectionFail.TryRemove(connection.id.ToString(), out di);
            }
            if (_totalConnectionFail.ContainsKey(connection.id.ToString()))
            {
                int di;
                _totalConnectionFail.TryRemove(connection.id.ToString(), out di);
            }
        }

        /// <summary>
        /// Without a failure record, it grants an attempt. With one, it grants only after the
        /// waiting window and restarts the window from now; otherwise it returns the passed-in
        /// processJob. Example: count 3 and last failure 30 s ago gives false, while 70 s ago gives
        /// true. Count 6 needs 10 minutes.
        /// </summary>
        private bool CheckShouldProcessInputConnection(DataBaseInputConnectionVO connection, bool processJob)
        {
            if (_totalConnectionFail.ContainsKey(connection.id.ToString()))
            {
                if (Convert.ToInt32(_totalConnectionFail[connection.id.ToString()]) <= 5)
                {
                    TimeSpan time = DateTime.Now.Subtract(_lastConnectionFail[connection.id.ToString()]);
                    if (time.TotalMinutes >= 1)
                    {
                        processJob = true;
                        // Moving the timestamp to now when granting means that, if the record
                        // survives, the next attempt waits a full window from this one.
                        _lastConnectionFail[connection.id.ToString()] = DateTime.Now;
                    }
                }
                else
                {
                    if (DateTime.Now.Subtract(_lastConnectionFail[connection.id.ToString()]).TotalMinutes >= 10)
                    {
                        processJob = true;
                        _lastConnectionFail[connection.id.ToString()] = DateTime.Now;
                    }
                }
            }
            else
            {
                processJob = true;
            }
            return processJob;
        }

        /// <summary>
        /// Creates, names and starts the thread, and records it in _inputConnectionReaderThreads
        /// only after Start, so the thread may already be running before it is registered.
        /// </summary>
        private void CreateAndStartInputConnectionThread(string name, long connectionId, Action action)
        {
            // A new Thread is a foreground thread by default, so it keeps the process alive until
            // its loop ends.
            var thr = new Thread(action.Invoke);
            thr.Priority = ThreadPriority.AboveNormal;
            thr.Name = name;
            thr.Start();

            _inputConnectionReaderThreads[connectionId] = thr;
        }
        /// <summary>
        /// Decompresses the document and returns the row's ID plus a suffix chosen by the KIND
        /// column, the job type and markers in the content. It returns an empty string when no
        /// suffix applies. Example: KIND Texto, an NFe job, ID 7 and content "123;ENVIO;..." give
        /// "7-env-lot.txt", because ";ENVIO" starts at index 3.
        /// </summary>
        protected string CreateFileName(DataRow dr, JalvaTec.eForms.VO.Job.TorrelioJobVO torrelioJob, string documentData)
        {
            documentData = Compression.DeCompress(documentData);
            string fileName = dr["ID"].ToString();
            string finalPart = string.Empty;
            // format is the enum member name of KIND, with only "Texto" replaced by "txt"; Xml and
            // Pdf stay "Xml" and "Pdf".
            string format = Convert.ToString((DataBaseInputConnectionKind)Convert.ToInt16(dr["KIND"].ToString()));
            format = format.Replace("Texto", "txt");
            switch ((DataBaseInputConnectionKind)Convert.ToInt16(dr["KIND"].ToString()))
            {
                case DataBaseInputConnectionKind.Texto:
                    if (torrelioJob is JalvaTec.Services.Business.TorrelioJob.TorrelioNfeJobVO || torrelioJob is JalvaTec.Services.Business.TorrelioJob.TorrelioFilterJobVO)
                    {
                        // Each text marker counts only when it starts at index 0 through 19 of the
                        // decompressed content. The first marker that matches, in this order,
                        // decides the suffix.
                        if (documentData.IndexOf(";CANCELAMENTO") >= 0 && documentData.IndexOf(";CANCELAMENTO") < 20)
                        {
                            finalPart = "-ped-can." + format;
                        }
                        else if (documentData.IndexOf(";ENVIO") >= 0 && documentData.IndexOf(";ENVIO") < 20)
                        {
                            finalPart = "-env-lot." + format;
                        }
                        else if (documentData.IndexOf(";INUTILIZACAO") >= 0 && documentData.IndexOf(";INUTILIZACAO") < 20)
                        {
                            finalPart = "-ped-inu." + format;
                        }
                        else if (documentData.IndexOf(";CANCINUT") >= 0 && documentData.IndexOf(";CANCINUT") < 20)
                        {
                            finalPart = "-ped-can-inu." + format;
                        }
                        else if (documentData.IndexOf(";CONSULTA") >= 0 && documentData.IndexOf(";CONSULTA") < 20)
                        {
                            finalPart = "-cons." + format;
                        }
                        else if (documentData.IndexOf(";ABORT") >= 0 && documentData.IndexOf(";ABORT") < 20)
                        {
                            finalPart = "-ped-abort." + format;
                        }
                        else if (documentData.IndexOf(";AJUSTE") >= 0 && documentData.IndexOf(";AJUSTE") < 20)
                        {
                            finalPart = "-ped-ajuste." + format;
                        }
                        else if (documentData.IndexOf(";IMPRESSAO") >= 0 && documentData.IndexOf(";IMPRESSAO") < 20)
                        {
                            finalPart = "-ped-print." + format;
                        }
                        else if (documentData.IndexOf(";RECOPI") >= 0 && documentData.IndexOf(";RECOPI") < 20)
                        {
                            finalPart = "-ped-recopi." + format;
                        }
                        else if (documentData.StartsWith("20000;"))
                        {
                            finalPart = "-ped-bol." + format;
                        }
                        else
                        {
                            finalPart = "-env." + format;
                        }
                    }
                    else if (torrelioJob is JalvaTec.Services.Business.TorrelioJob.TorrelioMDFeJobVO)
                    {
                        // For MDFe text the first five markers are accepted at index 0 through 20.
                        if (documentData.IndexOf(";CANCELAMENTO") >= 0 && documentData.IndexOf(";CANCELAMENTO") < 21)
                        {
                            finalPart = "-ped-can." + format;
                        }
                        else if (documentData.IndexOf(";ENVIO") >= 0 && documentData.IndexOf(";ENVIO") < 21)
                        {
                            finalPart = "-env-lot." + format;
                        }
                        else if (documentData.IndexOf(";CONSULTANAOENC") >= 0 && documentData.IndexOf(";CONSULTANAOENC") < 21)
                        {
                            finalPart = "-ped-consNaoEnc." + format;
                        }
                        else if (documentData.IndexOf(";CONSULTA") >= 0 && documentData.IndexOf(";CONSULTA") < 21)
                        {
                            finalPart = "-cons." + format;
                        }
                        else if (documentData.IndexOf(";ABORT") >= 0 && documentData.IndexOf(";ABORT") < 21)
                        {
                            finalPart = "-ped-abort." + format;
                        }
                        else if (documentData.IndexOf(";AJUSTE") >= 0 && documentData.IndexOf(";AJUSTE") < 20)
                        {
                            finalPart = "-ped-ajuste." + format;
                        }
                        else if (documentData.IndexOf(";IMPRESSAO") >= 0 && documentData.IndexOf(";IMPRESSAO") < 20)
                        {
                            finalPart = "-ped-print." + format;
                        }
                        else
                        {
                            finalPart = "-env." + format;
                        }
                    }
                    else if (torrelioJob is JalvaTec.Services.Business.TorrelioJob.TorrelioCteJobVO)
                    {
                        // For CTe text, ";ENVIO" gives "-cte." instead of the "-env-lot." used for
                        // NFe and MDFe.
                        if (documentData.IndexOf(";ENVIO") >= 0 && documentData.IndexOf(";ENVIO") < 20)
                        {
                            finalPart = "-cte." + format;
                        }
                        else if (documentData.IndexOf(";CANCELAMENTO") >= 0 && documentData.IndexOf(";CANCELAMENTO") < 20)
                        {
                            finalPart = "-ped-can." + format;
                        }
                        else if (documentData.IndexOf(";INUTILIZACAO") >= 0 && documentData.IndexOf(";INUTILIZACAO") < 20)
                        {
                            finalPart = "-ped-inu." + format;
                        }
                        else if (documentData.IndexOf(";CANCINUT") >= 0 && documentData.IndexOf(";CANCINUT") < 20)
                        {
                            finalPart = "-ped-can-inu." + format;
                        }
                        else if (documentData.IndexOf(";CONSULTA") >= 0 && documentData.IndexOf(";CONSULTA") < 20)
                        {
                            finalPart = "-cons." + format;
                        }
                        else if (documentData.IndexOf(";ABORT") >= 0 && documentData.IndexOf(";ABORT") < 20)
                        {
                            finalPart = "-ped-abort." + format;
                        }
                        else if (documentData.IndexOf(";IMPRESSAO") >= 0 && documentData.IndexOf(";IMPRESSAO") < 20)
                        {
                            finalPart = "-ped-print." + format;
                        }
                        else
                        {
                            finalPart = "-env." + format;
                        }
                    }
                    else if (torrelioJob is Services.Business.TorrelioJob.TorrelioEntryJobVO)
                    {
                        // ";CONSULTADEST" and ";CONSULTADFE" come before ";CONSULTA" because both
                        // also contain it.
                        if (documentData.IndexOf(";CONSULTADEST") >= 0 && documentData.IndexOf(";CONSULTADEST") < 20)
                        {
                            finalPart = "-ped-list." + format;
                        }
                        else if (documentData.IndexOf(";CONSULTADFE") >= 0 && documentData.IndexOf(";CONSULTADFE") < 20)
                        {
                            finalPart = "-ped-dfe." + format;
                        }
                        else if (documentData.IndexOf(";CONSULTA") >= 0 && documentData.IndexOf(";CONSULTA") < 20)
                        {
                            finalPart = "-ped-cons." + format;
                        }
                        else if (documentData.IndexOf(";PEDIDODOWNLOAD") >= 0 && documentData.IndexOf(";PEDIDODOWNLOAD") < 20)
                        {
                            finalPart = "-ped-down." + format;
                        }
                        else if (documentData.IndexOf(";IMPRESSAO") >= 0 && documentData.IndexOf(";IMPRESSAO") < 20)
                        {
                            finalPart = "-ped-print." + format;
                        }
                        else
                        {
                            finalPart = "-env." + format;
                        }
                    }
                    else if (torrelioJob is JalvaTec.Services.Business.TorrelioJob.TorrelioFPSJobVO || torrelioJob is JalvaTec.Services.Business.TorrelioJob.TorrelioDPSJobVO)
                    { 
                        // FPS and DPS text skips the marker checks. The name gets the current tick
                        // count and a ".lock" ending, so ID 7 gives "7.spl_<ticks>.lock" and
                        // repeated calls produce different names.
                        string sw = "_" + System.DateTime.Now.Ticks.ToString();
                        finalPart = ".spl" + sw + ".lock";
                    }
                    else
                    {
                        // Text for any other job type gets only the extension, e.g. "7.txt".
                        finalPart = "." + format;
                    }
                    break;
                case DataBaseInputConnectionKind.Xml:
                    if (torrelioJob is JalvaTec.Services.Business.TorrelioJob.TorrelioNfeJobVO || torrelioJob is JalvaTec.Services.Business.TorrelioJob.TorrelioFilterJobVO)
                    {
                        // XML tags are matched anywhere in the content, not just near the start,
                        // and the first tag that matches in this order decides the suffix.
                        if (documentData.IndexOf("<infNFe") >= 0)
                        {
                            finalPart = "." + format;
                        }
                        else if (documentData.IndexOf("<infCanc") >= 0)
                        {
                            finalPart = "-ped-can." + format;
                        }
                        else if (documentData.IndexOf("<infInut") >= 0)
                        {
                            finalPart = "-ped-inu." + format;
                        }
                        else if (documentData.IndexOf("<consSitNFe") >= 0)
                        {
                            finalPart = "-cons." + format;
                        }
                        else if (documentData.IndexOf("<nfeCancInut") >= 0)
                        {
                            finalPart = "-ped-can-inu." + format;
                        }
                        else if (documentData.IndexOf("<abort") >= 0)
                        {
                            finalPart = "-ped-abort." + format;
                        }
                        else if (documentData.IndexOf("<ajustar") >= 0)
                        {
                            finalPart = "-ped-ajuste." + format;
                        }
                        else if (documentData.IndexOf("<boleto>") >= 0)
                        {
                            finalPart = "-ped-bol." + format;
                        }
                        else if (documentData.IndexOf("<ListaSolicitacoes") >= 0)
                        {
                            finalPart = "-ped-recopi." + format;
                        }
                        else if (documentData.IndexOf("<impressionitems>") >= 0)
                        {
                            finalPart = "-ped-print." + format;
                        }
                        else if (documentData.IndexOf("consStatServ") >= 0)
                        {
                            finalPart = "-ped-status." + format;
                        }
                        else
                        {
                            finalPart = "-env." + format;
                        }
                    }
                    else if (torrelioJob is JalvaTec.Services.Business.TorrelioJob.TorrelioMDFeJobVO)
                    {
                        if (documentData.IndexOf("<infMDFe") >= 0)
                        {
                            finalPart = "." + format;
                        }
                        else if (documentData.IndexOf("<evEncMDFe") >= 0)
                        {
                            finalPart = "-ped-can." + format;
                        }
                        else if (documentData.IndexOf("<consSitMDFe") >= 0)
                        {
                            finalPart = "-cons." + format;
                        }
                        else if (documentData.IndexOf("<abort") >= 0)
                        {
                            finalPart = "-ped-abort." + format;
                        }
                        else if (documentData.IndexOf("<ajustar") >= 0)
                        {
                            finalPart = "-ped-ajuste." + format;
                        }
                        else if (documentData.IndexOf("<consMDFeNaoEnc") >= 0)
                        {
                            finalPart = "-ped-consNaoEnc." + format;
                        }
                        else
                        {
                            finalPart = "-env." + format;
                        }
                    }
                    else if (torrelioJob is JalvaTec.Services.Business.TorrelioJob.TorrelioCteJobVO)
                    {
                        // A CTe document ("<infCte") gets "-cte.Xml", in contrast to the bare
                        // ".Xml" that NFe and MDFe documents get.
                        if (documentData.IndexOf("<infCte") >= 0)
                        {
                            finalPart = "-cte." + format;
                        }
                        else if (documentData.IndexOf("<cancCTe") >= 0)
                        {
                            finalPart = "-ped-can." + format;
                        }
                        else if (documentData.IndexOf("<inutCTe") >= 0)
                        {
                            finalPart = "-ped-inu." + format;
                        }
                        else if (documentData.IndexOf("<consSitCTe") >= 0)
                        {
                            finalPart = "-cons." + format;
                        }
                        else if (documentData.IndexOf("<cteCancInut") >= 0)
                        {
                            finalPart = "-ped-can-inu." + format;
                        }
                        else if (documentData.IndexOf("<abort") >= 0)
                        {
                            finalPart = "-ped-abort." + format;
                        }
                        else
                        {
                            finalPart = "-env." + format;
                        }
                    }
                    else if (torrelioJob is Services.Business.TorrelioJob.TorrelioEntryJobVO)
                    {
                        // Any of the three situation-query roots gives "-ped-cons.Xml"; for entry
                        // jobs, XML without a recognised root falls back to "-ped-evt.Xml".
                        if (documentData.Contains("<consSitNFe") || documentData.Contains("<consSitCTe") || documentData.Contains("<consSitMDFe"))
                        {
                            finalPart = "-ped-cons." + format;
                        }
                        else if (documentData.Contains("<consNFeDest"))
                        {
                            finalPart = "-ped-list." + format;
                        }
                        else if (documentData.Contains("<downloadNFe"))
                        {
                            finalPart = "-ped-down." + format;
                        }
                        else if (documentData.Contains("<distDFeInt"))
                        {
                            finalPart = "-ped-dfe." + format;
                        }
                        else if (documentData.Contains("<ImpressionRequest"))
                        {
                            finalPart = "-ped-print." + format;
                        }
                        else
                        {
                            finalPart = "-ped-evt." + format;
                        }
                    }
                    // XML for a job type not listed above leaves finalPart empty, so the method
                    // returns an empty string.
                    break;
                case DataBaseInputConnectionKind.Pdf:
                    {
                        // PDF rows get a tick-based name regardless of job type, e.g. ID 7 gives
                        // "7.Pdf_<ticks>.lock".
                        string sw = "_" + System.DateTime.Now.Ticks.ToString();
                        finalPart = "." + format + sw + ".lock";
                        break;
                    }
                // Any other KIND leaves finalPart empty, which yields an empty string.
                default:
                    break;
            }


            // The ID alone is never returned; without a suffix the caller gets an empty string.
            return string.IsNullOrEmpty(finalPart) ? string.Empty : fileName + finalPart;
        }

        /// <summary>
        /// Like CreateFileName but for event requests. It starts from the row ID and appends an
        /// event suffix only when an event marker is found, so for the listed job types a non-event
        /// document returns the bare ID with no extension. Any exception is logged at debug level,
        /// and whatever name was built so far is returned, possibly empty.
        /// </summary>
        protected string CreateFileNameEvent(DataRow dr, JalvaTec.eForms.VO.Job.TorrelioJobVO torrelioJob, string documentData)
        {
            string fileName = string.Empty;

            try
            {
                // Decompression is inside the try, so a corrupt document is logged and yields an
                // empty name instead of throwing to the caller.
                documentData = Compression.DeCompress(documentData);
                fileName = dr["ID"].ToString();
                string format = Convert.ToString((DataBaseInputConnectionKind)Convert.ToInt16(dr["KIND"].ToString()));
                format = format.Replace("Texto", "txt");
                switch ((DataBaseInputConnectionKind)Convert.ToInt16(dr["KIND"].ToString()))
                {
                    case DataBaseInputConnectionKind.Texto:
                        if (torrelioJob is JalvaTec.Services.Business.TorrelioJob.TorrelioNfeJobVO ||
                            torrelioJob is JalvaTec.Services.Business.TorrelioJob.TorrelioFilterJobVO ||
                            torrelioJob is Services.Business.TorrelioJob.TorrelioEntryJobVO ||
                            torrelioJob is JalvaTec.Services.Business.TorrelioJob.TorrelioMDFeJobVO ||
                            torrelioJob is JalvaTec.Services.Business.TorrelioJob.TorrelioCteJobVO)
                        {
                            // ";EVENTO" counts only when it starts at index 0 through 19; text for
                            // job types outside the list gets a plain ".txt" instead.
                            if (documentData.IndexOf(";EVENTO") >= 0 && documentData.IndexOf(";EVENTO") < 20)
                            {
                                fileName += "-ped-evt." + format;
                            }
                        }
                        else
                        {
                            fileName += "." + format;
                        }
                        break;
                    case DataBaseInputConnectionKind.Xml:
                        if (torrelioJob is JalvaTec.Services.Business.TorrelioJob.TorrelioNfeJobVO ||
                            torrelioJob is JalvaTec.Services.Business.TorrelioJob.TorrelioFilterJobVO ||
                            torrelioJob is JalvaTec.Services.Business.TorrelioJob.TorrelioMDFeJobVO ||
                            torrelioJob is JalvaTec.Services.Business.TorrelioJob.TorrelioCteJobVO)
                        {
                            // Any of the three event roots, anywhere in the content, gives
                            // "-ped-evt.Xml". Entry jobs get a plain ".Xml", and other job types
                            // get the bare ID.
                            if (documentData.IndexOf("<infEvento") >= 0 || documentData.IndexOf("<envRegSaida") >= 0 || documentData.IndexOf("<cancRegSaida") >= 0)
                            {
                                fileName += "-ped-evt." + format;
                            }
                        }
                        else if (torrelioJob is Services.Business.TorrelioJob.TorrelioEntryJobVO)
                        {
                            fileName += "." + format;
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // The exception is swallowed after logging, so callers must check the returned
                // name themselves.
                _log.DebugFormat("Erro ao tentar criar o nome do arquivo de evento. Detalhes: {0}", ex);
            }

            return fileName;
        }

        /// <summary>
        /// Logs the failure, stamps the failure time, and increments the per-connection count,
        /// starting it at 1 when no entry exists. The Event Viewer write happens only when an entry
        /// exists with a stored count of 0.
        /// </summary>
        private void RegistryFail(DataBaseInputConnectionVO objDbInput, string errorMessage)
        {
            string msg = "Falha ao tentar se conectar a DBInputConnection " + objDbInput.name + ". ";
            if (_totalConnectionFail.ContainsKey(objDbInput.id.ToString()))
                if (Convert.ToInt32(_totalConnectionFail[objDbInput.id.ToString()]) == 0)
                    uUtil.WriteLogOnEventViewer(msg + errorMessage, this.ServiceName);


            _log.DebugFormat(msg + errorMessage);
            // The timestamp is written before the count, so whenever
            // CheckShouldProcessInputConnection finds a count, the matching timestamp is already
            // present for its indexer lookup.
            _lastConnectionFail[objDbInput.id.ToString()] = DateTime.Now;

            if (_totalConnectionFail.ContainsKey(objDbInput.id.ToString()))
            {
                _totalConnectionFail[objDbInput.id.ToString()] = Convert.ToInt32(_totalConnectionFail[objDbInput.id.ToString()]) + 1;
            }
            else
            {
                _totalConnectionFail[objDbInput.id.ToString()] = 1;
            }
        }
        #endregion
    }

    /// <summary>
    /// Pairs a database input connection with the executor that owns it; NeedAddDataBaseInput uses
    /// both to decide whether a registration is a duplicate.
    /// </summary>
    public sealed class DbInputConnectionOrganizerVO
    {
        public int ExecutorId { get; set; }
        public DataBaseInputConnectionVO dbInputConnection { get; set; }

        public bool ThreadStarted { get; set; }
    }

    /// <summary>
    /// Treats two connections as equal when their ids match, ignoring connection string, table and
    /// job keys. A null argument throws a NullReferenceException.
    /// </summary>
    public class DataBaseInputConnectionEqualityComparer : IEqualityComparer<DataBaseInputConnectionVO>
    {
        public bool Equals(DataBaseInputConnectionVO x, DataBaseInputConnectionVO y)
        {
            return x.id == y.id;
        }

        public int GetHashCode(DataBaseInputConnectionVO obj)
        {
            return obj.id.GetHashCode();
        }
    }
}
