/*
 * Handles NF-e distribution (DF-e) consultations for an entry job. It answers the base consult
 * processor's hooks with values from NfeConnection and EntryJob, sends requests either to the web
 * service through WSNFeManager or to the DF-e service through DFeHelper, and in central mode
 * records each exchange with InsertDFeReturns. ProcessReturn then walks every docZip item of a
 * return. For each item it stores the key in ProcessorData.DocumentKey and the log document id in
 * ProcessorData.LogDocID, then routes summaries, full procs, full events and event summaries to
 * handlers that write log documents, processes, statuses and messages. Those handlers read the
 * shared ProcessorData values, so they run only after the loop has set them for the current item.
 * The central-ambient setting is checked at almost every branch, and NfeConnection and EntryJob
 * must be assigned before any consult or return method runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Xml.Linq;
using JalvaTec.eFormsMessages;
using JalvaTec.eForms.DataServices.Extensions.Helper;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.DFe;
using JalvaTec.eForms.Services.Business.DFeService.Helper;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.Integration;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.PowerBI;
using JalvaTec.eForms.Services.Business.PowerBI.NFe;
using JalvaTec.eForms.Services.Business.Statistics;
using JalvaTec.eForms.Services.Cache.DFeService;
using JalvaTec.eForms.Services.Cache.EntryDocuments;
using JalvaTec.eForms.Services.ConciliacaoFiscalFinanceira;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.DFeService;
using JalvaTec.eForms.VO.EntryDestConsult.DFeConsult;
using JalvaTec.eForms.VO.PowerBI.Enum;
using JalvaTec.eForms.VO.SOAP;
using JalvaTec.eForms.VO.ThreadJob;
using JalvaTec.eForms.VO.Util;
using JalvaTec.License.SupportComponent.Manager;
using JalvaTec.License.VO.Enum;
using DocumentTypeEnum = JalvaTec.eForms.VO.PowerBI.Enum.DocumentTypeEnum;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    /// <summary>
    /// Specialises the abstract DF-e consult processor for NF-e entry jobs. The overrides supply
    /// connection values, perform the web-service or DF-e-service call, handle manual consults,
    /// check the license and process each returned batch. The private helpers validate CNPJs, build
    /// processes and write messages for the documents that come back.
    /// </summary>
    public class EntryNFeDFeConsultProcessor : AbstractDFeConsultProcessor
    {
        /// <summary>
        /// Instance-level monitor taken by ProcessReturn, so one processor instance handles one
        /// return at a time. Each instance has its own object, so separate processor instances do
        /// not block each other.
        /// </summary>
        public object _lock = new object();

        /// <summary>
        /// Source of the DF-e header version, the ambient type, the connection UF and id. Every
        /// consult and return path dereferences it, so it must be set before the processor runs.
        /// </summary>
        public NfeConnectionVO NfeConnection { get; set; }
        /// <summary>
        /// Job whose settings drive the whole flow: the consult UF, the certificate name, the job
        /// id and every XMLConfig flag read below (duplicate blocking, CNPJ filters, cold, print,
        /// ERP, auditor and analysis options).
        /// </summary>
        public TorrelioEntryNFeJobVO EntryJob { get; set; }

        public bool ERPConsult { get; set; } = false;

        /// <summary>
        /// The header version comes from the connection, not from the job.
        /// </summary>
        protected override string GetDFeCabVersion()
        {
            return NfeConnection.CabDFeConsultation;
        }

        /// <summary>
        /// IsLicenseValid compares this value with 1 to decide whether a license check happens at
        /// all.
        /// </summary>
        protected override int GetAmbientKind()
        {
            return NfeConnection.ambientType;
        }

        /// <summary>
        /// The UF reported for the consult is the job's destination UF, even when the connection
        /// has its own UF.
        /// </summary>
        protected override int GetcUF()
        {
            return EntryJob.UFDestConsult;
        }

        /// <summary>
        /// Delegates to DataServiceHelper to add the NF-e namespace attributes to the outgoing XML.
        /// </summary>
        protected override string InsertXmlnsAttributes(string xml)
        {
            return DataServiceHelper.InsertXmlnsNFeTags(xml);
        }

        /// <summary>
        /// Looks up the live copy of this job in the entry cache by id, so the decision reflects
        /// the configuration as it is now rather than when the consult started. Processing
        /// continues only if the job is still present, still has DFeConsultNotReceivedDocuments
        /// enabled, and still lists the consult's destination CNPJ. For example, if the job was
        /// removed from the cache, FirstOrDefault yields null and the method returns false.
        /// </summary>
        protected override bool KeepProcess()
        {
            // Every executor must be a ThreadTORRELIOJobVO. Any other type makes the cast throw
            // InvalidCastException.
            var entryNFeJob = EntryCacheManager
                .Instance.EntryInstance.EntryExecutors.SelectMany(x1 => ((ThreadTORRELIOJobVO) x1).TorrelioJobs.OfType<TorrelioEntryNFeJobVO>())
                .Where(x1 => x1.id == EntryJob.id).FirstOrDefault();

            // The null test comes first so that the property reads after it never run on a missing
            // job.
            return entryNFeJob != null
                   && entryNFeJob.DFeConsultNotReceivedDocuments
                   && entryNFeJob.XMLConfig.CnpjList.Contains(DFeConsultItem.CnpjDest);
        }

        /// <summary>
        /// Método que chama o serviço DFe.
        /// </summary>
        /// <param name="sendXml">XML que será passado para o métdo do serviço DFe.</param>
        /// <returns>O retorno do DFe processado e formatado para a estrutura do objeto DistDFe.</returns>
        protected override RetDistDFeVO CallDFeWebService(string sendXml)
        {
            // Logs the job, CNPJ and connection before the request, so each return logged below
            // can be paired with its request.
            _logWS.DebugFormat("Disparando consulta para o Job: {0}, CNPJ: {1}, Conexão: {2}", DFeConsultItem.JobId, DFeConsultItem.CnpjDest, DFeConsultItem.ConnectionId);

            #region Variáveis para controle de chamadas do SP-DFe (Modo Central)

            // The statistics object is always passed to CallDFeConsult. Outside central mode it
            // stays with its defaults. In central mode it is filled from the legacy document of
            // the current process data.
            ConsultItemVO statistics = new ConsultItemVO();

            // In central mode the tracking fields come from the legacy document. Each FindElement
            // uses ?., so a missing chNFe, codigoRastreamento or nomeArquivo just leaves that
            // field null. XDocument.Parse still throws if the stored content is not well-formed
            // XML. TpEvent is fixed at "0" for every consult sent from here.
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                string documentContent = ProcessorData.ProcessService.GetDocumentLegacyFromProcessData(DFeConsultItem.ProcessDataId);
                XDocument xmlDocument = XDocument.Parse(documentContent);
                statistics.Key = xmlDocument.FindElement("chNFe")?.Value;
                statistics.Identifier = xmlDocument.FindElement("codigoRastreamento")?.Value;
                statistics.FileName = xmlDocument.FindElement("nomeArquivo")?.Value;
                statistics.TpEvent = "0";
                statistics.KindJob = EntryJob.kind;
                statistics.DfeConsultCNPJ = DFeConsultItem.CnpjDest;
            }

            #endregion

            // Chooses the UF passed to the web service. When the connection's uf is 91, the job's
            // UFDestConsult is used; for any other connection uf, that uf is used as is. Example:
            // a connection with uf 35 sends 35; a connection with uf 91 sends the job's value.
            var retString = WSNFeManager.CallDFeConsult(NfeConnection, EntryJob.CertName, NfeConnection.uf == 91 ? EntryJob.UFDestConsult : NfeConnection.uf, sendXml, statistics);

            // The full raw return is logged at debug level before any parsing, so it is still
            // visible if deserialization below fails.
            _logWS.DebugFormat("Retorno da SEFAZ para o Job: {0}, CNPJ: {1}, Conexão: {2} - RETORNO: {3}", DFeConsultItem.JobId, DFeConsultItem.CnpjDest, DFeConsultItem.ConnectionId, retString);

            #region Verificação de centro de arquivo

            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                // Classifies the request for InsertDFeReturns: 0 for a key consult, 1 for consNSU,
                // 2 for distNSU. The tags are tested in that order, so the first match wins.
                // IndexOf must be greater than 0, so a match at the very first character does not
                // count, and a request with none of the tags stays at 0. Example: a request
                // containing "<distNSU><ultNSU>…" is classified as 2.
                short xmlTypeProcess = 0;
                if (sendXml.IndexOf("consChNFe") > 0)
                {
                    xmlTypeProcess = 0;
                }
                else if (sendXml.IndexOf("consNSU") > 0)
                {
                    xmlTypeProcess = 1;
                }
                else if (sendXml.IndexOf("distNSU") > 0)
                {
                    xmlTypeProcess = 2;
                }

                // For distNSU requests the flag is true without a lookup; the || short-circuits,
                // so FindConfigDFeByCnpj runs only for the other two kinds.
                var dfeByCnpj = xmlTypeProcess == 2 || ProcessorData.ProcessService.FindConfigDFeByCnpj(EntryJob.GetCnpjFromJobName, DFeDocumentKindEnum.ALL);

                var xml = XDocument.Parse(sendXml);
                // Unlike the classification above, this test needs the exact opening tag
                // "<consChNFe>". A key consult whose tag carries attributes would be classified as
                // 0 but not treated as a key consult here.
                var chavesNSU = sendXml.Contains("<consChNFe>");

                // The NSU recorded with the return: 0 for key consults; otherwise the ultNSU
                // element when the request has one, else the NSU element. Convert.ToInt64 turns
                // leading zeros into a plain number, so "<ultNSU>000000000000120</ultNSU>" records
                // 120. Text that is not a valid integer makes it throw.
                long ultNSU;
                if (!chavesNSU)
                {
                    if (sendXml.Contains("<ultNSU>"))
                        ultNSU = Convert.ToInt64(xml.FindElement("ultNSU").ValueOrDefault());
                    else
                        ultNSU = Convert.ToInt64(xml.FindElement("NSU").ValueOrDefault());
                }
                else
                    ultNSU = 0;

                // Key consults are recorded only when the consult item came from the ERP; every
                // NSU-based consult is recorded. The statistics null checks never fire here
                // because the object was created above.
                if (DFeConsultItem.ERPConsult || !chavesNSU)
                    ProcessorData.ProcessService.InsertDFeReturns(EntryJob.GetCnpjFromJobName, ultNSU, (int) DFeDocumentKindEnum.ALL, 0, dfeByCnpj, retString, xmlTypeProcess, sendXml, statistics?.FileName, statistics?.Identifier, EntryJob.XMLConfig.ProcNFeDistDFeLayout);
            }

            #endregion

            // Only a manual consult by access key switches the deserializer into its key-consult
            // mode. A manual NSU consult is parsed like an automatic one.
            bool manualConsultDock = IsManualConsult && sendXml.Contains("consChNFe");
            
            // The raw string is turned into the RetDistDFeVO that ProcessReturn later walks.
            // Deserialization problems surface as exceptions to the caller, after the central-mode
            // record above has already been written.
            return DFeHelper.DeserializeXmlReturned(retString, manualConsultDock);
        }

        /// <summary>
        /// Reads from the DF-e service instead of the web service, asking for all document kinds
        /// from the item's current NSU. UtilizeManualDfe and the NF-e return kinds are forwarded so
        /// that the service filters the same way as the web path.
        /// </summary>
        protected override RetDistDFeVO GetDFeDocumentsFromDFeService(DFeConsultTypeEnum consultType)
        {
            return DFeHelper.GetDFeDocuments(DFeConsultItem.CnpjDest, DFeDocumentKindEnum.ALL, DFeConsultItem.Nsu, consultType, DFeConsultItem.UtilizeManualDfe, DFeHelper.GetNFeReturnKinds());            
        }

        //22931  - Controle de Consultas - DFE
        protected override bool ConsultByChNFe(string xmlSend)
        {
            // Tries to settle a key consult without calling the web service. It returns true when
            // the proc was found in cold storage and sent to ERP integration, or when an
            // operation-knowledge event was queued for the key. It returns false when no cold
            // connection is configured, or when the proc is absent and the key already has that
            // event. The service and connection casts throw InvalidCastException if the factory or
            // manager returns another type.
            IColdService coldService = (IColdService) ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);
            ColdConnectionVO coldConnection = (ColdConnectionVO) OutputConnectionManager.Instance.GetOutputConnection(EntryJob.XMLConfig.NFeColdConnectionID);

            ColdMetadataVO coldMetadata = new ColdMetadataVO();

            bool automaticDfeConsult = false;
            // A job with no cold connection for NF-e skips every step below and reports false.
            if (coldConnection != null)
            {
                // The metadata fields and the connection data must be loaded into the cold service
                // before GetDocumentProc uses them.
                coldMetadata.LoadFields(coldConnection.metadataFile);
                coldService.ConnectionData = coldConnection;
                string chNFe = DFeConsultItem.ConsultItem.consChNFe.chNFe;

                // The job id is narrowed to Int32 for the cold lookup; an id beyond the Int32
                // range would throw OverflowException here.
                var procNFe = coldService.GetDocumentProc(chNFe, Convert.ToInt32(EntryJob.id), coldMetadata);

                // A stored proc is pushed to ERP integration with the Send situation, and the key
                // counts as handled without any new consult.
                if (!string.IsNullOrWhiteSpace(procNFe))
                {
                    EntryDocumentsERPManager.Integrate(procNFe, ERPSituationNote.Send, EntryJob);
                    automaticDfeConsult = true;
                }
                else
                {
                    // Without a stored proc, the key is handled by manifesting operation
                    // knowledge, but only once. If the event status already exists, nothing is
                    // created and the method returns false.
                    if (!_eventService.HasStatus(chNFe, EventEnum.NFeOperationKnowledge))
                    {
                        // Reuses the existing log document for this job and key when there is one
                        // (a non-zero id). Otherwise a new one is inserted with the current time
                        // as its date. CreateOperationKnowledgeEventProcess and InsertLogStatus
                        // both read ProcessorData.LogDocID, so that value must hold the right id
                        // before they run.
                        long documentId = _logService.FindLogDocumentIDByKey((long) EntryJob.id, chNFe);
                        if (documentId == 0)
                        {
                            InsertLogDocument(chNFe, DateTime.Now, EntryJob.id, null, null, null, 0, 0, null);
                        }
                        else
                        {
                            ProcessorData.LogDocID = documentId;
                        }
                        EventsHelper.CreateOperationKnowledgeEventProcess(ProcessorData.LogDocID, EntryJob, DFeConsultItem.CnpjDest, chNFe, NfeConnection);
                        
                        // Process id 0 marks the status as not tied to a specific process; the
                        // status flags the document as needing a DF-e request.
                        MessagesManager.InsertLogStatus(0, ProcessorData.LogDocID, LogDocumentStatusEnum.NeedGeneratePedDfe);                        
                        automaticDfeConsult = true;
                    }
                }
            }

            return automaticDfeConsult;
        }

        protected override RetDistDFeVO DoManualConsult(string sendXml, string cacheConsultKey)
        {
            // Chooses how a manual consult is answered. In central mode with UtilizeManualDfe, the
            // DF-e service answers, its result is recorded and no web call is made. In central
            // mode without it, the cache key is registered and the web service is called. Outside
            // central mode, the DF-e service is asked first; its answer is returned as is when
            // cStat is "138", and otherwise the web service is called.
            DFeConsultTypeEnum consultType = DFeHelper.GetConsultTypeEnum(sendXml);

            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                if (DFeConsultItem.UtilizeManualDfe)
                {
                    RetDistDFeVO retDistDFeVO = this.GetDFeDocumentsFromDFeService(consultType);

                    // HtmlDecode turns entities such as &lt; back into characters before the
                    // return is recorded.
                    var retString = HttpUtility.HtmlDecode(retDistDFeVO.Serialize());

                    // Key consults are not tested for here because they already fall to the
                    // default of 0.
                    short xmlTypeProcess = 0;
                    if (sendXml.IndexOf("consNSU") > 0)
                    {
                        xmlTypeProcess = 1;
                    }
                    else if (sendXml.IndexOf("distNSU") > 0)
                    {
                        xmlTypeProcess = 2;
                    }

                    // The same tracking fields as in CallDFeWebService, read from the legacy
                    // document of the current process data. XDocument.Parse throws if that content
                    // is missing or malformed.
                    ConsultItemVO statistics = new ConsultItemVO();
                    string documentContent = ProcessorData.ProcessService.GetDocumentLegacyFromProcessData(DFeConsultItem.ProcessDataId);
                    XDocument xmlDocument = XDocument.Parse(documentContent);
                    statistics.Key = xmlDocument.FindElement("chNFe")?.Value;
                    statistics.Identifier = xmlDocument.FindElement("codigoRastreamento")?.Value;
                    statistics.FileName = xmlDocument.FindElement("nomeArquivo")?.Value;
                    statistics.TpEvent = "0";
                    statistics.KindJob = EntryJob.kind;
                    statistics.DfeConsultCNPJ = DFeConsultItem.CnpjDest;

                    // The NSU recorded is the ultNSU of the service answer, not of the request.
                    // The by-CNPJ flag is passed as true without a configuration lookup.
                    ProcessorData.ProcessService.InsertDFeReturns(EntryJob.GetCnpjFromJobName, Convert.ToInt64(retDistDFeVO.ultNSU), (int) DFeDocumentKindEnum.ALL, 0, true, retString, xmlTypeProcess, sendXml, statistics?.FileName, statistics?.Identifier, EntryJob.XMLConfig.ProcNFeDistDFeLayout);

                    return retDistDFeVO;
                }
                else
                {
                    // The cache key is registered before the web call, so it is in place even if
                    // the call throws.
                    DFeConsultCacheManager.AddConsultCache(cacheConsultKey);
                    return this.CallDFeWebService(sendXml);
                }
            }
            else
            {
                // Outside central mode the DF-e service is always queried first, whatever
                // UtilizeManualDfe says.
                RetDistDFeVO retDistDFeVO = this.GetDFeDocumentsFromDFeService(consultType);

                // With cStat "138" the service answer is returned directly and neither the cache
                // nor the web service is touched.
                if (retDistDFeVO.cStat == "138")
                    return retDistDFeVO;
            
                // NSU consults are not cached; every other consult type registers its key. For
                // example, a key consult adds cacheConsultKey, while an NSU consult leaves the
                // cache unchanged before the web call.
                var consultAll = consultType == DFeConsultTypeEnum.NSU;

                if (!consultAll)
                {
                    DFeConsultCacheManager.AddConsultCache(cacheConsultKey);
                }

                return this.CallDFeWebService(sendXml);
            }        
        }

        //22114
        protected override bool IsLicenseValid(string cnpj)
        {
            // The license is checked only when the ambient kind is 1. Any other value returns true
            // without calling LicenseManager. When checked, the CNPJ must come back as ValidCNPJ
            // for the NFeEntrada product at the current time.
            return GetAmbientKind() != 1 || 
                   LicenseManager.Instance.ValidateCnpj(cnpj, ProductCode.NFeEntrada, DateTime.Now) == (int)CnpjStatusEnum.ValidCNPJ;
        }

        /// <summary>
        /// Método para encontrar documentos processados por outro Job.
        /// </summary>
        /// <param name="documentKey">Chave de acesso do documento.</param>
        /// <returns>Um valor booleano, 'true' que possibilita buscar o documento ou 'false' para não buscar o documento.</returns>
        private bool ValidateDocumentProcessOtherJobDuplicate(string documentKey)
        {
            _log.Debug("Validando se o Job permite documento já processado por outro Job.");

            // The check applies only when the job blocks documents already processed by another
            // job. The lookup uses ProcessorData.DocumentKey, and documentKey only appears in the
            // log text. ProcessReturn sets DocumentKey to the same key just before calling, so
            // both name the same document there.
            if (EntryJob.XMLConfig.BlockDocumentsDuplicate)
            {
                if (ProcessorData.LogDocumentService.ContainsDocumentsProcessOtherJob(ProcessorData.DocumentKey))
                {
                    _log.DebugFormat("O documento {0} foi bloqueado, pois o Job {1} não permite documento já processado por outro Job.",
                        documentKey, EntryJob.jobName);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Processes one DF-e return under _lock. It runs the optional connect integration of
        /// summaries, then handles every docZip item with up to four attempts each, dropping items
        /// that still fail. The remaining return goes to UpdateAndEnqueueConsultItem. If anything
        /// outside the per-item retry throws, the consult item is updated and the automatic
        /// processor is re-enqueued instead. Each item overwrites ProcessorData.DocumentKey and
        /// LogDocID, which the handlers called below depend on.
        /// </summary>
        protected override void ProcessReturn(RetDistDFeVO objectReturned, ConsDistDFeVO consult, bool automaticDownload = false)
        {           
            // Held for the whole return, including any waits in the central summary branch below,
            // so a second return for this instance waits until this one finishes.
            lock (_lock)
            {
                try
                {
                    // Ensures that a manual non-central consult sends the whole return to ERP
                    // integration at most once, however many summaries it contains.
                    var hasForManifestation = false;

                    // Only the summary list (resNFe) is passed to the connect integration,
                    // together with the consult's destination CNPJ.
                    if (EntryJob.IntegrateWithTORRELIOConnect)
                    {
                        IntegrateWithTORRELIOConnect(objectReturned.loteDistDFeInt.resNFe, DFeConsultItem.CnpjDest);
                    }

                    // Items that fail all attempts are collected here and removed after the loop,
                    // because the list cannot be changed while foreach walks it.
                    var _toRemove = new List<DocZip>();

                    foreach(DocZip docZipItem in objectReturned.loteDistDFeInt.docZip)
                    {
                        _log.Debug($"Iniciando o processamento NF-e NSU {docZipItem.NSU} referente ao CNPJ: {consult.CNPJ}.");
                        var tryProc = true;
                        var tryCount = 0;

                        // Up to four attempts per item. tryCount starts at 0 and each exception
                        // increments it. After the fourth failure it reaches 4, the item is marked
                        // for removal, and the condition tryCount <= 3 ends the loop. A successful
                        // pass or an explicit skip sets tryProc to false, and the continue
                        // statements below jump straight to this test, which then exits.
                        while (tryProc && tryCount <= 3)
                        {
                            try
                            {
                                var item = docZipItem.Value;
                                XDocument docZip = XDocument.Parse(item);
                                // The key is the last chNFe element in the item. An event carries
                                // the key of the NF-e it refers to. An item with no chNFe throws
                                // here, and that counts as a failed attempt.
                                ProcessorData.DocumentKey = docZip.FindElements("chNFe").LastOrDefault().Value;

                                // Events (items containing "<tpEvento") bypass the duplicate-job
                                // check. Any other item that is blocked is skipped without a
                                // retry.
                                if (!item.Contains("<tpEvento") && !ValidateDocumentProcessOtherJobDuplicate(ProcessorData.DocumentKey))
                                {
                                    tryProc = false;
                                    continue;
                                }

                                _log.DebugFormat("Processando documento retornado: {0}", ProcessorData.DocumentKey);

                                // Outside central mode, a manual consult does not process
                                // summaries individually. The first summary or event summary sends
                                // the whole serialized return to ERP integration as DFe, and every
                                // such item is then skipped.
                                if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                                {
                                    if ((item.Contains("<resEvento") || item.Contains("<resNFe")) && IsManualConsult)
                                    {
                                        if (!hasForManifestation)
                                        {
                                            _log.DebugFormat("Disparando integração de consulta de documentos fiscais eletrônicos para o CNPJ {0} processo {1}", consult.CNPJ, ProcessorData.ProcessID);
                                            EntryDocumentsERPManager.Integrate(objectReturned.Serialize(), ERPSituationNote.DFe, EntryJob);
                                            hasForManifestation = true;
                                        }

                                        tryProc = false;
                                        continue;
                                    }
                                }

                                // Sets LogDocID to the existing log document for this job and key,
                                // or to 0 when none exists. Every branch below and every handler
                                // treats 0 as "no log document yet", and logDoc is dereferenced
                                // only after a non-zero test.
                                LogDocumentVO logDoc = _logService.FindLogDocumentByKey(EntryJob.id, ProcessorData.DocumentKey);

                                if (logDoc != null)
                                {
                                    ProcessorData.LogDocID = logDoc.DocumentId;
                                    _log.DebugFormat("A chave NF-e: {0} possui algum registro na base com o logdocID {1}", ProcessorData.DocumentKey, logDoc.DocumentId);
                                }
                                else
                                {
                                    ProcessorData.LogDocID = 0;
                                    _log.DebugFormat("Não foi encontrado registros na base para a chave NF-e: {0} e será atribuido um logdocID {1}", ProcessorData.DocumentKey, ProcessorData.LogDocID);
                                }

                                // Summary branch. Outside central mode, a summary only triggers
                                // operation-knowledge manifestation. In central mode it may wait
                                // for a running entry process, creates log and registry records,
                                // and writes summary messages.
                                if (item.Contains("<resNFe"))
                                {
                                    if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                                    {
                                        // Acts when there is no log document, when it lacks
                                        // EntryAuthorized, or when there is no entry-document
                                        // register for it. With LogDocID 0 the first clause is
                                        // true and the || short-circuits, so logDoc, which is null
                                        // in that case, is never read.
                                        if ((ProcessorData.LogDocID == 0 || !_logService.HasStatus(logDoc.DocumentId, LogDocumentStatusEnum.EntryAuthorized))
                                            || !_logService.HasRegisterOfEntryDocument(logDoc.DocumentId))
                                        {
                                            _log.DebugFormat("Processando resumo da NFe para o documento {0}", ProcessorData.DocumentKey);

                                            // Manifestation is skipped for integrate-only jobs,
                                            // and when an operation-knowledge event with sequence
                                            // 1 is already pending or received for this log
                                            // document.
                                            if (!EntryJob.XMLConfig.DFeConsultIntegrateDocumentsOnly && !_eventService.HasPendingOrReceivedEvent(ProcessorData.LogDocID, EventEnum.NFeOperationKnowledge, 1))
                                            {
                                                InsertLogDocument(ProcessorData.DocumentKey, GetEmissionDate(docZip), EntryJob.id, null, null, DFeConsultItem.CnpjDest, 0, 0, null);
                                                EventsHelper.CreateOperationKnowledgeEventProcess(ProcessorData.LogDocID, EntryJob, DFeConsultItem.CnpjDest, ProcessorData.DocumentKey, NfeConnection);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // In central mode, when an entry process for this log
                                        // document is in progress, the summary waits for it to end
                                        // as authorized, cancelled or failed. It checks up to 15
                                        // times with 6 seconds between checks, so at most about 90
                                        // seconds, all while _lock is held. After the last check
                                        // it continues whatever the status is.
                                        if (ProcessorData.LogDocID != 0
                                            && (GeneralSettings.Instance.CentralConfig.IsCentralAmbient && _logService.HasStatus(logDoc.DocumentId, LogDocumentStatusEnum.EntryProcessing)))
                                        {
                                            _log.Debug($"Encontrado processo de entrada para o documento {ProcessorData.DocumentKey}, verificando se já possui algum LogDocStatus de entrada processado.");

                                            var tryDoc = 0;
                                            while (!_logService.HasStatus(logDoc.DocumentId, LogDocumentStatusEnum.EntryAuthorized, LogDocumentStatusEnum.EntryCancelled, LogDocumentStatusEnum.EntryFailed) && tryDoc < 15)
                                            {
                                                _log.Debug($"Processo de entrada Em Processamento para o documento NF-e {ProcessorData.DocumentKey}, aguardando para continuar a validação de resumo de NF-e.");
                                                // Loop até que o processo de entrada termine conforme solicitado no ticket:
                                                System.Threading.Thread.Sleep(6000); // 6000 = 6 segundos de espera até a próxima validação de entrada
                                                tryDoc += 1;
                                            }
                                        }

                                        _log.Debug($"Validando resumo de NF-e {ProcessorData.DocumentKey}");

                                        // This branch runs only in central mode, so the test
                                        // reduces to this: skip the summary only when the log
                                        // document exists, already has EntryAuthorized or
                                        // RegistrySummaryNFe, and DFeForDocumentsReceivedByEmail
                                        // is off. Example: an existing, authorized document on a
                                        // job with the e-mail flag on is still processed. With
                                        // LogDocID 0 the && short-circuits before logDoc is read.
                                        if (!(ProcessorData.LogDocID != 0 && (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient || _logService.HasStatus(logDoc.DocumentId, LogDocumentStatusEnum.EntryAuthorized, LogDocumentStatusEnum.RegistrySummaryNFe)) 
                                            && (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient || !EntryJob.XMLConfig.DFeForDocumentsReceivedByEmail)
                                            && (GeneralSettings.Instance.CentralConfig.IsCentralAmbient || _logService.HasStatus(logDoc.DocumentId, LogDocumentStatusEnum.EntryAuthorized))) 
                                            || (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient && !_logService.HasRegisterOfEntryDocument(logDoc.DocumentId)))
                                        {
                                            _log.DebugFormat("Processando resumo da NFe para o documento {0}", ProcessorData.DocumentKey);

                                            // Manifestation requires the literal text
                                            // "<cSitNFe>1</cSitNFe>" in the item, a job that is
                                            // not integrate-only, and no pending or received
                                            // operation-knowledge event with sequence 1.
                                            if (item.Contains("<cSitNFe>1</cSitNFe>") && !EntryJob.XMLConfig.DFeConsultIntegrateDocumentsOnly && !_eventService.HasPendingOrReceivedEvent(ProcessorData.LogDocID, EventEnum.NFeOperationKnowledge, 1))
                                            {
                                                // The central file name is the key, the current tick
                                                // count, and a suffix that depends on whether the
                                                // consult is manual. For example, a manual consult
                                                // produces "<key>_<ticks>_dfe-man.xml". A fresh Guid
                                                // identifies the file.
                                                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                                                {
                                                    string tipoProcess = "_dfe-aut.xml";
                                                    if (IsManualConsult)
                                                        tipoProcess = "_dfe-man.xml";
                                                    string fileName = $"{ProcessorData.DocumentKey}_{DateTime.Now.Ticks}{tipoProcess}";
                                                    Guid fileIdentifier = Guid.NewGuid();
                                                    InsertLogDocument(ProcessorData.DocumentKey, GetEmissionDate(docZip), EntryJob.id, null, null, DFeConsultItem.CnpjDest, 0, 0, "0", fileName, Convert.ToString(fileIdentifier));
                                                }
                                                else
                                                {
                                                    InsertLogDocument(ProcessorData.DocumentKey, GetEmissionDate(docZip), EntryJob.id, null, null, DFeConsultItem.CnpjDest, 0, 0, null);
                                                }

                                                EventsHelper.CreateOperationKnowledgeEventProcess(ProcessorData.LogDocID, EntryJob, DFeConsultItem.CnpjDest, ProcessorData.DocumentKey, NfeConnection);
                                                
                                                // Manual consults also flag the document as needing
                                                // a DF-e request, with no process attached.
                                                if (IsManualConsult)
                                                    MessagesManager.InsertLogStatus(0, ProcessorData.LogDocID, LogDocumentStatusEnum.NeedGeneratePedDfe);
                                            }

                                            // In central mode every summary gets a registry
                                            // record, so a log document must exist first. If none
                                            // exists yet, one is inserted and hidden.
                                            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                                            {
                                                //22604 - incluido verificação para utilizar o log místico para registros de resNFe
                                                if (ProcessorData.LogDocID == 0)
                                                {
                                                    string tipoProcess = "_dfe-aut.xml";
                                                    if (IsManualConsult)
                                                        tipoProcess = "_dfe-man.xml";
                                                    string fileName = $"{ProcessorData.DocumentKey}_{DateTime.Now.Ticks}{tipoProcess}";
                                                    Guid fileIdentifier = Guid.NewGuid();
                                                    InsertLogDocument(ProcessorData.DocumentKey, GetEmissionDate(docZip), EntryJob.id, null, null, DFeConsultItem.CnpjDest, 0, 0, string.Empty, fileName, Convert.ToString(fileIdentifier));
                                                    ProcessorData.LogDocumentService.SetHidden(ProcessorData.LogDocID, true);
                                                }
                                                
                                                // The registry process is named "resNFe_" plus the
                                                // key and stores the raw item. Its process and log
                                                // ids carry the summary status and both reception
                                                // messages.
                                                string registryName = "resNFe_" + ProcessorData.DocumentKey;
                                                var registrySummaryNFe = CreateRegistryProcess(ProcessorEnum.SummaryNFe, EntryJob.id, ProcessorData.LogDocID, item, registryName);
                                                MessagesManager.InsertLogStatus(registrySummaryNFe.ProcessID, registrySummaryNFe.LogDocId, LogDocumentStatusEnum.RegistrySummaryNFe);
                                                MessagesManager.InsertLogMessage(registrySummaryNFe.ProcessID, registrySummaryNFe.LogDocId, MessageFactoryType.NFe, StatusMessages.Sucesso, (int)Messages.RecepcaoResumoNFe);
                                                MessagesManager.InsertLogMessage(registrySummaryNFe.ProcessID, registrySummaryNFe.LogDocId, MessageFactoryType.NFe, StatusMessages.Sucesso, (int)Messages.DistribuicaoDFeResumo);

                                                //22933 - incluido mensagens e status para document no modo central
                                                if (IsManualConsult)
                                                {
                                                    //Identificar se processo é de PedDfe
                                                    var processDfeManual = ProcessorData.ProcessService.GetProcessByKindAndJob(EntryJob.id, ProcessorEnum.DFeManualConsult);
                                                    // Only the job's DFe manual-consult process whose
                                                    // input file name contains "consChNFe" marks this
                                                    // document as received manually by access key.
                                                    if (processDfeManual != null && processDfeManual.InputFileName.Contains("consChNFe"))
                                                    {
                                                        MessagesManager.InsertLogStatus(registrySummaryNFe.ProcessID, registrySummaryNFe.LogDocId, LogDocumentStatusEnum.ManualReceptionByAccessKey);
                                                        MessagesManager.InsertLogMessage(registrySummaryNFe.ProcessID, registrySummaryNFe.LogDocId, MessageFactoryType.NFe, StatusMessages.Sucesso, (int) Messages.RealizadoDownloadNFeChaveAcesso);

                                                        // The request origin decides the second message.
                                                        // IndexOf must be greater than 0, so "<ERP>" at the
                                                        // very start of the document is not treated as an
                                                        // ERP request.
                                                        if (processDfeManual.OriginalDocument.IndexOf("<ERP>") > 0)
                                                        {
                                                            MessagesManager.InsertLogMessage(registrySummaryNFe.ProcessID, registrySummaryNFe.LogDocId, MessageFactoryType.NFe, StatusMessages.Sucesso, (int)Messages.SolicitadoDownloadNFePorChaveViaErp);
                                                        }
                                                        else
                                                        {
                                                            MessagesManager.InsertLogMessage(registrySummaryNFe.ProcessID, registrySummaryNFe.LogDocId, MessageFactoryType.NFe, StatusMessages.Sucesso, (int)Messages.RealizadoDownloadNFeChaveAcesso);
                                                        }

                                                        // The manual-consult process is removed once its key
                                                        // has been received, so later items do not match it
                                                        // again.
                                                        ProcessorData.ProcessService.RemoveProcess(processDfeManual.ProcessID);
                                                    }
                                                }
                                                else
                                                {
                                                    // For automatic consults, the manifestation message
                                                    // uses the same literal cSitNFe test and job flags
                                                    // as the insert above, evaluated again at this
                                                    // point.
                                                    if (item.Contains("<cSitNFe>1</cSitNFe>") && !EntryJob.XMLConfig.DFeConsultIntegrateDocumentsOnly && !_eventService.HasPendingOrReceivedEvent(ProcessorData.LogDocID, EventEnum.NFeOperationKnowledge, 1))
                                                    {                                                    
                                                        MessagesManager.InsertLogMessage(registrySummaryNFe.ProcessID, registrySummaryNFe.LogDocId, MessageFactoryType.NFe, StatusMessages.Sucesso, (int) Messages.ProcessandoManifestacaoAutomaticaDeCienciaDaOperacao);
                                                    }
                                                }
                                                //fim 22933
                                            }
                                        }
                                    }
                                }
                                else if (item.Contains("<nfeProc"))
                                {
                                    // A full proc is handled unless the log document already
                                    // exists, has EntryAuthorized and has an entry-document
                                    // register. With LogDocID 0 the || short-circuits, so the null
                                    // logDoc is never read.
                                    if ((ProcessorData.LogDocID == 0 || !_logService.HasStatus(logDoc.DocumentId, LogDocumentStatusEnum.EntryAuthorized))
                                        || !_logService.HasRegisterOfEntryDocument(logDoc.DocumentId))
                                    {
                                        #region Inserindo arquivo recebido sem ser por Dfe

                                        // In central mode, when both a process and a log document
                                        // are current, a warning is written against them before
                                        // the proc's own log document is inserted below.
                                        if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient && ProcessorData.ProcessID > 0 && ProcessorData.LogDocID > 0)
                                            MessagesManager.InsertLogMessage(ProcessorData.ProcessID, ProcessorData.LogDocID, Messages.DistribuicaoDFe, StatusMessages.Warning);
                                        #endregion

                                        // ValidateCNPJ sets these by ref. They decide the
                                        // transporter or outsource statuses added after insertion
                                        // and which rejection reason is logged.
                                        bool setStatusTransporter = false;
                                        bool setStatusOutSource = false;
                                        bool blockEmit = false;

                                        // The item is parsed again into its own document, so the
                                        // CNPJ checks and field reads below work on a separate
                                        // tree from docZip.
                                        XDocument docZipProc = XDocument.Parse(item);

                                        #region Validação de CNPJ recebidos

                                        if (ValidateCNPJ(docZipProc, ref setStatusTransporter, ref setStatusOutSource, ref blockEmit))
                                        {
                                            _log.DebugFormat("Processando procNFe para o documento {0}", ProcessorData.DocumentKey);

                                            string purchaseOrder = string.Empty;
                                            // The purchase order is the xPed of infNFe/compra when
                                            // a compra element exists. Otherwise it stays an empty
                                            // string.
                                            var buyXml = docZipProc.FindElement("infNFe").FindChild("compra");
                                            if (buyXml != null)
                                            {
                                                purchaseOrder = buyXml.FindChild("xPed").ValueOrNull();
                                            }

                                            // vNF is read only when the ICMSTot text contains
                                            // "<vNF>". Parsing uses the invariant culture, so
                                            // "1234.56" is read as one thousand two hundred
                                            // thirty-four point five six whatever the server
                                            // locale is.
                                            double nfValue = 0;
                                            var ICMSTotString = docZipProc.FindElement("ICMSTot")?.ToString() ?? string.Empty;
                                            if (ICMSTotString.IndexOf("<vNF>") > -1)
                                            {
                                                nfValue = Convert.ToDouble(docZipProc.FindElement("ICMSTot").FindChild("vNF").ValueOrDefault(), System.Globalization.CultureInfo.InvariantCulture);
                                            }

                                            // The same pattern for vNFTot under total. The value
                                            // stays 0 when the element is absent.
                                            double nfeProcValue = 0;
                                            var totalString = docZipProc.FindElement("total")?.ToString() ?? string.Empty;
                                            if (totalString.IndexOf("<vNFTot>") > -1)
                                            {
                                                nfeProcValue = Convert.ToDouble(docZipProc.FindElement("total").FindChild("vNFTot")?.ValueOrDefault(), System.Globalization.CultureInfo.InvariantCulture);
                                            }

                                            string destName = string.Empty;
                                            var destXml = docZipProc.FindElement("infNFe").FindChild("dest");
                                            if (destXml != null)
                                            {
                                                destName = destXml.FindChild("xNome").ValueOrNull();
                                            }

                                            // For a document with an avulsa element, the emitter
                                            // id comes from emit, as its CNPJ or else its CPF. An
                                            // already existing log document is updated right away;
                                            // otherwise the value goes into the insert below.
                                            var xmlAvulsa = docZipProc.FindElement("avulsa");
                                            string emitCNPJ = string.Empty;
                                            if (xmlAvulsa != null)
                                            {
                                                emitCNPJ = SetEmitSparseDocument(docZipProc);
                                                if (ProcessorData.LogDocID > 0)
                                                    ProcessorData.LogDocumentService.UpdateEmitCNPJByDocID(ProcessorData.LogDocID, emitCNPJ);
                                            }

                                            // The recipient CNPJ falls back to the consult's
                                            // destination CNPJ when dest is missing or has no CNPJ
                                            // child. Example: a recipient identified only by CPF
                                            // is stored under the consulting CNPJ.
                                            var destCnpjXml = docZipProc.FindElement("infNFe").FindChild("dest");
                                            var destCNPJ = DFeConsultItem.CnpjDest;
                                            if (destCnpjXml != null)
                                            {
                                                destCNPJ = destCnpjXml.FindChild("CNPJ").ValueOrNull() ?? DFeConsultItem.CnpjDest;
                                            }

                                            // The operation type is null whenever tpNF cannot be
                                            // read, and it is stored as null in the entry
                                            // document.
                                            GetOperationTypeFromProcNFe(out var operationType, item);

                                            // The central and non-central inserts carry the same
                                            // values, except that central mode adds the generated
                                            // file name and identifier. The file name is built the
                                            // same way as for summaries.
                                            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                                            {
                                                //22114 - atualiza nomenclatura do arquivo para origem manual e automatico
                                                string tipoProcess = "_dfe-aut.xml";
                                                if (IsManualConsult)
                                                    tipoProcess = "_dfe-man.xml";
                                                string fileName = $"{ProcessorData.DocumentKey}_{DateTime.Now.Ticks}{tipoProcess}";
                                                Guid fileIdentifier = Guid.NewGuid();
                                                InsertLogDocument(ProcessorData.DocumentKey, GetEmissionDate(docZip), EntryJob.id, purchaseOrder, destName, destCNPJ, nfValue, nfeProcValue, emitCNPJ, fileName, Convert.ToString(fileIdentifier));
                                            }
                                            else
                                            {
                                                InsertLogDocument(ProcessorData.DocumentKey, GetEmissionDate(docZip), EntryJob.id, purchaseOrder, destName, destCNPJ, nfValue, nfeProcValue, emitCNPJ, null, null);
                                            }

                                            // Uses the LogDocID left by the insert above, so it
                                            // must come after InsertLogDocument.
                                            InsertTbEntryDocument(ProcessorData.LogDocID, destCNPJ, item, null, operationType);

                                            // HandleProcNFe sets ProcessorData.ProcessDataID,
                                            // which CreateAuditorNFeProcess reads below, so the
                                            // two calls must stay in this order.
                                            HandleProcNFe(item, automaticDownload);

                                            //Salva itens do processo para inserir em uma transação
                                            var sameTransactionMethods = new List<DAOMethodInvocationItem>();

                                            if (setStatusTransporter)
                                                MessagesManager.InsertLogStatus(0, ProcessorData.LogDocID, LogDocumentStatusEnum.DFeOfTransporter);

                                            if(setStatusOutSource)
                                                MessagesManager.InsertLogStatus(0, ProcessorData.LogDocID, LogDocumentStatusEnum.DFeOfOutSource);

                                            CreateAuditorNFeProcess(sameTransactionMethods, docZipProc);
                                        }
                                        else
                                        {
                                            // Rejected procs are logged with the reason set by
                                            // ValidateCNPJ and saved as invalid files under the
                                            // job name.
                                            var ChNFe = docZip.FindElements("chNFe").LastOrDefault().Value;

                                            if (blockEmit)
                                                _log.DebugFormat("O procNFe para o documento {0} não será processado pois consta na lista CNPJs bloqueados.", ChNFe);
                                            else
                                                _log.DebugFormat("O procNFe para o documento {0} não será processado pois não consta na lista de CNPJs autorizados.", ChNFe);

                                            SaveInvalidFile(item, ChNFe, EntryJob.jobName);
                                        }

                                        #endregion
                                    }
                                    else
                                    {
                                        _log.Debug($"O proc com chave NF-e {ProcessorData.DocumentKey} não será processado pois já está na base de dados.");
                                    }
                                }
                                else if (item.Contains("<procEventoNFe"))
                                {
                                    // Full events carry the same central warning against the
                                    // current process and log document before HandleProcEventoNFe
                                    // runs.
                                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient && ProcessorData.ProcessID > 0 && ProcessorData.LogDocID > 0)
                                        MessagesManager.InsertLogMessage(ProcessorData.ProcessID, ProcessorData.LogDocID, Messages.DistribuicaoDFe, StatusMessages.Warning);

                                    _log.DebugFormat("Processando procEvento para o documento {0}", ProcessorData.DocumentKey);
                                    HandleProcEventoNFe(docZip, item, consult.CNPJ);
                                }
                                else if (item.Contains("<resEvento"))
                                {
                                    // The boolean result is not read here. A summary that is saved
                                    // for later or skipped still counts as a successful pass.
                                    HandleResEventoNFe(docZip, item, consult.CNPJ);
                                }

                                // Items that match none of the four tags reach this line without
                                // any action and are kept in the return.
                                tryProc = false;
                            }
                            catch (Exception ex)
                            {
                                // Any exception in the item, from parsing to database calls, is
                                // logged with the full item text and counts as one failed attempt.
                                _log.DebugFormat("Erro durante o processamento do retorno da consulta: {0}. Detalhes: {1}", docZipItem.Value, ex);
                                tryCount++;

                                if (tryCount > 3)
                                {
                                    // After the fourth failure the NSU is marked for reprocessing
                                    // when DFeUseRecap is on, and the item is dropped from the
                                    // batch either way.
                                    if (DFeCacheManager.Instance.DFeInstance.InstanceConfigXml.DFeUseRecap)
                                        UpdateReprocessNSU(docZipItem.NSU);

                                    _toRemove.Add(docZipItem);
                                }

                                // Keeps the loop going for another attempt; the tryCount test
                                // decides whether one is still allowed.
                                tryProc = true;
                            }
                        }
                    }

                    // Failed items are removed before the return is passed on, so
                    // UpdateAndEnqueueConsultItem sees only the items that were handled.
                    objectReturned.loteDistDFeInt.docZip.RemoveAll(item => _toRemove.Contains(item));

                    // Runs only when the whole loop finished; it receives the trimmed return and
                    // the consulted CNPJ.
                    UpdateAndEnqueueConsultItem(objectReturned, consult.CNPJ);
                }
                catch (Exception exc)
                {
                    // Reached for failures outside the per-item retry, such as the connect
                    // integration or the final update. The consult item is updated and the
                    // automatic processor is enqueued again so the consult is not lost.
                    _log.DebugFormat("Erro ao processar retorno para consulta de documentos fiscais eletrônicos. {0} Detalhes: {1}", Environment.NewLine, exc);
                    UpdateDFeConsultItem();
                    EnqueueProcessorAutomatic();
                }
                finally
                {
                    objectReturned = null;
                }
            }         
        }

        /// <summary>
        /// Pega o tp tpNF para criar uma cache com o objetivo de que seja disparado automático quando o processo de geração do documento fiscal de saída gerar o procNFe.
        /// </summary>
        /// <param name="operationType">Tipo de doc. (Entrada ou Saída).</param>
        /// <param name="proc">Xml proc.</param>
        private void GetOperationTypeFromProcNFe(out int? operationType, string proc)
        {
            // Namespaces are removed before parsing so that the plain element names below match.
            // tpNF is checked anywhere in the document but read from ide. Any exception (bad XML,
            // missing ide, non-numeric text) leaves operationType null instead of propagating.
            // Example: "<ide>…<tpNF>0</tpNF>…</ide>" yields 0.
            try
            {
                XDocument doc = XDocument.Parse(proc.RemoveNamespaceFromXml());
                operationType = null;

                if (doc.ElementExists("tpNF"))
                    operationType = Convert.ToInt32(doc.FindElement("ide").FindChild("tpNF").ValueOrDefault());
            }
            catch
            {
                operationType = null;
            }            
        }

        private string SetEmitSparseDocument(XDocument xml)
        {
            // Picks CNPJ when emit has that child and CPF otherwise, so the returned value can be
            // either kind of id.
            var keyPeople = xml.FindElement("emit").ContainsChild("CNPJ") ? "CNPJ" : "CPF";
            string emitCNPJ = xml.FindElement("emit")?.FindChild(keyPeople).ValueOrDefault();
            return emitCNPJ;
        }

        /// <summary>
        /// Decides whether a proc is accepted for this job. Emitters on the block list are rejected
        /// first, with blockEmit set. When none of the four validation flags is on, every
        /// non-blocked document is accepted. When any of dest, transporter or emitter validation is
        /// on, at least one of them, or an autXML entry under outsource validation, must match
        /// CnpjList. With ValidateCnpjOutsource on, a document is accepted even when nothing
        /// matches, and it gets the outsource status.
        /// </summary>
        private bool ValidateCNPJ(XDocument xml, ref bool setStatusTransporter, ref bool setStatusOutSource, ref bool blockEmit)
        {
            //Aplicar FilterDocumentsByCnpj somente se nenhuma das flags que verifica
            //os CNPJ nas configurações do job, estão concidentes com a lista de cnpjList
            //se ao menos uma delas estiver batendo com a lista de cnpjList(que é a de cnpj permitido), deve fazer
            //as regras do FilterDocumentsByCnpj e copiar o documento, removendo a regra FilterDocumentsByCnpj.

            bool filterDocumentsByCnpj = true;

            // Each party's CNPJ comes from its own element. A party identified by CPF gives no
            // CNPJ here, and ValidateExistCNPJ rejects an empty value.
            string emitCNPJ = GetCNPJValue(xml, "emit");
            string destCNPJ = GetCNPJValue(xml, "dest");
            string transporCNPJ = GetCNPJValue(xml, "transporta");

            #region CNPJ Bloqueado
            // The block list applies only to the emitter and only when BlockByEmitCNPJ is on. A
            // blocked emitter rejects the proc before any allow-list rule is considered.
            if (EntryJob.XMLConfig.BlockByEmitCNPJ)
            {
                if (ValidateExistCNPJ(emitCNPJ, EntryJob.XMLConfig.CnpjBlockList))
                {
                    blockEmit = true;
                    return false;
                }
            }
            #endregion

            // filterDocumentsByCnpj stays true only when all four validation flags are off, which
            // makes that the fallback result when nothing matches. Example: with only
            // FilterDocumentsByCnpj on and a recipient outside CnpjList, every validate value is
            // false and the method returns false.
            if (!(!EntryJob.XMLConfig.FilterDocumentsByCnpj
              && !EntryJob.XMLConfig.ValidateCnpjTransporter
              && !EntryJob.XMLConfig.ValidateByEmitCNPJ)
              || EntryJob.XMLConfig.ValidateCnpjOutsource)
            {
                filterDocumentsByCnpj = false;
            }
          
            // Each match applies only when its flag is on. Dest, transporter and emitter are
            // compared with CnpjList, and outsource looks at the autXML entries.
            bool validateDest = EntryJob.XMLConfig.FilterDocumentsByCnpj && ValidateExistCNPJ(destCNPJ, EntryJob.XMLConfig.CnpjList);
            bool validateTransporter = EntryJob.XMLConfig.ValidateCnpjTransporter && ValidateExistCNPJ(transporCNPJ, EntryJob.XMLConfig.CnpjList);
            bool validateEmit = EntryJob.XMLConfig.ValidateByEmitCNPJ && ValidateExistCNPJ(emitCNPJ, EntryJob.XMLConfig.CnpjList);
            bool validateOutsource = EntryJob.XMLConfig.ValidateCnpjOutsource && ValidateOutsourceCNPJs(xml);

            //Condição verificar a terceirização o emitente e documentos de terceiros
            bool validateCnpjOutsource = EntryJob.XMLConfig.ValidateCnpjOutsource
                && (!validateDest && !validateTransporter && !validateEmit && !validateOutsource);

            // A transporter match takes precedence: it sets only the transporter status, even when
            // outsource would also match.
            if (validateTransporter)
                setStatusTransporter = true;
            else if (!validateTransporter && (validateOutsource || validateCnpjOutsource))
            {
                setStatusOutSource = true;
            }

            if(validateDest || validateTransporter || validateEmit || validateOutsource || validateCnpjOutsource) { return true; }
            else
            {
                return filterDocumentsByCnpj;
            }
        }

        /// <summary>
        /// Valida e veririca a existência no CNPJ na lista de carpItem informada 
        /// </summary>
        /// <param name="cnpj"></param>
        /// <param name="cnpList"></param>
        /// <returns>Bool true|false </returns>
        private bool ValidateExistCNPJ(string cnpj, List<string> cnpList)
        {
            // Matches either exactly or by prefix, so a list entry holding a root CNPJ accepts
            // every branch under it. Example: the entry "12345678" accepts "12345678000190". A
            // null or empty CNPJ, or an empty list, gives false.
            return !string.IsNullOrEmpty(cnpj) &&
                      (cnpList.Contains(cnpj) ||
                      cnpList.Any(x => cnpj.StartsWith(x)));
        }
        /// <summary>
        /// Processa documentos para integração com ERPs.
        /// </summary>
        /// <param name="content">Conteúcdo do documento que será integrado.</param>
        protected override void GenerateIntegration(string content, ERPSituationNote erpSituation)
        {
            // Sends the content to ERP integration with the given situation, scoped to this job.
            EntryDocumentsERPManager.Integrate(content, erpSituation, EntryJob);
        }

        private void CreateAuditorNFeProcess(List<DAOMethodInvocationItem> sameTransactionMethods, XDocument document)
        {
            // Creates the auditor process only for jobs with UseAuditorNFe. When
            // UseDocTransferAuditorNFe is also on, a proc whose emitter and recipient share the
            // same root CNPJ is skipped. Otherwise a NotProcessed EntrySendAuditorNFeProcNFe
            // process and its message are written together through one InvokeDAOMethods call. The
            // process takes LogDocID, ProcessDataID and DocumentKey from ProcessorData, so
            // HandleProcNFe must have set them first.
            if (EntryJob.XMLConfig.UseAuditorNFe)
            {
                // remedio caro para resolver o problema de que quando há transferencia de CNPJ da mesma raiz o fluxo do auditor faz com 
                // que alguns campos não sejam preenchidos, e no domínio existe uma regra de obrigatoriedade. além disso notas de transferencia
                // não precisam ser analisadas pelo auditor pois não sao de compra ou venda
                if (EntryJob.XMLConfig.UseDocTransferAuditorNFe)
                {
                    // Both CNPJs are reduced to their roots before comparison, so transfers
                    // between branches of one company count as transfers.
                    var issuerCnpj = document.FindElement("emit").FindChild("CNPJ").ValueOrDefault();
                    var destCnpj = document.FindElement("dest").FindChild("CNPJ").ValueOrDefault();
                    if (issuerCnpj.GetRootCnpj() == destCnpj.GetRootCnpj())
                    {
                        _log.DebugFormat("Não foi criado processo para o Auditor NF-e, pois o documento é do tipo transferência");
                        return;
                    }
                }

                _log.DebugFormat("Criando processo de envio para o Auditor NF-e");
                NewProcessVO process = new NewProcessVO();
                process.JobID = EntryJob.id;
                process.LogDocId = ProcessorData.LogDocID;
                process.ProcessDataID = ProcessorData.ProcessDataID;
                process.DocumentKey = ProcessorData.DocumentKey;
                process.Status = NewProcessStatus.NotProcessed;
                process.ProcessorType = ProcessorEnum.EntrySendAuditorNFeProcNFe;
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, process));
                MessagesManager.AddLogMessage(ProcessorData, Messages.DocumentoEnfileiradoNaFilaDeEnvioAuditorNFe, StatusMessages.Sucesso, sameTransactionMethods);
                ProcessorData.ProcessService.InvokeDAOMethods(sameTransactionMethods);
            }
        }

        /// <summary>
        /// Registers an authorized proc. It is skipped when a processed EntryProcNFe and an
        /// authorized status already exist for the log document. Otherwise it rewrites namespaces
        /// and creates the Registry and a Processed EntryProcNFe process. It adds cold, print and
        /// ERP processes as configured, then writes statuses and messages. Statistics and transfer
        /// messages are queued and written in one InvokeDAOMethods call before the optional
        /// data-analysis and reconciliation inserts.
        /// </summary>
        private void HandleProcNFe(string xmlItem, bool automaticDownload)
        {
            var sameTransactionMethods = new List<DAOMethodInvocationItem>();

            // Both conditions must hold to skip. A processed EntryProcNFe without EntryAuthorized
            // or AuthorizedOutOfDate is registered again.
            if (ProcessorData.ProcessService.HasProcess(ProcessorData.LogDocID, ProcessorEnum.EntryProcNFe, NewProcessStatus.Processed)
                && _logService.HasStatus(ProcessorData.LogDocID, LogDocumentStatusEnum.EntryAuthorized, LogDocumentStatusEnum.AuthorizedOutOfDate))
            {
                _log.DebugFormat("O LogDocument {0} não será processado, pois já existe um processo de autorização para esse documento.", ProcessorData.LogDocID);
            }
            else
            {
                // Lookups run on a namespace-free copy. The key has its prefix removed, so it is
                // the bare key used in file names and statistics.
                XDocument xmlLoaded = XDocument.Parse(xmlItem.RemoveNamespaceFromXml());
                string documentKey = xmlLoaded.FindElements("chNFe").LastOrDefault().Value?.RemoveDocumentKeyPrefix();
                // The protocol status is read once here; the value "150" adds the out-of-date
                // authorization status further down.
                string stat = xmlLoaded.FindElement("infProt").FindChild("cStat").ValueOrDefault();

                // Example: key K gives the registry name "NFeK_procNFe.xml".
                string name = $"NFe{documentKey}_procNFe.xml";

                var infProt = xmlLoaded.FindElement("infProt");
                // Removing namespaces stripped them from the tree, so they are restored before
                // storing. infProt takes the root's default namespace and replaces the content of
                // protNFe. Signature elements get the XML-DSig namespace. The root gets the NF-e,
                // CT-e or MDF-e namespace chosen from the original text. xmlItem is then replaced
                // by the unformatted result. If there is no infProt, the original text is stored
                // unchanged.
                if (infProt != null)
                {
                    _log.Debug("Definindo namespace padrão do XML");
                    infProt.SetDefaultXmlNamespace(xmlLoaded.Root.GetDefaultNamespace());

                    _log.Debug("atualizando infProt com namespace no protNFe");
                    xmlLoaded.FindElement("protNFe").ReplaceNodes(infProt);

                    if (xmlLoaded.ElementExists("Signature"))
                    {
                        _log.Debug("Proc já assinado, definindo namespace padrão da assinatura");
                        xmlLoaded.FindElements("Signature").ForEach(x => x.SetDefaultXmlNamespace("http://www.w3.org/2000/09/xmldsig#"));
                    }

                    var _namespace = ReturnNamespaceFromXml(xmlItem);
                    if (!string.IsNullOrWhiteSpace(_namespace))
                        xmlLoaded.Root.SetDefaultXmlNamespace(_namespace);

                    _log.Debug("Convertendo XML para string");
                    xmlItem = xmlLoaded.Document.ToString(SaveOptions.DisableFormatting);
                }

                // The registry process stores the final XML under the name above. The EntryProcNFe
                // process is created directly as Processed on the NF-e connection.
                var registryProc = CreateRegistryProcess(ProcessorEnum.Registry, EntryJob.id, ProcessorData.LogDocID, xmlItem, name);

                var entryProcNFe = CreateSpecificProcess(ProcessorEnum.EntryProcNFe, registryProc, NfeConnection.id, NewProcessStatus.Processed, 0);
                
                var dontInsertThisDocInColdStorage = false;
                var dontInsertThisDocInERP = false;

                // Kept in ProcessorData for the auditor step that ProcessReturn runs after this
                // method.
                ProcessorData.ProcessDataID = entryProcNFe.ProcessDataID;

                // Transfer detection runs only when the job excludes transfers from cold storage.
                // The ERP check below runs VerifyTransferDocument again independently.
                if (EntryJob.XMLConfig.DontInsertColdTransferDocuments)
                    dontInsertThisDocInColdStorage = VerifyTransferDocument(xmlLoaded);

                // A cold send process needs a cold connection id above 0 and a document that is
                // not an excluded transfer.
                if (EntryJob.XMLConfig.NFeColdConnectionID > 0 && !dontInsertThisDocInColdStorage)
                {
                    CreateSpecificProcess(ProcessorEnum.EntryColdNFeCteAuthSend, registryProc, EntryJob.XMLConfig.NFeColdConnectionID, NewProcessStatus.NotProcessed, 0);
                }

                // An excluded transfer is marked as deletable, and its status and message are
                // queued for the batch below.
                if (dontInsertThisDocInColdStorage)
                {
                    ProcessorData.LogDocumentService.SetAllowDelete(ProcessorData.LogDocID, true);
                    MessagesManager.AddLogMessageAndStatus(ProcessorData.ProcessID, ProcessorData.LogDocID,
                                                LogDocumentStatusEnum.TransferDocumentDontInsertInCold, Messages.DocumentoTransferenciaNaoInseridoCold,
                                                StatusMessages.Sucesso, sameTransactionMethods);
                }

                // Printing needs all three settings: the print flag, a printer id above 0 and a
                // forms connection id above 0.
                if (EntryJob.XMLConfig.PrintEntryDocuments && EntryJob.XMLConfig.PrinterId > 0 && EntryJob.XMLConfig.FormsConnectionId > 0)
                    CreateSpecificProcess(ProcessorEnum.EntryFormsNFeSend, registryProc, EntryJob.XMLConfig.FormsConnectionId, NewProcessStatus.NotProcessed, EntryJob.XMLConfig.PrinterId);

                if (EntryJob.XMLConfig.DontIntegrateTransferDocuments)
                    dontInsertThisDocInERP = VerifyTransferDocument(xmlLoaded);

                // ERP integration is never queued in central mode. The process starts as
                // Waiting unless SendImmediatelyToERP is on.
                if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient && !dontInsertThisDocInERP)
                    CreateSpecificProcess(ProcessorEnum.EntryERPIntegrationProc, registryProc, NfeConnection.id,
                                          (!EntryJob.XMLConfig.SendImmediatelyToERP ? NewProcessStatus.Waiting : NewProcessStatus.NotProcessed), 0);

                // The message for a transfer that is not integrated is queued in the same batch as
                // the cold-transfer message.
                if (dontInsertThisDocInERP)
                    MessagesManager.AddLogMessageAndStatus(ProcessorData.ProcessID, ProcessorData.LogDocID,
                                                LogDocumentStatusEnum.TransferDocumentDontIntegrate, Messages.IntegracaoDocumentoTransferenciaNaoRealizada,
                                                StatusMessages.Sucesso, sameTransactionMethods);
               
                this.ChangePendingProcess();

                // The statistics row (authorized entry document, with the connection's ambient
                // type) is queued and written with the other batched calls.
                var statistic = new StatisticsItemVO(xmlItem, documentKey, StatisticsStatus.Authorized, true, StatisticsDocumentType.Entrada, EntryJob, NfeConnection.ambientType);
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateStatisticsItem, statistic));

                #region Mensagens

                // In central mode, EntryAuthorized is inserted on the registry process first, and
                // hasAuthorized is read after that insert. The confirmation message is written
                // when the document lacks EntryAuthorized, or has it together with a manual or
                // automatic status-consult status.
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                {
                    MessagesManager.InsertLogStatus(registryProc.ProcessID, registryProc.LogDocId, LogDocumentStatusEnum.EntryAuthorized);
                    //22573 - adiciona tratamento para mostrar que documento foi autorizado por DFe na integração dos logs do modo central
                    bool hasStatusConsultAuto = ProcessorData.LogDocumentService.HasStatus(registryProc.LogDocId, LogDocumentStatusEnum.ManualStatusConsult) || ProcessorData.LogDocumentService.HasStatus(registryProc.LogDocId, LogDocumentStatusEnum.AutomaticStatusConsult);
                    var hasAuthorized = ProcessorData.LogDocumentService.HasStatus(registryProc.LogDocId, LogDocumentStatusEnum.EntryAuthorized);
                    
                    if (hasAuthorized && hasStatusConsultAuto || !hasAuthorized)
                    {
                        _log.Debug($"Inserindo mensagem e status de autorização para o logdocid {registryProc.LogDocId}.");
                        MessagesManager.InsertLogMessage(registryProc.ProcessID, registryProc.LogDocId, MessageFactoryType.NFe, StatusMessages.Sucesso, (int)Messages.EntryAutConfirmadaNaSefaz);
                    }
                }
                else
                    MessagesManager.InsertLogMessageAndStatus(entryProcNFe.ProcessID, entryProcNFe.LogDocId, LogDocumentStatusEnum.EntryAuthorized, Messages.EntryAutConfirmadaNaSefaz, StatusMessages.Sucesso);

                // Written against the specific process, in addition to the authorization status
                // above.
                if (stat == "150")
                    MessagesManager.InsertLogMessageAndStatus(entryProcNFe.ProcessID, entryProcNFe.LogDocId, LogDocumentStatusEnum.EntryAuthorizedOutOfDate, Messages.EntryAutConfirmadaNaSefaz, StatusMessages.Sucesso);

                // For central manual consults, the access-key status is guarded by HasStatus, so a
                // document that already got it (for example from its summary in the same return)
                // is not marked twice. automaticDownload is honoured only inside this branch.
                if ((GeneralSettings.Instance.CentralConfig.IsCentralAmbient && IsManualConsult))
                {
                    _log.Debug($"Buscando ultimo processo de DFe manual para o Job {EntryJob.id} - {EntryJob.Name}.");
                    //22573 - trata processo correto
                    var processDfeManual = ProcessorData.ProcessService.GetProcessByKindAndJob(EntryJob.id, ProcessorEnum.DFeManualConsult);
                    if (processDfeManual != null && processDfeManual.InputFileName.Contains("consChNFe")
                        && !ProcessorData.LogDocumentService.HasStatus(registryProc.LogDocId, LogDocumentStatusEnum.ManualReceptionByAccessKey))
                    {                        
                        _log.Debug($"Adicionando status e mensagem de recebimento manual por chave de acesso com logdocid {registryProc.LogDocId} e processid {registryProc.ProcessID} da chave {documentKey}.");
                        MessagesManager.InsertLogStatus(registryProc.ProcessID, registryProc.LogDocId, LogDocumentStatusEnum.ManualReceptionByAccessKey);
                        MessagesManager.InsertLogMessage(registryProc.ProcessID, registryProc.LogDocId, MessageFactoryType.NFe, StatusMessages.Sucesso, (int)Messages.RealizadoDownloadNFeChaveAcesso);
                        // The manual-consult process is removed once it has produced a document,
                        // as in the summary branch.
                        ProcessorData.ProcessService.RemoveProcess(processDfeManual.ProcessID);
                    }

                    if (automaticDownload && !ProcessorData.LogDocumentService.HasStatus(registryProc.LogDocId, LogDocumentStatusEnum.AutomaticReceptionByAccessKey))
                    {
                        _log.Debug($"Adicionando status e mensagem de recebimento automática por chave de acesso com logdocid {registryProc.LogDocId} e processid {registryProc.ProcessID} da chave {documentKey}.");
                        MessagesManager.InsertLogStatus(registryProc.ProcessID, registryProc.LogDocId, LogDocumentStatusEnum.AutomaticReceptionByAccessKey);
                        MessagesManager.InsertLogMessage(registryProc.ProcessID, registryProc.LogDocId, MessageFactoryType.NFe, StatusMessages.Sucesso, (int)Messages.RecebimentoAutomaticoPorChaveDeAcesso);
                    }
                }

                #endregion

                #region DAO -  Chamada dos metodos

                _log.Debug("Chamada de invoke dos metodos");
                // Writes the statistics row and any transfer messages queued above in one call.
                ProcessorData.ProcessService.InvokeDAOMethods(sameTransactionMethods);

                // The reloaded log document supplies DocumentDate as the entry date for the
                // analysis context below.
                var logDoc = _logService.FindLogDocumentById(ProcessorData.LogDocID);

                #endregion

                #region Insere na base para consulta geral

                // The context is built only when at least one of the two analysis features is on,
                // and it is shared by both. Origin is always DFe here.
                if (EntryJob.XMLConfig.TORRELIOSpaceDataAnalysis || EntryJob.XMLConfig.TORRELIOSpaceFinancialReconciliation)
                {
                    var nfeReceptionContext = new NFeReceptionContext
                    {
                        Job          = EntryJob,
                        DocumentKey  = documentKey,
                        ProcNFe      = xmlItem,
                        EntryDate    = logDoc.DocumentDate,
                        DocumentType = DocumentTypeEnum.Documento,
                        Origin       = OriginEnum.DFe
                    };
                    if (EntryJob.XMLConfig.TORRELIOSpaceDataAnalysis)
                    {
                        _log.DebugFormat("Iniciando processo de Análise de dados para o documento {0}", nfeReceptionContext.DocumentKey);

                        // Inserts the reception and then updates it with the stored proc text, in
                        // that order.
                        PowerBIManager.InsertNFeReception(nfeReceptionContext);
                        PowerBIManager.UpdateProcNFeReception(documentKey, xmlItem);
                    }

                    if (EntryJob.XMLConfig.TORRELIOSpaceFinancialReconciliation)
                    {
                        _log.DebugFormat("Iniciando processo de Conciliação Fiscal-Financeira para o documento {0}", nfeReceptionContext.DocumentKey);

                        TaxFinancialReconciliationManager.InsertNFeReceptionCFF(nfeReceptionContext);
                    }
                }

                #endregion
            }
        }

        private static string ReturnNamespaceFromXml(string xml)
        {
            // Picks the namespace from plain substring tests in the order MDF-e, CT-e, NF-e, so
            // the first family found wins. Example: text containing both "chCTe" and "chNFe" gets
            // the CT-e namespace. With no match it returns null and HandleProcNFe leaves the root
            // namespace as it is.
            if (xml.Contains("chMDFe") || xml.Contains("<chave>MDFe"))
                return "http://www.portalfiscal.inf.br/mdfe";
            else if (xml.Contains("chCTe") || xml.Contains("<chave>CTe"))
                return "http://www.portalfiscal.inf.br/cte";
            else if (xml.Contains("chNFe") || xml.Contains("<chave>NFe"))
                return "http://www.portalfiscal.inf.br/nfe";

            return null;
        }

        /// <summary>
        /// Manipula o evento (procEventoNFe) de NF-e; events the Entry Documents Service does not support are skipped.
        /// </summary>
        public bool HandleProcEventoNFe(XDocument docZip, string item, string cnpj)
        {
            // Event codes that are not in the supported list are logged and reported as handled
            // (true), so they are neither processed nor retried. Supported events go to the shared
            // HandleProcEvento, with docZip serialized when item is null.
            var newEvent = EventsHelper.GetEventTypeByTpEventoCode(docZip.FindElement("tpEvento").ValueOrDefault());
            if (!newEvent.IsEqualsAny<EventEnum>(DFeHelper.GetSuportedEvents().ToArray()))
            {
                _log.DebugFormat("O evento {0} do documento {1} não será processado, pois não é suportado pelo Entry Documents Service.", newEvent, ProcessorData.DocumentKey);
                return true;
            }
            return HandleProcEvento(docZip, item ?? docZip.ToString(), cnpj, "NFe", "evento", newEvent, EntryJob, ProcessorEnum.EntryProcEventoNFe,
                NfeConnection.id, EntryJob.XMLConfig.NFeColdConnectionID, ProcessorEnum.EntryIntegrationEvent);
        }

        /// <summary>
        /// Manipula o evento resumo de NF-e
        /// </summary>
        /// <param name="docZip">Documento do Consult Docs.</param>
        /// <param name="item">Subconjunto de documento a ser analisado.</param>
        /// <param name="cnpj">Número do CNPJ do documento.</param>
        public bool HandleResEventoNFe(XDocument docZip, string item, string cnpj)
        {
            // tpEvento, nSeqEvento and the key are read from the summary. nSeqEvento is converted
            // to Int16, so a value above 32767 throws. evName joins them without separators: key
            // K, event code T and sequence 1 give "NFeKT1". It is used only in log lines.
            var tpEvento = docZip.FindElement("tpEvento").ValueOrDefault();

            var nSeqEvento = Convert.ToInt16(docZip.FindElement("nSeqEvento").ValueOrZero());

            var nfeKey = docZip.FindElement("chNFe").Value?.RemoveDocumentKeyPrefix();

            var newEvent = EventsHelper.GetEventTypeByTpEventoCode(tpEvento);

            var evName = $"NFe{nfeKey}{tpEvento}{nSeqEvento}";

            var suportedEvents = DFeHelper.GetSuportedEvents();

            // Unsupported events return true before any database check, so nothing about them is
            // saved or recorded.
            if (!newEvent.IsEqualsAny<EventEnum>(suportedEvents.ToArray()))
            {
                _log.DebugFormat("O evento: " + evName + "  não será processado, pois não é suportado pelo Entry Documents Service.");
                return true; // Não é suportado pelo Entry Documents Service. Não um erro, portanto retorne true
            }

            #region Verificação de autorização não processada

            bool hasHandled;
            
            // Central mode also treats a document with only a registered summary as handled.
            // Outside central mode, only an authorization counts.
            if(GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                hasHandled = ProcessorData.LogDocumentService.HasStatus(ProcessorData.LogDocID, LogDocumentStatusEnum.EntryAuthorized, 
                    LogDocumentStatusEnum.EntryAuthorizedOutOfDate, LogDocumentStatusEnum.RegistrySummaryNFe);
            else
                hasHandled = ProcessorData.LogDocumentService.HasStatus(ProcessorData.LogDocID, LogDocumentStatusEnum.EntryAuthorized, LogDocumentStatusEnum.EntryAuthorizedOutOfDate);

            // With no log document (id 0), the event always counts as not handled, whatever the
            // status lookup said.
            bool hasNotHandled = ProcessorData.LogDocID == 0 || !hasHandled;

            // Outside central mode, an event for an unhandled document is saved to disk and false
            // is returned. Without a CNPJ nothing is written, but false is still returned.
            if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient && hasNotHandled)
            {
                _log.DebugFormat("O evento " + evName + " não será processado, pois a autorização do documento não está inserida na base de processamento.");

                #region Salvando evento não processado em um diretório

                if (!string.IsNullOrWhiteSpace(cnpj))
                {
                    // The folder is work folder/DFe/UnprocessedEvents/<cnpj>/<yyyyMMdd>, so saved
                    // events are grouped per CNPJ and per day.
                    string unprocessedEvents = Path.Combine(RegConfig.Instance.PathWorkFolder, "DFe", "UnprocessedEvents"
                        , cnpj, DateTime.Now.ToString("yyyyMMdd"));

                    if (!Directory.Exists(unprocessedEvents))
                        Directory.CreateDirectory(unprocessedEvents);

                    // Example: key K, event code T, sequence 2 and job 7 give
                    // "NFeK_T_2_7_resEventoNFe.xml". The existence check below keeps a repeated
                    // return from writing the same event twice.
                    string fileName = string.Format("NFe{0}_{1}_{2}_{3}_resEventoNFe.xml", nfeKey, tpEvento, nSeqEvento, EntryJob.id);

                    // Se o arquivo já existe, não é salvo novamente
                    if (!File.Exists(Path.Combine(unprocessedEvents, fileName)))
                    {
                        _log.DebugFormat("Salvando o evento " + evName + " no diretório " + unprocessedEvents + "'para inserção após o recebimento do proc");
                        File.WriteAllText(Path.Combine(unprocessedEvents, fileName), docZip.ToString());
                        _log.DebugFormat("Evento " + evName + " salvo no diretório '" + Path.Combine(unprocessedEvents, fileName) + "' para inserção após o recebimento do proc");
                    }
                }

                #endregion

                return false;
            }

            #endregion

            #region Verificação de evento já processado

            _log.DebugFormat($"Verificando se já existe um evento do tipo: {newEvent}, com o logDocId: {ProcessorData.LogDocID}, sequencia: {nSeqEvento}, para o processo: {ProcessorData.ProcessID}.");
            // An event with the same log document, type and sequence is not registered again; that
            // counts as handled.
            if (_eventService.HasPendingOrReceivedEvent(ProcessorData.LogDocID, newEvent, nSeqEvento))
            {
                _log.DebugFormat("O evento {0} não será processado, pois já existe um evento com as mesmas caracteristicas na base de dados.", evName);
                return true;
            }

            #endregion
            
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient && hasNotHandled)
            {
                // In central mode, a document without a recorded authorization is prepared by
                // EventsHelper first. The duplicate test is then repeated with the ProcessorData
                // values as they stand after that call.
                EventsHelper.ProcessEventWithoutAutorizationInBase(ProcessorData, ProcessorData.DocumentKey, EntryJob.id, _log);

                _log.DebugFormat($"Verificando se já existe um evento do tipo: {newEvent}, com o logDocId: {ProcessorData.LogDocID}, sequencia: {nSeqEvento}, para o processo: {ProcessorData.ProcessID}.");
                if (_eventService.HasPendingOrReceivedEvent(ProcessorData.LogDocID, newEvent, nSeqEvento))
                {
                    _log.Debug($"O evento {newEvent} da chave {evName} não será processado, pois já existe um com as mesmas caracteristicas na base de dados.");
                    return true;
                }
            }

            // Unlike the folder name above, this name uses ProcessorData.DocumentKey as stored,
            // which may still carry the prefix removed from nfeKey.
            var resEventoNFe = $"NFe{ProcessorData.DocumentKey}_{tpEvento}_{nSeqEvento}_resEventoNFe.xml";

            _log.Debug($"Criando processo de registro para o evento {newEvent}");
            var registryProc = CreateRegistryProcess(ProcessorEnum.RegistryEvent, EntryJob.id, ProcessorData.LogDocID, item, resEventoNFe);

            _log.Debug($"Criando processo específico para o evento {newEvent}");
            // The specific event process is created already Processed on the NF-e connection. The
            // messages below attach to its ids.
            var specificProc = CreateSpecificProcess(ProcessorEnum.EntryProcEventoNFe, registryProc, NfeConnection.id, NewProcessStatus.Processed, 0);

            // Each listed case writes a processing message, a linked-successfully message and the
            // ProcessedEvent status. Most cases do so only in central mode. The CT-e/MDF-e and
            // NF-e/CT-e/MDF-e authorization and cancellation cases always do. The two
            // delivery-failure cases do so only outside central mode. Event types with no case
            // here get no messages.
            switch (newEvent)
            {
                // Correction letters are annotated only in central mode, and their status uses the
                // DocumentoEnviadoDCS message code.
                case EventEnum.NFeCCe:

                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.ProcessandoResumoCartaCorrecaoNFe,
                            StatusMessages.Sucesso, MessageType.Informative);

                        MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.EventoVinculadoComSucesso, StatusMessages.Sucesso, MessageType.Informative);

                        MessagesManager.InsertLogStatus(specificProc.ProcessID, specificProc.LogDocId, (int)Messages.DocumentoEnviadoDCS,
                            LogDocumentStatusEnum.ProcessedEvent);
                    }

                    break;
                // Cancellation summaries are annotated only in central mode, with the
                // MensagemRetornadaNaoEncontrada code on the status.
                case EventEnum.NFeCanc:
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.ProcessandoResumoCancelamentoNFe,
                            StatusMessages.Sucesso, MessageType.Informative);

                        MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.EventoVinculadoComSucesso, StatusMessages.Sucesso, MessageType.Informative);

                        MessagesManager.InsertLogStatus(specificProc.ProcessID, specificProc.LogDocId, (int)Messages.MensagemRetornadaNaoEncontrada,
                            LogDocumentStatusEnum.ProcessedEvent);
                    }

                    break;
                case EventEnum.NFeAverbationForExport:
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.ProcessandoEventoAverbacaoParaExportacao,
                                            StatusMessages.Sucesso, MessageType.Informative);
                        MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.EventoVinculadoComSucesso, StatusMessages.Sucesso, MessageType.Informative);
                        // This case passes the literal 135 as the status message code, instead of
                        // a Messages member as the other cases do.
                        MessagesManager.InsertLogStatus(specificProc.ProcessID, specificProc.LogDocId, 135, LogDocumentStatusEnum.ProcessedEvent);
                    }

                    break;
                // This and the next five cases run in both modes, each with its own processing
                // message and the MensagemRetornadaNaoEncontrada code.
                case EventEnum.CTeAuthorizedMDFe:
                    MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.ProcessandoEventoCTeAutorizadoMDFe,
                        StatusMessages.Sucesso, MessageType.Informative);

                    MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.EventoVinculadoComSucesso, StatusMessages.Sucesso, MessageType.Informative);

                    MessagesManager.InsertLogStatus(specificProc.ProcessID, specificProc.LogDocId, (int)Messages.MensagemRetornadaNaoEncontrada,
                        LogDocumentStatusEnum.ProcessedEvent);

                    break;
                case EventEnum.CTeCanceledMDFe:
                    MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.ProcessandoEventoCTeCanceladoMDFe,
                        StatusMessages.Sucesso, MessageType.Informative);

                    MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.EventoVinculadoComSucesso, StatusMessages.Sucesso, MessageType.Informative);

                    MessagesManager.InsertLogStatus(specificProc.ProcessID, specificProc.LogDocId, (int)Messages.MensagemRetornadaNaoEncontrada,
                        LogDocumentStatusEnum.ProcessedEvent);

                    break;
                case EventEnum.NFeCTeAuthorization:
                    MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.ProcessandoEventoNFeAutorizacaoCTe,
                        StatusMessages.Sucesso, MessageType.Informative);

                    MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.EventoVinculadoComSucesso, StatusMessages.Sucesso, MessageType.Informative);

                    MessagesManager.InsertLogStatus(specificProc.ProcessID, specificProc.LogDocId, (int)Messages.MensagemRetornadaNaoEncontrada,
                        LogDocumentStatusEnum.ProcessedEvent);

                    break;
                case EventEnum.NFeCTeCanc:
                    MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.ProcessandoEventoNFeCancelamentoCTe,
                        StatusMessages.Sucesso, MessageType.Informative);

                    MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.EventoVinculadoComSucesso, StatusMessages.Sucesso, MessageType.Informative);

                    MessagesManager.InsertLogStatus(specificProc.ProcessID, specificProc.LogDocId, (int)Messages.MensagemRetornadaNaoEncontrada,
                        LogDocumentStatusEnum.ProcessedEvent);

                    break;
                case EventEnum.NFeMDFeAuthorization:
                    MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.ProcessandoEventoNFeAutorizacaoMDFe,
                        StatusMessages.Sucesso, MessageType.Informative);

                    MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.EventoVinculadoComSucesso, StatusMessages.Sucesso, MessageType.Informative);

                    MessagesManager.InsertLogStatus(specificProc.ProcessID, specificProc.LogDocId, (int)Messages.MensagemRetornadaNaoEncontrada,
                        LogDocumentStatusEnum.ProcessedEvent);

                    break;
                case EventEnum.NFeMDFeCanc:
                    MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.ProcessandoEventoNFeCancelamentoMDFe,
                        StatusMessages.Sucesso, MessageType.Informative);

                    MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.EventoVinculadoComSucesso, StatusMessages.Sucesso, MessageType.Informative);

                    MessagesManager.InsertLogStatus(specificProc.ProcessID, specificProc.LogDocId, (int)Messages.MensagemRetornadaNaoEncontrada,
                        LogDocumentStatusEnum.ProcessedEvent);

                    break;
                // Delivery-failure events are annotated only outside central mode, the reverse of
                // most other cases.
                case EventEnum.NFeInsuccess:
                    if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.ProcessandoEventoInsucessoEntrega,
                            StatusMessages.Sucesso, MessageType.Informative);

                        MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.EventoVinculadoComSucesso, StatusMessages.Sucesso, MessageType.Informative);

                        MessagesManager.InsertLogStatus(specificProc.ProcessID, specificProc.LogDocId, (int)Messages.MensagemRetornadaNaoEncontrada,
                            LogDocumentStatusEnum.ProcessedEvent);
                    }

                    break;
                // Same outside-central-only rule for the cancellation of a delivery failure.
                case EventEnum.NFeCancelInsuccess:
                    if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.ProcessandoEventoCancInsucessoEntrega,
                            StatusMessages.Sucesso, MessageType.Informative);

                        MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.EventoVinculadoComSucesso, StatusMessages.Sucesso, MessageType.Informative);

                        MessagesManager.InsertLogStatus(specificProc.ProcessID, specificProc.LogDocId, (int)Messages.MensagemRetornadaNaoEncontrada,
                            LogDocumentStatusEnum.ProcessedEvent);
                    }

                    break;
                // The passage-record cases below are central-only. Plain and BRID passage records
                // use DocumentoEnviadoDCS, and cancellations use MensagemRetornadaNaoEncontrada.
                case EventEnum.NFePassRecord:
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.ProcessandoResumoDeRegistroDePassagemNFe,
                            StatusMessages.Sucesso, MessageType.Informative);

                        MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.EventoVinculadoComSucesso, StatusMessages.Sucesso, MessageType.Informative);

                        MessagesManager.InsertLogStatus(specificProc.ProcessID, specificProc.LogDocId, (int)Messages.DocumentoEnviadoDCS,
                            LogDocumentStatusEnum.ProcessedEvent);
                    }

                    break;
                case EventEnum.NFePassRecordCancel:
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.ProcessandoResumoDeCancelamentoDeRegistroDePassagemNFe,
                            StatusMessages.Sucesso, MessageType.Informative);

                        MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.EventoVinculadoComSucesso, StatusMessages.Sucesso, MessageType.Informative);

                        MessagesManager.InsertLogStatus(specificProc.ProcessID, specificProc.LogDocId, (int)Messages.MensagemRetornadaNaoEncontrada,
                            LogDocumentStatusEnum.ProcessedEvent);
                    }

                    break;
                case EventEnum.NFePassRecordBRID:
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.ProcessandoResumoDeRegistroDePassagemNFeComBRID,
                            StatusMessages.Sucesso, MessageType.Informative);

                        MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.EventoVinculadoComSucesso, StatusMessages.Sucesso, MessageType.Informative);

                        MessagesManager.InsertLogStatus(specificProc.ProcessID, specificProc.LogDocId, (int)Messages.DocumentoEnviadoDCS,
                            LogDocumentStatusEnum.ProcessedEvent);
                    }

                    break;
                case EventEnum.NFePassRecordMDFe:
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.ProcessandoResumoDeRegistroDePassagemMDFeParaNFe,
                            StatusMessages.Sucesso, MessageType.Informative);

                        MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.EventoVinculadoComSucesso, StatusMessages.Sucesso, MessageType.Informative);

                        MessagesManager.InsertLogStatus(specificProc.ProcessID, specificProc.LogDocId, (int)Messages.DocumentoEnviadoDCS,
                            LogDocumentStatusEnum.ProcessedEvent);
                    }

                    break;
                case EventEnum.NFePassRecordMDFeWithCTe:
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.ProcessandoResumoDeRegistroDePassagemMDFeComCTe,
                            StatusMessages.Sucesso, MessageType.Informative);

                        MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.EventoVinculadoComSucesso, StatusMessages.Sucesso, MessageType.Informative);

                        MessagesManager.InsertLogStatus(specificProc.ProcessID, specificProc.LogDocId, (int)Messages.DocumentoEnviadoDCS,
                            LogDocumentStatusEnum.ProcessedEvent);
                    }

                    break;
                // Cancellation of a passage record with CT-e follows the cancellation pattern and
                // uses MensagemRetornadaNaoEncontrada.
                case EventEnum.NFeCancPassRecordMDFeWithCTe:
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.ProcessandoResumoDeCancelamentoDeRegistroDePassagemMDFeComCTe,
                            StatusMessages.Sucesso, MessageType.Informative);

                        MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.EventoVinculadoComSucesso, StatusMessages.Sucesso, MessageType.Informative);

                        MessagesManager.InsertLogStatus(specificProc.ProcessID, specificProc.LogDocId, (int)Messages.MensagemRetornadaNaoEncontrada,
                            LogDocumentStatusEnum.ProcessedEvent);
                    }

                    break;
                // The automatic passage-record cases for MDF-e and CT-e are central-only and use
                // DocumentoEnviadoDCS.
                case EventEnum.NFeAutomaticPassRecordMDFe:
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.ProcessandoResumoDeRegistroDePassagemAutomaticoMDFeParaNFe,
                            StatusMessages.Sucesso, MessageType.Informative);

                        MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.EventoVinculadoComSucesso, StatusMessages.Sucesso, MessageType.Informative);

                        MessagesManager.InsertLogStatus(specificProc.ProcessID, specificProc.LogDocId, (int)Messages.DocumentoEnviadoDCS,
                            LogDocumentStatusEnum.ProcessedEvent);
                    }

                    break;
                case EventEnum.NFeAutomaticPassRecordMDFeWithCTe:
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.ProcessandoResumoDeRegistroDePassagemAutomaticoMDFeParaCTe,
                            StatusMessages.Sucesso, MessageType.Informative);

                        MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.EventoVinculadoComSucesso, StatusMessages.Sucesso, MessageType.Informative);

                        MessagesManager.InsertLogStatus(specificProc.ProcessID, specificProc.LogDocId, (int)Messages.DocumentoEnviadoDCS,
                            LogDocumentStatusEnum.ProcessedEvent);
                    }

                    break;
                case EventEnum.CTePassRecord:
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.ProcessandoResumoDeRegistroDePassagemCTe,
                            StatusMessages.Sucesso, MessageType.Informative);

                        MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.EventoVinculadoComSucesso, StatusMessages.Sucesso, MessageType.Informative);

                        MessagesManager.InsertLogStatus(specificProc.ProcessID, specificProc.LogDocId, (int)Messages.DocumentoEnviadoDCS,
                            LogDocumentStatusEnum.ProcessedEvent);
                    }

                    break;
                case EventEnum.CTeAutomaticPassRecord:
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.ProcessandoResumoDeRegistroDePassagemAutomaticoCTe,
                            StatusMessages.Sucesso, MessageType.Informative);

                        MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.EventoVinculadoComSucesso, StatusMessages.Sucesso, MessageType.Informative);

                        MessagesManager.InsertLogStatus(specificProc.ProcessID, specificProc.LogDocId, (int)Messages.DocumentoEnviadoDCS,
                            LogDocumentStatusEnum.ProcessedEvent);
                    }

                    break;
                // MDF-e authorization with CT-e is central-only here, while the plain MDF-e
                // authorization case above runs in both modes.
                case EventEnum.NFeMDFeAuthorizationWithCTe:
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.ProcessandoResumoDeMDFeAutorizadoComCTe,
                            StatusMessages.Sucesso, MessageType.Informative);

                        MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.EventoVinculadoComSucesso, StatusMessages.Sucesso, MessageType.Informative);

                        MessagesManager.InsertLogStatus(specificProc.ProcessID, specificProc.LogDocId, (int)Messages.DocumentoEnviadoDCS,
                            LogDocumentStatusEnum.ProcessedEvent);
                    }

                    break;
                case EventEnum.NFeCancMDFeAuthorizationWithCTe:
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.ProcessandoResumoDeMDFeCanceladoComCTe,
                            StatusMessages.Sucesso, MessageType.Informative);

                        MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.EventoVinculadoComSucesso, StatusMessages.Sucesso, MessageType.Informative);

                        MessagesManager.InsertLogStatus(specificProc.ProcessID, specificProc.LogDocId, (int)Messages.MensagemRetornadaNaoEncontrada,
                            LogDocumentStatusEnum.ProcessedEvent);
                    }

                    break;
                // The extension-request events are central-only. Requests and their responses use
                // DocumentoEnviadoDCS; cancellations and their responses use
                // MensagemRetornadaNaoEncontrada.
                case EventEnum.NFeRequestOfExtensionFirstTime:
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.ProcessandoEventoPedidoDeProrrogacaoPrimeiroPrazo,
                            StatusMessages.Sucesso, MessageType.Informative);

                        MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.EventoVinculadoComSucesso, StatusMessages.Sucesso, MessageType.Informative);

                        MessagesManager.InsertLogStatus(specificProc.ProcessID, specificProc.LogDocId, (int)Messages.DocumentoEnviadoDCS,
                            LogDocumentStatusEnum.ProcessedEvent);
                    }

                    break;
                case EventEnum.NFeResponseOfRequestOfExtensionFirstTime:
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.ProcessandoEventoRespostaDePedidoDeProrrogacaoPrimeiroPrazo,
                            StatusMessages.Sucesso, MessageType.Informative);

                        MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.EventoVinculadoComSucesso, StatusMessages.Sucesso, MessageType.Informative);

                        MessagesManager.InsertLogStatus(specificProc.ProcessID, specificProc.LogDocId, (int)Messages.DocumentoEnviadoDCS,
                            LogDocumentStatusEnum.ProcessedEvent);
                    }

                    break;
                case EventEnum.NFeCancelOfRequestOfExtensionFirstTime:
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.ProcessandoEventoCancelamentoDePedidoDeProrrogacaoPrimeiroPrazo,
                        StatusMessages.Sucesso, MessageType.Informative);

                        MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.EventoVinculadoComSucesso, StatusMessages.Sucesso, MessageType.Informative);

                        MessagesManager.InsertLogStatus(specificProc.ProcessID, specificProc.LogDocId, (int)Messages.MensagemRetornadaNaoEncontrada,
                            LogDocumentStatusEnum.ProcessedEvent);
                    }

                    break;
                case EventEnum.NFeResponseOfCancelOfRequestOfExtensionFirstTime:
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.ProcessandoEventoRespostaDeCancelamentoDePedidoDeProrrogacaoPrimeiroPrazo,
                        StatusMessages.Sucesso, MessageType.Informative);

                        MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.EventoVinculadoComSucesso, StatusMessages.Sucesso, MessageType.Informative);

                        MessagesManager.InsertLogStatus(specificProc.ProcessID, specificProc.LogDocId, (int)Messages.MensagemRetornadaNaoEncontrada,
                            LogDocumentStatusEnum.ProcessedEvent);
                    }

                    break;
                // The same split applies to second-term requests and responses, which use
                // DocumentoEnviadoDCS.
                case EventEnum.NFeRequestOfExtensionSecondTime:
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.ProcessandoEventoPedidoDeProrrogacaoSegundoPrazo,
                        StatusMessages.Sucesso, MessageType.Informative);

                        MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.EventoVinculadoComSucesso, StatusMessages.Sucesso, MessageType.Informative);

                        MessagesManager.InsertLogStatus(specificProc.ProcessID, specificProc.LogDocId, (int)Messages.DocumentoEnviadoDCS,
                            LogDocumentStatusEnum.ProcessedEvent);
                    }

                    break;
                case EventEnum.NFeResponseOfRequestOfExtensionSecondTime:
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.ProcessandoEventoRespostaDePedidoDeProrrogacaoSegundoPrazo,
                        StatusMessages.Sucesso, MessageType.Informative);

                        MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.EventoVinculadoComSucesso, StatusMessages.Sucesso, MessageType.Informative);

                        MessagesManager.InsertLogStatus(specificProc.ProcessID, specificProc.LogDocId, (int)Messages.DocumentoEnviadoDCS,
                            LogDocumentStatusEnum.ProcessedEvent);
                    }

                    break;
                // Responses to cancellations of second-term requests use
                // MensagemRetornadaNaoEncontrada, like the other cancellation-related cases.
                case EventEnum.NFeResponseOfCancelOfRequestOfExtensionSecondTime:
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.ProcessandoEventoRespostaDeCancelamentoDePedidoDeProrrogacaoSegundoPrazo,
                        StatusMessages.Sucesso, MessageType.Informative);

                        MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.EventoVinculadoComSucesso, StatusMessages.Sucesso, MessageType.Informative);

                        MessagesManager.InsertLogStatus(specificProc.ProcessID, specificProc.LogDocId, (int)Messages.MensagemRetornadaNaoEncontrada,
                            LogDocumentStatusEnum.ProcessedEvent);
                    }

                    break;
                case EventEnum.NFeCancelOfRequestOfExtensionSecondTime:
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.ProcessandoEventoCancelamentoDePedidoDeProrrogacaoSegundoPrazo,
                        StatusMessages.Sucesso, MessageType.Informative);

                        MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.EventoVinculadoComSucesso, StatusMessages.Sucesso, MessageType.Informative);

                        MessagesManager.InsertLogStatus(specificProc.ProcessID, specificProc.LogDocId, (int)Messages.MensagemRetornadaNaoEncontrada,
                            LogDocumentStatusEnum.ProcessedEvent);
                    }

                    break;
            }

            // In central mode every registered event summary also gets the DF-e summary message,
            // whether or not its type had a case above.
            if(GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                MessagesManager.InsertLogMessage(specificProc.ProcessID, specificProc.LogDocId, Messages.DistribuicaoDFeResumo,
                    StatusMessages.Sucesso, MessageType.Informative);

            // The event record is created for every event summary that got this far, including
            // types without a message case, and the method then reports success.
            CreateResEvent(newEvent, docZip, specificProc);

            return true;
        }

        private void IntegrateWithTORRELIOConnect(ArrayList retList, string cnpjDest)
        {
            _log.Debug("Disparando inserção da integração com o TORRELIOConnect no banco de dados");

            // Records the summary list against the destination CNPJ with the Processed status and
            // the RetconsNFeDest kind, scoped to this job.
            _consultService.IntegrateDFeWithTORRELIOConnect(retList, cnpjDest, TORRELIOConnectIntegrationEnum.TORRELIOConnectIntegrationStatus.Processed, TORRELIOConnectIntegrationEnum.TORRELIOConnectIntegrationKind.RetconsNFeDest, EntryJob);
        }

        public override String Name
        {
            // Fixed processor name returned for every instance.
            get { return "EntryNFeDFeConsult"; }
        }

        private string GetCNPJValue(XDocument xml, string parentElementName)
        {
            // Reads the CNPJ child of the named party element (emit, dest or transporta) anywhere
            // in the document.
            return xml.FindElement(parentElementName).FindChild("CNPJ").ValueOrDefault();
        }

        private bool ValidateOutsourceCNPJs(XDocument xml)
        {           
            // Returns true at the first autXML entry whose CNPJ matches the job's CnpjList, using
            // the same exact-or-prefix rule, and false when no entry matches.
            var outSourceList = xml.FindElements("autXML");
            if(outSourceList != null || outSourceList.Any())
            {
                foreach(var outSource in outSourceList)
                {
                    var cnpj = outSource.FindChild("CNPJ").ValueOrDefault();
                    if(ValidateExistCNPJ(cnpj, EntryJob.XMLConfig.CnpjList))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        //22573
        protected override RetDistDFeVO DoManualConsultByDockey(string sendXml)
        {
           
            // Answers a manual key consult from the DF-e service alone; no web call is made. The
            // answer is recorded as type 0 with the by-CNPJ flag true and tracking fields from the
            // legacy document, and then returned to the caller.
            RetDistDFeVO retDistDFeVO = GetDFeDocumentsFromDFeServiceByDockey();

            // HtmlDecode restores escaped markup in the serialized answer before it is recorded.
            var retString = HttpUtility.HtmlDecode(retDistDFeVO.Serialize());

            short xmlTypeProcess = 0;

            ConsultItemVO statistics = new ConsultItemVO();
            string documentContent = ProcessorData.ProcessService.GetDocumentLegacyFromProcessData(DFeConsultItem.ProcessDataId);
            XDocument xmlDocument = XDocument.Parse(documentContent);
            statistics.Key = xmlDocument.FindElement("chNFe")?.Value;
            statistics.Identifier = xmlDocument.FindElement("codigoRastreamento")?.Value;
            statistics.FileName = xmlDocument.FindElement("nomeArquivo")?.Value;
            statistics.TpEvent = "0";
            statistics.KindJob = EntryJob.kind;
            statistics.DfeConsultCNPJ = DFeConsultItem.CnpjDest;

            ProcessorData.ProcessService.InsertDFeReturns(EntryJob.GetCnpjFromJobName, Convert.ToInt64(retDistDFeVO.ultNSU), (int) DFeDocumentKindEnum.ALL, 0, true, retString, xmlTypeProcess, sendXml, statistics?.FileName, statistics?.Identifier, EntryJob.XMLConfig.ProcNFeDistDFeLayout);

            return retDistDFeVO;
        }

        protected override void LimitRequest(string sendXml)
        {
            // Records a locally built limit-reached return in place of a web-service answer.
            // Nothing is sent and nothing is returned. Recording follows the central path of
            // CallDFeWebService but runs here regardless of central mode.
            RetDistDFeVO retFakeDistDFe = DFeHelper.CreateFakeReturnLimitRequest();

            var retString = HttpUtility.HtmlDecode(retFakeDistDFe.Serialize());

            short xmlTypeProcess = 0;
            // The same request classification as in CallDFeWebService: consChNFe 0, consNSU 1,
            // distNSU 2, and 0 when none is found at a position above 0.
            if (sendXml.IndexOf("consChNFe") > 0)
            {
                xmlTypeProcess = 0;
            }
            else if (sendXml.IndexOf("consNSU") > 0)
            {
                xmlTypeProcess = 1;
            }
            else if (sendXml.IndexOf("distNSU") > 0)
            {
                xmlTypeProcess = 2;
            }

            var dfeByCnpj = xmlTypeProcess == 2 || ProcessorData.ProcessService.FindConfigDFeByCnpj(EntryJob.GetCnpjFromJobName, DFeDocumentKindEnum.ALL);

            var xml = XDocument.Parse(sendXml);
            var chavesNSU = sendXml.Contains("<consChNFe>");

            // The same NSU rules: 0 for key consults, otherwise ultNSU when present, else NSU.
            long ultNSU;
            if (!chavesNSU)
            {
                if (sendXml.Contains("<ultNSU>"))
                    ultNSU = Convert.ToInt64(xml.FindElement("ultNSU").ValueOrDefault());
                else
                    ultNSU = Convert.ToInt64(xml.FindElement("NSU").ValueOrDefault());
            }
            else
                ultNSU = 0;

            // Unlike the other paths, the tracking fields come from the request XML itself, so
            // each stays null unless the request contains that element.
            ConsultItemVO statistics = new ConsultItemVO();
            statistics.Key = xml.FindElement("chNFe")?.Value;
            statistics.Identifier = xml.FindElement("codigoRastreamento")?.Value;
            statistics.FileName = xml.FindElement("nomeArquivo")?.Value;
            statistics.TpEvent = "0";
            statistics.KindJob = EntryJob.kind;
            statistics.DfeConsultCNPJ = DFeConsultItem.CnpjDest;

            // As in CallDFeWebService, key consults are recorded only when the consult item came
            // from the ERP.
            if (DFeConsultItem.ERPConsult || !chavesNSU)
                ProcessorData.ProcessService.InsertDFeReturns(EntryJob.GetCnpjFromJobName, ultNSU, (int) DFeDocumentKindEnum.ALL, 0, dfeByCnpj, retString, xmlTypeProcess, sendXml, statistics?.FileName, statistics?.Identifier, EntryJob.XMLConfig.ProcNFeDistDFeLayout);
        }
        
        protected override RetDistDFeVO GetDFeDocumentsFromDFeServiceByDockey()
        {
            // Queries the DF-e service for the single key of the current consult item, restricted
            // to the NF-e return kinds.
            return DFeHelper.GetDFeDocumentsByDockey(DFeConsultItem.CnpjDest, DFeConsultItem.ConsultItem.consChNFe.chNFe, DFeHelper.GetNFeReturnKinds());
        }
    }
}
