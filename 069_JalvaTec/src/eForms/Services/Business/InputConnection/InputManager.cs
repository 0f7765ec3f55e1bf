/*
 * Serves as the base for input managers that turn incoming documents into process records. It
 * holds the lowercase-keyed Jobs map, the process, job and log-document services taken from the
 * service factory, a logger and the last seen cache time. Start runs the subclass's ReadFiles
 * polling loop on the calling thread and returns only when that loop ends. SaveRegistryProcess is
 * the shared step that compresses a document if needed and inserts it as a not-yet-processed
 * process.
 */
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.InputConnection;
using JalvaTec.eForms.Services.Util;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.LogDocument;
using JalvaTec.eForms.Services.Cache.EntryDocuments;

namespace JalvaTec.eForms.Services.Business.InputConnection
{
    public abstract class InputManager
    {
        /// <summary>
        /// Each subclass chooses its own key: the lowercased job key for database input, and the
        /// lowercased connection id for file input.
        /// </summary>
        protected IDictionary<string, List<TorrelioJobVO>> Jobs { get; set; } = new Dictionary<string, List<TorrelioJobVO>>();
        private IProcessService _processService = (IProcessService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Process);
        protected ITorrelioJobService _jobService = (ITorrelioJobService)ServiceFactory.Instance.Factory.GetService(ServiceConst.TorrelioJob);
        protected ILogDocumentService _logDocumentService = (ILogDocumentService)ServiceFactory.Instance.Factory.GetService(ServiceConst.LogDocument);
        protected log4net.ILog _log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);
        /// <summary>
        /// DateTime.MinValue makes the first comparison with the cache time true, so subclasses
        /// load their connections on their first pass.
        /// </summary>
        protected DateTime _lastCacheUpdate = DateTime.MinValue;

        protected InputManager()
        {
        }

        protected abstract void LoadInputConnections();

        protected abstract void ReadFiles();

        protected abstract bool ServiceInstanceIsAlive();

        /// <summary>
        /// Blocks the caller for as long as the subclass loop runs.
        /// </summary>
        public void Start()
        {
            ReadFiles();
        }

        protected NewProcessVO SaveRegistryProcess(string fileContent, string inputFileName, int jobID, int outputConnectionID)
        {
            NewProcessVO processVO = new NewProcessVO();
            try
            {
                processVO.ConnectionID = outputConnectionID;
                processVO.Document = null;
                processVO.InputFileName = inputFileName;

                // Content that already starts with "Qlpo" or "{0}Qlpo" is stored as it is. All
                // other content is compressed with the encoding chosen for the job.
                if (!fileContent.StartsWith("Qlpo") && !fileContent.StartsWith("{0}Qlpo"))
                {
                    _log.DebugFormat("compactando arquivo: {0}", inputFileName);
                    processVO.OriginalDocument = JalvaTec.Util.Compression.Compress(fileContent, EncodingManager.GetEncodingToCompress(jobID));
                    _log.DebugFormat("arquivo: {0} compactado", inputFileName);
                }
                else
                    processVO.OriginalDocument = fileContent;


                // The key is derived from the input file name's hash code, not from the content,
                // so the same name yields the same key within a process.
                processVO.DocumentKey = processVO.InputFileName.GetHashCode().ToString();
                processVO.JobID = jobID;
                // A name containing "-ped-evt." is routed to the event registry processor; every
                // other name goes to the plain registry processor.
                processVO.ProcessorType = processVO.InputFileName.Contains("-ped-evt.") ?
                    JalvaTec.Services.Business.Processor.Core.ProcessorEnum.RegistryEvent :
                    JalvaTec.Services.Business.Processor.Core.ProcessorEnum.Registry;
                processVO.Status = NewProcessStatus.NotProcessed;

                _log.DebugFormat("inserindo na tabela de processos o arquivo: {0}", inputFileName);
                _processService.AddProcess(processVO);
                _log.DebugFormat("arquivo: {0} inserido com sucesso", inputFileName);
                // The document text is dropped after the insert, so the returned object no longer
                // carries the possibly large content.
                processVO.OriginalDocument = null;
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown. The caller receives the partly filled object
                // and can tell failure only from its fields, such as ProcessID.
                _log.ErrorFormat("Erro importando arquivo {0} para base de processamento. Detalhes: {1}", processVO.InputFileName, JalvaTec.Services.Util.HelperXml.FormatExceptionMsg(ex));
            }
            return processVO;
        }
    }
}
