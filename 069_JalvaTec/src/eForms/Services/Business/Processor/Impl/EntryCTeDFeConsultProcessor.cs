/*
 * Queries a CT-e distribution (DFe) web service for a job's destination CNPJ and turns each
 * returned document into log records, processes, statuses and integrations. DoManualConsult and
 * CallDFeWebService produce a RetDistDFeVO, either from the DFe service lookup or from the web
 * service. ProcessReturn walks its docZip entries, sending simplified CT-e to
 * EntryCTeSimpDFeConsultProcessor and the rest to ProcessCTe, which handles cteProc and
 * procEventoCTe content. ProcessorData.DocumentKey, LogDocID and ProcessDataID are set per
 * document and read by later helpers, so the steps in ProcessCTe and HandleProcCTe depend on their
 * order. The central-ambient flag decides whether returns are stored, which file names are built,
 * whether ERP integration is queued and which statuses are logged.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JalvaTec.Services.Util;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Util;
using JalvaTec.Util;
using System.Xml.Linq;
using JalvaTec.eForms.Services.Cache.EntryDocuments;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.VO.DFeService;
using JalvaTec.eForms.VO.Util;
using JalvaTec.eForms.Services.Business.DFeService;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.DFe;
using JalvaTec.eForms.DataServices.Extensions.Helper;
using JalvaTec.eFormsMessages;
using System.Xml;
using JalvaTec.eForms.VO.PowerBI.Enum;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.Services.Business.DFeService.Helper;
using JalvaTec.eForms.Services.Cache.DFeService;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.VO.SOAP;
using JalvaTec.eForms.SEFAZ.WebReferences.CTeDistribuicaoDFe;
using System.Web;
using JalvaTec.eForms.Services.Business.PowerBI;
using JalvaTec.eForms.Services.Business.PowerBI.Context.CTe;
using JalvaTec.Services.Business.Process;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    /// <summary>
    /// DFe consult processor for CT-e entry jobs; CteConnection and EntryCTeJob must be assigned
    /// before any override runs, since nearly every member dereferences them.
    /// </summary>
    public class EntryCTeDFeConsultProcessor : AbstractDFeConsultProcessor
    {
        /// <summary>
        /// Connection whose version, ambient, UF, id and consultation settings feed the request and
        /// the web service client.
        /// </summary>
        public CteConnectionVO CteConnection { get; set; }

        /// <summary>
        /// Job whose id, certificate, CNPJ lists and XMLConfig flags drive filtering, storage and
        /// integration.
        /// </summary>
        public TorrelioEntryCTeJobVO EntryCTeJob { get; set; }

        protected override string GetDFeCabVersion()
        {
            return CteConnection.CabDFeConsultation;
        }

        protected override int GetAmbientKind()
        {
            return CteConnection.ambientType;
        }

        protected override int GetcUF()
        {
            return CteConnection.uf;
        }

        protected override string InsertXmlnsAttributes(string xml)
        {
            return xml.InsertXmlnsCTeTags();
        }

        /// <summary>
        /// Reads the job again from the live cache by id, so changes made after this processor was
        /// created are honoured.
        /// </summary>
        protected override bool KeepProcess()
        {
            var job = EntryCacheManager.Instance.EntryInstance.EntryExecutors
                            .SelectMany(x => x.TorrelioJobs.OfType<TorrelioEntryCTeJobVO>())
                            .Where(x => x.id == EntryCTeJob.id)
                            .FirstOrDefault();
            // Continues only while the job is still cached, still has DFe consultation enabled,
            // and still lists the consulted destination CNPJ.
            return job != null && job.DFeConsultNotReceivedDocuments && (job.XMLConfig.CnpjList.Contains(DFeConsultItem.CnpjDest));
        }

        /// <summary>
        /// Sends the distribution request and returns the deserialized reply; in the central
        /// ambient it also stores the raw reply with its NSU and consult type.
        /// </summary>
        protected override RetDistDFeVO CallDFeWebService(string sendXml)
        {
            var retDistDFe = string.Empty;

            _logWS.DebugFormat("Disparando consulta para o Job: {0}, CNPJ: {1}, Conexão: {2}", DFeConsultItem.JobId, DFeConsultItem.CnpjDest, DFeConsultItem.ConnectionId);

            // Stays empty outside the central ambient, so the null-conditional reads in
            // InsertDFeReturns give null there.
            ConsultItemVO consultItemVO = new ConsultItemVO();

            // The client is built from the connection and the job's certificate and is disposed
            // when the call finishes.
            using (var cteDistDFe = WSCTeManager.GetDistribuicaoDFe(CteConnection, EntryCTeJob.CertName))
            {
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                {
                    // The legacy process data is parsed only to copy its tracking code and file
                    // name into the consult item, which the SOAP generator receives along with the
                    // request.
                    var processData = ProcessorData.ProcessService.GetDocumentLegacyFromProcessData(DFeConsultItem.ProcessDataId);
                    var xDoc = System.Xml.Linq.XDocument.Parse(processData);

                    consultItemVO.Identifier = xDoc.FindElement("codigoRastreamento")?.Value;
                    consultItemVO.FileName = xDoc.FindElement("nomeArquivo")?.Value;
                    consultItemVO.KindJob = EntryCTeJob.kind;
                    consultItemVO.DfeConsultCNPJ = DFeConsultItem.CnpjDest;
                    retDistDFe = WSCTeManager.ReturnDistribuicaoDFeAndGenerateSoapCTe(consultItemVO, cteDistDFe, sendXml, CteConnection.cteDFeConsultation, CteConnection.CabDFeConsultation, CteConnection.uf);
                }
                else
                {
                    // Outside the central ambient, only the distDFeInt node of the request is
                    // posted, and the reply node is kept as its outer XML.
                    var xmlNode = cteDistDFe.cteDistDFeInteresse(HelperXml.GetXmlNode(sendXml, "distDFeInt"));
                    retDistDFe = xmlNode.OuterXml;
                }
            }

            _logWS.DebugFormat("Retorno da SEFAZ para o Job: {0}, CNPJ: {1}, Conexão: {2} - RETORNO: {3}", DFeConsultItem.JobId, DFeConsultItem.CnpjDest, DFeConsultItem.ConnectionId, retDistDFe);

            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                short consultType = 0;
                // Consult type is inferred from element names in the request text; it stays 0 when
                // none matches, and a match at position 0 would not count.
                if (sendXml.IndexOf("consChNFe") > 0)
                    consultType = (short)DFeConsultTypeEnum.chNFe;
                else if (sendXml.IndexOf("consNSU") > 0)
                    consultType = (short)DFeConsultTypeEnum.NSU;
                else if (sendXml.IndexOf("distNSU") > 0)
                    consultType = (short)DFeConsultTypeEnum.ultNSU;

                // A reply counts as manual when it came from an ultNSU consult, or when a DFe
                // configuration exists for the job's CNPJ.
                var hasManualConsult = consultType == (short)DFeConsultTypeEnum.ultNSU || ProcessorData.ProcessService.FindConfigDFeByCnpj(EntryCTeJob.GetCnpjFromJobName, DFeDocumentKindEnum.CTe);

                var xDoc = System.Xml.Linq.XDocument.Parse(sendXml);
                long nsu;
                // The NSU stored comes from ultNSU when that element is present, otherwise from
                // NSU.
                if (sendXml.Contains("<ultNSU>"))
                    nsu = Convert.ToInt64(xDoc.FindElement("ultNSU").ValueOrDefault());
                else
                    nsu = Convert.ToInt64(xDoc.FindElement("NSU").ValueOrDefault());

                ProcessorData.ProcessService.InsertDFeReturns(EntryCTeJob.GetCnpjFromJobName, nsu, DFeDocumentKindEnum.CTe.GetHashCode(), 0, hasManualConsult, retDistDFe, consultType, sendXml, consultItemVO?.FileName, consultItemVO?.Identifier, EntryCTeJob.XMLConfig.ProcCTeDistDFeLayout);
            }

            // The same reply string that was logged and stored is what gets deserialized.
            return DFeHelper.DeserializeXmlReturned(retDistDFe, false);
        }

        protected override bool ConsultByChNFe(string xmlSend)
        {
            // CT-e has no consultation by access key, so this path is not implemented.
            throw new NotImplementedException("Implementação não disponível para CTe");
        }

        /// <summary>
        /// Decides between the DFe service lookup and the web service, and registers
        /// cacheConsultKey only on paths that go on to call the web service.
        /// </summary>
        protected override RetDistDFeVO DoManualConsult(string sendXml, string cacheConsultKey)
        {
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                // A central manual consult that uses manual DFe is answered only from the DFe
                // service: nothing is sent to the web service and no cache entry is added.
                if (IsManualConsult && DFeConsultItem.UtilizeManualDfe)
                {
                    var consultType = DFeHelper.GetConsultTypeEnum(sendXml);
                    var retDistDFe = GetDFeDocumentsFromDFeService(consultType);
                    // The lookup result is serialized and HTML-decoded so it can be stored like a
                    // raw reply.
                    var sEntrada = HttpUtility.HtmlDecode(CoreUtil.Serialize(retDistDFe));
                    short consultTypeShort = 0;
                    // Unlike CallDFeWebService, chNFe is not checked here, so the stored consult
                    // type is NSU, ultNSU or 0.
                    if (sendXml.IndexOf("consNSU") > 0)
                        consultTypeShort = (short)DFeConsultTypeEnum.NSU;
                    else if (sendXml.IndexOf("distNSU") > 0)
                        consultTypeShort = (short)DFeConsultTypeEnum.ultNSU;

                    var consultItemVO = new ConsultItemVO();
                    var processData = ProcessorData.ProcessService.GetDocumentLegacyFromProcessData(DFeConsultItem.ProcessDataId);
                    var xDoc = System.Xml.Linq.XDocument.Parse(processData);
                    consultItemVO.Key = xDoc.FindElement("chNFe")?.Value;
                    consultItemVO.Identifier = xDoc.FindElement("codigoRastreamento")?.Value;
                    consultItemVO.FileName = xDoc.FindElement("nomeArquivo")?.Value;
                    consultItemVO.TpEvent = "0";
                    consultItemVO.KindJob = EntryCTeJob.kind;
                    consultItemVO.DfeConsultCNPJ = DFeConsultItem.CnpjDest;
                    // Stored with the manual flag set to true and with the lookup's ultNSU as the
                    // NSU.
                    ProcessorData.ProcessService.InsertDFeReturns(EntryCTeJob.GetCnpjFromJobName, Convert.ToInt64(retDistDFe.ultNSU), DFeDocumentKindEnum.CTe.GetHashCode(), 0, true, sEntrada, consultTypeShort, sendXml, consultItemVO?.FileName, consultItemVO?.Identifier, EntryCTeJob.XMLConfig.ProcCTeDistDFeLayout);

                    return retDistDFe;
                }
                {
                    // Any other central consult is marked in the consult cache and then goes
                    // straight to the web service.
                    DFeConsultCacheManager.AddConsultCache(cacheConsultKey);
                    return CallDFeWebService(sendXml);
                }
            }

            {
                // Outside the central ambient the DFe service is always asked first.
                var consultType = DFeHelper.GetConsultTypeEnum(sendXml);
                var retDistDFe = GetDFeDocumentsFromDFeService(consultType);

                // A lookup with cStat "138" is returned as is, and the web service is not called.
                if (retDistDFe.cStat == "138")
                {
                    return retDistDFe;
                }
                // Consults by specific NSU skip the consult cache; ultNSU and other consults are
                // cached before the web service call.
                var isNSU = consultType == DFeConsultTypeEnum.NSU;
                if (!isNSU)
                {
                    DFeConsultCacheManager.AddConsultCache(cacheConsultKey);
                }
                return CallDFeWebService(sendXml);
            }
        }

        /// <summary>
        /// Looks up stored CT-e returns for the destination CNPJ, starting from the consult item's
        /// NSU and limited to the CT-e return kinds.
        /// </summary>
        protected override RetDistDFeVO GetDFeDocumentsFromDFeService(DFeConsultTypeEnum consultType)
        {
            return DFeHelper.GetDFeDocuments(DFeConsultItem.CnpjDest, DFeDocumentKindEnum.CTe, DFeConsultItem.Nsu, consultType, DFeConsultItem.UtilizeManualDfe, DFeHelper.GetDFeReturnCTeKinds());
        }

        /// <summary>
        /// Handles each returned document in turn; the consult item is updated and re-enqueued
        /// after each one, not once per batch.
        /// </summary>
        protected override void ProcessReturn(RetDistDFeVO objectReturned, VO.EntryDestConsult.DFeConsult.ConsDistDFeVO consult, bool automaticDownload = false)
        {
            try
            {
                var _toRemove = new List<DocZip>();
                foreach (var item in objectReturned.loteDistDFeInt.docZip)
                {
                    // A docZip whose text contains cteSimpProc goes to a new simplified CT-e
                    // processor that shares the same processor data, consult item, job and
                    // connection.
                    if (item.Value.Contains("cteSimpProc"))
                    {
                        EntryCTeSimpDFeConsultProcessor entryCTeSimpDFeConsultProcessor = new EntryCTeSimpDFeConsultProcessor(ProcessorData, DFeConsultItem, EntryCTeJob, CteConnection);
                        entryCTeSimpDFeConsultProcessor.ProcessCTeSimp(consult, item);
                    }
                    else
                        ProcessCTe(consult, item);

                    UpdateAndEnqueueConsultItem(objectReturned, consult.CNPJ);
                }
                objectReturned.loteDistDFeInt.docZip.RemoveAll(item => _toRemove.Contains(item));
            }
            catch (Exception ex)
            {
                // Errors here come from the simplified processor or the enqueue step, because
                // ProcessCTe catches its own; the consult item is updated and automatic processing
                // is queued again.
                _log.DebugFormat("Erro ao processar retorno para consulta de documentos fiscais eletrônicos. {0} Detalhes: {1}", Environment.NewLine, ex);
                UpdateDFeConsultItem();
                EnqueueProcessorAutomatic();
            }
            finally
            {
                objectReturned = null;
            }
        }

        /// <summary>
        /// Processes one docZip with up to four attempts: retryCount starts at 0, each exception
        /// adds one, and the loop needs retryCount &lt;= 3.
        /// </summary>
        private void ProcessCTe(VO.EntryDestConsult.DFeConsult.ConsDistDFeVO consult, DocZip docZip)
        {
            var reprocessDocs = new List<DocZip>();

            _log.Debug($"Iniciando o processamento CT-e NSU {docZip.NSU} referente ao CNPJ: {consult.CNPJ}.");

            bool tryAgain = true;
            int retryCount = 0;
            // Trace: four failures raise retryCount to 4, the NSU is flagged for reprocessing when
            // recap is enabled, and the loop ends even though tryAgain is true.
            while (tryAgain && retryCount <= 3)
            {
                try
                {
                    _log.Debug($"CT-e NSU {docZip.NSU} referente ao CNPJ: {consult.CNPJ} Tentar Novamente? {tryAgain}.");

                    string content = docZip.Value;
                    System.Xml.Linq.XDocument xDoc = System.Xml.Linq.XDocument.Parse(content);

                    LogDocumentVO documentVO = null;

                    if (content.Contains("<cteProc"))
                    {
                        // The key comes from protCTe/chCTe with its prefix removed and is shared
                        // through ProcessorData for the helpers called below.
                        ProcessorData.DocumentKey = xDoc.FindElement("protCTe").FindChild("chCTe").ValueOrDefault().RemoveDocumentKeyPrefix();
                        // When the job blocks documents already handled by another job, the method
                        // returns at once and no attempt is retried.
                        if (!ValidateDocumentProcessOtherJobDuplicate(ProcessorData.DocumentKey))
                        {
                            tryAgain = false;
                            return;
                        }
                        _log.DebugFormat("Processando documento retornado: {0}", ProcessorData.DocumentKey);
                        documentVO = _logService.FindLogDocumentByKey(EntryCTeJob.id, ProcessorData.DocumentKey);

                        // A matching log document gives its id; otherwise LogDocID is 0, which
                        // marks the document as new.
                        if (documentVO != null)
                        {
                            ProcessorData.LogDocID = documentVO.DocumentId;
                            _log.DebugFormat("A chave CT-e: {0} possui algum registro na base com o {1}", ProcessorData.DocumentKey, documentVO.DocumentId);
                        }
                        else
                        {
                            ProcessorData.LogDocID = 0;
                            _log.DebugFormat("Não foi encontrado registros na base para a chave CT-e: {0} e será atribuido um logdocID {1}", ProcessorData.DocumentKey, ProcessorData.LogDocID);
                        }

                        // Work proceeds when the document is new or has never reached
                        // EntryAuthorized; the LogDocID check comes first, so documentVO is not
                        // read when it is null.
                        if (ProcessorData.LogDocID == 0 || !_logService.HasStatus(documentVO.DocumentId, LogDocumentStatusEnum.EntryAuthorized))
                        {
                            bool setStatusOutSource = false;
                            bool blockEmit = false;

                            // ValidateCNPJ can set two flags: setStatusOutSource adds a
                            // DFeOfOutSource status afterwards, and blockEmit only changes the
                            // message logged on rejection.
                            if (ValidateCNPJ(xDoc, ref setStatusOutSource, ref blockEmit))
                            {
                                _log.DebugFormat("Processando procCTe para o documento {0}", ProcessorData.DocumentKey);

                                var receiverName = string.Empty;
                                var receiverCNPJ = string.Empty;
                                double totalValue = 0;
                                double taxValue = 0;

                                var XDoc = System.Xml.Linq.XDocument.Parse(content);

                                // Receiver name and CNPJ come from infCte/dest; both stay empty
                                // when there is no dest element.
                                System.Xml.Linq.XElement receiverElement = XDoc.FindElement("infCte").FindChild("dest");
                                if (receiverElement != null)
                                {
                                    receiverName = receiverElement.FindChild("xNome").ValueOrNull();
                                    receiverCNPJ = receiverElement.FindChild("CNPJ").ValueOrNull();
                                }

                                var impInfo = XDoc.FindElement("imp")?.ToString() ?? string.Empty;

                                // Tax value is read only when imp contains vTotDFe, parsed with
                                // the invariant culture, so "150.25" becomes 150.25.
                                if (impInfo.IndexOf("<vTotDFe>") > -1)
                                {
                                    taxValue = Convert.ToDouble(XDoc.FindElement("imp").FindChild("vTotDFe").ValueOrDefault(), CultureInfo.InvariantCulture);
                                }

                                // Obtém CNPJ do tomador do CNPJ expedidor
                                string takerCNPJ = GetCNPJTomadorFromProcCTe(content);

                                // A blank receiver CNPJ is stored as null rather than as an empty
                                // string.
                                if (string.IsNullOrWhiteSpace(receiverCNPJ))
                                    receiverCNPJ = null;

                                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                                {
                                    // Central copies are named key, current ticks and a suffix:
                                    // _dfe-aut.xml normally, _dfe-man.xml for manual consults; a
                                    // new GUID serves as the temporary name.
                                    var xmlCopySuffix = $"_dfe-aut.xml";

                                    if (IsManualConsult)
                                        xmlCopySuffix = $"_dfe-man.xml";

                                    var fileName = $"{ProcessorData.DocumentKey}_{DateTime.Now.Ticks}{xmlCopySuffix}";
                                    var tmpFileName = Convert.ToString(Guid.NewGuid());

                                    InsertLogDocument(ProcessorData.DocumentKey, GetEmissionDate(xDoc), EntryCTeJob.id, null, receiverName, receiverCNPJ, totalValue, taxValue, "0", fileName, tmpFileName);
                                }
                                else
                                {
                                    InsertLogDocument(ProcessorData.DocumentKey, GetEmissionDate(xDoc), EntryCTeJob.id, null, receiverName, receiverCNPJ, totalValue, taxValue, null, null, null);
                                }
                                // Runs after InsertLogDocument and reads ProcessorData.LogDocID
                                // along with the receiver and taker CNPJs.
                                InsertTbEntryDocument(ProcessorData.LogDocID, receiverCNPJ, content, takerCNPJ);

                                HandleProcCTe(content);

                                if (setStatusOutSource)
                                    MessagesManager.InsertLogStatus(0, ProcessorData.LogDocID, LogDocumentStatusEnum.DFeOfOutSource);
                            }
                            else
                            {
                                // Rejected documents are saved to the invalid-file location under
                                // their chCTe key and the job name.
                                var key = xDoc.FindElement("chCTe").ValueOrDefault();
                                if (blockEmit)
                                    _log.DebugFormat("O procCTe para o documento {0} não será processado pois consta na lista de CNPJs bloqueados.", key);
                                else
                                    _log.DebugFormat("O procCTe para o documento {0} não será processado pois não consta na lista de CNPJs autorizados.", key);
                                SaveInvalidFile(content, key, EntryCTeJob.jobName);
                            }
                        }
                        else
                        {
                            // A document that is already authorized is skipped and not retried.
                            _log.Debug("O proc com chave CT-e " + ProcessorData.DocumentKey + " não será processado pois já está na base de dados.");
                            tryAgain = false;
                        }
                    }
                    else if (content.Contains("<procEventoCTe"))
                    {
                        // For events, the key is read from the event's chCTe and then its model
                        // code is checked.
                        ProcessorData.DocumentKey = xDoc.FindElement("chCTe").ValueOrDefault().RemoveDocumentKeyPrefix();
                        // Only keys whose model code reads "57" are processed; other events are
                        // dropped without a log entry.
                        if (HelperXml.GetModWithDocKey(ProcessorData.DocumentKey) == "57")
                        {
                            _log.DebugFormat("Processando documento retornado: {0}", ProcessorData.DocumentKey);

                            documentVO = _logService.FindLogDocumentByKey(EntryCTeJob.id, ProcessorData.DocumentKey);
                            // Unknown keys leave LogDocID at 0 before the event is handled.
                            ProcessorData.LogDocID = documentVO != null ? documentVO.DocumentId : 0;

                            _log.DebugFormat("Processando procEvento para o documento {0}", ProcessorData.DocumentKey);

                            HandleProcEventoCTe(xDoc, consult.CNPJ);
                        }
                    }
                    else
                    {
                        _log.Debug("O documento retornado não é nem cteProc nem procEventoCTe então não será processado.");
                    }

                    // Reached only when the body finished without an exception, so this attempt is
                    // final.
                    tryAgain = false;
                }
                catch (Exception ex)
                {
                    _log.DebugFormat("Erro durante o processamento do retorno da consulta: {0}. Detalhes: {1}", docZip.Value, ex);
                    retryCount++;
                    if (retryCount > 3)
                    {
                        if (DFeCacheManager.Instance.DFeInstance.InstanceConfigXml.DFeUseRecap)
                            UpdateReprocessNSU(docZip.NSU);
                        reprocessDocs.Add(docZip);
                    }
                    tryAgain = true;
                }

                _log.Debug($"Fim CT-e NSU {docZip.NSU} referente ao CNPJ: {consult.CNPJ} Tentar Novamente? {tryAgain}.");
            }
        }

        /// <summary>
        /// Returns false only when the job blocks duplicates and another job has already processed
        /// the key; any other case allows processing.
        /// </summary>
        private bool ValidateDocumentProcessOtherJobDuplicate(string documentKey)
        {
            _log.Debug("Validando se o Job permite documento já processado por outro Job.");

            if (EntryCTeJob.XMLConfig.BlockDocumentsDuplicate)
            {
                // The check uses ProcessorData.DocumentKey, which the caller sets to the same
                // value as documentKey just before calling.
                if (ProcessorData.LogDocumentService.ContainsDocumentsProcessOtherJob(ProcessorData.DocumentKey))
                {
                    _log.DebugFormat("O documento {0} foi bloqueado, pois o Job {1} não permite documento já processado por outro Job.", documentKey, EntryCTeJob.jobName);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Obtém CNPJ do expedidor, caso o CNPJ seja o tomador retorna o CNPJ, caso contrário busca o tomador
        /// </summary>
        /// <param name="xmlContent"></param>
        /// <returns></returns>
        private string GetCNPJTomadorFromProcCTe(string xmlContent)
        {
            // Any parse or lookup failure is swallowed and gives null, so a missing taker never
            // stops processing.
            try
            {
                var xDoc = System.Xml.Linq.XDocument.Parse(xmlContent.RemoveNamespaceFromXml());
                var version = xDoc.Root.Attribute("versao").Value;
                // Only cteProc roots whose versao matches one of the listed versions are read;
                // other versions return null.
                if (xmlContent.Contains("cteProc") && version.Contains("1.04", "2.00", "3.00", "4.00"))
                {
                    System.Xml.Linq.XElement infCTeNode = xDoc.FindElement("CTe").FindChild("infCte");
                    System.Xml.Linq.XElement tomaNode = null;

                    // Versions 3.00 and 4.00 name the taker group toma3, while older versions use
                    // toma03.
                    var toma = version.Equals("3.00") || version.Equals("4.00") ? "toma3" : "toma03";

                    if (infCTeNode.FindChild("ide").ContainsChild(toma))
                    {
                        // The taker code selects the party: 0 rem, 1 exped, 2 receb, 3 dest; for
                        // example toma=1 returns the exped CNPJ, and any other code leaves
                        // tomaNode null.
                        var tomadorService = Convert.ToInt32(infCTeNode.FindChild("ide").FindChild(toma).FindChild("toma").Value);
                        switch (tomadorService)
                        {
                            case 0:
                                tomaNode = infCTeNode.FindChild("rem");
                                break;

                            case 1:
                                tomaNode = infCTeNode.FindChild("exped");
                                break;

                            case 2:
                                tomaNode = infCTeNode.FindChild("receb");
                                break;

                            case 3:
                                tomaNode = infCTeNode.FindChild("dest");
                                break;
                        }
                    }
                    else
                    {
                        // Without toma3 or toma03, the taker is read from ide/toma4.
                        tomaNode = infCTeNode.FindChild("ide").FindChild("toma4");
                    }
                    // Returns null when the chosen party has no CNPJ child.
                    return tomaNode != null && tomaNode.ContainsChild("CNPJ") ? tomaNode.FindChild("CNPJ").Value : null;
                }
            }
            catch
            {
                // ignored
            }
            return null;
        }

        /// <summary>
        /// Blocked issuers are rejected first; each enabled filter after that returns true on a
        /// list match, and one enabled filter with no match makes the result false.
        /// </summary>
        private bool ValidateCNPJ(XDocument xml, ref bool setStatusOutSource, ref bool blockEmit)
        {
            // Stays true only when no filter is enabled, so a job with no CNPJ filters accepts
            // every document not blocked by issuer.
            var checkCTeTomador = true;

            if (EntryCTeJob.XMLConfig.BlockByEmitCNPJ)
            {
                string emitCNPJ = xml.FindElement("emit").FindChild("CNPJ").ValueOrDefault();
                // An issuer CNPJ in the block list wins over every later filter, and blockEmit
                // tells the caller why.
                if (ValidateExistCNPJ(emitCNPJ, EntryCTeJob.XMLConfig.CnpjBlockList))
                {
                    blockEmit = true;
                    return false;
                }
            }
            if (EntryCTeJob.XMLConfig.ValidateCnpjOutsource)
            {
                checkCTeTomador = false;

                // Any autXML entry whose CNPJ is in the job list accepts the document and marks it
                // as received from an outsource.
                var outsources = xml.FindElements("autXML");
                if (outsources != null || outsources.Any())
                {
                    foreach (var element in outsources)
                    {
                        var outsourceCNPJ = element.FindChild("CNPJ").ValueOrDefault();
                        if (ValidateExistCNPJ(outsourceCNPJ, EntryCTeJob.XMLConfig.CnpjList))
                        {
                            setStatusOutSource = true;
                            return true;
                        }
                    }
                }
            }

            if (EntryCTeJob.XMLConfig.FilterDocumentsByCnpj)
            {
                checkCTeTomador = false;
                // Accepts when the dest CNPJ matches the job list.
                var destCNPJ = xml.FindElement("dest").FindChild("CNPJ").ValueOrDefault();
                if (ValidateExistCNPJ(destCNPJ, EntryCTeJob.XMLConfig.CnpjList))
                    return true;
            }

            // Accepts when the taker's CNPJ matches the job list; the taker is found as in
            // GetCNPJTomadorFromProcCTe, but codes are compared as strings.
            if (EntryCTeJob.XMLConfig.ProcessOnlyIfCnpjIsTaker)
            {
                checkCTeTomador = false;

                var cteProc = xml.FindElement("cteProc").ValueOrDefault();
                if (string.IsNullOrEmpty(cteProc))
                    checkCTeTomador = false;

                string cnpjTake = null;
                var version = xml.FindElement("cteProc").FindAttribute("versao").ValueOrDefault();
                // versao on cteProc picks toma3 for 3.00 and 4.00 and toma03 otherwise.
                var toma = version.Equals("3.00") || version.Equals("4.00") ? "toma3" : "toma03";

                var takeAux = xml.FindElement(toma).ValueOrDefault();

                // A value in the toma3 or toma03 group means the taker code is present; otherwise
                // the taker CNPJ is read from toma4.
                if (!string.IsNullOrEmpty(takeAux))
                {
                    var take = xml.FindElement(toma).FindChild("toma").ValueOrDefault();
                    switch (take)
                    {
                        case "0":
                            cnpjTake = xml.FindElement("rem").FindChild("CNPJ").ValueOrDefault();
                            break;

                        case "1":
                            cnpjTake = xml.FindElement("exped").FindChild("CNPJ").ValueOrDefault();
                            break;

                        case "2":
                            cnpjTake = xml.FindElement("receb").FindChild("CNPJ").ValueOrDefault();
                            break;

                        case "3":
                            cnpjTake = xml.FindElement("dest").FindChild("CNPJ").ValueOrDefault();
                            break;
                    }

                    if (ValidateExistCNPJ(cnpjTake, EntryCTeJob.XMLConfig.CnpjList))
                        return true;
                }
                else
                {
                    var takeAux2 = xml.FindElement("toma4").ValueOrDefault();
                    if (string.IsNullOrEmpty(takeAux2))
                        checkCTeTomador = false;

                    cnpjTake = xml.FindElement("toma4").FindChild("CNPJ").ValueOrDefault();
                    if (ValidateExistCNPJ(cnpjTake, EntryCTeJob.XMLConfig.CnpjList))
                        return true;
                }
            }

            // The remaining filters check emit, rem, receb and exped in that order, and the first
            // match accepts.
            if (EntryCTeJob.XMLConfig.ValidateByEmitCNPJ)
            {
                checkCTeTomador = false;
                var emitCNPJ = xml.FindElement("emit").FindChild("CNPJ").ValueOrDefault();
                if (ValidateExistCNPJ(emitCNPJ, EntryCTeJob.XMLConfig.CnpjList))
                    return true;
            }

            if (EntryCTeJob.XMLConfig.ValidateRemCNPJ)
            {
                checkCTeTomador = false;
                var remCNPJ = xml.FindElement("rem").FindChild("CNPJ").ValueOrDefault();
                if (ValidateExistCNPJ(remCNPJ, EntryCTeJob.XMLConfig.CnpjList))
                    return true;
            }

            if (EntryCTeJob.XMLConfig.ValidateRecebCNPJ)
            {
                checkCTeTomador = false;
                var recebCNPJ = xml.FindElement("receb").FindChild("CNPJ").ValueOrDefault();
                if (ValidateExistCNPJ(recebCNPJ, EntryCTeJob.XMLConfig.CnpjList))
                    return true;
            }

            if (EntryCTeJob.XMLConfig.ValidateExpedCNPJ)
            {
                checkCTeTomador = false;
                var expedCNPJ = xml.FindElement("exped").FindChild("CNPJ").ValueOrDefault();
                if (ValidateExistCNPJ(expedCNPJ, EntryCTeJob.XMLConfig.CnpjList))
                    return true;
            }

            return checkCTeTomador;
        }

        /// <summary>
        /// Matches an exact list entry or any entry that begins the CNPJ, so a root entry
        /// "12345678" accepts "12345678000199"; a null or empty CNPJ never matches.
        /// </summary>
        private bool ValidateExistCNPJ(string cnpj, List<string> cnpList)
        {
            var returnValue = (!string.IsNullOrEmpty(cnpj) && (cnpList.Contains(cnpj) || cnpList.Any(x => cnpj.StartsWith(x))));
            return returnValue;
        }

        /// <summary>
        /// Manipula o evento (procEventoCTe) de CT-e.
        /// </summary>
        public bool HandleProcEventoCTe(XDocument xDoc, string cnpj)
        {
            // The event type comes from the tpEvento code and is passed with CT-e tag names,
            // processor kinds and both the connection id and the cold connection id to the shared
            // event handler.
            var eventType = JalvaTec.eForms.Services.Business.Events.EventsHelper.GetCTeEventTypeByTpEventoCode(xDoc.FindElement("tpEvento").ValueOrDefault());
            return HandleProcEvento(xDoc, xDoc.ToString(), cnpj, "CTe", "eventoCTe", eventType, EntryCTeJob, ProcessorEnum.EntryProcEventoCTe,
                CteConnection.id, EntryCTeJob.XMLConfig.CTeColdConnectionID, ProcessorEnum.EntryCTeIntegrationEvent);
        }

        /// <summary>
        /// Registers an authorized procCTe: creates the registry and CT-e processes, queues cold
        /// and ERP work, runs the queued DAO calls, then writes statuses and analytics.
        /// </summary>
        private void HandleProcCTe(string xmlItem)
        {
            // Captured at the start so the analytics entry date matches when processing began.
            DateTime dataHora = DateTime.Now;

            // Collects DAO invocations, including the transfer-document messages below and the
            // statistics item, which are run together by one InvokeDAOMethods call.
            List<DAOMethodInvocationItem> ProcessItems = new List<DAOMethodInvocationItem>();
            var xDoc = System.Xml.Linq.XDocument.Parse(xmlItem.RemoveNamespaceFromXml());
            var docKey = xDoc.FindElement("protCTe").FindChild("chCTe").ValueOrDefault().RemoveDocumentKeyPrefix();
            var fileName = $"CTe{docKey}_procCTe.xml";

            NewProcessVO processProcVO = CreateRegistryProcess(ProcessorEnum.Registry, EntryCTeJob.id, ProcessorData.LogDocID, xmlItem, fileName);

            // The CT-e process is created as already processed; its ProcessDataID is copied to
            // ProcessorData before the helpers that follow.
            NewProcessVO processNFe = CreateSpecificProcess(ProcessorEnum.EntryProcCTe, processProcVO, CteConnection.id, NewProcessStatus.Processed, 0);

            var dontInsertColdTransferDocuments = false;
            var dontIntegrateTransferDocuments = false;

            ProcessorData.ProcessDataID = processNFe.ProcessDataID;

            // The transfer-document check runs only when a flag asks for it, separately for the
            // cold and the ERP decision.
            if (EntryCTeJob.XMLConfig.DontInsertColdTransferDocuments)
                dontInsertColdTransferDocuments = VerifyTransferDocument(xDoc);

            // Cold sending is queued only when a cold connection id above 0 is configured and the
            // document was not excluded as a transfer document.
            if (!dontInsertColdTransferDocuments && EntryCTeJob.XMLConfig.CTeColdConnectionID > 0)
                CreateSpecificProcess(ProcessorEnum.EntryColdNFeCteAuthSend, processProcVO, EntryCTeJob.XMLConfig.CTeColdConnectionID, NewProcessStatus.NotProcessed, 0);

            if (dontInsertColdTransferDocuments)
            {
                // Excluded transfer documents are allowed to be deleted and get a status
                // explaining why they were not sent to cold storage.
                ProcessorData.LogDocumentService.SetAllowDelete(ProcessorData.LogDocID, true);
                MessagesManager.AddLogMessageAndStatus(ProcessorData.ProcessID, ProcessorData.LogDocID, LogDocumentStatusEnum.TransferDocumentDontInsertInCold, Messages.TransferDocumentDontInsertInCold, StatusMessages.Sucesso, ProcessItems);
            }

            if (EntryCTeJob.XMLConfig.DontIntegrateTransferDocuments)
                dontIntegrateTransferDocuments = VerifyTransferDocument(xDoc);

            // ERP integration is queued only outside the central ambient and when the document was
            // not excluded as a transfer document.
            if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient && !dontIntegrateTransferDocuments)
                CreateSpecificProcess(ProcessorEnum.EntryERPIntegrationProc, processProcVO, CteConnection.id, NewProcessStatus.NotProcessed);

            if (dontIntegrateTransferDocuments)
                MessagesManager.AddLogMessageAndStatus(ProcessorData.ProcessID, ProcessorData.LogDocID, LogDocumentStatusEnum.TransferDocumentDontIntegrate, Messages.TransferDocumentDontIntegrate, StatusMessages.Sucesso, ProcessItems);

            ChangePendingProcess();

            var statisticsItemVO = new Statistics.StatisticsItemVO(xmlItem, docKey, Statistics.StatisticsStatus.Authorized, false, Statistics.StatisticsDocumentType.Entrada, EntryCTeJob, CteConnection.ambientType);

            ProcessItems.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateStatisticsItem, statisticsItemVO));

            ProcessorData.ProcessService.InvokeDAOMethods(ProcessItems);

            ProcessorHelper.ADeAuditorProces(EntryCTeJob, ProcessorData.ProcessService, ProcessorData.LogDocID, ProcessorData.ProcessDataID);

            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                //Registrar nos logs que foi confirmado
                MessagesManager.InsertLogMessage(processNFe.ProcessID, processNFe.LogDocId, Messages.UpdateKindJobManual, StatusMessages.Informativo);
                MessagesManager.InsertLogStatus(processNFe.ProcessID, processNFe.LogDocId, LogDocumentStatusEnum.EntryProcessing);
                MessagesManager.InsertLogStatus(processNFe.ProcessID, processNFe.LogDocId, LogDocumentStatusEnum.EntryConfirmationOK);
                MessagesManager.InsertLogStatus(processNFe.ProcessID, processNFe.LogDocId, LogDocumentStatusEnum.EntryConfirmated);
                MessagesManager.InsertLogMessage(processNFe.ProcessID, processNFe.LogDocId, Messages.DocumentConfirmated, StatusMessages.Sucesso);

                // In the central ambient, the processing and confirmation statuses are written
                // first, then the final status chosen from the infProt cStat.
                var cStat = xDoc.FindElement("infProt").FindChild("cStat").ValueOrDefault();
                if (cStat == cStats.AuthorizedOutOfDate.GetHashCode().ToString())
                {
                    MessagesManager.InsertLogStatus(processNFe.ProcessID, processNFe.LogDocId, LogDocumentStatusEnum.EntryAuthorizedOutOfDate);
                    MessagesManager.InsertLogMessage(processNFe.ProcessID, processNFe.LogDocId, Messages.NewDocumentLogOK, StatusMessages.Sucesso);

                }
                else if (cStat.IsIn(new[] { cStats.Forbidden.GetHashCode().ToString(), cStats.ForbiddenEmitIrregularity.GetHashCode().ToString(), cStats.ForbiddenDestIrregularity.GetHashCode().ToString(), cStats.ForbiddenDestUfDisabled.GetHashCode().ToString() }))
                {
                    MessagesManager.InsertLogStatus(processNFe.ProcessID, processNFe.LogDocId, LogDocumentStatusEnum.Forbidden);
                    MessagesManager.InsertLogMessage(processNFe.ProcessID, processNFe.LogDocId, Messages.DFeWithProblemsReceived, StatusMessages.Sucesso);
                }
                else if (cStat == cStats.Canceled.GetHashCode().ToString())
                {
                    MessagesManager.InsertLogStatus(processNFe.ProcessID, processNFe.LogDocId, LogDocumentStatusEnum.EntryCancelled);
                    MessagesManager.InsertLogMessage(processNFe.ProcessID, processNFe.LogDocId, Messages.NewDocumentCancelLogOK, StatusMessages.Sucesso);
                }
                else if (cStat == cStats.CanceletOutOfDate.GetHashCode().ToString())
                {
                    MessagesManager.InsertLogStatus(processNFe.ProcessID, processNFe.LogDocId, LogDocumentStatusEnum.EntryCancelledOutOfDate);
                    MessagesManager.InsertLogMessage(processNFe.ProcessID, processNFe.LogDocId, Messages.NewDocumentCancelLogOK, StatusMessages.Sucesso);
                }
                else
                {
                    MessagesManager.InsertLogStatus(processNFe.ProcessID, processNFe.LogDocId, LogDocumentStatusEnum.EntryAuthorized);
                    MessagesManager.InsertLogMessage(processNFe.ProcessID, processNFe.LogDocId, Messages.NewDocumentLogOK, StatusMessages.Sucesso);
                }

            }
            else
            {
                // Outside the central ambient, the only status written is EntryAuthorized with its
                // message.
                MessagesManager.InsertLogMessageAndStatus(processNFe.ProcessID, processNFe.LogDocId, LogDocumentStatusEnum.EntryAuthorized, Messages.NewDocumentLogOK, StatusMessages.Sucesso);
            }

            // With data analysis enabled, a reception record is inserted and then updated with the
            // full procCTe text.
            if (EntryCTeJob.XMLConfig.TORRELIOSpaceDataAnalysis)
            {
                var ctxReception = new CTeReceptionContext()
                {
                    Job = EntryCTeJob,
                    DocumentKey = docKey,
                    ProcCTe = xmlItem,
                    EntryDate = dataHora,
                    DocumentType = DocumentTypeEnum.Documento,
                    Origin = OriginEnum.DFe
                };

                PowerBIManager.InsertCTeReception(ctxReception);
                PowerBIManager.UpdateProcCTeReception(docKey, xmlItem);
            }
        }

        #region Integration

        /// <summary>
        /// Passes the content to the ERP manager with the job's integration and file integration
        /// settings and its id.
        /// </summary>
        protected override void GenerateIntegration(string content, ERPSituationNote erpSituation)
        {
            EntryDocumentsERPManager.Integrate(content, erpSituation, EntryCTeJob.Integration, EntryCTeJob.FileIntegration, EntryCTeJob.id);
        }

        #endregion

        /// <summary>
        /// Enumera todos os eventos que devem ser consultados quando a manifestação automática estiver habilitada
        /// </summary>
        /// <returns></returns>
        private EventEnum[] GetSuportedEvents()
        {
            // Six events are always listed; the central ambient adds seven more, for thirteen in
            // all.
            var enumeradorDeEventos = new List<EventEnum>() { EventEnum.CTeCCe, EventEnum.CTeCanc, EventEnum.CTeEPEC, EventEnum.CTeMultimodal, EventEnum.CTeServiceDeliveryInDisagreement, EventEnum.CTeCancelServiceDeliveryInDisagreement };

            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                enumeradorDeEventos.Add(EventEnum.CTeInsuccess);
                enumeradorDeEventos.Add(EventEnum.CTeCancelInsuccess);
                enumeradorDeEventos.Add(EventEnum.CTeDeliveryReceipt);
                enumeradorDeEventos.Add(EventEnum.CTeCancDeliveryReceipt);
                enumeradorDeEventos.Add(EventEnum.CTeAuthorizedMDFe);
                enumeradorDeEventos.Add(EventEnum.CTeCanceledMDFe);
                enumeradorDeEventos.Add(EventEnum.CTePaymentLink);
            }

            return enumeradorDeEventos.ToArray();
        }

        protected override bool IsLicenseValid(string cnpj)
        {
            // The license is checked only when the ambient kind is 1; any other ambient accepts
            // every CNPJ.
            return GetAmbientKind() == 1 ? License.SupportComponent.Manager.LicenseManager.Instance.ValidateCnpj(cnpj, License.VO.Enum.ProductCode.CTe, DateTime.Now) == License.VO.Enum.CnpjStatusEnum.ValidCNPJ.GetHashCode() : true;
        }

        public override string Name
        {
            get
            {
                // Fixed identifier for this processor kind.
                return "EntryCTeDFeConsult";
            }
        }

        /// <summary>
        /// Consultation by access key is not implemented for CT-e, so calling this throws.
        /// </summary>
        protected override RetDistDFeVO DoManualConsultByDockey(string sendXml)
        {
            throw new NotImplementedException("Implementação não disponível para CTe");
        }

        /// <summary>
        /// No access-key lookup against the DFe service exists for CT-e, so calling this throws.
        /// </summary>
        protected override RetDistDFeVO GetDFeDocumentsFromDFeServiceByDockey()
        {
            throw new NotImplementedException("Implementação não disponível para CTe");
        }

        /// <summary>
        /// Request limiting is not implemented for CT-e, so calling this throws.
        /// </summary>
        protected override void LimitRequest(string sendXml)
        {
            throw new NotImplementedException("Implementação não disponível para CTe");
        }
    }
}
