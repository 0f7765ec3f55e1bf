/*
 * Consults the distribution service for CT-e OS documents on behalf of one entry job and turns
 * each returned document into log, entry and process records. The overrides supply the header
 * version, environment and state code from CteConnection; DoManualConsult and CallDFeWebService
 * obtain a return, and ProcessReturn walks its zipped items, retrying each up to four times and
 * dispatching it to HandleProcCTeOS or HandleProcEventoCTeOS. A central-environment setting
 * switches between recording raw returns for the central side and creating local cold-storage and
 * ERP integration processes. CteConnection and EntryCTeOSJob must be assigned before any of this
 * runs. ProcessorData carries the current key, log document id and process ids from one step to
 * the next.
 */
using JalvaTec.eForms.DataServices.Extensions.Helper;
using JalvaTec.eForms.DataServices.Util;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.DFe;
using JalvaTec.eForms.SEFAZ.WebReferences.CTeDistribuicaoDFe;
using JalvaTec.eForms.Services.Business.LogDocument;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Cache.DFeService;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO.DFeService;
using JalvaTec.eForms.VO.EntryDestConsult;
using JalvaTec.eForms.VO.EntryDestConsult.DFeConsult;
using JalvaTec.eForms.VO.SOAP;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using JalvaTec.eForms.Services.Business.DFeService.Helper;
using JalvaTec.eForms.Services.Business.Process;
using JalvaTec.eForms.Services.Business.Statistics;
using JalvaTec.eForms.Services.Cache.EntryDocuments;
using JalvaTec.eFormsMessages;
using Quartz;
using System.Web;
using JalvaTec.License.VO.Enum;
using JalvaTec.License.SupportComponent.Manager;
using JalvaTec.eForms.VO.Job;
using JalvaTec.License.SupportComponent;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    public class EntryCTeOSDFeConsultProcessor : AbstractDFeConsultProcessor
    {
        /// <summary>
        /// Fixed identifier for this processor kind; it is the same for every instance.
        /// </summary>
        public override string Name
        {
            get { return "EntryCTeOSDFeConsult"; }
        }

        /// <summary>
        /// Connection settings read by the header, environment, state and web-service calls; it
        /// must be assigned before any of them run, since none of them checks for null.
        /// </summary>
        public CteConnectionVO CteConnection { get; set; }

        /// <summary>
        /// Job whose id, certificate, configuration and CNPJ lists drive every consult and filter
        /// here; KeepProcess compares against the cached copy found by this job's id rather than
        /// against this instance.
        /// </summary>
        public TorrelioEntryCTeOSJobVO EntryCTeOSJob { get; set; }

        protected override string GetDFeCabVersion()
        {
            return
                CteConnection.CabDFeConsultation;
        }

        /// <summary>
        /// Environment kind; IsLicenseValid checks licenses only when this value is 1.
        /// </summary>
        protected override int GetAmbientKind()
        {
            return
                CteConnection.ambientType;
        }

        protected override int GetcUF()
        {
            return
                CteConnection.uf;
        }

        /// <summary>
        /// Adds the CT-e namespace attributes to the request XML through the shared helper.
        /// </summary>
        protected override string InsertXmlnsAttributes(string xml)
        {
            return DataServiceHelper
                .InsertXmlnsCTeTags(xml);
        }

        protected override bool KeepProcess()
        {
            // Looks the job up again by id across every cached executor, so configuration changes
            // or a removal made after this instance was built are seen here.
            var ntrJob =
                EntryCacheManager
                    .Instance
                    .EntryInstance
                    .EntryExecutors
                    .SelectMany(
                        x =>
                            x.TorrelioJobs
                                .OfType<TorrelioEntryCTeOSJobVO>()
                    )
                    .Where(x => x.id == EntryCTeOSJob.id)
                    .FirstOrDefault();

            // Processing continues only while the job still exists, still has
            // DFeConsultNotReceivedDocuments on, and still lists the consult's destination CNPJ; a
            // job missing from the cache yields false.
            return ntrJob != null &&
                   ntrJob.DFeConsultNotReceivedDocuments &&
                   ntrJob.XMLConfig.CnpjList.Contains(DFeConsultItem.CnpjDest);
        }

        protected override RetDistDFeVO CallDFeWebService(
            string sendXml)
        {
            var returnXml = string.Empty;

            _logWS.DebugFormat("Disparando consulta para o Job: {0}, CNPJ: {1}, Conexão: {2}",
                DFeConsultItem.JobId, DFeConsultItem.CnpjDest, DFeConsultItem.ConnectionId);

            // Filled only in the central branch; its FileName and Identifier are read again by the
            // central-only InsertDFeReturns call below.
            var consultItemVO = new ConsultItemVO();

            // The proxy is disposed at the end of this block, so both branches must finish using
            // it before leaving.
            using (var proxySefaz = WSCTeManager.GetDistribuicaoDFe(CteConnection, EntryCTeOSJob.CertName))
            {
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                {
                    // In the central environment the tracking code and file name come from the
                    // legacy document stored with the process data, and the request goes through
                    // the manager call together with this consult item.
                    var procFile = ProcessorData.ProcessService.GetDocumentLegacyFromProcessData(
                        DFeConsultItem.ProcessDataId);
                    var xdoc = XDocument.Parse(procFile);
                    consultItemVO.Identifier = xdoc.FindElement("codigoRastreamento")?.Value;
                    consultItemVO.FileName = xdoc.FindElement("nomeArquivo")?.Value;
                    consultItemVO.KindJob = EntryCTeOSJob.kind;
                    consultItemVO.DfeConsultCNPJ = DFeConsultItem.CnpjDest;

                    returnXml = WSCTeManager.ReturnDistribuicaoDFeAndGenerateSoapCTe(consultItemVO,
                    proxySefaz, sendXml, CteConnection.cteDFeConsultation,
                    CteConnection.CabDFeConsultation, CteConnection.uf);
                }
                else
                {
                    // Outside the central environment the proxy is called directly with the
                    // distDFeInt node extracted from the request, and the raw response XML is
                    // kept.
                    var distDFeInteresse = proxySefaz.cteDistDFeInteresse(HelperXml.GetXmlNode(sendXml, "distDFeInt"));
                    returnXml = distDFeInteresse.OuterXml;
                }
            }

            _logWS.DebugFormat("Retorno da SEFAZ para o Job: {0}, CNPJ: {1}, Conexão: {2} - RETORNO: {3}",
                DFeConsultItem.JobId,
                DFeConsultItem.CnpjDest,
                DFeConsultItem.ConnectionId,
                returnXml);

            // Every central consult is recorded, whatever its origin, before the response is
            // deserialized.
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                // Origin is chosen by which request element name appears. consChNFe, or none of
                // the three names, leaves 0; consNSU gives Manual and distNSU gives Automatic.
                // Because the checks run in this order, a request containing both consChNFe and
                // consNSU counts as 0.
                short returnOrigin = 0;

                if (sendXml.IndexOf("consChNFe") > 0)
                    returnOrigin = 0;
                else if (sendXml.IndexOf("consNSU") > 0)
                    returnOrigin = (short)DFeReturnOriginEnum.Manual;
                else if (sendXml.IndexOf("distNSU") > 0)
                    returnOrigin = (short)DFeReturnOriginEnum.Automatic;

                // Automatic returns are always flagged for the central side; any other origin is
                // flagged only when FindConfigDFeByCnpj answers true for the CNPJ taken from the
                // job name.
                var sendDFeCentral = returnOrigin == (short)DFeReturnOriginEnum.Automatic ||
                                     ProcessorData.ProcessService.FindConfigDFeByCnpj(
                                         EntryCTeOSJob.GetCnpjFromJobName,
                                         DFeDocumentKindEnum.CTe);

                // The NSU recorded is ultNSU when the request text contains that tag, otherwise
                // NSU; for a request with <ultNSU>150</ultNSU> the stored value is 150.
                var xdoc = XDocument.Parse(sendXml);
                long ultimoNSU;
                if (sendXml.Contains("<ultNSU>"))
                {
                    ultimoNSU = Convert.ToInt64(xdoc.FindElement("ultNSU").ValueOrDefault());
                }
                else
                {
                    ultimoNSU = Convert.ToInt64(xdoc.FindElement("NSU").ValueOrDefault());
                }

                // Stores the request and the response side by side with the job CNPJ, the NSU, the
                // CT-e kind code, the origin, and the file name and tracking code from the legacy
                // document.
                ProcessorData.ProcessService.InsertDFeReturns(
                    EntryCTeOSJob.GetCnpjFromJobName,
                    ultimoNSU,
                    DFeDocumentKindEnum.CTe.GetHashCode(),
                    0,
                    sendDFeCentral,
                    returnXml,
                    returnOrigin,
                    sendXml,
                    consultItemVO?.FileName,
                    consultItemVO?.Identifier,
                    EntryCTeOSJob.XMLConfig.ProcCTeOSDistDFeLayout);
            }

            // Deserialization happens after logging and recording, so in the central environment a
            // response that fails to parse has already been stored.
            return DFeHelper.DeserializeXmlReturned(returnXml, false);
        }

        /// <summary>
        /// Consulting by access key is not supported for this document type; any call throws.
        /// </summary>
        protected override bool ConsultByChNFe(string xmlSend)
        {
            throw new NotImplementedException("Implementação não disponível para CTeOS");
        }

        protected override RetDistDFeVO DoManualConsult(string sendXml, string cacheConsultKey)
        {
            // In the central environment, a manual consult with UtilizeManualDfe is answered from
            // the DFe service alone and recorded, without calling SEFAZ; any other consult is sent
            // to SEFAZ.
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                if (IsManualConsult && DFeConsultItem.UtilizeManualDfe)
                {
                    // The consult type is derived from the request XML and decides which documents
                    // the service returns.
                    var dfeReturned = GetDFeDocumentsFromDFeService(
                        DFeHelper.GetConsultTypeEnum(sendXml));

                    // The service result is serialized and HTML-decoded before storage, so what
                    // gets stored is this text rather than a SEFAZ response XML.
                    var dfeJson = HttpUtility.HtmlDecode(dfeReturned.Serialize());

                    // Unlike CallDFeWebService, consChNFe is not checked here; anything without
                    // consNSU or distNSU keeps origin 0.
                    short returnOrigin = 0;

                    if (sendXml.IndexOf("consNSU") > 0)
                        returnOrigin = (short)DFeReturnOriginEnum.Manual;
                    else if (sendXml.IndexOf("distNSU") > 0)
                        returnOrigin = (short)DFeReturnOriginEnum.Automatic;

                    var consultItemVO = new ConsultItemVO();
                    // Key, tracking code and file name are read from the legacy document of the
                    // current process data; a missing element leaves its field null instead of
                    // failing.
                    var procDataFile =
                        ProcessorData.ProcessService.GetDocumentLegacyFromProcessData(DFeConsultItem.ProcessDataId);
                    var xdoc = XDocument.Parse(procDataFile);
                    consultItemVO.Key = xdoc.FindElement("chNFe")?.Value;
                    consultItemVO.Identifier = xdoc.FindElement("codigoRastreamento")?.Value;
                    consultItemVO.FileName = xdoc.FindElement("nomeArquivo")?.Value;
                    consultItemVO.TpEvent = "0";
                    consultItemVO.KindJob = EntryCTeOSJob.kind;
                    consultItemVO.DfeConsultCNPJ = DFeConsultItem.CnpjDest;

                    // Always flagged for the central side (the fifth argument is true), and the
                    // NSU comes from the service result's ultNSU instead of from the request.
                    ProcessorData.ProcessService.InsertDFeReturns(
                        EntryCTeOSJob.GetCnpjFromJobName,
                        Convert.ToInt64(dfeReturned.ultNSU),
                        DFeDocumentKindEnum.CTe.GetHashCode(),
                        0,
                        true,
                        dfeJson,
                        returnOrigin,
                        sendXml,
                        consultItemVO?.FileName,
                        consultItemVO?.Identifier,
                        EntryCTeOSJob.XMLConfig.ProcCTeOSDistDFeLayout);

                    return dfeReturned;
                }

                // Any central consult not answered from the DFe service is registered in the
                // consult cache before SEFAZ is called.
                DFeConsultCacheManager.AddConsultCache(cacheConsultKey);

                return CallDFeWebService(sendXml);
            }
            // Outside the central environment the DFe service is asked first, and its answer is
            // returned as is when its cStat is 138; otherwise SEFAZ is consulted.
            var consultType = DFeHelper.GetConsultTypeEnum(sendXml);
            RetDistDFeVO objectReturned = null;

            objectReturned = GetDFeDocumentsFromDFeService(consultType);

            if (objectReturned.cStat == "138")
            {
                return objectReturned;
            }

            // NSU consults skip the consult cache entry, while every other consult type is
            // registered before the SEFAZ call.
            var manual = consultType == DFeConsultTypeEnum.NSU;

            if (!manual)
            {
                DFeConsultCacheManager.AddConsultCache(cacheConsultKey);
            }

            return CallDFeWebService(sendXml);
        }

        protected override RetDistDFeVO GetDFeDocumentsFromDFeService(
            DFeConsultTypeEnum consultType)
        {
            // Only these nine return kinds are kept from the service's documents.
            var keepKinds = new List<DFeReturnKindEnum>
            {
                DFeReturnKindEnum.ProcCTeOS,
                DFeReturnKindEnum.CTeOSCancEvent,
                DFeReturnKindEnum.CTeOSCCeEvent,
                DFeReturnKindEnum.CTeEPECEvent,
                DFeReturnKindEnum.CTeInsuccess,
                DFeReturnKindEnum.PROCEVENTOGTVCTE,
                DFeReturnKindEnum.EVENTOMULTIMODALCTE,
                DFeReturnKindEnum.EVENTOCONFIRMAPRESTACAOCTE,
                DFeReturnKindEnum.PROCEVENTOCTESUBSTITUICAO
            };

            // Passes the destination CNPJ and NSU of the current consult item; UtilizeManualDfe is
            // forwarded unchanged.
            return DFeHelper
                .GetDFeDocuments(
                DFeConsultItem.CnpjDest,
                DFeDocumentKindEnum.CTe,
                DFeConsultItem.Nsu,
                consultType,
                DFeConsultItem.UtilizeManualDfe,
                keepKinds.ToArray());
        }

        protected override void ProcessReturn(
            RetDistDFeVO objectReturned,
            ConsDistDFeVO consult,
            bool automaticDownload = false)
        {
            try
            {
                // Items that still fail after every retry are collected here and removed after the
                // loop, because a List cannot be changed while foreach enumerates it.
                var _toRemove = new List<DocZip>();

                foreach (var docZip in objectReturned.loteDistDFeInt.docZip)
                {
                    _log.Debug($"Iniciando o processamento CT-e OS NSU {docZip.NSU} referente ao CNPJ: {consult.CNPJ}.");

                    // Each item gets at most four attempts: count starts at 0, the loop runs while
                    // count <= 3, and each exception raises it by one. After the fourth failure
                    // count is 4, the item is marked for removal, and the loop ends even though
                    // reRun is true.
                    var reRun = true;
                    var count = 0;
                    while (reRun && count <= 3)
                    {
                        try
                        {
                            // The text is taken again from docZip on every attempt, so a retry
                            // always starts from the same unadjusted input.
                            var xmlItem = docZip.Value;

                            xmlItem = AdjustCTeOS(xmlItem);

                            var xml = XDocument.Parse(xmlItem);

                            var item = default(LogDocumentVO);

                            // Document types are told apart by a plain text search of the adjusted
                            // XML, procCTeOS first and then procEventoCTe; AdjustCTeOS is what
                            // makes renamed items match the first test.
                            if (xmlItem.Contains("<cteOSProc"))
                            {
                                // The key is read from protCTe/chCTe and stripped of its prefix
                                // before any check; the duplicate check, the model check and the
                                // log lookups below all use this shared value.
                                ProcessorData.DocumentKey = xml
                                    .FindElement("protCTe")
                                    .FindChild("chCTe")
                                    .ValueOrDefault()
                                    .RemoveDocumentKeyPrefix();

                                // Setting reRun to false before continue ends the retry loop for
                                // this item without an error, so a skipped item is neither retried
                                // nor removed from the batch.
                                if (ValidateDocumentProcessOtherJobDuplicate(ProcessorData.DocumentKey)
                                    == false)
                                {
                                    reRun = false;
                                    continue;
                                }

                                // Keys whose model code is not 67 are skipped in the same way.
                                if (HelperXml.GetModWithDocKey(ProcessorData.DocumentKey) != "67")
                                {
                                    reRun = false;
                                    continue;
                                }

                                _log.DebugFormat("Processando documento retornado: {0}",
                                    ProcessorData.DocumentKey);

                                // An existing log document for this job and key supplies the id;
                                // otherwise the id is reset to 0, so the value left by the
                                // previous item is not reused.
                                item =
                                    _logService.FindLogDocumentByKey(
                                        EntryCTeOSJob.id,
                                        ProcessorData.DocumentKey);

                                if (item != null)
                                {
                                    ProcessorData.LogDocID = item.DocumentId;
                                    _log.DebugFormat(
                                        "A chave CT-e: {0} possui algum registro na base com o {1}",
                                        ProcessorData.DocumentKey,
                                        item.DocumentId);
                                }
                                else
                                {
                                    ProcessorData.LogDocID = 0;
                                    _log.DebugFormat(
                                        "Não foi encontrado registros na base para a chave CT-e: {0} e será atribuido um logdocID {1}",
                                        ProcessorData.DocumentKey,
                                        ProcessorData.LogDocID);
                                }

                                // When LogDocID is 0, short-circuit evaluation keeps
                                // item.DocumentId from being read while item is null. A document
                                // that already has EntryAuthorized status is not processed again.
                                if (ProcessorData.LogDocID == 0 ||
                                    (_logService.HasStatus(item.DocumentId, LogDocumentStatusEnum.EntryAuthorized) == false))
                                {
                                    // ValidateCNPJ sets these flags: setStatusOutSource when an
                                    // autXML CNPJ matched, and blockedByDemitCnpj when the issuer
                                    // is on the block list.
                                    var setStatusOutSource = false;
                                    var blockedByDemitCnpj = false;

                                    if (ValidateCNPJ(xml, ref setStatusOutSource, ref blockedByDemitCnpj))
                                    {
                                        _log.DebugFormat(
                                            "Processando procCTeOS para o documento {0}",
                                            ProcessorData.DocumentKey);

                                        var destNome = string.Empty;
                                        var destCNPJ = string.Empty;

                                        var xmlDistDFeDocument = XDocument.Parse(xmlItem);

                                        // Destination name and CNPJ are optional. When dest is
                                        // absent both stay empty, and an empty or blank CNPJ is
                                        // turned into null before storage.
                                        var dest = xmlDistDFeDocument
                                            .FindElement("infCte")
                                            .FindChild("dest");


                                        if (dest != null)
                                        {
                                            destNome = dest.FindChild("xNome").ValueOrNull();

                                            destCNPJ = dest.FindChild("CNPJ").ValueOrNull();
                                        }

                                        var cnpjTomador = GetCNPJTomadorFromProcCTe(xmlItem);

                                        if (string.IsNullOrWhiteSpace(destCNPJ)) destCNPJ = null;

                                        // In the central environment the log document gets a
                                        // generated file name and a tracking GUID. For key K at
                                        // DateTime ticks T, an automatic consult names it
                                        // K_T_dfe-aut.xml and a manual one K_T_dfe-man.xml.
                                        if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                                        {
                                            var fileSufix = "_dfe-aut.xml";
                                            if (IsManualConsult) fileSufix = "_dfe-man.xml";

                                            var fileName =
                                                $"{ProcessorData.DocumentKey}_{DateTime.Now.Ticks}{fileSufix}";

                                            var trace = Convert.ToString(Guid.NewGuid());

                                            InsertLogDocument(
                                                ProcessorData.DocumentKey,
                                                GetEmissionDate(xml),
                                                EntryCTeOSJob.id,
                                                null,
                                                destNome,
                                                destCNPJ,
                                                0,
                                                0,
                                                "0",
                                                fileName,
                                                trace);
                                        }
                                        else
                                        {
                                            // Outside the central environment the last three
                                            // values are passed as null.
                                            InsertLogDocument(
                                                ProcessorData.DocumentKey,
                                                GetEmissionDate(xml),
                                                EntryCTeOSJob.id,
                                                null,
                                                destNome,
                                                destCNPJ,
                                                0,
                                                0,
                                                null,
                                                null,
                                                null);
                                        }

                                        // Stores the raw item XML with the log document id
                                        // currently in ProcessorData and the taker CNPJ, which may
                                        // be null.
                                        InsertTbEntryDocument(
                                            ProcessorData.LogDocID,
                                            destCNPJ,
                                            xmlItem,
                                            cnpjTomador);

                                        HandleProcCTeOS(xmlItem);

                                        // The outsourced status is written only after the document
                                        // and its processes exist, and it uses process id 0.
                                        if (setStatusOutSource)
                                            MessagesManager.InsertLogStatus(
                                                0,
                                                ProcessorData.LogDocID,
                                                LogDocumentStatusEnum.DFeOfOutSource);
                                    }
                                    else
                                    {
                                        // Rejected items are saved as invalid files under the
                                        // first chCTe found; the log message states the reason
                                        // according to blockedByDemitCnpj.
                                        var chCTe = xml.FindElement("chCTe").ValueOrDefault();

                                        if (blockedByDemitCnpj)
                                            _log.DebugFormat(
                                                "O procCTeOS para o documento {0} não será processado pois consta na lista de CNPJs bloqueados.",
                                                chCTe);
                                        else
                                            _log.DebugFormat(
                                                "O procCTeOS para o documento {0} não será processado pois não consta na lista de CNPJs autorizados.",
                                                chCTe);

                                        SaveInvalidFile(
                                            xmlItem,
                                            chCTe,
                                            EntryCTeOSJob.jobName);
                                    }
                                }
                                else
                                {
                                    _log.Debug("O proc com chave CT-e OS " + ProcessorData.DocumentKey +
                                               " não será processado pois já está na base de dados.");
                                }
                            }
                            else
                            if (xmlItem.Contains("<procEventoCTe"))
                            {
                                // Events are keyed by the first chCTe element found anywhere in
                                // the XML; the duplicate-job check is not applied to them.
                                ProcessorData.DocumentKey = xml
                                    .FindElement("chCTe")
                                    .ValueOrDefault()
                                    .RemoveDocumentKeyPrefix();

                                if (HelperXml.GetModWithDocKey(ProcessorData.DocumentKey) != "67")
                                {
                                    reRun = false;
                                    continue;
                                }

                                _log.DebugFormat("Processando documento retornado: {0}",
                                    ProcessorData.DocumentKey);

                                item = _logService.FindLogDocumentByKey(
                                    EntryCTeOSJob.id,
                                    ProcessorData.DocumentKey);

                                // Unlike the procCTeOS branch, an event is handled even when no
                                // log document exists; the id is then 0.
                                ProcessorData.LogDocID =
                                    item != null ?
                                        item.DocumentId
                                        : 0;

                                _log.DebugFormat(
                                    "Processando procEvento para o documento {0}",
                                    ProcessorData.DocumentKey);

                                HandleProcEventoCTeOS(xml, consult.CNPJ);
                            }
                            else
                            {
                                // Any other document type is logged and dropped without a retry.
                                _log.Debug(
                                    "O documento retornado não é nem cteProc nem procEventoCTe então não será processado.");
                            }

                            // Reached only after a successful pass; each continue above sets it to
                            // false first.
                            reRun = false;
                        }
                        catch (Exception exception)
                        {
                            // Any exception, including a parse failure or a missing element, lands
                            // here, and the item is retried with the same input.
                            _log.DebugFormat(
                                "Erro durante o processamento do retorno da consulta: {0}. Detalhes: {1}",
                                docZip.Value,
                                exception);

                            count++;

                            if (count > 3)
                            {
                                // When DFeUseRecap is on, the item's NSU is flagged for
                                // reprocessing before the item is dropped.
                                if (DFeCacheManager.Instance.DFeInstance.InstanceConfigXml.DFeUseRecap)
                                    UpdateReprocessNSU(docZip.NSU);

                                _toRemove.Add(docZip);
                            }

                            reRun = true;
                        }
                    }
                }

                // Removes the failed items, so UpdateAndEnqueueConsultItem sees only items that
                // were processed or skipped.
                objectReturned.loteDistDFeInt.docZip.RemoveAll(item => _toRemove.Contains(item));

                UpdateAndEnqueueConsultItem(objectReturned, consult.CNPJ);
            }
            catch (Exception ex)
            {
                // A failure outside the per-item retries, such as a null docZip list, updates the
                // consult item and enqueues the automatic processor again instead of rethrowing.
                _log.DebugFormat("Erro ao processar retorno para consulta de documentos fiscais eletrônicos. {0} Detalhes: {1}",
                    Environment.NewLine,
                    ex);

                UpdateDFeConsultItem();

                EnqueueProcessorAutomatic();
            }
            finally
            {
                objectReturned = null;
            }
        }

        /// <summary>
        /// For a non-event item whose key reads model 67, every cteProc name is rewritten to
        /// cteOSProc, and the next two replacements collapse any CTeOSOS tag names back to CTeOS.
        /// Text already named cteOSProc is left unchanged, because cteOSProc does not contain
        /// cteProc.
        /// </summary>
        private string AdjustCTeOS(string xmlItem)
        {
            //Solução de contorno
            if (!xmlItem.Contains("<procEventoCTe") && GetModFromXmlString(xmlItem) == "67")
            {
                xmlItem = xmlItem.Replace("cteProc", "cteOSProc");

                xmlItem = xmlItem.Replace("<CTeOSOS", "<CTeOS");
                xmlItem = xmlItem.Replace("</CTeOSOS", "</CTeOS");
            }

            return xmlItem;
        }

        /// <summary>
        /// Reads the model from the first &lt;chCTe&gt; element by plain text search, without
        /// parsing. It skips an optional CTe prefix and returns the two characters at offset 20 of
        /// the key. For example, with &lt;chCTe&gt; at index 100, reading starts at 107, or 110
        /// after a CTe prefix, and the result is characters 130 and 131 in that second case. It
        /// returns an empty string when the tag is absent or fewer than 22 characters follow.
        /// </summary>
        private static string GetModFromXmlString(string xmlItem)
        {
            //Solução de contorno
            int position = xmlItem.IndexOf("<chCTe>", StringComparison.Ordinal);
            if (position < 0) return string.Empty;

            position += "<chCTe>".Length;

            //Se houver o CTe no iício da chave, remove-os, pois antes sempre considerava o texto como completo,
            //de acordo com o layout        
            if (position + 3 <= xmlItem.Length && string.Compare(xmlItem, position, "CTe", 0, 3, StringComparison.Ordinal) == 0) position += 3;

            if (position + 22 > xmlItem.Length) return string.Empty;

            return xmlItem.Substring(position + 20, 2);
        }

        /// <summary>
        /// Returns false only when the job has BlockDocumentsDuplicate on and another job already
        /// processed the key. The lookup reads ProcessorData.DocumentKey, which the caller has just
        /// set to the same value as documentKey.
        /// </summary>
        private bool ValidateDocumentProcessOtherJobDuplicate(string documentKey)
        {
            _log.Debug("Validando se o Job permite documento já processado por outro Job.");

            if (EntryCTeOSJob.XMLConfig.BlockDocumentsDuplicate)
            {
                if (ProcessorData.LogDocumentService.ContainsDocumentsProcessOtherJob(
                        ProcessorData.DocumentKey) == true)
                {
                    _log.DebugFormat(
                        "O documento {0} foi bloqueado, pois o Job {1} não permite documento já processado por outro Job.",
                        documentKey, EntryCTeOSJob.jobName);

                    return false;
                }
            }

            return true;
        }

        private string GetCNPJTomadorFromProcCTe(string xmlContent)
        {
            try
            {
                // Namespaces are stripped so that element names match without qualification.
                var xDocument =
                    XDocument.Parse(uUtil
                        .RemoveNamespaceFromXml(xmlContent));

                // A missing versao attribute throws here, and the exception is swallowed below,
                // giving null.
                var version = xDocument.Root.Attribute("versao").Value;

                // Only cteOSProc documents of the listed layout versions are examined; anything
                // else falls through to null.
                if (xmlContent.Contains("cteOSProc") &&
                    version.Contains("1.04", "2.00", "3.00", "4.00"))
                {
                    var infCTeDocElement = xDocument
                        .FindElement("CTeOS")
                        .FindChild("infCte");

                    var tomaDocElement = default(XElement);

                    // Layouts 3.00 and 4.00 name the taker group toma3, while older ones use
                    // toma03. When that group is absent, as in a CT-e OS, the taker is read from
                    // infCte/toma.
                    var node =
                        version.Equals("3.00") ||
                        version.Equals("4.00")
                            ? "toma3"
                            : "toma03";

                    if (infCTeDocElement
                        .FindChild("ide")
                        .ContainsChild(node))
                    {
                        var toma = Convert.ToInt32(
                            infCTeDocElement
                                .FindChild("ide")
                                .FindChild(node)
                                .FindChild("toma")
                                .Value);

                        // Codes 0 to 3 select rem, exped, receb and dest; any other code leaves no
                        // element, and the result is null.
                        switch (toma)
                        {
                            case 0:
                                tomaDocElement = infCTeDocElement.FindChild("rem");
                                break;
                            case 1:
                                tomaDocElement = infCTeDocElement.FindChild("exped");
                                break;
                            case 2:
                                tomaDocElement = infCTeDocElement.FindChild("receb");
                                break;
                            case 3:
                                tomaDocElement = infCTeDocElement.FindChild("dest");
                                break;
                        }
                    }
                    else
                    {
                        tomaDocElement =
                            infCTeDocElement
                                .FindChild("toma");
                    }

                    // A taker element without a CNPJ child yields null.
                    return
                        tomaDocElement != null &&
                        tomaDocElement.ContainsChild("CNPJ") ?
                        tomaDocElement
                            .FindChild("CNPJ")
                            .Value
                        : null;
                }
            }
            catch
            {
            }

            // Reached for unsupported documents and after any exception above, such as a
            // non-numeric toma value.
            return null;
        }

        /// <summary>
        /// Checks run in a fixed order: the issuer block list first, which rejects outright, then
        /// autXML, dest, taker and issuer matches against CnpjList, each returning true on its
        /// first match. Every enabled filter other than the block list sets isAuthorized to false,
        /// so the result is false when filters are enabled and none matches, and true when no
        /// filter is enabled.
        /// </summary>
        private bool ValidateCNPJ(
            XDocument xml,
            ref bool setStatusOutSource,
            ref bool blockEmit)
        {
            bool isAuthorized = true;

            if (EntryCTeOSJob.XMLConfig.BlockByEmitCNPJ)
            {
                var cnpjEmit = xml
                    .FindElement("emit")
                    .FindChild("CNPJ")
                    .ValueOrDefault();

                if (ValidateExistCNPJ(cnpjEmit, EntryCTeOSJob.XMLConfig.CnpjBlockList))
                {
                    blockEmit = true;

                    return false;
                }
            }

            // One autXML CNPJ in the list is enough; that match also marks the document as
            // outsourced.
            if (EntryCTeOSJob.XMLConfig.ValidateCnpjOutsource)
            {
                isAuthorized = false;

                var autCnpj =
                    xml
                        .FindElements("autXML");

                if (autCnpj != null && autCnpj.Any())
                {
                    foreach (var elementAutCnpj in autCnpj)
                    {
                        var cnpj = elementAutCnpj.FindChild("CNPJ").ValueOrDefault();

                        if (ValidateExistCNPJ(cnpj, EntryCTeOSJob.XMLConfig.CnpjList))
                        {
                            setStatusOutSource = true;

                            return true;
                        }
                    }
                }
            }

            if (EntryCTeOSJob.XMLConfig.FilterDocumentsByCnpj)
            {
                isAuthorized = false;

                var cnpjDest = xml
                            .FindElement("dest")
                            .FindChild("CNPJ")
                            .ValueOrDefault();

                if (ValidateExistCNPJ(cnpjDest, EntryCTeOSJob.XMLConfig.CnpjList)) return true;
            }

            // In this branch the result can become true only through the taker CNPJ match below.
            if (EntryCTeOSJob.XMLConfig.ProcessOnlyIfCnpjIsTaker)
            {
                isAuthorized = false;

                var cteProc =
                    xml
                        .FindElement("cteOSProc")
                        .ValueOrDefault();

                if (string.IsNullOrEmpty(cteProc)) isAuthorized = false;

                var toma =
                        xml
                            .FindElement("toma")
                            .ValueOrDefault();

                if (string.IsNullOrEmpty(toma)) isAuthorized = false;

                var cnpjToma =
                    xml
                        .FindElement("toma")
                        .FindChild("CNPJ")
                        .ValueOrDefault();

                if (ValidateExistCNPJ(cnpjToma, EntryCTeOSJob.XMLConfig.CnpjList)) return true;
            }

            if (EntryCTeOSJob.XMLConfig.ValidateByEmitCNPJ)
            {
                isAuthorized = false;

                var cnpjEmit = xml
                        .FindElement("emit")
                        .FindChild("CNPJ")
                        .ValueOrDefault();

                if (ValidateExistCNPJ(cnpjEmit, EntryCTeOSJob.XMLConfig.CnpjList)) return true;
            }

            return isAuthorized;
        }

        /// <summary>
        /// Matches an exact entry, or any entry that is a prefix of the CNPJ; an entry 12345678
        /// accepts 12345678000190. A null or empty CNPJ never matches, and an empty list matches
        /// nothing.
        /// </summary>
        private bool ValidateExistCNPJ(string cnpj, List<string> cnpList)
        {
            bool valid =
                !string.IsNullOrEmpty(cnpj) &&
                (cnpList.Contains(cnpj) ||
                cnpList.Any(x => cnpj.StartsWith(x)));

            return valid;
        }

        /// <summary>
        /// Manipula o evento (procEventoCTe) de CT-e OS.
        /// </summary>
        public bool HandleProcEventoCTeOS(XDocument xml, string cnpj)
        {
            // The event type is derived from the tpEvento code. The shared handler receives the
            // CT-e element names, this job, the CT-e and cold connection ids, and the processor
            // kinds for the event and for its integration.
            var eventType = JalvaTec.eForms.Services.Business.Events.EventsHelper.GetCTeEventTypeByTpEventoCode(xml.FindElement("tpEvento").ValueOrDefault());
            return HandleProcEvento(xml, xml.ToString(), cnpj, "CTe", "eventoCTe", eventType, EntryCTeOSJob, ProcessorEnum.EntryProcEventoCTe,
                CteConnection.id, EntryCTeOSJob.XMLConfig.CTeColdConnectionID, ProcessorEnum.EntryCTeIntegrationEvent);
        }

        /// <summary>
        /// Builds the process chain for an accepted procCTeOS: a registry process that holds the
        /// XML, an EntryProcCTe process already marked Processed, and, outside the central
        /// environment, cold-storage and ERP integration processes unless the job excludes transfer
        /// documents and this is one. A statistics item is batched and written in one call, and in
        /// the central environment statuses derived from the protocol cStat are recorded.
        /// </summary>
        private void HandleProcCTeOS(string xmlItem)
        {
            var msgLogMethods = new List<DAOMethodInvocationItem>();

            // Parsed without namespaces so that the transfer checks and the cStat lookup can find
            // elements by plain name.
            var xmlDistDFeDocument =
                XDocument.Parse(uUtil
                    .RemoveNamespaceFromXml(xmlItem));

            // The key is read again from a fresh parse; for key K the registry file is named
            // CTeK_procCTe.xml.
            var documentKey = XDocument
                .Parse(uUtil.RemoveNamespaceFromXml(xmlItem))
                .FindElement("protCTe")
                .FindChild("chCTe")
                .ValueOrDefault()
                .RemoveDocumentKeyPrefix();

            var registryName =
                $"CTe{documentKey}_procCTe.xml";

            var registryProcess =
                CreateRegistryProcess(
                    ProcessorEnum.Registry,
                    EntryCTeOSJob.id,
                    ProcessorData.LogDocID,
                    xmlItem, registryName);

            var entryProc =
                CreateSpecificProcess(
                    ProcessorEnum.EntryProcCTe,
                    registryProcess,
                    CteConnection.id,
                    NewProcessStatus.Processed, 0);

            var dontInsertCold = false;

            var dontIntegrate = false;

            // Points the shared process data id at the entry process just created.
            ProcessorData.ProcessDataID = entryProc.ProcessDataID;

            // The transfer check runs only when the job option asks for it; otherwise
            // dontInsertCold stays false and the cold send is created.
            if (EntryCTeOSJob.XMLConfig.DontInsertColdTransferDocuments)
                dontInsertCold = this.VerifyTransferDocument(xmlDistDFeDocument);

            if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient && !dontInsertCold)
                CreateSpecificProcess(
                    ProcessorEnum.EntryColdNFeCteAuthSend,
                    registryProcess,
                    EntryCTeOSJob.XMLConfig.CTeColdConnectionID,
                    NewProcessStatus.NotProcessed, 0);

            // A transfer kept out of cold storage is marked as deletable and gets an informative
            // status; msgLogMethods is passed along to the batch that runs below.
            if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient && dontInsertCold)
            {
                ProcessorData.LogDocumentService.SetAllowDelete(
                    ProcessorData.LogDocID, true);

                MessagesManager.AddLogMessageAndStatus(
                    ProcessorData.ProcessID,
                    ProcessorData.LogDocID,
                    LogDocumentStatusEnum.TransferDocumentDontInsertInCold,
                    Messages.CTE352_001_TransferDocumentDontInsertInCold,
                    StatusMessages.Informativo,
                    msgLogMethods);
            }

            // The integration check is separate from the cold check, so depending on the two job
            // options a transfer can skip one step and still get the other.
            if (EntryCTeOSJob.XMLConfig.DontIntegrateTransferDocuments)
                dontIntegrate = this.VerifyTransferDocument(xmlDistDFeDocument);

            if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient && !dontIntegrate)
                CreateSpecificProcess(
                    ProcessorEnum.EntryERPIntegrationProc,
                    registryProcess,
                    CteConnection.id,
                    NewProcessStatus.NotProcessed, 0);

            if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient && dontIntegrate)
                MessagesManager.AddLogMessageAndStatus(
                    ProcessorData.ProcessID,
                    ProcessorData.LogDocID,
                    LogDocumentStatusEnum.TransferDocumentDontIntegrate,
                    Messages.CTE353_001_TransferDocumentDontIntegrate,
                    StatusMessages.Informativo,
                    msgLogMethods);

            ChangePendingProcess();

            // The statistics item always counts as Authorized here, with the connection's
            // environment kind.
            var stat = new StatisticsItemVO(
                    xmlItem,
                    documentKey,
                    StatisticsStatus.Authorized,
                    false,
                    StatisticsDocumentType.Entrada,
                    EntryCTeOSJob,
                    CteConnection.ambientType);

            msgLogMethods.Add(
                new DAOMethodInvocationItem(
                    DAOMethod.InsertOrUpdateStatisticsItem,
                    new object[] { stat }));

            // Runs the collected invocations, including the statistics update, in one call.
            ProcessorData.ProcessService.InvokeDAOMethods(msgLogMethods);

            // The central environment records the processing and confirmation statuses in
            // sequence, then a status and message chosen from the protocol cStat.
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                MessagesManager.InsertLogMessage(
                    entryProc.ProcessID,
                    entryProc.LogDocId,
                    Messages.CTEAUTHCENTRALIZED423_002_DocumentAuthorized,
                    StatusMessages.Warning);

                MessagesManager.InsertLogStatus(
                    entryProc.ProcessID,
                    entryProc.LogDocId,
                    LogDocumentStatusEnum.EntryProcessing);

                MessagesManager.InsertLogStatus(
                    entryProc.ProcessID,
                    entryProc.LogDocId,
                    LogDocumentStatusEnum.EntryConfirmationOK);

                MessagesManager.InsertLogStatus(
                    entryProc.ProcessID,
                    entryProc.LogDocId,
                    LogDocumentStatusEnum.EntryConfirmated);

                MessagesManager.InsertLogMessage(
                    entryProc.ProcessID,
                    entryProc.LogDocId,
                    Messages.CTEAUTHCENTRALIZED443_001_AuthorizedProcCTeTaker,
                    StatusMessages.Informativo);

                var cstat = xmlDistDFeDocument
                    .FindElement("infProt")
                    .FindChild("cStat")
                    .ValueOrDefault();

                // cStat is compared as text against the numeric codes of the cStats members; any
                // value not matched, including an empty one, ends in EntryAuthorized. Four codes
                // lead to Forbidden, and the two cancel codes share one message.
                if (cstat == (int.Parse(
                    cStats.AuthorizedOutOfDate.GetHashCode().ToString())).ToString())
                {
                    MessagesManager.InsertLogStatus(
                        entryProc.ProcessID,
                        entryProc.LogDocId,
                        LogDocumentStatusEnum.EntryAuthorizedOutOfDate);
                    MessagesManager.InsertLogMessage(
                    entryProc.ProcessID,
                    entryProc.LogDocId,
                    Messages.CTE165_001_Authorized,
                    StatusMessages.Informativo);
                }
                else if (cstat
                    .IsIn(
                        (int.Parse(
                        cStats.Forbidden.GetHashCode().ToString())).ToString(),
                        ((int)cStats.ForbiddenEmitIrregularity)
                        .ToString(),
                        ((int)cStats.ForbiddenDestIrregularity)
                        .ToString(),
                        ((int)cStats.ForbiddenDestUfDisabled)
                        .ToString()
                    ))
                {
                    MessagesManager.InsertLogStatus(
                        entryProc.ProcessID,
                        entryProc.LogDocId,
                        LogDocumentStatusEnum.Forbidden);
                    MessagesManager.InsertLogMessage(
                    entryProc.ProcessID,
                    entryProc.LogDocId,
                    Messages.CTEAUTHCENTRALIZED419_003_ForbiddenDocument,
                    StatusMessages.Informativo);
                }
                else if (cstat == (int.Parse(
                    cStats.Canceled.GetHashCode().ToString())).ToString())
                {
                    MessagesManager.InsertLogStatus(
                        entryProc.ProcessID,
                        entryProc.LogDocId,
                        LogDocumentStatusEnum.EntryCancelled);
                    MessagesManager.InsertLogMessage(
                    entryProc.ProcessID,
                    entryProc.LogDocId,
                    Messages.CTEAUTHCENTRALIZED167_001_AuthorizedCanceled,
                    StatusMessages.Informativo);
                }
                else if (cstat == (int.Parse(
                    cStats.CanceletOutOfDate.GetHashCode().ToString())).ToString())
                {
                    MessagesManager.InsertLogStatus(
                        entryProc.ProcessID,
                        entryProc.LogDocId,
                        LogDocumentStatusEnum.EntryCancelledOutOfDate);
                    MessagesManager.InsertLogMessage(
                    entryProc.ProcessID,
                    entryProc.LogDocId,
                    Messages.CTEAUTHCENTRALIZED167_001_AuthorizedCanceled,
                    StatusMessages.Informativo);
                }
                else
                {
                    MessagesManager.InsertLogStatus(
                        entryProc.ProcessID,
                        entryProc.LogDocId,
                        LogDocumentStatusEnum.EntryAuthorized);
                    MessagesManager.InsertLogMessage(
                    entryProc.ProcessID,
                    entryProc.LogDocId,
                    Messages.CTE165_001_Authorized,
                    StatusMessages.Informativo);
                }
            }
            else
            {
                // Outside the central environment only the authorized message and status are
                // written.
                MessagesManager.InsertLogMessageAndStatus(
                    entryProc.ProcessID,
                    entryProc.LogDocId,
                    LogDocumentStatusEnum.EntryAuthorized,
                    Messages.CTE165_001_Authorized,
                    StatusMessages.Informativo);
            }
        }

        /// <summary>
        /// Hands the content to the ERP manager together with this job's integration settings, file
        /// integration settings and id.
        /// </summary>
        protected override void GenerateIntegration(string content, ERPSituationNote erpSituation)
        {
            EntryDocumentsERPManager.Integrate(
                    content, erpSituation,
                    EntryCTeOSJob.Integration,
                    EntryCTeOSJob.FileIntegration,
                    EntryCTeOSJob.id);
        }

        protected override bool IsLicenseValid(string cnpj)
        {
            // Licenses are checked only when the environment kind is 1, against the CT-e entry
            // product at the current time; any other kind is treated as licensed.
            return (GetAmbientKind() == 1) ? LicenseManager.Instance.ValidateCnpj(cnpj, ProductCode.CTeEntrada, DateTime.Now) == CnpjStatusEnum.ValidCNPJ.GetHashCode() : true;
        }

        #region Mocks

        /// <summary>
        /// Consults by document key are not supported here; both overrides throw on any call.
        /// </summary>
        protected override RetDistDFeVO DoManualConsultByDockey(string sendXml)
        {
            throw new NotImplementedException();
        }

        protected override RetDistDFeVO GetDFeDocumentsFromDFeServiceByDockey()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Request limiting is not supported for this processor and throws.
        /// </summary>
        protected override void LimitRequest(string sendXml)
        {
            throw new NotImplementedException("Implementação não disponível para CTeOS");
        }
        #endregion
    }
}
