/*
 * Turns database input connections of entry jobs into process records. ReadFiles polls the entry
 * cache's timestamp. When the timestamp is newer, it stops the running reader threads, rebuilds
 * the connection list and the lowercased job-key map, publishes the job keys per connection id,
 * and starts one reader per database that has no started entry. Each row a reader delivers comes
 * to ProcessDBFile, which decodes the DOCUMENTDATA column, builds a file name and saves one
 * process record for each job with the row's JOB key. The lists and maps are shared with the
 * inherited reader machinery, so reloading them only after the threads have stopped matters.
 */
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Cache.EntryDocuments;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.InputConnection;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace JalvaTec.eForms.Services.Business.InputConnection
{
	public class EntryDataBaseInputManager: DataBaseInputManager
	{
        /// <summary>
        /// Guards the swap of _instanceJobKeys for a new dictionary in ReadFiles.
        /// </summary>
        private object _lockObject = new object();
        public EntryDataBaseInputManager()
        {
            ServiceName = "Entry Documents Service";
        }

        protected override bool ServiceInstanceIsAlive()
        {
            // The polling loop in ReadFiles ends once the entry manager reports its instance is no
            // longer alive.
            return EntryManager.EntryManager.InstanceIsAlive;
        }

        protected override void LoadInputConnections()
        {
            // Both collections are rebuilt from scratch on every cache change; nothing from the
            // previous load is kept.
            DBInputConnections.Clear();
            Jobs.Clear();
            foreach (JalvaTec.eForms.VO.EntryExecutor.EntryExecutorVO entryExecutor in Cache.EntryDocuments.EntryCacheManager.Instance.EntryInstance.EntryExecutors)
            {
                foreach (JalvaTec.eForms.VO.Job.TorrelioJobVO job in entryExecutor.TorrelioJobs)
                {
                    if (!(job is TorrelioEntryJobVO))
                        continue;

                    var entryJob = (TorrelioEntryJobVO)job;


                    // MDF-e entry jobs use their central InputConnection when the configuration is
                    // a central environment; every other case uses InputConnectionToERPFiles. For
                    // example, an MDF-e job outside a central environment still reads from its
                    // ERP-files connection.
                    VO.Connection.InputConnection.InputConnectionVO inputConnection = !(entryJob is TorrelioEntryMDFeJobVO) || !JalvaTec.Services.Util.GeneralSettings.Instance.CentralConfig.IsCentralAmbient ?
                            entryJob.InputConnectionToERPFiles : // conexão do produtor
                            entryJob.InputConnection;            // conexão central;
                    
                    // Jobs whose chosen connection is null or not database-based are skipped
                    // entirely and get no entry in Jobs.
                    if (inputConnection != null && inputConnection is DataBaseInputConnectionVO)
                    {
                        // NeedAddDataBaseInput decides whether this connection and executor pair
                        // is added to the watch list. The job is registered in Jobs below either
                        // way.
                        if (NeedAddDataBaseInput((DataBaseInputConnectionVO)inputConnection, entryJob.JobKey, entryExecutor.id))
                        {
                            _log.DebugFormat(
                                "Monitorando a DBInputConnection {0} através da thread de leitura do executor de entrada {1}",
                                inputConnection.name, entryExecutor.id);

                            DBInputConnections.Add(new DbInputConnectionOrganizerVO()
                            {
                                dbInputConnection = (DataBaseInputConnectionVO)inputConnection,
                                ExecutorId = entryExecutor.id
                            });
                        }


                        // Keys are lowercased so that ProcessDBFile, which lowercases the row's
                        // JOB value, finds them whatever the case. Several jobs may share a key
                        // and are all added.
                        if (!Jobs.ContainsKey(entryJob.JobKey.ToLower()))
                            Jobs[entryJob.JobKey.ToLower()] = new List<TorrelioJobVO>();

                        Jobs[entryJob.JobKey.ToLower()].Add(entryJob);
                    }
                }
            }
        }

        protected override void ReadFiles()
        {
            while (ServiceInstanceIsAlive())
            {
                // _lastCacheUpdate starts at DateTime.MinValue, so the first pass always loads.
                // Later passes reload only after the cache time moves forward.
                if (_lastCacheUpdate < Cache.EntryDocuments.EntryCacheManager.Instance.InstanceCacheTime)
                {
                    // Blocks until every reader thread has ended before LoadInputConnections
                    // clears and rebuilds the lists.
                    this.StopDbInputConnectionsThreads();

                    LoadInputConnections();

                    // One entry per distinct database according to the equality comparer.
                    // Databases whose id already has an entry marked ThreadStarted are then
                    // dropped, so no second reader is started for them.
                    List<DataBaseInputConnectionVO> dataBases = DBInputConnections.Select(x => x.dbInputConnection).Distinct(new DataBaseInputConnectionEqualityComparer()).ToList();
                    dataBases.RemoveAll(x => DBInputConnections.Where(y => y.ThreadStarted).Select(z => z.dbInputConnection.id).Contains(x.id));

                    // Maps each connection id to the job keys of all entries with that id,
                    // concatenated. Two entries with id 5 carrying keys a,b and c give 5 → a,b,c,
                    // and duplicates are kept.
                    Dictionary<long, IEnumerable<string>> dictConJobsKeys =
                        DBInputConnections
                            .Select(x => x.dbInputConnection)
                            .GroupBy(x => x.id)
                            .ToDictionary(
                            x => Convert.ToInt64(x.Key),
                            y => y.SelectMany(z => z.JobKeys)
                            );


                    lock (_lockObject)
                    {
                        // The published dictionary is replaced with a new one instead of being
                        // modified in place.
                        _instanceJobKeys = new System.Collections.Concurrent.ConcurrentDictionary<long, IEnumerable<string>>(dictConJobsKeys);
                    }

                    //Inicia os serviços de leitura das DBInputs
                    Parallel.ForEach(dataBases, connection => CreateInputReaderThread(connection));

                    //Coloca todas para comportar a leitura
                    DBInputConnections.ForEach(x => x.ThreadStarted = true);

                    // Recorded only after the readers have been started, so a failure before this
                    // point leaves the old time and the reload is attempted again on the next
                    // pass.
                    _lastCacheUpdate = Cache.EntryDocuments.EntryCacheManager.Instance.InstanceCacheTime;


                    if (!dataBases.Any() || (_instanceJobKeys.Count == 0)) //Caso năo tenha nenhum database cadastrado espera mais um minuto
                    {
                        // Together with the 10-second sleep below, an empty configuration is
                        // checked again only about every 70 seconds.
                        Thread.Sleep(60000);
                    }
                }

                Thread.Sleep(10000); //A cada 10 segundos verifica se existe a necessidade de criar uma nova thread de comunicaçăo.
            }   
        }

        /// <summary>
        /// Raises the shared stop flag, polls every 100 ms until no reader thread is alive, then
        /// lowers the flag so that new readers can run. It returns at once when no thread is alive
        /// and waits as long as any thread keeps running.
        /// </summary>
        private void StopDbInputConnectionsThreads()
        {
            _stopDbInputConnectionsThreads = true;

            while (_inputConnectionReaderThreads.Values.Any(x => x.IsAlive))
                Thread.Sleep(100);

            _stopDbInputConnectionsThreads = false;
        }

        protected override InputProcessResultEnum ProcessDBFile(DataRow dr)
        {
            // The lookup below throws if no job with this key was loaded. JobMoved comes back only
            // when the key exists with an empty list.
            var jobkey = dr["JOB"].ToString().ToLower();

            if (Jobs[jobkey].Any())
            {
                var result = InputProcessResultEnum.Success;
                foreach (TorrelioJobVO TorrelioJobVO in Jobs[jobkey])
                {
                    if (TorrelioJobVO.JobKey.ToLower() == jobkey)
                    {
                        string fileContent = string.Empty;
                        // A non-zero EncodeType selects the job's text encoding for the stored
                        // bytes; zero falls back to the general byte-array conversion.
                        if (TorrelioJobVO.EncodeType != 0)
                            fileContent = FileManagement.getEncode(TorrelioJobVO.EncodeType).GetString((byte[])dr["DOCUMENTDATA"]);
                        else
                            fileContent = JalvaTec.Util.uUtil.ConvertByteArrayString((byte[])dr["DOCUMENTDATA"]);


                        // The event-style name is tried first. If it does not contain "-ped-evt",
                        // the regular name replaces it, which later also decides the processor
                        // type in SaveRegistryProcess.
                        var inputFileName = this.CreateFileNameEvent(dr, TorrelioJobVO, fileContent);
                        if (!inputFileName.Contains("-ped-evt"))
                            inputFileName = this.CreateFileName(dr, TorrelioJobVO, fileContent);


                        // An empty name stops the whole row at once with Unknown, and any
                        // remaining jobs for the key are not saved.
                        if (string.IsNullOrEmpty(inputFileName))
                        {
                            _log.DebugFormat("Arquivo inválido. Processamento interrompido.");
                            return InputProcessResultEnum.Unknown;
                        }

                        _log.DebugFormat("iniciando processamento do arquivo: {0}", inputFileName);

                        // InitField.iNumberOpt is passed as the output connection id of the new
                        // process.
                        var newProcess = SaveRegistryProcess(fileContent, inputFileName, TorrelioJobVO.id, eForms.VO.Util.InitField.iNumberOpt);
                        // SaveRegistryProcess logs and swallows its exceptions, so a failed save
                        // shows up here only as a ProcessID that is not positive.
                        var processResult = newProcess.ProcessID > 0 ? InputProcessResultEnum.Success : InputProcessResultEnum.Unknown;
                        
                        _log.DebugFormat("finalizando processamento do arquivo: {0} com {1}",
                            inputFileName, processResult == InputProcessResultEnum.Success ? "Sucesso" : "Falha");

                        // One failed job turns the row's result into Unknown, but the loop still
                        // saves the remaining jobs.
                        if (processResult != InputProcessResultEnum.Success)
                            result = processResult;
                    }
                }

                // Success only when every save succeeded. The caller marks the row processed
                // either way; only JobMoved leaves it unmarked.
                return result;
            }
            else
            {
                return InputProcessResultEnum.JobMoved;
            }
        }
    }
}
