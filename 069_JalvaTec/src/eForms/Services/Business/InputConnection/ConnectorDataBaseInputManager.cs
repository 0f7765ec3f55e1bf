/*
 * Feeds database input rows into the connector's processing queues. ReadFiles polls every second.
 * When the output cache is newer than the last load, it stops the reader threads and rebuilds the
 * connection list and the two job-key maps from the cache's thread jobs and its NFe, CTe and MDFe
 * event executors. It then calls CreateInputReaderThread once per distinct connection.
 * ProcessDBFile matches each row by its JOB column to a job list and decodes DOCUMENTDATA. When
 * several jobs share the key, FindTorrelioJob picks one from the document's header, referenced key
 * or layout version. The chosen job gets a registered filter processor, queued on its executor's
 * or events executor's FilterQueue.
 */
using log4net;
using JalvaTec.eForms.Services.Cache.OutDocuments;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.InputConnection;
using JalvaTec.Services.Business.TORRELIOLinkComponent;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace JalvaTec.eForms.Services.Business.InputConnection
{
    public class ConnectorDataBaseInputManager : DataBaseInputManager
    {
        /// <summary>
        /// Event jobs grouped by EventsJobKey. Keys are lowercased but, unlike the keys of Jobs,
        /// not trimmed. ProcessDBFile checks this map after Jobs, so a key found in both resolves
        /// to the event jobs.
        /// </summary>
        private IDictionary<string, List<TorrelioJobVO>> JobsEvents { get; set; } = new Dictionary<string, List<TorrelioJobVO>>();

        public ConnectorDataBaseInputManager()
        {
            // Sets the inherited ServiceName to identify this manager.
            ServiceName = "Connector Service";
        }

        protected override bool ServiceInstanceIsAlive()
        {
            // ReadFiles loops only while this returns true, so the manager's polling is tied to
            // the process-wide Manager liveness flag.
            return JalvaTec.Services.Manager.Manager.InstanceIsAlive;
        }

        protected override void LoadInputConnections()
        {
            // Everything is rebuilt from scratch on each reload. ReadFiles calls this only after
            // the reader threads have stopped, so no reader sees the maps while they are half
            // filled.
            DBInputConnections.Clear();
            Jobs.Clear();
            JobsEvents.Clear();
            foreach (var torrelioJobThread in OutCacheManager.Instance.ConnectorInstance.ThreadTorrelioJobs)
            {
                foreach (var torrelioJob in torrelioJobThread.TorrelioJobs)
                {
                    if (torrelioJob.InputConnection is DataBaseInputConnectionVO)
                    {
                        // An organizer entry is added only when NeedAddDataBaseInput returns true.
                        // The job itself goes into Jobs either way, so rows can still be routed to
                        // it.
                        if (this.NeedAddDataBaseInput((DataBaseInputConnectionVO)torrelioJob.InputConnection, torrelioJob.JobKey, torrelioJobThread.id))
                        {
                            _log.DebugFormat("Monitorando a DBInputConnection {0} através da thread de leitura do executor {1}", torrelioJob.InputConnection.name, torrelioJobThread.id);
                            DBInputConnections.Add(new DbInputConnectionOrganizerVO { dbInputConnection = (DataBaseInputConnectionVO)torrelioJob.InputConnection, ExecutorId = torrelioJobThread.id });
                        }

                        // Keys are trimmed and lowercased to match the normalization ProcessDBFile
                        // applies to the JOB column.
                        var jobKey = torrelioJob.JobKey.ToLower().Trim();
                        if (!Jobs.ContainsKey(jobKey))
                            Jobs[jobKey] = new List<TorrelioJobVO>();
                        Jobs[jobKey].Add(torrelioJob);
                    }
                }
            }
            // Event executors contribute only NFe, CTe and MDFe jobs with a database input. Those
            // jobs are keyed by EventsJobKey rather than JobKey, and the executor id recorded is
            // the event executor's.
            foreach (var eventExecutor in OutCacheManager.Instance.ConnectorInstance.EventsExecutors)
            {
                foreach (var torrelioJob in eventExecutor.TorrelioJobs)
                {
                    if (torrelioJob.InputConnection is DataBaseInputConnectionVO && torrelioJob is TorrelioNfeJobVO)
                    {
                        if (this.NeedAddDataBaseInput((DataBaseInputConnectionVO)torrelioJob.InputConnection, ((TorrelioNfeJobVO)torrelioJob).EventsJobKey, eventExecutor.id))
                        {
                            _log.DebugFormat("Monitorando a DBInputConnection {0} através da thread de leitura do executor de eventos de NFe {1}", torrelioJob.InputConnection.name, torrelioJob.id);
                            DBInputConnections.Add(new DbInputConnectionOrganizerVO { dbInputConnection = (DataBaseInputConnectionVO)torrelioJob.InputConnection, ExecutorId = eventExecutor.id });
                        }
                        if (!JobsEvents.ContainsKey(((TorrelioNfeJobVO)torrelioJob).EventsJobKey.ToLower()))
                            JobsEvents[((TorrelioNfeJobVO)torrelioJob).EventsJobKey.ToLower()] = new List<TorrelioJobVO>();
                        JobsEvents[((TorrelioNfeJobVO)torrelioJob).EventsJobKey.ToLower()].Add(torrelioJob);
                    }
                    else if (torrelioJob.InputConnection is DataBaseInputConnectionVO && torrelioJob is TorrelioCteJobVO)
                    {
                        if (this.NeedAddDataBaseInput((DataBaseInputConnectionVO)torrelioJob.InputConnection, ((TorrelioCteJobVO)torrelioJob).EventsJobKey, eventExecutor.id))
                        {
                            _log.DebugFormat("Monitorando a DBInputConnection {0} através da thread de leitura do executor de eventos de CTe {1}", torrelioJob.InputConnection.name, torrelioJob.id);
                            DBInputConnections.Add(new DbInputConnectionOrganizerVO { dbInputConnection = (DataBaseInputConnectionVO)torrelioJob.InputConnection, ExecutorId = eventExecutor.id });
                        }
                        if (!JobsEvents.ContainsKey(((TorrelioCteJobVO)torrelioJob).EventsJobKey.ToLower()))
                            JobsEvents[((TorrelioCteJobVO)torrelioJob).EventsJobKey.ToLower()] = new List<TorrelioJobVO>();
                        JobsEvents[((TorrelioCteJobVO)torrelioJob).EventsJobKey.ToLower()].Add(torrelioJob);
                    }
                    else if (torrelioJob.InputConnection is DataBaseInputConnectionVO && torrelioJob is TorrelioMDFeJobVO)
                    {
                        if (this.NeedAddDataBaseInput((DataBaseInputConnectionVO)torrelioJob.InputConnection, ((TorrelioMDFeJobVO)torrelioJob).EventsJobKey, eventExecutor.id))
                        {
                            _log.DebugFormat("Monitorando a DBInputConnection {0} através da thread de leitura do executor de eventos de MDFe {1}", torrelioJob.InputConnection.name, torrelioJob.id);
                            DBInputConnections.Add(new DbInputConnectionOrganizerVO { dbInputConnection = (DataBaseInputConnectionVO)torrelioJob.InputConnection, ExecutorId = eventExecutor.id });
                        }
                        if (!JobsEvents.ContainsKey(((TorrelioMDFeJobVO)torrelioJob).EventsJobKey.ToLower()))
                            JobsEvents[((TorrelioMDFeJobVO)torrelioJob).EventsJobKey.ToLower()] = new List<TorrelioJobVO>();
                        JobsEvents[((TorrelioMDFeJobVO)torrelioJob).EventsJobKey.ToLower()].Add(torrelioJob);
                    }
                }
            }
        }

        protected override void ReadFiles()
        {
            while (ServiceInstanceIsAlive())
            {
                // Reloads only when the cache timestamp has moved past the one recorded after the
                // previous reload. Otherwise the loop just sleeps.
                if (_lastCacheUpdate < OutCacheManager.Instance.InstanceCacheTime)
                {
                    // Stopping must come before LoadInputConnections, because the reload clears
                    // the collections that running readers use.
                    StopDbInputConnectionsThreads();
                    LoadInputConnections();
                    // Maps each connection id, as a long, to the flattened JobKeys of every
                    // organizer entry with that id. A connection added several times contributes
                    // its keys once per entry.
                    var jobKeysDictionary = DBInputConnections.Select(x => x.dbInputConnection).GroupBy(x => x.id).ToDictionary(x => Convert.ToInt64(x.Key), y => y.SelectMany(z => z.JobKeys));
                    _instanceJobKeys = new ConcurrentDictionary<long, IEnumerable<string>>(jobKeysDictionary);
                    // DataBaseInputConnectionEqualityComparer collapses duplicate connections, so
                    // each one gets a single CreateInputReaderThread call. Parallel.ForEach
                    // returns only after every call has finished.
                    var distinctDBInputConnections = DBInputConnections.Select(x => x.dbInputConnection).Distinct(new DataBaseInputConnectionEqualityComparer());
                    Parallel.ForEach(distinctDBInputConnections, connection => this.CreateInputReaderThread(connection));
                    // Recorded after the threads start, so any later cache change triggers another
                    // full reload.
                    _lastCacheUpdate = OutCacheManager.Instance.InstanceCacheTime;
                }
                // Wait between cache checks, in milliseconds.
                Thread.Sleep(1000);
            }
        }

        private void StopDbInputConnectionsThreads()
        {
            // Raises the shared stop flag, then polls every 100 ms until no reader thread in
            // _inputConnectionReaderThreads is alive.
            _stopDbInputConnectionsThreads = true;
            while (_inputConnectionReaderThreads.Values.Any(x => x.IsAlive))
                Thread.Sleep(100);
            // Cleared again before new reader threads are created. Otherwise they would see the
            // flag and stop at once.
            _stopDbInputConnectionsThreads = false;
        }

        /// <summary>
        /// Any exception is logged and reported as Unknown instead of Fail. This includes a JOB
        /// value that matches neither map, which leaves torrelioJobs null.
        /// </summary>
        protected override InputProcessResultEnum ProcessDBFile(DataRow dr)
        {
            // ID is read outside the try so the catch can log which record failed.
            var id = dr["ID"].ToString();
            try
            {
                _log.DebugFormat("Iniciando processamento do registro: {0}", id);
                List<TorrelioJobVO> torrelioJobs = null;
                var eventsDocument = false;
                // Example: a JOB value of " NFe01 " becomes "nfe01". It is looked up in Jobs
                // first, then in JobsEvents, and the second match replaces the first and marks the
                // row as an events document.
                var jobKey = dr["JOB"].ToString().ToLower().Trim();
                if (Jobs.ContainsKey(jobKey))
                {
                    torrelioJobs = Jobs[jobKey];
                }
                if (JobsEvents.ContainsKey(jobKey))
                {
                    torrelioJobs = JobsEvents[jobKey];
                    eventsDocument = true;
                }

                // KIND holds a number that is parsed as Int16 and cast to
                // DataBaseInputConnectionKind.
                var kind = (DataBaseInputConnectionKind)Convert.ToInt16(dr["KIND"].ToString());
                var documentData = string.Empty;
                // Only these job types get DOCUMENTDATA decoded. For any other type documentData
                // stays an empty string for naming and processing.
                if (torrelioJobs[0] is TorrelioNfeJobVO || torrelioJobs[0] is TorrelioCteJobVO || torrelioJobs[0] is TorrelioFormJobVO || torrelioJobs[0] is TorrelioFilterJobVO || torrelioJobs[0] is TorrelioMDFeJobVO)
                {
                    // A non-zero EncodeType selects the encoding through FileManagement.getEncode.
                    // Zero falls back to uUtil.ConvertByteArrayString.
                    if (torrelioJobs[0].EncodeType != 0)
                        documentData = JalvaTec.Services.Util.FileManagement.getEncode(torrelioJobs[0].EncodeType).GetString((byte[])dr["DOCUMENTDATA"]);
                    else
                        documentData = uUtil.ConvertByteArrayString((byte[])dr["DOCUMENTDATA"]);
                }

                TorrelioJobVO torrelioJob = null;
                // Content-based selection runs only when the key maps to more than one job and the
                // row is Texto or Xml. Every other case takes the first job of the list.
                if (torrelioJobs.Count > 1)
                {
                    if (kind == DataBaseInputConnectionKind.Texto || kind == DataBaseInputConnectionKind.Xml)
                        torrelioJob = this.FindTorrelioJob(torrelioJobs, kind, documentData);
                    else
                        torrelioJob = torrelioJobs[0];
                }
                else
                {
                    torrelioJob = torrelioJobs[0];
                }

                // Events documents are named by CreateFileNameEvent. CreateFilterProcessor later
                // checks the name for "-ped-evt." to choose the events queue.
                var fileName = !eventsDocument ? CreateFileName(dr, torrelioJob, documentData) : CreateFileNameEvent(dr, torrelioJob, documentData);
                _log.DebugFormat("Iniciando processamento do arquivo: {0}", fileName);
                var result = this.CreateFilterProcessor(fileName, documentData, torrelioJob);
                _log.DebugFormat("Finalizando processamento do arquivo: {0} com {1}", fileName, result ? "Sucesso" : "Falha");
                // A false result, meaning the registry record was not created, is reported as
                // Unknown rather than Fail.
                return result ? InputProcessResultEnum.Success : InputProcessResultEnum.Unknown;
            }
            catch (Exception e)
            {
                _log.DebugFormat("Erro ao processar o registro de id {0}: {1}", id, HelperXml.FormatExceptionMsg(e));
                return InputProcessResultEnum.Unknown;
            }
        }

        private TorrelioJobVO FindTorrelioJob(List<TorrelioJobVO> torrelioJobs, DataBaseInputConnectionKind kind, string documentData)
        {
            bool isCancelEvent = false;
            string docKey = string.Empty;
            string cabVersion = string.Empty;
            switch (kind)
            {
                case DataBaseInputConnectionKind.Texto:
                    // A text marker counts only if it starts before index 20, in the document's
                    // opening header. The else-if chain takes the first marker found.
                    // Cancellation-type records set a document key; ENVIO, INUTILIZACAO and
                    // CONSULTA set a layout version.
                    if (documentData.IndexOf(";CANCELAMENTO") >= 0 && documentData.IndexOf(";CANCELAMENTO") < 20)
                    {
                        isCancelEvent = true;
                        docKey = GetPositionValueFromLine(documentData, "1000", 1).RemoveDocumentKeyPrefix();
                    }
                    else if (documentData.IndexOf(";ENVIO") >= 0 && documentData.IndexOf(";ENVIO") < 20)
                    {
                        cabVersion = GetPositionValueFromLine(documentData, "0000", 1);
                    }
                    else if (((documentData.IndexOf(";INUTILIZACAO") >= 0 && documentData.IndexOf(";INUTILIZACAO") < 20) || (documentData.IndexOf(";CONSULTA") >= 0 && documentData.IndexOf(";CONSULTA") < 20)))
                    {
                        cabVersion = GetPositionValueFromLine(documentData, "0000", 1);
                    }
                    else if (documentData.IndexOf(";CANCINUT") >= 0 && documentData.IndexOf(";CANCINUT") < 20)
                    {
                        isCancelEvent = true;
                        docKey = GetPositionValueFromLine(documentData, "0000", 2).RemoveDocumentKeyPrefix();
                    }
                    else if (((documentData.IndexOf(";ABORT") >= 0 && documentData.IndexOf(";ABORT") < 20) || (documentData.IndexOf(";AJUSTE") >= 0 && documentData.IndexOf(";AJUSTE") < 20)))
                    {
                        isCancelEvent = true;
                        docKey = GetPositionValueFromLine(documentData, "1000", 1).RemoveDocumentKeyPrefix();
                    }
                    // Checked outside the chain, so an EVENTO marker overrides any docKey set
                    // above. The key is field 1 of line "2100" with its first 8 characters
                    // dropped, and RemoveDocumentKeyPrefix is not applied.
                    if (documentData.IndexOf(";EVENTO") >= 0 && documentData.IndexOf(";EVENTO") < 20)
                    {
                        isCancelEvent = true;
                        docKey = GetPositionValueFromLine(documentData, "2100", 1).Substring(8);
                    }
                    break;
                case DataBaseInputConnectionKind.Xml:
                    // The document is parsed before any tag test, so malformed XML throws.
                    // ProcessDBFile catches that and returns Unknown.
                    var xCte = XDocument.Parse(documentData);
                    // Tags are detected by raw substring search in the order shown, and the first
                    // hit decides. Each branch reads either a versao attribute as the version or
                    // an Id attribute or key element as the document key.
                    if (documentData.IndexOf("<infNFe") >= 0)
                    {
                        cabVersion = xCte.FindElement("infNFe").FindAttribute("versao").ValueOrDefault();
                    }
                    else if (documentData.IndexOf("<infCanc") >= 0)
                    {
                        isCancelEvent = true;
                        docKey = xCte.FindElement("infCanc").FindAttribute("Id").ValueOrDefault().RemoveDocumentKeyPrefix();
                    }
                    else if (documentData.IndexOf("<infInut") >= 0)
                    {
                        // An <infInut document takes its version from the inutNFe element.
                        cabVersion = xCte.FindElement("inutNFe").FindAttribute("versao").ValueOrDefault();
                    }
                    else if (documentData.IndexOf("<consSitNFe") >= 0)
                    {
                        cabVersion = xCte.FindElement("consSitNFe").FindAttribute("versao").ValueOrDefault();
                    }
                    else if (documentData.IndexOf("<nfeCancInut") >= 0)
                    {
                        isCancelEvent = true;
                        docKey = xCte.FindElement("chNFe").ValueOrDefault().RemoveDocumentKeyPrefix();
                    }
                    else if (documentData.IndexOf("<abort") >= 0 || documentData.IndexOf("<ajustar") >= 0)
                    {
                        isCancelEvent = true;
                        docKey = xCte.FindElement("chave").ValueOrDefault().RemoveDocumentKeyPrefix();
                    }
                    else if (documentData.IndexOf("<infEvento") >= 0)
                    {
                        isCancelEvent = true;
                        // The Id attribute loses its first 8 characters before the prefix is
                        // removed.
                        docKey = xCte.FindElement("infEvento").FindAttribute("Id").ValueOrDefault().Substring(8).RemoveDocumentKeyPrefix();
                    }
                    break;
            }
            if (isCancelEvent)
            {
                // Cancellations, events and adjustments are routed to the job that processed the
                // referenced document. That job is read from the JobId of the first log document
                // stored under the key.
                var logDocuments = _logDocumentService.FindLogDocumentsByKey(docKey);
                if (logDocuments.Count > 0)
                {
                    // The logged job may not be in this key's list. In that case selection falls
                    // through to the version search.
                    var torrelioJob = torrelioJobs.FirstOrDefault(x => x.id == logDocuments[0].JobId);
                    if (torrelioJob != null)
                        return torrelioJob;
                }
                // Passing "0" with allowInactiveJob false makes a version match unlikely, so the
                // choice usually falls to the highest CabReceipt among jobs that are not inactive
                // NFe jobs.
                return this.GetJobByCabVersion("0", torrelioJobs, false);
            }
            // Example: a version of "4.00" becomes "400" and matches a job whose CabReceipt is
            // "4.00". With allowInactiveJob true, an inactive NFe job can be chosen here.
            return this.GetJobByCabVersion(cabVersion.OnlyNumerics(), torrelioJobs, true);
        }

        private string GetPositionValueFromLine(string fileContent, string lineNumber, int position)
        {
            // Lines are split on CRLF only. The first line whose leading field equals lineNumber
            // is used, and First throws InvalidOperationException when no line matches.
            string[] delimiter = { "\r\n" };
            var separator = GeneralSettings.Instance.ConversionParametersConfig.Separator;
            var line = fileContent.Split(delimiter, StringSplitOptions.None).ToList().Where(x =>
            {
                string nLine = x.Split(separator)[0];
                return (!string.IsNullOrEmpty(nLine) && lineNumber.Equals(nLine));
            }).First();
            // Example: if the separator is ';' and the line is "0000;4.00;X", position 1 returns
            // "4.00" and position 2 returns "X".
            return line.Split(separator)[position];
        }

        /// <summary>
        /// The first job whose CabReceipt, digits only, equals cabVersion wins. Otherwise the job
        /// with the highest CabReceipt is chosen once dots are removed. Only NFe jobs are checked
        /// for Active.
        /// </summary>
        private TorrelioJobVO GetJobByCabVersion(string cabVersion, List<TorrelioJobVO> torrelioJobs, bool allowInactiveJob)
        {
            // The running maximum starts at 0, so only a CabReceipt that parses above zero can
            // become the fallback choice.
            var topVersion = 0;
            TorrelioJobVO returnTorrelioJob = null;
            foreach (var torrelioJob in torrelioJobs)
            {
                if (torrelioJob is TorrelioNfeJobVO && !((TorrelioNfeJobVO)torrelioJob).Active && !allowInactiveJob)
                    continue;
                // Jobs without an NFe output connection are skipped, since there is no CabReceipt
                // to compare.
                var nfeConnection = GetNFeConnection(torrelioJob);
                if (nfeConnection == null)
                {
                    continue;
                }
                if (nfeConnection.CabReceipt.RemoveDocumentKeyPrefix().OnlyNumerics() == cabVersion)
                {
                    returnTorrelioJob = torrelioJob;
                    break;
                }
                else
                {
                    // Dots are stripped and the rest is parsed as Int32. Example: CabReceipts
                    // "3.10" and "4.00" give 310 and 400, so with no exact match the "4.00" job
                    // wins.
                    var tempVersion = Convert.ToInt32(nfeConnection.CabReceipt.Replace(".", ""));
                    if (tempVersion > topVersion)
                    {
                        topVersion = tempVersion;
                        returnTorrelioJob = torrelioJob;
                    }
                }
            }
            // When no job qualifies, the first job of the key is used, as for other records.
            if (returnTorrelioJob == null)
                return torrelioJobs[0];
            // When inactive jobs are allowed and the chosen NFe job is inactive, it is switched to
            // active. The change is persisted through _jobService.UpdateTORRELIOJob with false as
            // the second argument.
            if (returnTorrelioJob is TorrelioNfeJobVO && !((TorrelioNfeJobVO)returnTorrelioJob).Active & allowInactiveJob)
            {
                ((TorrelioNfeJobVO)returnTorrelioJob).Active = true;
                _jobService.UpdateTORRELIOJob(returnTorrelioJob, false);
            }
            return returnTorrelioJob;
        }

        private NfeConnectionVO GetNFeConnection(TorrelioJobVO torrelioJob)
        {
            // Looks first at the job's own output connection. If the component is a group, it
            // returns the first member whose output connection is an NFe connection, and null
            // otherwise.
            if (torrelioJob.TORRELIOLinkComponent == null)
                return null;
            if (torrelioJob.TORRELIOLinkComponent.OutputConnection is NfeConnectionVO)
                return (NfeConnectionVO)torrelioJob.TORRELIOLinkComponent.OutputConnection;
            if (torrelioJob.TORRELIOLinkComponent is TORRELIOLinkGroupVO)
            {
                foreach (var component in ((TORRELIOLinkGroupVO)torrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent)
                {
                    if (component.OutputConnection is NfeConnectionVO)
                    {
                        return (NfeConnectionVO)component.OutputConnection;
                    }
                }
            }
            return null;
        }

        private bool CreateFilterProcessor(string fileName, string fileData, TorrelioJobVO torrelioJob)
        {
            IProcessor processor = null;
            var data = new FilterProcessorVO()
            {
                TorrelioJob = torrelioJob,
                InputFileName = fileName,
                FromDBInput = true,
            };
            // Registers the process with the raw data, file name, job id and the output connection
            // id of the job's link component. A RegistryProcessID of 0 means registration failed
            // and no processor is queued.
            var registryResult = this.SaveRegistryProcess(fileData, fileName, torrelioJob.id, torrelioJob.TORRELIOLinkComponent.OutputConnection.id);
            data.RegistryProcessID = registryResult.ProcessID;
            data.ProcessDataID = registryResult.ProcessDataID;
            // The processor receives DeepClone of the job's DadosAdicionais, or an empty list when
            // the job has none.
            data.DadosAdicionais = torrelioJob.DadosAdicionais?.DeepClone() ?? new List<DadosAdicionaisVO>();
            if (data.RegistryProcessID == 0)
                return false;
            data.ProcessDataID = data.ProcessDataID;
            data.ProcessID = data.RegistryProcessID;
            processor = ProcessorFactory.Instance.CreateProcessor(ProcessorEnum.Filter, data);
            var isEvent = fileName.Contains("-ped-evt.");
            var executorThreadId = 0;
            // A job without a ThreadTORRELIOJob is treated as an event job. For types other than
            // NFe, MDFe and CTe, executorThreadId stays 0.
            if (isEvent || torrelioJob.ThreadTORRELIOJob == null)
            {
                isEvent = true;
                if (torrelioJob is TorrelioNfeJobVO)
                    executorThreadId = ((TorrelioNfeJobVO)torrelioJob).EventsExecutor.id;
                else if (torrelioJob is TorrelioMDFeJobVO)
                    executorThreadId = ((TorrelioMDFeJobVO)torrelioJob).EventsExecutor.id;
                else if (torrelioJob is TorrelioCteJobVO)
                    executorThreadId = ((TorrelioCteJobVO)torrelioJob).EventsExecutor.id;
            }
            else
                executorThreadId = torrelioJob.ThreadTORRELIOJob.id;
            // AddProcess needs executorThreadId to be a key of the chosen executor dictionary.
            this.AddProcess(executorThreadId, processor, isEvent);
            return true;
        }

        private void AddProcess(int executerID, IProcessor processor, bool events)
        {
            if (events)
            {
                // The processor's QueueManager is set to the executor's own before enqueuing, so
                // it works against the same queues it is placed in. The event flag selects
                // AllEventExecutorsThreads, and normal jobs use AllExecutorsThreads.
                processor.ProcessorData.QueueManager = OutCacheManager.Instance.AllEventExecutorsThreads[executerID].QueueManager;
                OutCacheManager.Instance.AllEventExecutorsThreads[executerID].QueueManager.FilterQueue.Enqueue(processor);
            }
            else
            {
                processor.ProcessorData.QueueManager = OutCacheManager.Instance.AllExecutorsThreads[executerID].QueueManager;
                OutCacheManager.Instance.AllExecutorsThreads[executerID].QueueManager.FilterQueue.Enqueue(processor);
            }
        }
    }
}
