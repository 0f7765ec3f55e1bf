/*
 * Reads documents from database tables configured as input connections on executor jobs, and
 * routes each record into a filter processor queued on the right executor. Start first waits until
 * no executor is in recovery, then hands over to a polling loop. The loop rebuilds connections,
 * Spring contexts and reader threads whenever the output cache gets a newer timestamp. Each record
 * read by a reader thread comes back through ProcessDBFile. That method resolves the job by its
 * lowercase key, decodes the bytes, registers a process and enqueues it. The job maps and the
 * per-table services are cleared and refilled on each reload, while the reader threads are
 * stopped.
 */
using System.Threading;
using System.Threading.Tasks;

namespace JalvaTec.eForms.New.Core.Business.Impl.Manager.DatabaseInput
{
    using global::JalvaTec.eForms.New.Core.Business.DTO.Processor.Filter;
    using global::JalvaTec.eForms.New.Core.Business.Impl.Cache.OutDocuments;
    using global::JalvaTec.eForms.New.Core.Business.Impl.Manager.Executor;
    using global::JalvaTec.eForms.New.Core.Business.Impl.Manager.Instance;
    using global::JalvaTec.eForms.New.Core.Business.Impl.Util;
    using global::JalvaTec.eForms.New.Core.Business.Model.Enum;
    using global::JalvaTec.eForms.New.Core.Business.Model.VO;
    using global::JalvaTec.eForms.New.Core.Business.Model.VO.Dynamic;
    using global::JalvaTec.eForms.New.Core.Business.Model.VO.Job;
    using global::JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager;
    using global::JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
    using global::JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Dynamic;
    using global::JalvaTec.eForms.New.Core.Util;
    using global::JalvaTec.eForms.New.Core.VO;
    using global::JalvaTec.eForms.New.SpringFactory;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using IBusiness.Interfaces.Manager.Executor;
    using log4net;
    using Model.VO.Connection.InputConnection;
    using Model.VO.Process;

    public class ConnectorDatabaseInputManager : DatabaseInputManager, IThreadManager
    {
        /// <summary>
        /// Maps lowercase JobKey to its job, filled only from default executors; ProcessDBFile
        /// searches this map before _jobsEvents.
        /// </summary>
        private IDictionary<string, TorrelioJobVO> _jobs = new Dictionary<string, TorrelioJobVO>();

        /// <summary>
        /// Maps lowercase JobKeyEvents to its job, filled only from events executors.
        /// </summary>
        private IDictionary<string, TorrelioJobVO> _jobsEvents = new Dictionary<string, TorrelioJobVO>();

        public ConnectorDatabaseInputManager()
        {
            ServiceName = "Connector Service";
        }

        /// <summary>
        /// Inicializa os conectores originados no banco de dados (Oracle, MSSQL) e Arquivo/Rede
        /// </summary> 
        public void Start()
        {
            // Starts true so the loop body runs at least once; each pass recomputes it from the
            // executors' InRecovery flags.
            var inRecovery = true;

            while (inRecovery)
            {
                inRecovery = false;

                // Default executors are checked first; when one is in recovery this sleeps 2 s and
                // returns true, and the events check below is skipped for that pass.
                inRecovery = WaitDefaultExecutorsRecovery(inRecovery);

                inRecovery = WaitEventsExecutorsRecovery(inRecovery);
            }
            // Does not return while the service instance is alive, because ReadFiles loops until
            // then.
            this.ReadFiles();
        }

        #region Carrega Map Table Files

