/*
 * Base for services that poll database input tables with one reader thread per connection and turn
 * each unprocessed row into work for a subclass. A reader thread asks CanSearchFiles whether the
 * connection's failure backoff has expired, then drops the failure record. It fetches rows
 * matching that connection's job keys through the service in _servicesByTable, hands each row to
 * ProcessDBFile and marks it Processed. Any error lands in RegistryFail, which stamps the failure
 * time the next CanSearchFiles check waits on. The file-name helpers build names from a row's Id,
 * its input kind and, for CTe jobs, markers in the decompressed content.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using log4net;
using JalvaTec.eForms.ImpressionControl.Interface;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Abstract;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.InputConnection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Dynamic;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Dynamic;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.Util.Log;
namespace JalvaTec.eForms.New.Core.Business.Impl.Manager.DatabaseInput
{
    public abstract class DatabaseInputManager : AbstractInputManager
    {
        #region members

        /// <summary>
        /// Connections already registered, each paired with its executor; NeedAddDataBaseInput
        /// searches this list to reuse an existing connection.
        /// </summary>
        protected List<DbInputConnectionOrganizerVO> DBInputConnections = new List<DbInputConnectionOrganizerVO>();

        protected string ServiceName;

        /// <summary>
        /// Failure record per connection Id; no entry means the connection may be read at once,
        /// while an entry makes CanSearchFiles apply a wait.
        /// </summary>
        protected ConcurrentDictionary<long, ConnectionFail> _connectionFails =
            new ConcurrentDictionary<long, ConnectionFail>();

        /// <summary>
        /// Keyed by connection Id; each reader thread looks up its service here on every pass.
        /// </summary>
        protected ConcurrentDictionary<long, IDynamicDatabaseInputService> _servicesByTable =
            new ConcurrentDictionary<long, IDynamicDatabaseInputService>();

        protected ConcurrentDictionary<long, Thread> _inputConnectionReaderThreads = new ConcurrentDictionary<long, Thread>();

        /// <summary>
        /// Job keys per connection Id used to filter unread rows; it is not created here, so it and
        /// an entry for each connection must exist before a reader thread first reads.
        /// </summary>
        protected ConcurrentDictionary<long, IEnumerable<string>> _instanceJobKeys;

        protected bool _stopDbInputConnectionsThreads = false;

        /// <summary>
        /// One timestamp for all reader threads of this instance, so the two-minute throttle on
        /// job-key logging is shared across connections.
        /// </summary>
        private DateTime _lastRead;

        #endregion

        /// <summary>
        /// Called once per fetched row; the reader loop ignores the return value, and an exception
        /// skips the Processed update and registers a connection failure.
        /// </summary>
        protected abstract bool ProcessDBFile(DynamicDatabaseInputVO databaseValue);

        #region methods

        /// <summary>
        /// Matches case-insensitively on connection string and table name, and requires the same
        /// executor. On a match the ref argument is replaced by the registered instance and false
        /// is returned, so the caller goes on with the connection already in the list; true means
        /// no match was found.
        /// </summary>
        protected bool NeedAddDataBaseInput(ref DataBaseInputConnectionVO databaseInput, long executorId)
        {
            foreach (var dbInputConnector in DBInputConnections)
            {
                if (databaseInput.ConnectionString.ToLower() == dbInputConnector.dbInputConnection.ConnectionString.ToLower()
                    && databaseInput.TableName.ToLower() == dbInputConnector.dbInputConnection.TableName.ToLower()
                    && dbInputConnector.ExecutorId == executorId)
                {
                    databaseInput = dbInputConnector.dbInputConnection;
                    return false;
                }
            }

            return true;
        }


        protected void CreateInputReaderThread(DataBaseInputConnectionVO connection)
        {
            // The thread runs until the service instance dies or _stopDbInputConnectionsThreads is
            // set; each pass ends with a one-second wait, whether it read rows, failed or was held
            // back by the backoff.
            CreateAndStartInputConnectionThread($"TDI_{connection.Id}", connection.Id, () =>
            {
                while (ServiceInstanceIsAlive() && !_stopDbInputConnectionsThreads)
                {
                    if (!CanSearchFiles(connection))
                    {
                        Thread.Sleep(1000);
                        continue;
                    }

                    // A service must already be registered for connection.Id here; the dictionary
                    // indexer throws when the key is absent.
                    var dynamicService = _servicesByTable[connection.Id];

                    // Passing CanSearchFiles counts as a new attempt, so the old failure record is
                    // dropped; a failure in this pass creates a fresh one through RegistryFail.
                    RemoveConnectionFail(connection);

                    try
                    {
                        // Runs through the access facade and fetches only rows not yet processed
                        // for this connection's job keys.
                        var databaseValues = _databaseAccessFacade.InvokeSingleMethod(() => dynamicService.GetRowsNotProcessedByJobKey(_instanceJobKeys[connection.Id].ToList()));

                        LogRetrievedRecords(connection, databaseValues, databaseValues.Count());

                        foreach (var databaseValue in databaseValues)
                        {
                            try
                            {
                                ProcessDBFile(databaseValue);
                                TryUpdateProcessedStatus(dynamicService, databaseValue, connection.Name, connection.TableName);

                                // Stops handling the rest of the batch when an abort was requested
                                // for this thread; the row just handled has already been marked.
                                if (Thread.CurrentThread.ThreadState == ThreadState.AbortRequested)
                                {
                                    break;
                                }
                            }
                            catch (Exception e)
                            {
                                // A failing row only registers a connection failure, and the loop
                                // moves on to the next row while this row stays unmarked. Because
                                // RegistryFail stamps LastFail, the next pass waits at least one
                                // minute in CanSearchFiles.
                                HandleGeneralException(connection, dynamicService, databaseValue, e);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        _log.ErrorFormat("Ocorreu um erro durante a leitura do banco de dados: {0}", ex.Message);
                        // A failed fetch follows the same path, with no row attached.
                        HandleGeneralException(connection, dynamicService, null, ex);
                    }

                    Thread.Sleep(1000);
                }
            });
        }


        private void LogRetrievedRecords(DataBaseInputConnectionVO connection, IList<DynamicDatabaseInputVO> databaseValues, int recordCount)
        {
            if (databaseValues.Count > 0)
                _log.DebugFormat($"Quantidade de registros capturados da {connection.TableName}: {recordCount}");

            // Job keys are logged on the first non-empty read and then at most once every two
            // minutes. For example, reads at 10:00:00, 10:01:00 and 10:02:30 log keys only at the
            // first and third.
            if (databaseValues.Count > 0 && (_lastRead == DateTime.MinValue || DateTime.UtcNow.Subtract(_lastRead).TotalMinutes > 2))
            {
                _log.DebugFormat($"JobKeys: {string.Join(", ", _instanceJobKeys[connection.Id])} consultadas na tabela: {connection.TableName} Id: {connection.Id}.");
                _lastRead = DateTime.UtcNow;
            }
        }


        private void TryUpdateProcessedStatus(IDynamicDatabaseInputService dbService, DynamicDatabaseInputVO databaseValue, string connectionName, string tableName)
        {

            try
            {
                UpdateProcessedInputStatus(dbService, databaseValue, tableName);
            }
            catch (Exception e)
            {
                // On failure one more attempt is made; if that also fails, the exception
                // propagates to the per-row catch in the reader loop.
                HandleUpdateStatusException(e, dbService, databaseValue, tableName);
            }
        }

        private void HandleUpdateStatusException(Exception ex, IDynamicDatabaseInputService dbService, DynamicDatabaseInputVO databaseValue, string tableName)
        {
            _log.ErrorFormat("Erro atualizando o ID {0} registro processado na tabela de entrada {1}. Detalhes {2}",
                                    databaseValue.Id, tableName, ExceptionHelper.FormatExceptionMsg(ex));
            try
            {
                _log.DebugFormat("Tentando atualizar novamente o ID {0} processados na tabela de entrada {1}",
                                    databaseValue.Id, tableName);
                // Waits 1.5 seconds before the single retry.
                Thread.Sleep(1500);
                UpdateProcessedInputStatus(dbService, databaseValue, tableName);
                _log.DebugFormat("ID {0} processado na tabela de entrada {1} atualizado com sucesso",
                                  databaseValue.Id, tableName);
            }
            catch (Exception e)
            {
                _log.FatalFormat("Erro atualizando ID {0} na tabela de entrada {1}. Detalhes {2}",
                                        databaseValue.Id, tableName, ExceptionHelper.FormatExceptionMsg(e));
                // Holds the reader thread for one minute before rethrowing; the rethrow then
                // registers a failure for the whole connection.
                Thread.Sleep(TimeSpan.FromMinutes(1));
                throw;
            }

        }

        private void HandleGeneralException(DataBaseInputConnectionVO connection, IDynamicDatabaseInputService dbService, DynamicDatabaseInputVO databaseValue, Exception ex)
        {
            // Every error raised in the reader loop ends here and becomes a connection failure
            // record.
            RegistryFail(connection, ExceptionHelper.FormatExceptionMsg(ex));
        }

        /// <summary>
        /// Gerar o nome que será gravado o arquivo.
        /// </summary>
        protected string CreateFileName(DynamicDatabaseInputVO databaseValue, TorrelioJobVO torrelioJob, bool events, string fileContent)
        {
            // With events set the name is '<Id>-ped-evt.<ext>'; otherwise the default name is
            // built, which may be empty.
            return events ? CreateFileNameEvent(databaseValue, torrelioJob) : CreateDefaultFileName(databaseValue, torrelioJob, fileContent);
        }

        /// <summary>
        /// Gerar o nome que será gravado o arquivo de evento.
        /// </summary>
        protected string CreateFileNameEvent(DynamicDatabaseInputVO databaseValue, TorrelioJobVO torrelioJob)
        {
            var strOut = databaseValue.Id.ToString();
            var strExt = GetFileExtensionByInputType(databaseValue.Kind);
            // For Id 42 and kind Texto this yields '42-ped-evt.txt'.
            strOut = strOut + "-ped-evt." + strExt;
            return strOut;
        }


        private void UpdateProcessedInputStatus(IDynamicDatabaseInputService dynamicService, DynamicDatabaseInputVO databaseValue, string tableName)
        {
            // Status is set on the object first, and only the Status property info is passed to
            // UpdateById.
            databaseValue.Status = (short)DBInputStatusEnum.Processed;
            _databaseAccessFacade.InvokeSingleMethod(() => dynamicService.UpdateById(databaseValue, databaseValue.GetPropertyInfo(() => databaseValue.Status)));
            _log.DebugFormat("Registro {0} da tabela de entrada {1} atualizado com sucesso", databaseValue.Id, tableName);
        }


        /// <summary>
        /// Gera o nome padrão do arquivo
        /// </summary>
        protected string CreateDefaultFileName(DynamicDatabaseInputVO databaseValue, TorrelioJobVO torrelioJob, string documentData)
        {
            // Content is decompressed first because CTe naming looks for markers in the plain
            // text.
            documentData = CompressionHelper.DeCompress(documentData);
            var strOut = databaseValue.Id.ToString();
            string strSub = string.Empty;
            string strExt = GetFileExtensionByInputType(databaseValue.Kind);

            // Texto gives '<Id>.txt' or, for CTe jobs, a content-based suffix. Xml gives a name
            // only for CTe jobs. Lock appends local ticks, for example '42.Lock_<ticks>.lock'. Any
            // other kind leaves strSub empty.
            switch (databaseValue.Kind)
            {
                case DataBaseInputConnectionKindEnum.Texto:
                    if (torrelioJob is TorrelioCteJobVO)
                        strSub = GetCTeFinalFileName(documentData, strExt, DataBaseInputConnectionKindEnum.Texto);
                    else strSub = "." + strExt;
                    break;
                case DataBaseInputConnectionKindEnum.Xml:
                    if (torrelioJob is TorrelioCteJobVO)
                        strSub = GetCTeFinalFileName(documentData, strExt,
                            DataBaseInputConnectionKindEnum.Xml);
                    break;
                case DataBaseInputConnectionKindEnum.Lock:
                    var strTicks = "_" + DateTime.Now.Ticks;
                    strSub = "." + strExt + strTicks + ".lock";
                    break;
            }

            // An empty result means no name was produced, as for an Xml row from a non-CTe job.
            return string.IsNullOrEmpty(strSub)
                ? string.Empty
                : strOut + strSub;
        }

        protected bool IsFromValidJob(TorrelioJobVO torrelioJob)
        {
            // Uses 'is', so subclasses of the five job types also pass.
            return
                torrelioJob is TorrelioNfeJobVO || torrelioJob is TorrelioFilterJobVO || torrelioJob is TorrelioEntryJobVO || torrelioJob is TorrelioMdfeJobVO ||
                torrelioJob is TorrelioCteJobVO;
        }

        private void RemoveConnectionFail(DataBaseInputConnectionVO connection)
        {
            if (_connectionFails.ContainsKey(connection.Id))
            {
                ConnectionFail connectionFail;
                _connectionFails.TryRemove(connection.Id, out connectionFail);
                connectionFail = null;
            }
        }

        /// <summary>
        /// Converte o tipo de extensão de arquivo do DB na extensão a ser usada.
        /// </summary>
        private string GetFileExtensionByInputType(DataBaseInputConnectionKindEnum type)
        {
            // The enum name becomes the extension, with 'Texto' replaced by 'txt': Texto gives
            // 'txt', while Xml and Lock keep their names, for example 'Xml'.
            string strExt = type.ToString();
            strExt = strExt.Replace("Texto", "txt");
            return strExt;
        }

        private bool CanSearchFiles(DataBaseInputConnectionVO connection)
        {
            bool canSearchFiles = false;
            if (!_connectionFails.ContainsKey(connection.Id))
            {
                canSearchFiles = true;
            }
            else
            {
                var connectionFail = _connectionFails[connection.Id];
                // Up to five attempts, the connection is retried once a minute has passed since
                // LastFail; after that, only every ten minutes. For example, Attempts 3 with
                // LastFail 30 seconds ago returns false, and Attempts 6 with LastFail 4 minutes
                // ago also returns false.
                if (connectionFail.Attempts <= 5)
                {
                    var span = DateTime.Now.Subtract(connectionFail.LastFail);
                    if (span.TotalMinutes >= 1)
                    {
                        canSearchFiles = true;
                        // Granting a read moves LastFail to now, so a second check inside the same
                        // window does not pass.
                        connectionFail.LastFail = DateTime.Now;
                    }
                }
                else
                {
                    if (DateTime.Now.Subtract(connectionFail.LastFail).TotalMinutes >= 10)
                    {
                        canSearchFiles = true;
                        connectionFail.LastFail = DateTime.Now;
                    }
                }

                // Writes the same object back; the changes above were already made on the stored
                // instance.
                _connectionFails[connection.Id] = connectionFail;
            }

            return canSearchFiles;
        }

        private void RegistryFail(DataBaseInputConnectionVO connection, string errorMessage)
        {
            string msg = "Falha ao tentar se conectar a DBInputConnection " + connection.Name + ". ";
            ConnectionFail connectionFail;
            if (_connectionFails.ContainsKey(connection.Id))
            {
                connectionFail = _connectionFails[connection.Id];
                // The Event Viewer entry is written only when an existing record still has zero
                // attempts; a new record starts at zero and is counted up below.
                if (connectionFail.Attempts == 0) EventViewerHelper.WriteLogOnEventViewer(msg + errorMessage, ServiceName);
            }
            else
            {
                connectionFail = new ConnectionFail();
                _connectionFails[connection.Id] = connectionFail;
            }

            connectionFail.LastFail = DateTime.Now;
            _log.DebugFormat(msg + errorMessage);
            // Attempts counts registrations on the same record, which CanSearchFiles compares with
            // five.
            connectionFail.Attempts++;
            _connectionFails[connection.Id] = connectionFail;
        }
        #endregion methods

        #region extras

        /// <summary>
        /// Retorna final do nome de arquivo, usado pelo CTe, para distinguir entre seus tipos.
        /// </summary>
        private string GetCTeFinalFileName(string documentData, string strExt, DataBaseInputConnectionKindEnum kind)
        {

            switch (kind)
            {
                case DataBaseInputConnectionKindEnum.Texto:
                    // Text markers count only in the first 20 characters, and the first match in
                    // this order wins. For example, ';CANCELAMENTO' at index 8 gives
                    // '-ped-can.txt'.
                    if (documentData.IndexOf(";ENVIO") >= 0 && documentData.IndexOf(";ENVIO") < 20)
                        return "-env." + strExt;

                    if (documentData.IndexOf(";CANCELAMENTO") >= 0 && documentData.IndexOf(";CANCELAMENTO") < 20)
                        return "-ped-can." + strExt;

                    if (documentData.IndexOf(";INUTILIZACAO") >= 0 && documentData.IndexOf(";INUTILIZACAO") < 20)
                        return "-ped-inu." + strExt;

                    if (documentData.IndexOf(";CANCINUT") >= 0 && documentData.IndexOf(";CANCINUT") < 20)
                        return "-ped-can-inu." + strExt;

                    if (documentData.IndexOf(";CONSULTA") >= 0 && documentData.IndexOf(";CONSULTA") < 20)
                        return "-cons." + strExt;

                    if (documentData.IndexOf(";ABORT") >= 0 && documentData.IndexOf(";ABORT") < 20)
                        return "-ped-abort." + strExt;

                    if (documentData.IndexOf(";AJUSTE") >= 0 && documentData.IndexOf(";AJUSTE") < 20)
                        return "-ped-ajuste." + strExt;

                    if (documentData.IndexOf(";IMPRESSAO") >= 0 && documentData.IndexOf(";IMPRESSAO") < 20)
                        return "-ped-print." + strExt;

                    if (documentData.IndexOf(";EVENTO") >= 0 && documentData.IndexOf(";EVENTO") < 20)
                        return "-ped-evt." + strExt;

                    break;
                case DataBaseInputConnectionKindEnum.Xml:
                    // XML markers may appear anywhere in the content and are checked in this fixed
                    // order.
                    if (documentData.IndexOf("<infCte") >= 0)
                        return "-env." + strExt;

                    if (documentData.IndexOf("<cancCTe") >= 0)
                        return "-ped-can." + strExt;

                    if (documentData.IndexOf("<inutCTe") >= 0)
                        return "-ped-inu." + strExt;

                    if (documentData.IndexOf("<consSitCTe") >= 0)
                        return "-cons." + strExt;

                    if (documentData.IndexOf("<cteCancInut") >= 0)
                        return "-ped-can-inu." + strExt;

                    if (documentData.IndexOf("<impressionitems>") >= 0)
                        return "-ped-print." + strExt;

                    if (documentData.IndexOf("<abort") >= 0)
                        return "-ped-abort." + strExt;

                    if (documentData.IndexOf("<ajustar") >= 0)
                        return "-ped-ajuste." + strExt;

                    if (documentData.IndexOf("<infEvento") >= 0)
                        return "-ped-evt." + strExt;

                    if (documentData.IndexOf("consStatServ") >= 0)
                        return "-ped-status." + strExt;

                    break;
            }

            // When no marker matched, or for any other kind, the send suffix '-env.' is used.
            return "-env." + strExt;
        }
        private void CreateAndStartInputConnectionThread(string name, long connectionId, Action action)
        {
            // Runs at AboveNormal priority, and the name 'TDI_<Id>' identifies the connection in
            // thread listings.
            var thread = new Thread(action.Invoke);
            thread.Priority = ThreadPriority.AboveNormal;
            thread.Name = name;
            thread.Start();
            // Stored after Start under the connection Id; this replaces any previous entry for
            // that Id without stopping the old thread.
            _inputConnectionReaderThreads[connectionId] = thread;
        }
        #endregion extras
    }
}
