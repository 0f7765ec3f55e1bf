/*
 * Runs the MDF-e flavour of the DFe distribution consult. It plugs the MDF-e connection, the job
 * and the MDF-e web service client into AbstractDFeConsultProcessor, then turns the returned
 * documents into log entries, processes, statistics and messages. MdfeConnection and EntryMDFeJob
 * must be set before any override runs, because almost every member reads them. In the central
 * ambient, each web service return is also written to the DFe return audit, and manual consults
 * may be answered from stored DFe service data. Each returned docZip is handled as either an
 * mdfeProc or a procEventoMDFe, with up to four attempts per item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.eForms.VO.SOAP;
using JalvaTec.Services.Util;
using JalvaTec.Services.Business.Process;
using JalvaTec.eForms.Services.Business.Statistics;
using System.Xml.Linq;
using System.Web;
using JalvaTec.Util;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.DFe;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.eForms.Services.Business.EntryDocuments;
using JalvaTec.eForms.VO.Util;
using JalvaTec.eForms.VO.DFeService;
using JalvaTec.eForms.DataServices.Extensions.Helper;
using JalvaTec.eForms.Services.Cache.DFeService;
using JalvaTec.eForms.Services.Business.DFeService.Helper;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.SEFAZ.WebReferences.MDFeDistribuicaoDFe;
using JalvaTec.eForms.Services.Cache.EntryDocuments;
using JalvaTec.eForms.Services.Business.TorrelioJob;

namespace JalvaTec.eForms.Services.Business.Processor.Impl {
    /// <summary>
    /// MDF-e consult processor. The consult-by-key, manual-by-key and request-limit hooks throw
    /// NotImplementedException, so only NSU-style consults are supported for MDF-e.
    /// </summary>
    public class EntryMDFeDFeConsultProcessor : AbstractDFeConsultProcessor {

        /// <summary>
        /// Source of the header version, environment type, UF, connection id and consult URL. It is
        /// dereferenced without null checks, so it must be assigned first.
        /// </summary>
        public MdfeConnectionVO MdfeConnection { get; set; }
        /// <summary>
        /// Job whose id, certificate name, XML config and CNPJ drive the consult. It must be
        /// assigned before use.
        /// </summary>
        public TorrelioEntryMDFeJobVO EntryMDFeJob { get; set; }

        #region Overrides of AbstractDFeConsultProcessor
        protected override string GetDFeCabVersion() {
            return MdfeConnection.CabConsultDFe;
        }

        protected override int GetAmbientKind() {
            return MdfeConnection.AmbientType;
        }

        protected override int GetcUF() {
            return MdfeConnection.Uf;
        }

        protected override string InsertXmlnsAttributes(string xml) {
            return DataServiceHelper.InsertXmlnsMDFeTags(xml);
        }

        protected override bool KeepProcess() {
            // Looks the job up again in the live entry cache by id, so a job that was removed or
            // reconfigured since this processor was built is seen at once.
            var job = EntryCacheManager.Instance.EntryInstance.EntryExecutors
                .SelectMany(x => x.TorrelioJobs.OfType<TorrelioEntryMDFeJobVO>())
                .FirstOrDefault(x => x.id == EntryMDFeJob.id);

            // Continuation holds only when three things are true: the job still exists,
            // DFeConsultNotReceivedDocuments is enabled, and the current destination CNPJ is still
            // in the job's CnpjList.
            return job != null
                && (job.XMLConfig.DFeConsultNotReceivedDocuments
                    && job.XMLConfig.CnpjList.Contains(DFeConsultItem.CnpjDest));
        }

        protected override JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.DFe.RetDistDFeVO CallDFeWebService(string sendXml) {
            string retWS = string.Empty;

            // All three identifiers are logged so that a request and its later return line can be
            // matched.
            _logWS.DebugFormat("Disparando consulta para o Job: {0}, CNPJ: {1}, Conexão: {2}", DFeConsultItem.JobId, DFeConsultItem.CnpjDest, DFeConsultItem.ConnectionId);

            var consultItemVO = new ConsultItemVO();
            // The client is disposed at the end of the using block, after the raw return has
            // already been copied into retWS as a string.
            using (MDFeDistribuicaoDFe objMDFeDistribuicaoDFe = WSMDFeManager.GetDistribuicaoDFe(MdfeConnection, EntryMDFeJob.CertName)) {
                // In the central ambient, the call goes through the manager so that a SOAP record
                // can be generated. The tracking code and file name are taken from the legacy
                // document of the consult item's process data.
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient) {
                    var entryProcessData = ProcessorData.ProcessService.GetDocumentLegacyFromProcessData(DFeConsultItem.ProcessDataId);
                    var xDocEntryProcessData = XDocument.Parse(entryProcessData);
                    // FindElement may return null, and the ?. operator then leaves Identifier or
                    // FileName as null instead of throwing.
                    consultItemVO.Identifier = xDocEntryProcessData.FindElement("codigoRastreamento")?.Value;
                    consultItemVO.FileName = xDocEntryProcessData.FindElement("nomeArquivo")?.Value;
                    consultItemVO.KindJob = EntryMDFeJob.kind;
                    consultItemVO.DfeConsultCNPJ = DFeConsultItem.CnpjDest;
                    retWS = WSMDFeManager.ReturnDistribuicaoDFeAndGenerateSoapMDFe(consultItemVO, objMDFeDistribuicaoDFe, sendXml, MdfeConnection.MdfeConsultDFe, MdfeConnection.CabConsultDFe, MdfeConnection.Uf);
                } else {
                    // Outside the central ambient, only the distDFeInt node of the request is sent
                    // straight to the service, and the raw OuterXml of the reply is kept.
                    var returnedWS = objMDFeDistribuicaoDFe.mdfeDistDFeInteresse(HelperXml.GetXmlNode(sendXml, "distDFeInt"));
                    retWS = returnedWS.OuterXml;
                }
            }

            _logWS.DebugFormat("Retorno da SEFAZ para o Job: {0}, CNPJ: {1}, Conexão: {2} - RETORNO: {3}", DFeConsultItem.JobId, DFeConsultItem.CnpjDest, DFeConsultItem.ConnectionId, retWS);

            // Only the central ambient records the return in the audit table. Elsewhere,
            // consultItemVO stays empty and is not used again.
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient) {
                //Inserir log em auditoria de retorno de consulta dfe
                short type = 0;
                // Classifies the request by substring: consChNFe gives 0, consNSU gives 1, distNSU
                // gives 2, and anything else stays 0. A match only counts when the tag appears
                // after index 0, which holds for any XML that has a root element before it.
                if (sendXml.IndexOf("consChNFe") > 0) type = 0;
                else if (sendXml.IndexOf("consNSU") > 0) type = 1;
                else if (sendXml.IndexOf("distNSU") > 0) type = 2;

                // Short-circuit OR: with type 2, the per-CNPJ DFe config lookup is skipped and the
                // flag is always true. For types 0 and 1, the result of FindConfigDFeByCnpj
                // decides.
                var enableTransactionConfig = (type == 2 || ProcessorData.ProcessService.FindConfigDFeByCnpj(EntryMDFeJob.GetCnpjFromJobName, DFeDocumentKindEnum.MDFe));
                var xDocParamsConsultDFe = XDocument.Parse(sendXml);
                // Distribution requests carry ultNSU and specific-NSU requests carry NSU, so the
                // literal "<ultNSU>" in the text picks which element's value is converted to
                // Int64.
                var numeroSequencialNSU = Convert.ToInt64(
                    sendXml.Contains("<ultNSU>")
                        ? xDocParamsConsultDFe.FindElement("ultNSU").ValueOrDefault()
                        : xDocParamsConsultDFe.FindElement("NSU").ValueOrDefault()
                    );
                // The MDF-e kind is passed as its enum hash code, which is the underlying integer
                // value. File name and tracking code come from the consult item filled in above.
                ProcessorData.ProcessService.InsertDFeReturns(EntryMDFeJob.GetCnpjFromJobName, numeroSequencialNSU, DFeDocumentKindEnum.MDFe.GetHashCode(), 0, enableTransactionConfig, retWS, type, sendXml, consultItemVO?.FileName, consultItemVO?.Identifier);
            }

            // Both paths converge here. The raw XML string is deserialized into the return VO that
            // the base processor consumes.
            return DFeHelper.DeserializeXmlReturned(retWS);
        }

        protected override bool ConsultByChNFe(string xmlSend) {
            // MDF-e has no consult by access key, so this hook always throws.
            throw new NotImplementedException("Implementação não disponível para MDFe");
        }

        /// <summary>
        /// MDF-e documents and events stored by the DFe service, as the NF-e and CT-e consults read theirs.
        /// </summary>
        protected override JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.DFe.RetDistDFeVO GetDFeDocumentsFromDFeService(DFeConsultTypeEnum consultType) {
            // Reads from the stored DFe data for this destination CNPJ starting at the item's NSU.
            // Only authorized MDF-e procs and the cancel, closing, conductor inclusion and DFe
            // inclusion events are requested.
            return DFeHelper.GetDFeDocuments(DFeConsultItem.CnpjDest, DFeDocumentKindEnum.MDFe, DFeConsultItem.Nsu, consultType, DFeConsultItem.UtilizeManualDfe,
                DFeReturnKindEnum.procMDFe, DFeReturnKindEnum.MDFeCancelEvent, DFeReturnKindEnum.MDFeClosingEvent, DFeReturnKindEnum.MDFeConductorInclusionEvent, DFeReturnKindEnum.MDFeDFeInclusionEvent);
        }

        /// <summary>
        /// Manual consult by key is not available for MDF-e and always throws.
        /// </summary>
        protected override JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.DFe.RetDistDFeVO DoManualConsultByDockey(string sendXml) {
            throw new NotImplementedException("Implementação não disponível para MDFe");
        }

        /// <summary>
        /// Reading stored documents by key is not available for MDF-e and always throws.
        /// </summary>
        protected override JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.DFe.RetDistDFeVO GetDFeDocumentsFromDFeServiceByDockey() {
            throw new NotImplementedException("Implementação não disponível para MDFe");
        }

        protected override JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.DFe.RetDistDFeVO DoManualConsult(string sendXml, string cacheConsultKey) {
            // The central ambient has its own manual flow, which adds auditing and a consult cache
            // entry.
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient) {
                return DoManualConsultCentralAmbient(sendXml, cacheConsultKey);
            } else {
                // Outside the central ambient, the locally stored DFe service data is tried first,
                // with the consult type derived from the request XML.
                var retDistDFeVO = GetDFeDocumentsFromDFeService(DFeHelper.GetConsultTypeEnum(sendXml));

                // A stored result with cStat "138" is returned as is, and SEFAZ is not called. Any
                // other status falls through to the live web service call.
                if (retDistDFeVO.cStat == "138") {
                    return retDistDFeVO;
                }

                return CallDFeWebService(sendXml);
            }
        }

        /// <summary>
        /// Manual consult for the central ambient. It either serves stored DFe data and audits it,
        /// or registers the cache key and calls the web service.
        /// </summary>
        protected JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.DFe.RetDistDFeVO DoManualConsultCentralAmbient(string sendXml, string cacheConsultKey) {
            // When UtilizeManualDfe is set, the stored data answers the consult and the web
            // service is not contacted.
            if (DFeConsultItem.UtilizeManualDfe) {
                var retDfe = GetDFeDocumentsFromDFeService(DFeHelper.GetConsultTypeEnum(sendXml));
                // The stored return is serialized and HTML-decoded, so the audit row holds
                // readable XML rather than escaped entities.
                var retDecoded = HttpUtility.HtmlDecode(CoreUtil.Serialize(retDfe));
                // Same classification as in CallDFeWebService, minus the consChNFe check: consNSU
                // gives 1, distNSU gives 2, and everything else stays 0.
                short type = 0;
                if (sendXml.IndexOf("consNSU") > 0) type = 1;
                else if (sendXml.IndexOf("distNSU") > 0) type = 2;
                var dfeItemVO = new ConsultItemVO();

                // The legacy document of the item's process data supplies the key, tracking code
                // and file name stored with this audit row.
                var entryProcessData = ProcessorData.ProcessService.GetDocumentLegacyFromProcessData(DFeConsultItem.ProcessDataId);

                // Obtém os dados do entryData
                var xDocEntryProcessData = XDocument.Parse(entryProcessData);

                dfeItemVO.Key = xDocEntryProcessData.FindElement("chNFe")?.Value;
                dfeItemVO.Identifier = xDocEntryProcessData.FindElement("codigoRastreamento")?.Value;
                dfeItemVO.FileName = xDocEntryProcessData.FindElement("nomeArquivo")?.Value;

                dfeItemVO.TpEvent = "0";
                dfeItemVO.KindJob = EntryMDFeJob.kind;
                dfeItemVO.DfeConsultCNPJ = DFeConsultItem.CnpjDest;

                // The NSU recorded here is the ultNSU of the stored return rather than the one in
                // the request. The transaction flag is always true on this path.
                ProcessorData.ProcessService.InsertDFeReturns(EntryMDFeJob.GetCnpjFromJobName, Convert.ToInt64(retDfe.ultNSU), DFeDocumentKindEnum.MDFe.GetHashCode(), 0, true, retDecoded, type, sendXml, dfeItemVO?.FileName, dfeItemVO?.Identifier);
                return retDfe;
            } else {
                // The cache key is registered before the live call.
                DFeConsultCacheManager.AddConsultCache(cacheConsultKey);
                return CallDFeWebService(sendXml);
            }
        }

        /// <summary>
        /// Walks every returned docZip. Authorized procs and events are each routed to their
        /// handler, and a failing item is retried. Items still failing after four attempts are
        /// dropped from the batch before the consult item is updated and enqueued again.
        /// </summary>
        protected override void ProcessReturn(JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.DFe.RetDistDFeVO objectReturned, JalvaTec.eForms.VO.EntryDestConsult.DFeConsult.ConsDistDFeVO consult, bool automaticDownload = false) {
            try {
                var _toRemove = new List<DocZip>();
                foreach (var item in objectReturned.loteDistDFeInt.docZip) {

                    _log.Debug($"Iniciando o processamento MDF-e NSU {item.NSU} referente ao CNPJ: {consult.CNPJ}.");

                    // Retry trace: the first attempt runs with retryCount 0. Each exception
                    // increments the count, so the fourth failure takes it to 4. That item is then
                    // marked for removal, and the check above ends the loop.
                    bool tryAgain = true;
                    int retryCount = 0;
                    while (tryAgain) {
                        if (retryCount > 3) break;
                        try {
                            var xmlItem = item.Value;
                            var xmlFormat = XDocument.Parse(xmlItem);

                            LogDocumentVO logDoc = null;
                            // retorna um protMDFe
                            if (xmlItem.Contains("<mdfeProc")) {
                                // The access key comes from protMDFe/chMDFe and has its prefix
                                // removed. It is kept in ProcessorData, where the later helpers
                                // read it.
                                ProcessorData.DocumentKey = xmlFormat.FindElement("protMDFe")
                                    .FindChild("chMDFe")
                                    .ValueOrDefault()
                                    .RemoveDocumentKeyPrefix();

                                // A document blocked as a duplicate from another job ends the
                                // retry loop at once: continue goes back to the while check, which
                                // is now false. The item is not put into _toRemove.
                                if (!ValidateDocumentProcessOtherJobDuplicate(ProcessorData.DocumentKey)) {
                                    tryAgain = false;
                                    continue;
                                }

                                _log.DebugFormat("Processando documento retornado: {0}", ProcessorData.DocumentKey);

                                // An existing log document for this job and key decides whether
                                // the proc still has to be processed.
                                logDoc = _logService.FindLogDocumentByKey(EntryMDFeJob.id, ProcessorData.DocumentKey);

                                if (logDoc != null) {
                                    ProcessorData.LogDocID = logDoc.DocumentId;
                                    _log.DebugFormat("A chave MDF-e: {0} possui algum registro na base com o logdocID {1}", ProcessorData.DocumentKey, logDoc.DocumentId);
                                } else {
                                    ProcessorData.LogDocID = 0;
                                    _log.DebugFormat("Não foi encontrado registros na base para a chave MDF-e: {0} e será atribuido um logdocID {1}", ProcessorData.DocumentKey, ProcessorData.LogDocID);
                                }

                                // LogDocID 0 means no log document exists. The short-circuit keeps
                                // logDoc.DocumentId from being read on null. Documents that
                                // already carry EntryAuthorized are skipped.
                                if (ProcessorData.LogDocID == 0 || !_logService.HasStatus(logDoc.DocumentId, LogDocumentStatusEnum.EntryAuthorized)) {
                                    _log.DebugFormat("Processando procNFe para o documento {0}", ProcessorData.DocumentKey);

                                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient) {
                                        // The central file name is key, ticks and suffix. For
                                        // example, key K at tick 100 gives "K_100_dfe-aut.xml", or
                                        // "K_100_dfe-man.xml" for a manual consult. A fresh GUID
                                        // string becomes the tracking code.
                                        var suffixDFeAutFileName = "_dfe-aut.xml";
                                        if (IsManualConsult) suffixDFeAutFileName = "_dfe-man.xml";
                                        var fileNameAut = string.Format("{0}_{1}{2}", ProcessorData.DocumentKey, DateTime.Now.Ticks, suffixDFeAutFileName);
                                        var codigoRastreamento = Convert.ToString(Guid.NewGuid());
                                        InsertLogDocument(ProcessorData.DocumentKey, GetEmissionDate(xmlFormat), EntryMDFeJob.id, null, null, null, 0, 0, "0", fileNameAut, codigoRastreamento);
                                    } else {
                                        InsertLogDocument(ProcessorData.DocumentKey, GetEmissionDate(xmlFormat), EntryMDFeJob.id, null, null, null, 0, 0, null, null);
                                    }

                                    // The entry document row is written with whatever
                                    // ProcessorData.LogDocID holds after InsertLogDocument,
                                    // together with the raw docZip XML.
                                    InsertTbEntryDocument(ProcessorData.LogDocID, DFeConsultItem.CnpjDest, xmlItem);

                                    // Creates the processes, statistics and messages for the
                                    // authorized MDF-e.
                                    HandleProcMDFe(xmlItem);

                                } else {
                                    _log.Debug("O proc com chave MDF-e" + ProcessorData.DocumentKey + " não será processado pois já está na base de dados.");
                                }

                            } else if (xmlItem.Contains("<procEventoMDFe")) {

                                // Here the key is read from the first chMDFe element in the event
                                // document.
                                ProcessorData.DocumentKey = xmlFormat.FindElement("chMDFe")
                                        .ValueOrDefault()
                                        .RemoveDocumentKeyPrefix();

                                _log.DebugFormat("Processando documento retornado: {0}", ProcessorData.DocumentKey);
                                // busca o logdocument para verificar se já existe na base
                                logDoc = _logService.FindLogDocumentByKey(EntryMDFeJob.id, ProcessorData.DocumentKey);

                                // Events are passed on even when no log document exists, in which
                                // case LogDocID is 0.
                                ProcessorData.LogDocID = logDoc != null ? logDoc.DocumentId : 0;

                                _log.DebugFormat("Processando procEvento para o documento {0}", ProcessorData.DocumentKey);
                                HandleProcEventoMDFe(xmlFormat, consult.CNPJ);

                            } else {
                                _log.Debug($"O documento retornado não é nem mdfeProc nem procEventoMDFe então não será processado.");
                            }

                            // Reached only when no exception was thrown, so a successful item is
                            // not retried.
                            tryAgain = false;
                        } catch (Exception ex) {
                            _log.DebugFormat("Erro durante o processamento do retorno da consulta: {0}. Detalhes: {1}", item.Value, ex);
                            retryCount++;

                            if (retryCount > 3) {
                                // When DFe recap is enabled, the NSU of a permanently failing item
                                // is marked for reprocessing. The item is then removed from the
                                // batch below.
                                if (DFeCacheManager.Instance.DFeInstance.InstanceConfigXml.DFeUseRecap) UpdateReprocessNSU(item.NSU);
                                _toRemove.Add(item);
                            }
                            tryAgain = true;
                        }
                    }
                }
                // Failed items are removed after the loop, because the list cannot be changed
                // while the foreach walks it.
                objectReturned.loteDistDFeInt.docZip.RemoveAll(item => _toRemove.Contains(item));
                // The consult item is updated and requeued with the cleaned batch and the consult
                // CNPJ.
                UpdateAndEnqueueConsultItem(objectReturned, consult.CNPJ);
            } catch (Exception ex) {
                _log.DebugFormat("Erro ao processar retorno para consulta de documentos fiscais eletrônicos. {0} Detalhes: {1}", Environment.NewLine, ex);
                // When the batch as a whole fails, the consult item is still updated and the
                // automatic processor is enqueued again, so consulting continues.
                UpdateDFeConsultItem();
                EnqueueProcessorAutomatic();
            } finally {
                //Tentativa de otimizar memória.
                objectReturned = null;
            }
        }

        /// <summary>
        /// Método que resolve o problema com blockDocumentsDuplicate
        /// Quando estiver habilitado e documentos já foram recuperados por algum outro Job
        /// como por exemplo da Conexao de Interface MdfeReceiveFile então bloqueia o documento o documento,
        /// mesmo que não esteja no banco de segunda hora.
        /// </summary>
        private bool ValidateDocumentProcessOtherJobDuplicate(string documentKey) {
            // The lookup below uses ProcessorData.DocumentKey. The documentKey parameter only
            // appears in the log, and the caller passes the same value. The check runs only when
            // BlockDocumentsDuplicate is enabled, so returning true is the default.
            _log.Debug("Validando se o Job permite documento já processado por outro Job.");
            if (EntryMDFeJob.XMLConfig.BlockDocumentsDuplicate) {
                var contains = ProcessorData.LogDocumentService.ContainsDocumentsProcessOtherJob(ProcessorData.DocumentKey);
                if (contains) {
                    _log.DebugFormat("O documento {0} foi bloqueado, pois o Job {1} não permite documento já processado por outro Job.", documentKey, EntryMDFeJob.jobName);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Manipula o evento (procEventoMDFe) de MDF-e.
        /// </summary>
        public bool HandleProcEventoMDFe(XDocument xmlFormat, string cnpj)
        {
            // The tpEvento code is mapped to an MDF-e event type. The shared HandleProcEvento then
            // gets the MDF-e tag names, the event processor kind, this connection, the job's cold
            // connection and the integration event kind.
            var eventType = JalvaTec.eForms.Services.Business.Events.EventsHelper.GetMDFeEventTypeByTpEventoCode(xmlFormat.FindElement("tpEvento").ValueOrDefault());
            return HandleProcEvento(xmlFormat, xmlFormat.ToString(), cnpj, "MDFe", "eventoMDFe", eventType, EntryMDFeJob, ProcessorEnum.EntryProcEventoMDFe,
                MdfeConnection.id, EntryMDFeJob.XMLConfig.MDFeColdConnectionID, ProcessorEnum.EntryIntegrationEvent);
        }

        private void HandleProcMDFe(string xmlItem) {
            var chveMDFeProc = string.Empty;

            // Namespaces are removed before parsing so that element lookups by local name work.
            // The original xmlItem is still what gets stored in the registry process.
            var xmlBody = uUtil.RemoveNamespaceFromXml(xmlItem);
            var xmlFormatted = XDocument.Parse(xmlBody);
            chveMDFeProc = xmlFormatted.FindElement("protMDFe")
                .FindChild("chMDFe")
                .ValueOrDefault()
                .RemoveDocumentKeyPrefix();

            // For example, key K gives the file name "MDFeK_procMDFe.xml".
            var fileName = $"MDFe{chveMDFeProc}_procMDFe.xml";
            // A registry process holds the document. The EntryProcMDFe process hangs off it and is
            // created as already Processed. Its ProcessDataID is kept in ProcessorData for later
            // steps.
            var process = CreateRegistryProcess(ProcessorEnum.Registry, EntryMDFeJob.id, ProcessorData.LogDocID, xmlItem, fileName);
            var processMDFeVO = CreateSpecificProcess(ProcessorEnum.EntryProcMDFe, process, MdfeConnection.id, NewProcessStatus.Processed, 0);
            ProcessorData.ProcessDataID = processMDFeVO.ProcessDataID;

            // A cold send process is queued only when the job has a cold connection id above zero.
            // It is created as NotProcessed so that it runs later.
            if (EntryMDFeJob.XMLConfig.MDFeColdConnectionID > 0) {
                var _ = CreateSpecificProcess(ProcessorEnum.EntryColdMDFeAuthSend, process, EntryMDFeJob.XMLConfig.MDFeColdConnectionID, NewProcessStatus.NotProcessed, 0);
            }
            // ERP integration is queued only outside the central ambient.
            if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient) {
                var _ = CreateSpecificProcess(ProcessorEnum.EntryERPIntegrationProc, process, MdfeConnection.id, NewProcessStatus.NotProcessed, 0);
            }

            ChangePendingProcess();

            List<DAOMethodInvocationItem> listDAOMethod = new List<DAOMethodInvocationItem>();

            // insere estatistica
            var statistics = new StatisticsItemVO(xmlItem, chveMDFeProc, StatisticsStatus.Authorized, false, StatisticsDocumentType.Entrada, EntryMDFeJob, MdfeConnection.AmbientType);
            // The statistics row records the MDF-e as an authorized entry for this job and
            // ambient.
            listDAOMethod.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateStatisticsItem, statistics));

            // The collected DAO calls, here just the statistics upsert, are run in one invocation.
            ProcessorData.ProcessService.InvokeDAOMethods(listDAOMethod);

            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient) {
                _log.DebugFormat("Inserindo mensagem de distribuição DFe, chave {0}", ProcessorData.DocumentKey);
                MessagesManager.InsertLogMessage(processMDFeVO.ProcessID, processMDFeVO.LogDocId, eFormsMessages.Messages.DistribuicaoDFe, eFormsMessages.StatusMessages.Informativo, null);
            }

            // The status EntryAuthorized is set on the log document last. A later return of the
            // same key will therefore be skipped by the check in ProcessReturn.
            MessagesManager.InsertLogMessageAndStatus(processMDFeVO.ProcessID, processMDFeVO.LogDocId, LogDocumentStatusEnum.EntryAuthorized, eFormsMessages.Messages.Entry_Processed, eFormsMessages.StatusMessages.Sucesso);
        }

        private void CompressXmls(NewProcessVO process) {
            // The job's own encoding is used for compression. Empty or null bodies become null
            // instead of being compressed.
            var encoding = EncodingManager.GetEncodingToCompress(process.JobID);
            process.Document = string.IsNullOrEmpty(process.Document) ? null : Compression.Compress(process.Document, encoding);
            process.ExtraDoc = string.IsNullOrEmpty(process.ExtraDoc) ? null : Compression.Compress(process.ExtraDoc, encoding);
        }

        protected override void GenerateIntegration(string content, ERPSituationNote erpSituation) {
            // ERP integration is delegated with the job's integration settings and id.
            EntryDocumentsERPManager.Integrate(content, erpSituation, EntryMDFeJob.Integration, EntryMDFeJob.FileIntegration, EntryMDFeJob.id);
        }


        protected override bool IsLicenseValid(string cnpj) {
            // The license is checked only when the ambient type is 1, and any other ambient is
            // always accepted. The CNPJ status code is compared with the integer value of
            // ValidCNPJ.
            return GetAmbientKind() == 1 ?
                License.SupportComponent.Manager.LicenseManager.Instance.ValidateCnpj(cnpj,
                    License.VO.Enum.ProductCode.MDFeEntrada, DateTime.Now) == License.VO.Enum.CnpjStatusEnum.ValidCNPJ.GetHashCode() : true;
        }

        public override string Name {
            get {
                // Fixed identifier for this processor.
                return "EntryMDFeDFeConsult";
            }
        }

        protected override void LimitRequest(string sendXml) {
            // Request limiting is not implemented for MDF-e, so calling it always throws.
            throw new NotImplementedException("Implementação não disponível para MDFe");
        }
        #endregion

    }
}
