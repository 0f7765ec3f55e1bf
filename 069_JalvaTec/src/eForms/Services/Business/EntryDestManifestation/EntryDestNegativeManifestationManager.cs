/*
 * Runs a background loop that, for each entry NF-e job with automatic negative manifestation
 * turned on, fetches candidate log documents and decides whether to queue a negative manifestation
 * for each one. Start launches Initialize on its own thread. Initialize rebuilds the job list
 * whenever the entry cache timestamp moves past the one it last saw, then polls every five
 * seconds. _lastExecution stores the last run time per job, so a job runs at most once per its
 * NegativeManifestationInterval hours. ValidateManifestationCreation picks a waiting period from
 * the recipient and the operation's reach, and CreateNegativeManifestation either marks the
 * document denied or hands it to EventsHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Manager;
using JalvaTec.Util.Log;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Cache.EntryDocuments;
using JalvaTec.Services.Business;
using JalvaTec.eForms.Services.EntryManager;
using JalvaTec.Util;
using System.Xml.Linq;
using JalvaTec.eForms.VO.ThreadJob;
using JalvaTec.Services.Util;

namespace JalvaTec.eForms.Services.Business.EntryDestManifestation
{
    /// <summary>
    ///  15/07/2020
    /// </summary>
    public partial class EntryDestNegativeManifestationManager
    {
        /// <summary>Instancia unica da classe</summary>
        private static EntryDestNegativeManifestationManager _instance;

        /// <summary>
        /// Getter da instancia única da classe
        /// @since 14/07/2020
        /// </summary>
        public static EntryDestNegativeManifestationManager Instance
        {
            // The lock lets concurrent first calls create only one instance, and it is taken on
            // every read. _lockObject is declared at the end of the class, but as a static field
            // initializer it is set before this getter first runs.
            get
            {
                lock (_lockObject)
                {
                    return _instance ?? (_instance = new EntryDestNegativeManifestationManager());
                }
            }
        }

        /// <summary>Log</summary>
        private readonly log4net.ILog log = JalvaTec.Util.Log.LogFactory.Instance.GetLogger(JalvaTec.Util.Log.LogFactory.EntryDestNegativeManifestation);

        private ILogDocumentService _logDocumentService;

        private IOutputConnectionService _outputConnectionService;

        /// <summary>
        /// Construtor privado da classe
        /// @since 14/07/2020
        /// </summary>
        private EntryDestNegativeManifestationManager()
        {
            // Both services are resolved once, at the first Instance access; if a factory returns
            // another type, the cast throws there.
            _logDocumentService = (ILogDocumentService)ServiceFactory.Instance.Factory.GetService(ServiceConst.LogDocument);
            _outputConnectionService = (IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);
        }

        /// <summary>Lista de jobs de entrada NF-e</summary>
        private List<TorrelioEntryNFeJobVO> _entryJobList = new List<TorrelioEntryNFeJobVO>();

        /// <summary>
        /// Keys are job ids. DateTime.MinValue means the job has never run, so a newly seen job is
        /// due on its first pass.
        /// </summary>
        Dictionary<long, DateTime> _lastExecution = new Dictionary<long, DateTime>();
        /// <summary>
        /// Starting at MinValue makes the first pass load the job list, as long as the cache time
        /// is later than MinValue.
        /// </summary>
        private DateTime _lastCacheUpdate = DateTime.MinValue;

        /// <summary>
        /// Returns at once; because the thread is a background thread, it does not keep the process
        /// alive.
        /// </summary>
        public void Start()
        {
            log.Debug("Iniciando o Gerenciador de Manifestações Negativas Automáticas.");
            Thread thread = new Thread(Initialize);
            thread.IsBackground = true;
            thread.Name = "GMN";
            thread.Priority = ThreadPriority.Normal;
            thread.Start();
        }

        private void Initialize()
        {
            try
            {
                // Liveness is checked once per pass, so shutdown can lag by the processing time
                // plus the five-second sleep.
                while (EntryManager.EntryManager.InstanceIsAlive)
                {
                    if (_lastCacheUpdate < EntryCacheManager.Instance.InstanceCacheTime)
                    {
                        log.DebugFormat("Gerenciador de Manifestações Negativas Automáticas - Recarregando lista de jobs devido atualização de cache");
                        // The list is rebuilt from scratch. If an executor is not a
                        // ThreadTORRELIOJobVO, the cast throws, the outer catch logs it, and the
                        // loop ends.
                        _entryJobList.Clear();

                        foreach (var item in EntryCacheManager.Instance.EntryExecutorJobList)
                        {
                            foreach (TorrelioEntryNFeJobVO job in ((ThreadTORRELIOJobVO)item.Executor).TorrelioJobs.Where(x => x is TorrelioEntryNFeJobVO && ((TorrelioEntryNFeJobVO)x).XMLConfig.UseAutomaticNegativeManifestation))
                            {
                                _entryJobList.Add(job);
                                // Jobs that are already known keep their stored time, so a cache
                                // reload does not reset their schedule.
                                if (!_lastExecution.Keys.ToList().Contains(job.id))
                                {
                                    _lastExecution[job.id] = DateTime.MinValue;
                                }
                            }
                        }

                        // Keys are copied to a list first, so entries can be removed while
                        // iterating. This drops the times of jobs that are no longer in the list.
                        _lastExecution.Keys.ToList().ForEach(x =>
                        {
                            if (!_entryJobList.Select(y => (long)y.id).ToList().Contains(x))
                            {
                                _lastExecution.Remove(x);
                            }
                        });

                        // Recorded only after the rebuild, so a failure during the rebuild leaves
                        // the old timestamp in place and would trigger another rebuild.
                        _lastCacheUpdate = EntryCacheManager.Instance.InstanceCacheTime;
                    }

                    foreach (TorrelioEntryNFeJobVO job in _entryJobList)
                    {
                        try
                        {
                            // Example: with an interval of 24, a last run at 10:00 yesterday and
                            // the time now 11:00, 25 >= 24, so the job runs. An interval of 0
                            // makes the job run on every pass.
                            if (DateTime.Now.Subtract(_lastExecution[job.id]).TotalHours >= job.XMLConfig.NegativeManifestationInterval)
                            {
                                log.DebugFormat("Gerenciador de Manifestações Negativas Automáticas - Iniciando processamento de documentos para o job {0}", job.jobName);
                                // NegativeManifestationDays is passed to the query that chooses
                                // which documents are candidates.
                                List<LogDocForNegativeManifVO> listLogDocument = _logDocumentService.FindAllLogDocumentsForNegativeManifestation(job.id, job.XMLConfig.NegativeManifestationDays);

                                foreach (LogDocForNegativeManifVO logDoc in listLogDocument)
                                {
                                    // Namespaces are stripped so that FindElement can match plain
                                    // local names such as infNFe.
                                    XDocument xdoc = XDocument.Parse(logDoc.DocumentLegacy.RemoveNamespaceFromXml());

                                    // The version decides how ValidateManifestationCreation tells
                                    // internal from interstate operations.
                                    string version = xdoc.FindElement("infNFe").FindAttribute("versao").ValueOrDefault();
                                    string kindEnvironment = xdoc.FindElement("tpAmb").ValueOrDefault();
                                    int parsedEnvironment;
                                    // An AmbientKind of 0 accepts documents from any environment;
                                    // otherwise tpAmb must match. If tpAmb is missing or not a
                                    // number, the document is skipped.
                                    if (job.XMLConfig.AmbientKind == 0 || (int.TryParse(kindEnvironment, out parsedEnvironment) && job.XMLConfig.AmbientKind == parsedEnvironment))
                                        ValidateManifestationCreation(logDoc, job, xdoc, version);
                                }

                                if (!listLogDocument.Any())
                                    log.DebugFormat("Gerenciador de Manifestações Negativas Automáticas - Nenhum documento localizado para ser processado - Job {0}", job.jobName);
                                else log.DebugFormat("Gerenciador de Manifestações Negativas Automáticas - Validados {0} documentos - Job {1}", listLogDocument.Count, job.jobName);

                                // Set only after every document has been handled. If one throws,
                                // the catch below skips this line, and the job is tried again on
                                // the next pass.
                                _lastExecution[job.id] = DateTime.Now;
                            }
                        }
                        catch (Exception ex)
                        {
                            // The catch is per job, so one job's failure does not stop the others
                            // in this pass.
                            log.ErrorFormat("Gerenciador de Manifestações Negativas Automáticas - Erro no processamento dos documentos do Job {0} - Mensagem: {1}", job.jobName, ex);
                        }
                    }

                    // Fixed five-second poll, whatever each job's interval is.
                    Thread.Sleep(5000);
                }
            }
            catch (Exception ex)
            {
                // Reached only on failures outside the per-job catch; the thread then ends and is
                // not restarted.
                log.Error("Erro na inicialização do Gerenciador de Manifestações Negativas Automáticas", ex);
            }
        }

        private void ValidateManifestationCreation(LogDocForNegativeManifVO logDoc, TorrelioEntryNFeJobVO job, XDocument xdoc, string version)
        {
            bool isInternal = false;
            bool isExternal = false;
            // dhRecbto usually carries an offset such as -03:00, and DateTime.Parse converts it to
            // local time, which makes it comparable with DateTime.Now.
            DateTime recDate = DateTime.Parse(xdoc.FindElement("infProt").FindChild("dhRecbto").ValueOrDefault());
            string cnpjDest = xdoc.FindElement("infNFe").FindChild("dest").FindChild("CNPJ").ValueOrDefault();
            // With no recipient CNPJ, for example when the recipient has a CPF, no manifestation
            // is created.
            if (!string.IsNullOrWhiteSpace(cnpjDest))
            {
                // An exact match is tried first, then a prefix match, so list entries may be full
                // CNPJs or roots. Example: the entry "12345678" matches the recipient
                // "12345678000190".
                bool matchCNPJ = job.XMLConfig.IncentiveZoneCnpjList.Any(x => x.Equals(cnpjDest));
                if (!matchCNPJ)
                    matchCNPJ = job.XMLConfig.IncentiveZoneCnpjList.Any(cnpj => cnpjDest.StartsWith(cnpj));

                if (matchCNPJ)
                {
                    if (DateTime.Now.Subtract(recDate).TotalHours >= job.XMLConfig.NegativeManifestationZoneIncentiveInterval)
                        CreateNegativeManifestation(logDoc, job, xdoc, cnpjDest);
                }
                else
                {
                    // For 2.00, emitter and recipient UF are compared, so two missing UFs count as
                    // internal. Later versions use idDest, where 1 is internal and 2 is
                    // interstate; any other value leaves both flags false, so no event is created.
                    if (version == "2.00")
                    {
                        string ufEmit = xdoc.FindElement("enderEmit").FindChild("UF").ValueOrDefault();
                        string ufDest = xdoc.FindElement("enderDest").FindChild("UF").ValueOrDefault();
                        isInternal = ufEmit == ufDest;
                        isExternal = ufEmit != ufDest;
                    }
                    else
                    {
                        string idDest = xdoc.FindElement("infNFe").FindChild("ide").FindChild("idDest").ValueOrDefault();
                        isInternal = idDest == "1";
                        isExternal = idDest == "2";
                    }

                    if (isInternal)
                    {
                        // Example: with an internal interval of 480 and a receipt 20 days ago, 480
                        // >= 480, so the event is created.
                        if (DateTime.Now.Subtract(recDate).TotalHours >= job.XMLConfig.NegativeManifestationInternalInterval)
                            CreateNegativeManifestation(logDoc, job, xdoc, cnpjDest);
                    }
                    else if (isExternal)
                    {
                        if (DateTime.Now.Subtract(recDate).TotalHours >= job.XMLConfig.NegativeManifestationInterstateInterval)
                            CreateNegativeManifestation(logDoc, job, xdoc, cnpjDest);
                    }
                }
            }
        }

        /// <summary>
        /// Queues the recipient's "Operação não realizada" (210240) event for the document, over the
        /// connection the document came from; the code names no justification, so a fixed one is sent.
        /// A document the job disregards (a refund, finNFe 4, or an item's CFOP with the finNFe among the
        /// job's combinations) gets the AutomaticNegativeManifestationDenied status instead, which keeps it
        /// out of the next searches until the job lifts the blocks.
        /// </summary>
        private void CreateNegativeManifestation(LogDocForNegativeManifVO logDoc, TorrelioEntryNFeJobVO job, XDocument xdoc, string cnpjDest)
        {
            string finNFe = xdoc.FindElement("ide").FindChild("finNFe").ValueOrDefault();
            // Each CFOP element in the document is paired with finNFe, for example ("5102","1").
            // The document is denied if any pair is among CFOPCombinations.
            if ((job.XMLConfig.DoNotGenerateNegativeManifestationForRefundDocument && finNFe == "4")
                || (job.XMLConfig.UseCFOPCombinationForNegativeManifestation && xdoc.FindElements("CFOP").Any(cfop => job.XMLConfig.CFOPCombinations.Contains(new KeyValuePair<string, string>(cfop.Value, finNFe)))))
            {
                // GetHashCode on an enum returns its underlying integer, which is passed here as
                // the numeric status.
                _logDocumentService.InsertLogStatus(logDoc.LogDocID, logDoc.ProcessID, LogDocumentStatusEnum.AutomaticNegativeManifestationDenied.GetHashCode(), LogDocumentStatusEnum.AutomaticNegativeManifestationDenied, DateTime.Now);
                return;
            }

            // The Id attribute of infNFe is passed as the document key exactly as it is read.
            string documentKey = xdoc.FindElement("infNFe").FindAttribute("Id").ValueOrDefault();
            // The output connection is looked up from the document's ConnectionId, so the event
            // goes back through the connection the document came in on.
            JalvaTec.eForms.Services.Business.Events.EventsHelper.CreateOperationNotConfirmedEventProcess(logDoc.LogDocID, job, cnpjDest, documentKey,
                _outputConnectionService.FindNfeByCode(logDoc.ConnectionId), "Operacao nao realizada: manifestacao negativa automatica por decurso de prazo", false);
        }

        /// <summary>Lock object</summary>
        private static object _lockObject = new object();
    }
}