        protected override void ReadFiles()
        {
            // Polls about once a second (the sleep at the end of the loop) until the instance is
            // reported dead.
            while (ServiceInstanceIsAlive())
            {
                var newDate = OutCacheManager.Instance.InstanceCacheTime;
                // A reload happens only when the cache timestamp is newer than the one recorded
                // after the last reload; the first pass reloads if the cache already has a newer
                // time than DatabaseReaderCacheTime starts with.
                if (newDate > DatabaseReaderCacheTime)
                {
                    // Waits, in 200 ms steps, for the cache update to be flagged complete, so
                    // connections are built from a fully loaded cache.
                    while (!OutCacheManager.CacheUpdateComplete)
                        Thread.Sleep(200);

                    _log.Debug("Parando as threads de leitura em banco.");

                    // Old reader threads must be stopped before the maps and services they use are
                    // cleared and rebuilt by LoadInputConnections.
                    StopDbInputConnectionsThreads();

                    _log.Debug("Recarregando as conexões de leitura em banco.");

                    LoadInputConnections();

                    _log.Debug("Conexões de leitura em banco recarregadas.");

                    // Groups connections by numeric Id and merges their job keys. For example, two
                    // entries with Id 5 carrying keys {"a"} and {"b"} give 5 -> {"a","b"}.
                    IDictionary<long, IEnumerable<string>> instanceJobKeys = DBInputConnections
                                            .Select(x => x.dbInputConnection)
                                            .GroupBy(x => Convert.ToInt64(x.Id))
                                            .ToDictionary(x => x.Key, y => y.SelectMany(z => z.JobKeys));

                    _instanceJobKeys = new ConcurrentDictionary<long, IEnumerable<string>>(instanceJobKeys);

                    // One reader thread per distinct connection, as judged by
                    // DataBaseInputConnectionEqualityComparer, even when several organizer entries
                    // point at the same table.
                    var distinctConnections = DBInputConnections
                                                .Select(x => x.dbInputConnection)
                                                .Distinct(new DataBaseInputConnectionEqualityComparer());

                    // Blocks until CreateInputReaderThread has been called for every distinct
                    // connection.
                    Parallel.ForEach(distinctConnections, connection => CreateInputReaderThread(connection));

                    // Marca a data da última atualização de cache disponível na memória.
                    DatabaseReaderCacheTime = OutCacheManager.Instance.InstanceCacheTime;

                    // Resets the flag so the next reload waits until the cache reports another
                    // complete update.
                    OutCacheManager.CacheUpdateComplete = false;
                }
                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Método que solicita a finalização da execução das threads de leitura de banco.
        /// </summary>
        private void StopDbInputConnectionsThreads()
        {
            // Setting this flag asks the reader threads to finish; the loop below polls every 300
            // ms until none of them is alive.
            _stopDbInputConnectionsThreads = true;
            while (_inputConnectionReaderThreads.Values.Any(x => x.IsAlive))
            {
                _log.Debug("As threads de leitura em banco ainda estão ativas, aguardando finalizar...");
                Thread.Sleep(300);
            }
            // Cleared once all threads have ended, before new reader threads are created, so the
            // new threads do not see a stop request.
            _stopDbInputConnectionsThreads = false;
        }

        protected override void LoadInputConnections()
        {
            // Limpa a variável que possui as conexões anteriores
            DBInputConnections.Clear();

            // Both job maps are emptied with the connections so keys of jobs removed from the
            // cache no longer resolve.
            _jobs.Clear();

            _jobsEvents.Clear();

            _servicesByTable.Clear();

            // Default executors are loaded before events executors, so a connection shared by both
            // is first registered under a default executor.
            LoadInputConnectionsFromDefaultExecutors();

            LoadInputConnectionsFromEventsExecutors();
        }

        /// <summary>
        /// Verifica se o serviço ainda está vivo.
        /// </summary>
        /// <returns>Verdadeiro, caso o serviço esteja ativo.</returns>
        protected override bool ServiceInstanceIsAlive()
        {
            return InstanceManager.InstanceIsAlive;
        }

        #endregion Carrega Map Table Files

        /// <summary>
        /// Returns true only when the record was registered and enqueued; a failure anywhere,
        /// including an unknown job key, is logged and returns false.
        /// </summary>
        protected override bool ProcessDBFile(DynamicDatabaseInputVO databaseValue)
        {
            try
            {
                TorrelioJobVO torrelioJob = null;
                bool fromEvents = false;
                string fileContent = string.Empty;
                // Keys are compared in lowercase, matching how both job maps are filled.
                string jobKey = databaseValue.JobKey.ToLower();

                // A key present in both maps resolves to the default job, and fromEvents stays
                // false.
                if (_jobs.ContainsKey(jobKey))
                {
                    torrelioJob = _jobs[jobKey];
                }
                else if (_jobsEvents.ContainsKey(jobKey))
                {
                    torrelioJob = _jobsEvents[jobKey];
                    fromEvents = true;
                }

                // When the key matches no job, torrelioJob stays null; the content comes back empty and
                // the code after this is expected to fail into the catch, so the record is
                // reported as not processed.
                fileContent = GetFileContent(torrelioJob, databaseValue.DocumentData);

                string fileName = CreateFileName(databaseValue, torrelioJob, fromEvents, fileContent);

                _log.DebugFormat("Iniciando processamento do arquivo: {0}", fileName);
                bool success = CreateFilterProcessor(fileName, fileContent, torrelioJob);
                _log.DebugFormat("finalizando processamento do arquivo: {0} com {1}", fileName, success ? "Sucesso" : "Falha");

                return success;
            }
            catch (Exception e)
            {
                _log.DebugFormat("Erro ao processar o registro de id {0}: {1}", databaseValue.Id, ExceptionHelper.FormatExceptionMsg(e));
                return false;
            }
        }

        #region Métodos Auxiliares

        /// <summary>
        /// Returns an empty string when IsFromValidJob rejects the job; otherwise it decodes the
        /// whole byte array with the job's encoding.
        /// </summary>
        private string GetFileContent(TorrelioJobVO torrelioJob, byte[] data)
        {
            // UTF8WithoutBOM goes through uUtil.ConvertByteArrayString; every other
            // encode type uses the encoding configured on the job.
            if (IsFromValidJob(torrelioJob))
                return torrelioJob.EncodeType != JobEncodeTypeEnum.UTF8WithoutBOM ?
                    IOBusinessHelper.GetEncode(torrelioJob.EncodeType).GetString(data) :
                    JalvaTec.Util.uUtil.ConvertByteArrayString(data);
            else
                return string.Empty;
        }

        /// <summary>
        /// Mirrors LoadInputConnectionsFromDefaultExecutors, but walks events executors and keys
        /// each job by JobKeyEvents into _jobsEvents.
        /// </summary>
        private void LoadInputConnectionsFromEventsExecutors()
        {
            foreach (IExecutorManager executorManager in OutCacheManager.EventsExecutorsManagers.Values)
            {
                foreach (TorrelioJobVO torrelioJob in executorManager.TORRELIOJobs)
                {
                    try
                    {
                        // Jobs whose input connection is not a database connection are ignored
                        // here.
                        if (torrelioJob.InputConnection is DataBaseInputConnectionVO)
                        {
                            DataBaseInputConnectionVO inputConnectionFromList = (DataBaseInputConnectionVO)torrelioJob.InputConnection;

                            // A new object copies only Id, Name, ConnectionString, TableName and
                            // ProviderKind, so JobKeys start empty and are filled only by this
                            // loader.
                            DataBaseInputConnectionVO dbInputConnection = new DataBaseInputConnectionVO
                            {
                                Id = inputConnectionFromList.Id,
                                Name = inputConnectionFromList.Name,
                                ConnectionString = inputConnectionFromList.ConnectionString,
                                TableName = inputConnectionFromList.TableName,
                                ProviderKind = inputConnectionFromList.ProviderKind
                            };

                            // dbInputConnection is passed by ref, so the job key added below goes
                            // to whichever instance it holds after this call, whether or not a new
                            // entry is added.
                            if (NeedAddDataBaseInput(ref dbInputConnection, executorManager.Executor.Id))
                            {
                                _log.DebugFormat("Monitorando a DBInputConnection {0} através da thread de leitura do executor de eventos CTe {1}", dbInputConnection.Name, executorManager.Executor.Id);

                                // The context is created before the organizer entry is added, so
                                // every added entry already has a service in _servicesByTable.
                                CreateSpringContextToConnection(dbInputConnection);

                                DBInputConnections.Add(new DbInputConnectionOrganizerVO
                                {
                                    dbInputConnection = dbInputConnection,
                                    ExecutorId = executorManager.Executor.Id
                                });
                            }

                            // The cast to TorrelioEletronicJobVO is assumed; if it fails, the exception
                            // is logged and only this job is skipped.
                            dbInputConnection.JobKeys.Add((torrelioJob as TorrelioEletronicJobVO).JobKeyEvents.ToLower());

                            // A later job with the same lowercase key overwrites the earlier one
                            // in the map.
                            _jobsEvents[(torrelioJob as TorrelioEletronicJobVO).JobKeyEvents.ToLower()] = torrelioJob;
                        }
                    }
                    catch (Exception e)
                    {
                        _log.DebugFormat("Erro ao adicionar DBInputConnection na Thread de leitura de eventos: Detalhes: {0}", e);
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as the events loader, with JobKey into _jobs; a job that is not a
        /// TorrelioEletronicJobVO makes the key lines throw and is skipped by the catch.
        /// </summary>
        private void LoadInputConnectionsFromDefaultExecutors()
        {
            foreach (IExecutorManager executorManager in OutCacheManager.DefaultExecutorsManagers.Values)
            {
                foreach (TorrelioJobVO torrelioJob in executorManager.TORRELIOJobs)
                {
                    try
                    {
                        if (torrelioJob.InputConnection is DataBaseInputConnectionVO)
                        {
                            DataBaseInputConnectionVO inputConnectionFromList = (DataBaseInputConnectionVO)torrelioJob.InputConnection;

                            DataBaseInputConnectionVO dbInputConnection = new DataBaseInputConnectionVO
                            {
                                Id = inputConnectionFromList.Id,
                                Name = inputConnectionFromList.Name,
                                ConnectionString = inputConnectionFromList.ConnectionString,
                                TableName = inputConnectionFromList.TableName,
                                ProviderKind = inputConnectionFromList.ProviderKind
                            };

                            if (NeedAddDataBaseInput(ref dbInputConnection, executorManager.Executor.Id))
                            {
                                _log.DebugFormat("Monitorando a DBInputConnection {0} através da thread de leitura do executor {1}", dbInputConnection.Name, executorManager.Executor.Id);

                                CreateSpringContextToConnection(dbInputConnection);

                                DBInputConnections.Add(new DbInputConnectionOrganizerVO
                                {
                                    dbInputConnection = dbInputConnection,
                                    ExecutorId = executorManager.Executor.Id
                                });
                            }

                            // The key is added to the connection even when NeedAddDataBaseInput
                            // returns false, so one connection can collect keys from several jobs.
                            dbInputConnection.JobKeys.Add((torrelioJob as TorrelioEletronicJobVO).JobKey.ToLower());

                            _jobs[(torrelioJob as TorrelioEletronicJobVO).JobKey.ToLower()] = torrelioJob;
                        }
                    }
                    catch (Exception e)
                    {
                        _log.DebugFormat("Erro ao adicionar DBInputConnection na Thread de leitura do executor: Detalhes: {0}", e);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a dynamic Spring context for one connection and stores its
        /// IDynamicDatabaseInputService under the connection Id.
        /// </summary>
        private void CreateSpringContextToConnection(DataBaseInputConnectionVO connection)
        {
            _log.Debug("Criando contexto do spring para a conexão da DatabaseInput.");

            // The context name joins table name and Id. For example, table "DOCS" with Id 12 gives
            // "DOCS12".
            string contextName = connection.TableName + connection.Id.ToString();

            // An existing context of that name is dropped first, so the new context uses the
            // current connection string and provider.
            if (SpringContextManager.Instance.DynamicContextExists(contextName))
                SpringContextManager.Instance.RemoveContext(contextName);

            SpringContextManager.Instance.CreateDynamicContext(connection.ConnectionString, connection.ProviderKind, contextName, false, connection.TableName, typeof(JalvaTec.eForms.New.Mappings.Dynamic_Mapping.DynamicDatabaseInputVOMap));

            IDynamicDatabaseInputService dynDBInputService = (IDynamicDatabaseInputService)SpringContextManager.Instance.GetObjectFromContext(contextName, "DynamicDatabaseInputService");

            // TryAdd does not overwrite an Id already present; _servicesByTable is cleared in
            // LoadInputConnections before reloading.
            _servicesByTable.TryAdd(connection.Id, dynDBInputService);
        }

        /// <summary>
        /// Does nothing when the default check already reported recovery; otherwise it sleeps 2 s
        /// and returns true at the first events executor in recovery.
        /// </summary>
        private bool WaitEventsExecutorsRecovery(bool inRecovery)
        {
            if (!inRecovery)
            {
                foreach (EventsExecutorManager eventsExecutorManager in OutCacheManager.EventsExecutorsManagers.Values)
                {
                    if (eventsExecutorManager.InRecovery)
                    {
                        inRecovery = true;
                        Thread.Sleep(2000);
                        break;
                    }
                }
            }
            return inRecovery;
        }

        private bool WaitDefaultExecutorsRecovery(bool inRecovery)
        {
            // The casts assume every entry is a DefaultExecutorManager (EventsExecutorManager in
            // the sibling method); an entry of another type throws InvalidCastException.
            foreach (DefaultExecutorManager defaultExecutorManager in OutCacheManager.DefaultExecutorsManagers.Values)
            {
                if (defaultExecutorManager.InRecovery)
                {
                    inRecovery = true;
                    Thread.Sleep(2000);
                    break;
                }
            }

            return inRecovery;
        }

        /// <summary>
        /// Cria a cadeia para o referido processamento passando as configurações corretas para a execução dos Processors.
        /// Cada tipo de processamento possuí seus próprios Processors que são configurados de maneira simultânea ao
        /// arquivo de contextos de cada executor da aplicação.
        /// Cria o processorDTO que é responsável por repassar aos Processors as configurações que foram definidas na tela de 
        /// execuções do controlador.
        /// </summary>
        /// <param name="fileName">Nome do arquivo que será processado.</param>
        /// <param name="fileData">Conteúdo do arquivo que será processado.</param>
        /// <returns>Se o arquivo foi registrado e enfileirado para processamento.</returns>
        private bool CreateFilterProcessor(string fileName, string fileData, TorrelioJobVO torrelioJob)
        {
            IProcessor processor = null;
            FilterProcessorDTO processorDTO = new FilterProcessorDTO();

            processorDTO.TorrelioJob = torrelioJob;
            processorDTO.InputFileName = fileName;
            processorDTO.OriginalDocument = fileData;
            processorDTO.FromDBInput = true;

            // The process record is saved before the processor exists; a returned Id of 0 means
            // registration failed, and nothing is enqueued.
            ProcessVO process = SaveRegistryProcess(fileData, fileName, torrelioJob, torrelioJob.TorrelioLinkComponent.OutputConnection);

            processorDTO.RegistryProcessID = process.Id;
            processorDTO.ProcessDataID = process.ProcessData.Id;

            if (processorDTO.RegistryProcessID == 0L)
                return false;

            processorDTO.ProcessDataID = (Int64)processorDTO.ProcessDataID;
            processorDTO.ProcessID = processorDTO.RegistryProcessID;

            // The processor object is looked up in Spring by a name derived from the Filter type
            // and the job, with the DTO passed as argument.
            processor = (IProcessor)SpringContextManager.Instance.GetObject(Constants.SpringObjectsConstants.GetProcessorNameByType(ProcessorEnum.Filter, torrelioJob),
                                                                                 new object[] { processorDTO });

            //Define se o Processor será destinado a um executor de eventos/padrão
            bool events = false;
            Int64 executerID = 0;

            // Routes to the events executor when the file name contains "-ped-evt." or the job has
            // no default executor. For example, "x-ped-evt.xml" goes to EventExecutor.Id, while
            // "x.xml" with an executor set goes to Executor.Id.
            if (fileName.Contains("-ped-evt.") ||
                ((TorrelioEletronicJobVO)torrelioJob).Executor == null)
            {
                events = true;
                executerID = ((TorrelioEletronicJobVO)torrelioJob).EventExecutor.Id;
            }
            else
            {
                executerID = ((TorrelioEletronicJobVO)torrelioJob).Executor.Id;
            }

            AddProcess(executerID, processor, events);
            return true;
        }

        /// <summary>
        /// Sets the processor's QueueManager to the chosen executor's queue manager before
        /// enqueueing on its FilterQueue. An executor Id missing from the dictionary makes the
        /// indexer throw, and ProcessDBFile then reports the record as failed.
        /// </summary>
        private void AddProcess(Int64 executerID, IProcessor processor, Boolean events)
        {
            if (events)
            {
                IExecutorManager eventExecutor = OutCacheManager.EventsExecutorsManagers[executerID];
                processor.ProcessorData.QueueManager = eventExecutor.QueueManager;
                eventExecutor.QueueManager.FilterQueue.Enqueue(processor);
            }
            else
            {
                IExecutorManager executorDefault = OutCacheManager.DefaultExecutorsManagers[executerID];
                processor.ProcessorData.QueueManager = executorDefault.QueueManager;
                executorDefault.QueueManager.FilterQueue.Enqueue(processor);
            }
        }

        #endregion Métodos Auxiliares
    }
}
