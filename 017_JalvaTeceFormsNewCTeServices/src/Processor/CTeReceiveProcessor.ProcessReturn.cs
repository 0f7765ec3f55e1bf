/*
 * Handles the authorization return for one sent CT-e batch. Each protCTe in the return is matched
 * to the CTe element in the sent batch XML and to its processor by document key, then classified
 * by status code as authorized, denied or rejected. Most database writes are queued on a
 * transaction-methods manager and committed together near the end, while calls made directly
 * through _databaseFacade run at once. Authorized and denied documents also add repository files,
 * statistics, integration processes and forms or cold processes collected in processPairs. The
 * files are written and the processes enqueued only after the commit, and only when at least one
 * return matched a processor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Threading;
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Cold;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Forms;
using JalvaTec.eForms.New.Core.Business.DTO.Send.Processor;
using JalvaTec.eForms.New.Core.Business.Impl.Manager;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.FSDA;
using JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract;
using JalvaTec.eForms.New.Core.Business.Impl.Util;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.HostDependency;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.TORRELIOLinkComponent;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Monitor;
using JalvaTec.eForms.New.Core.Business.Model.VO.Print;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Business.Model.VO.Statistics;
using StatusMessages = JalvaTec.eForms.New.Core.Business.Model.Enum.StatusMessages;
using MessageType = JalvaTec.eForms.New.Core.Business.Model.Enum.MessageType;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Transaction;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Util;
using log4net;
using JalvaTec.eForms.New.CTeServices.Manager.WSManager;
using JalvaTec.eForms.New.CTeServices.Monitor.Model;
using JalvaTec.eForms.New.CTeServices.Monitor.Processor;
using JalvaTec.eForms.Remoting;
using JalvaTec.eForms.VO.Monitor;
using JalvaTec.eForms.New.CTeServices.Monitor;
using WSCTeManager = JalvaTec.eForms.New.CTeServices.Manager.WSManager.WSCTeManager;

namespace JalvaTec.eForms.New.CTeServices.Processor
{
    public partial class CTeReceiveProcessor : AbstractReceiveProcessor
    {
        #region Methods
        /// <summary>
        /// strRec is the return XML and dicProcessors maps each document key to its processor.
        /// docKeyList holds the keys sent in the batch. IsFakeReturn exempts status 999 from the
        /// duplicate lookup. The loop below can set it to true, and it then stays true for every
        /// later protCTe of the same call.
        /// </summary>
        public override void ProcessReturn(string strRec, IDictionary<String, IProcessor> dicProcessors, List<string> docKeyList, string batchId, bool IsFakeReturn)
        {
            // Lambdas passed to services.AddMethod are only collected here; they run when
            // InvokeTransactionMethods is called after the loop, so a failure before that point
            // leaves every queued write undone.
            ITransactionMethodsManager services = (ITransactionMethodsManager)SpringContextManager.Instance.GetObjectFromContext("Receive", "TransactionMethodsManager");
            // Pairs each forms or cold processor DTO with the ProcessVO built for it; assigning an
            // existing DTO key replaces its entry, and the pairs are enqueued only after the
            // commit.
            IDictionary<ProcessorDTO, ProcessVO> processPairs = new Dictionary<ProcessorDTO, ProcessVO>();
            // Keys of returns that found a processor; ProcessDocumentsWithoutReturn receives it
            // together with docKeyList after the loop.
            List<String> cteProcessed = new List<string>();

            // Uses the batch XML held by the batch processor and reloads it by batch id only when
            // that is null or empty; long.Parse throws if batchId is not numeric.
            string fileXml = ((EletronicSendProcessorDTO)_cteProcessor).eLotXml;
            // Counts returns matched to a processor; when it is still zero after the loop, no
            // files are written and nothing is enqueued.
            int counter = 0;
            if (String.IsNullOrEmpty(fileXml))
                fileXml = _xmlHelperCTe.GetBatchXml(long.Parse(batchId), BatchStatusEnum.Sent, _cteProcessor.TorrelioJob);


            _xmlHelperCTe.FillXmlDocuments(dicProcessors.Values.ToList());

            // Both documents are parsed up front, so malformed return or batch XML throws before
            // any document is handled or any write is queued.
            XDocument xmlDocRec = XDocument.Parse(strRec);
            XDocument xmlDocEnv = XDocument.Parse(fileXml);
            // ToList reads all protCTe elements once, so the loop below works on a fixed list.
            IEnumerable<XElement> protList = xmlDocRec.FindElements("protCTe").ToList();

            _log.DebugFormat("Varrendo as {0} notas do lote: {1}", docKeyList.Count, batchId);

            foreach (XElement protCTe in protList)
            {
                XElement xInfProt = protCTe.FindChild("infProt");
                string chaveCte = xInfProt.FindChild("chCTe").ValueOrDefault();
                // Sent CTe elements carry the key with a "CTe" prefix in infCte/@Id, so key K
                // becomes "CTeK"; the same prefixed form names the repository files below.
                string chAutorizacao = "CTe" + chaveCte;
                // int.Parse throws when cStat is not an integer, which ends the method before
                // anything queued on services is committed.
                int cStat = int.Parse(xInfProt.FindChild("cStat").ValueOrDefault());
                // A status of 100 with a blank nProt is treated as a missing protocol; cStat is
                // changed to 999 a few lines below.
                bool isTimeout = string.IsNullOrWhiteSpace(xInfProt.FindChild("nProt").ValueOrDefault()) && cStat == 100;
                // nProt stays 0 when the protocol text is blank or does not parse as a long.
                string strNProt = xInfProt.FindChild("nProt").ValueOrDefault().RemoveDocumentKeyPrefix();
                long nProt = 0;
                if (!string.IsNullOrWhiteSpace(strNProt))
                    long.TryParse(strNProt, out nProt);
                // A denial code without a protocol number is checked again by consulting the
                // document; for example cStat 301 with empty nProt sets the flag, while 301 with a
                // numeric nProt does not.
                bool fakeReturn = nProt == 0 && cStat.IsEqualsAny(110, 301, 302, 303, 304, 305, 306);
                string statMessage = xInfProt.FindChild("xMotivo").ValueOrDefault();
                // spDescription is built from the returned cStat before the missing-protocol
                // override below, so it still reflects the code the return carried.
                string spDescription = _xmlHelperCTe.GetDynamicMessage(cStat, statMessage);
                if (isTimeout)
                {
                    statMessage = "Protocolo não retornado pela SEFAZ";
                    cStat = 999;
                }

                _log.DebugFormat("Documento: {0} - lote: {1} - Motivo: {2}", chaveCte, batchId, statMessage);
                LogSefazMessageToDocument(protCTe.Document, chaveCte);

                string cteXml = string.Empty;

                string uf = string.Empty;
                // Linear search of the sent batch; the first CTe whose Id equals either the
                // prefixed or the bare key wins. When none matches, cteXml and uf stay empty.
                foreach (XElement cte in xmlDocEnv.FindElements("CTe"))
                {
                    string chAutorizacaoEnv = cte.FindChild("infCte").Attributes("Id").FirstOrDefault().Value;
                    if (chAutorizacaoEnv.Equals(chAutorizacao) || chAutorizacaoEnv.Equals(chaveCte))
                    {
                        cteXml = cte.ToString();
                        // uf is the matched CTe element with namespaces removed; the later
                        // FindElement lookups for tpCTe, infCteAnu and infCteSub read this copy.
                        uf = _xmlHelperCTe.RemoveNamespaceFromXml(cte.ToString());
                        break;
                    }
                }
                IProcessor recProcessor = null;
                // Only returns whose key is in dicProcessors are handled. Any other return is
                // logged along with every processor key, and the loop moves on without counting it
                // or adding it to cteProcessed.
                if (dicProcessors.ContainsKey(chaveCte))
                {
                    recProcessor = dicProcessors[chaveCte];
                    cteProcessed.Add(chaveCte);
                }
                else
                {
                    _log.DebugFormat("Documento: {0} - lote: {1} - não consta na lista de processos.", chAutorizacao, batchId);
                    _log.DebugFormat("A lista de processos possui as seguintes chaves:");
                    foreach(string chave in dicProcessors.Keys)
                    {
                        _log.DebugFormat(chave);
                    }
                    continue;
                }
                counter++;
                // Stores the bare key from the return on the processor data. Later file names and
                // statistics read DocumentKey from here.
                recProcessor.ProcessorData.DocumentKey = chaveCte;
                // tpCTe comes from the matched CTe; if no CTe matched, uf is empty and
                // XDocument.Parse throws here. The int cast to CTeTypeEnum does not check the
                // range.
                CTeTypeEnum cteType = (CTeTypeEnum)int.Parse(XDocument.Parse(uf).FindElement("tpCTe").ValueOrDefault());

                // Loaded once, before this iteration changes any status. The EPEC and duplicate
                // paths use the list to remove statuses, the duplicate path checks it for
                // Authorized, and the print checks use it. Statuses queued later in the iteration
                // are not in it.
                List<LogDocumentStatusEnum> logDocStatusList = _databaseFacade.
                     InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.FindAllLogDocumentStatusEnumHQL(recProcessor.ProcessorData.LogDocID));

                // The returned infProt is the default protocol XML; the consult below and the
                // duplicate resolution can replace it.
                string protCTeXml = xInfProt.ToString();
                // For a denial without protocol, a waiting message is written now (not queued) and
                // the document is consulted. If the consult still shows a denial code without
                // protocol, cStat becomes 42. Otherwise its cStat and xMotivo are adopted. If the
                // consult returns nothing, cStat becomes 999.
                if (fakeReturn)
                {
                    _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.Create(recProcessor.ProcessorData.ProcessID, recProcessor.ProcessorData.LogDocID,
                        MessageKindEnum.CTe, StatusMessages.Aguardando, cStat, $"5-envOk - {spDescription}", MessageType.Geral));

                    _log.DebugFormat("Documento Denegado com protocolo não retornado pela SEFAZ, consultando status do documento {0}", chaveCte);
                    string statusXml = ConsultDocument(chaveCte, recProcessor);

                    if (!string.IsNullOrWhiteSpace(statusXml))
                    {
                        XDocument docStatus = XDocument.Parse(statusXml);
                        long nProtDoc = 0;
                        int cStatDoc = 0;

                        // The null-conditional yields null for a missing element, and TryParse
                        // then leaves nProtDoc and cStatDoc at 0.
                        long.TryParse(docStatus.FindElement("nProt")?.ValueOrDefault(), out nProtDoc);
                        int.TryParse(docStatus.FindElement("cStat")?.ValueOrDefault(), out cStatDoc);

                        // Example: a consult answering cStat 110 with no nProt gives cStat 42,
                        // which then takes the rejected branch. A consult answering 100 with a
                        // protocol gives cStat 100 and the authorized branch, with the consult XML
                        // as protocol.
                        if ((nProtDoc == 0) && cStatDoc.IsEqualsAny(110, 301, 302, 303, 304, 305, 306))
                        {
                            cStat = 42;
                            spDescription = "Documento Denegado com protocolo não retornado pela SEFAZ";
                        }
                        else
                        {
                            cStat = cStatDoc;
                            spDescription = _xmlHelperCTe.GetDynamicMessage(cStat, docStatus.FindElement("xMotivo").ValueOrDefault() );
                        }
                        // The consult response replaces the infProt XML as the protocol stored and
                        // written for this document.
                        protCTeXml = statusXml;
                    }
                    else
                    {
                        cStat = 999;
                        spDescription = "Rejeição: Erro não catalogado";
                        // Setting IsFakeReturn keeps this 999 out of the duplicate lookup below.
                        // Because it is the parameter, the same applies to every later document of
                        // the call.
                        IsFakeReturn = true;
                    }
                }

                //Verificando se o documento foi emitido em EPEC (tpEmis = 4)
                string modCte = chaveCte.RemoveDocumentKeyPrefix().Substring(34, 1);

                // The character at index 34 of the bare key is the emission type per the comment
                // above, so a key whose 35th character is 4 with cStat 697 enters here. Substring
                // throws when the bare key is shorter than 35 characters.
                if (modCte.Equals("4") && cStat.Equals(697))
                {
                    // The EPEC rejection check below queries the database directly rather than
                    // through _databaseFacade.
                    ProcessorDTO processorDTO = (ProcessorDTO)recProcessor.ProcessorData;
                    /*efetua tratamento específico para quando a nota foi rejeitada no EPEC*/
                    int rejectedCount = _servicesPool.LogDocumentStatusService.GetRejectedStatusCount(processorDTO.LogDocID, 697);

                    //somente altera a data de emissão se o EPEC ainda não foi rejeitado.
                    if (rejectedCount == 0)
                    {

                        // The job supplies the certificate for the consult and for signing, and
                        // its connector remoting port for the reprocess request.
                        TorrelioCteJobVO _job = processorDTO.TorrelioJob as TorrelioCteJobVO;
                        _log.DebugFormat("Alterando a data de emissão do documento {0} com base na data de recebimento do EPEC.", processorDTO.DocumentKey);

                        /* 1) INICIO a consulta dos documentos */
                            string xmlConsulta = string.Empty;

                            // A synchronous consult client built for this connection and
                            // certificate. The response must carry dhRegEvento, which becomes the
                            // new emission date.
                            object wsConsult = WSCTeManager.GetWsConsultaSynchronous(_cteConnection, _job.CertficateName);
                            // This consult uses the key of processorDTO, the local from the
                            // current processor.
                            xmlConsulta = WSCTeManager.ReturnConsultAndGenerateCTe(wsConsult, processorDTO.DocumentKey.RemoveDocumentKeyPrefix(), _cteConnection);

                            _log.DebugFormat("Retorno da consulta para alteração de data de emissão para o documento: {0}, XML: {1}", processorDTO.DocumentKey, xmlConsulta);

                            // The old dhEmi is serialized and stripped of namespaces, then
                            // replaced as literal text in eXml. For example "<dhEmi>A</dhEmi>"
                            // becomes "<dhEmi>B</dhEmi>", where B is the dhRegEvento text. If eXml
                            // serializes that element differently, Replace changes nothing.
                            string identEnv_oldDate = _xmlHelperCTe.RemoveNamespaceFromXml(XDocument.Parse(processorDTO.eXml).FindElement("dhEmi").ToString());
                            string identEnv_newDate = string.Format("<dhEmi>{0}</dhEmi>",XDocument.Parse(xmlConsulta).FindElement("dhRegEvento").ValueOrDefault());
                            processorDTO.eXml = processorDTO.eXml.Replace(identEnv_oldDate, identEnv_newDate);

                            // Tags are added before signing so the new signature covers them and
                            // the changed dhEmi. Signing last is required because any edit after
                            // signing would no longer match the signature.
                            processorDTO.eXml = _technicalManagerHelperCTe.AddTechnicalManagerTags(processorDTO.eXml, TorrelioJobTypeEnum.CTe, (int)_cteConnection.Uf, _log);
                            processorDTO.eXml = _xmlHelperCTe.SignXML(processorDTO.eXml, _job.CertficateName, SettingsOutputConnectionStatusManager.Instance.IsOnline(_job.CertficateName, _cteConnection.Id), _xmlHelperCTe.SignCTe);



                            // The stored DocumentLegacy is updated now, not queued, so the record
                            // already holds the re-signed XML when the reprocess request goes out.
                            ProcessDataVO currentProcessData = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessDataService.GetByIdHQL(processorDTO.ProcessDataID));
                            currentProcessData.DocumentLegacy = processorDTO.eXml;
                            _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessDataService.Update(currentProcessData));

                            // Every status loaded at the start of the iteration is removed and the
                            // document is set to Finalized. Both writes happen now, ahead of the
                            // reprocess request.
                            _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.RemoveByLogDocIdAndStatusHQL(processorDTO.LogDocID, logDocStatusList.ToArray()));
                            _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.SetDocumentStatus(processorDTO.LogDocID, LogDocumentPendingStatusEnum.Finalized));

                            // The previous statistic of the document gives way to the one its reprocess records
                            // (StatisticsService.InsertOrUpdateStatisticsItem replaces it by key).

                            _log.DebugFormat("Solicitando reprocessamento para o documento {0} com a data de emissão alterada.", processorDTO.DocumentKey);
                        // Activator.GetObject only builds a .NET Remoting proxy for the local
                        // connector; the TCP call happens on Reprocess.
                        IRemoting remotingServer = (IRemoting)Activator.GetObject(typeof(IRemoting), "tcp://localhost:" + _job.Executor.ConnectorInstance.RemotingPort.ToString() + "/RemotingImpl");

                        // The continue skips the rest of the iteration, including the
                        // auto-reprocess check and the queued Finalized status. When the EPEC was
                        // already rejected, this block is skipped and cStat 697 later falls into
                        // the rejected branch.
                        remotingServer.Reprocess(processorDTO.LogDocID, ReprocessEmissionType.EPEC);
                        continue;
                    }
                }

                // A duplicate (204), or a 999 not marked as fake, is resolved only when the
                // document has no Authorized status yet. Otherwise cStat is left as it is.
                if (cStat == 204 || (!IsFakeReturn && cStat == 999))
                {
                    // duplicidade de nota
                    if (!logDocStatusList.Contains(LogDocumentStatusEnum.Authorized))
                    {
                        string autXml;
                        if (cStat == 204)
                        {
                            // For 204 the existing statuses are cleared and the document returns
                            // to ReceivePending; both writes are queued and run in the final
                            // transaction.
                            services.AddMethod(() => _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.RemoveByLogDocIdAndStatusHQL(recProcessor.ProcessorData.LogDocID, logDocStatusList.ToArray())));
                            services.AddMethod(() => _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.SetDocumentStatus(recProcessor.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.ReceivePending)));
                        }

                        // IndexOf must be greater than 0, so the authorized tag has to appear
                        // after the first character of the consult response. The send process
                        // whose signed DigestValue equals the response's digVal is taken as the
                        // authorized one.
                        autXml = ConsultDocument(chaveCte, recProcessor);
                        if (!String.IsNullOrEmpty(autXml) && autXml.IndexOf("<cStat>100</cStat>") > 0)
                        {
                            List<ProcessVO> cteProcesses = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.GetProcessListHQL(recProcessor.ProcessorData.LogDocID, ProcessorEnum.CTeSend));
                            ProcessVO protProcess = null;
                            XDocument xDocRetAut = XDocument.Parse(autXml);
                            string strDigval = xDocRetAut.FindElement("digVal").ValueOrDefault();

                            // ProcessData is loaded for each CTeSend process of the log document,
                            // one query per process, and the loop stops at the first matching
                            // digest.
                            foreach (ProcessVO sendProcess in cteProcesses)
                            {
                                sendProcess.ProcessData = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessDataService.GetByIdHQL(sendProcess.ProcessDataId));
                                XDocument xDoc = XDocument.Parse(_xmlHelperCTe.RemoveNamespaceFromXml(sendProcess.ProcessData.DocumentLegacy));
                                string digestValue = xDoc.FindElement("DigestValue").ValueOrDefault();
                                if (digestValue == strDigval)
                                {
                                    // A digest match turns this return into an authorization:
                                    // cStat 100, a protocol reformatted from the consult, and the
                                    // XML of the matched send process.
                                    cStat = 100;
                                    spDescription = null;
                                    protCTeXml = _xmlHelperCTe.GetRetReceptionPatternCTe(autXml);
                                    protProcess = sendProcess;
                                    cteXml = sendProcess.ProcessData.DocumentLegacy;
                                    uf = _xmlHelperCTe.RemoveNamespaceFromXml(sendProcess.ProcessData.DocumentLegacy);
                                    // The processor is rebound to the matched send process, so the
                                    // process, process-data and registry writes in the authorized
                                    // branch target that process.
                                    recProcessor.ProcessorData.ProcessID = protProcess.Id;
                                    recProcessor.ProcessorData.ProcessDataID = protProcess.ProcessDataId;
                                    recProcessor.ProcessorData.RegistryProcessID = protProcess.RegistryProcessId;

                                    //Atualiza o XML de envio do documento
                                    recProcessor.ProcessorData.eXml = sendProcess.ProcessData.DocumentLegacy;
                                    break;
                                }
                            }
                            // Without a digest match, cStat keeps its value, so a 204 ends in the
                            // rejected branch as ReturnPendency and a 999 as Rejected.
                            if (protProcess == null)
                            {
                                _log.DebugFormat("Rejeição: {0}", MessageFactory.Geral.GetMessage(Messages.ErroNaoEncontradoDocumentoCTeReferenteAutorizacao.GetHashCode()));
                            }
                        }
                        else if (!String.IsNullOrEmpty(autXml))
                        {
                            // The consult answered without an authorization; the document is
                            // marked Duplicated in the final transaction.
                            services.AddMethod(() => _servicesPool.LogDocumentStatusService.Create(recProcessor.ProcessorData.ProcessID, recProcessor.ProcessorData.LogDocID, cStat, LogDocumentStatusEnum.Duplicated));
                        }
                        else if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        {
                            services.AddMethod(() => _servicesPool.LogDocumentStatusService.Create(recProcessor.ProcessorData.ProcessID, recProcessor.ProcessorData.LogDocID, cStat, LogDocumentStatusEnum.Duplicated));
                        }
                        else
                        {
                            services.AddMethod(() => _servicesPool.LogDocumentStatusService.Create(recProcessor.ProcessorData.ProcessID, recProcessor.ProcessorData.LogDocID, cStat, LogDocumentStatusEnum.Duplicated));
                        }
                        System.Threading.Thread.Sleep(10);
                    }
                }
                // Reached for a returned 100, a duplicate resolved by digest, or a denial whose
                // consult showed authorization.
                if (cStat.Equals(100))
                {
                    // documento autorizado
                    _log.DebugFormat("Documento: {0} - lote: {1} - AUTORIZADO", chaveCte, batchId);
                    ProcessVO process = new ProcessVO { Id = recProcessor.ProcessorData.ProcessID, ProcessData = new ProcessDataVO { Id = recProcessor.ProcessorData.ProcessDataID, ProcessFileName = string.IsNullOrWhiteSpace(recProcessor.ProcessorData.InputFileName) ? _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessDataService.GetInputFileName(recProcessor.ProcessorData.ProcessDataID)) : recProcessor.ProcessorData.InputFileName } };
                    recProcessor.ProcessorData.InputFileName = process.ProcessData.ProcessFileName;
                    process.Job = recProcessor.ProcessorData.TorrelioJob;
                    process.LogDocId = recProcessor.ProcessorData.LogDocID;
                    // The loaded log document travels on process to the print-blocker and B2B
                    // helpers below.
                    process.LogDocument = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.GetByIdHQL(recProcessor.ProcessorData.LogDocID));

                    // Repository files are named from the prefixed key, for example "CTeK-cte.xml"
                    // and "CTeK-aut.xml". WriteFiles runs only after the commit.
                    string fileNameToJob = chAutorizacao + "-cte.xml";
                    // cteXml is the CTe element from the sent batch, or the send process's XML
                    // when a duplicate was resolved by digest.
                    _repository.AddFile(cteXml, fileNameToJob, _cteProcessor.TorrelioJob.Id, recProcessor.ProcessorData.DocumentKey, recProcessor.ProcessorData.LogDocID);

                    fileNameToJob = chAutorizacao + "-aut.xml";
                    recProcessor.ProcessorData.eAutXml = protCTeXml;
                    process.ProcessData.RetXml = recProcessor.ProcessorData.eAutXml;
                    process.ProcessStatus = ProcessStatusEnum.Processed;
                    // UpdateById receives a single property, so only ProcessStatus is written for
                    // the process and only CompressedRetXml for its data.
                    services.AddMethod(() => _servicesPool.ProcessService.UpdateById(process, process.GetPropertyInfo(() => process.ProcessStatus)));
                    services.AddMethod(() => _servicesPool.ProcessDataService.UpdateById(process.ProcessData, process.ProcessData.GetPropertyInfo(() => process.ProcessData.CompressedRetXml)));

                    _repository.AddFile(protCTeXml, fileNameToJob, _cteProcessor.TorrelioJob.Id, recProcessor.ProcessorData.DocumentKey, recProcessor.ProcessorData.LogDocID);


                    if (!string.IsNullOrEmpty(recProcessor.ProcessorData.ExtraDoc))
                    {
                        fileNameToJob = chAutorizacao + "-extradoc.xml";
                        _repository.AddFile(recProcessor.ProcessorData.ExtraDoc, fileNameToJob, _cteProcessor.TorrelioJob.Id, recProcessor.ProcessorData.DocumentKey, recProcessor.ProcessorData.LogDocID);
                    }
                    // The print and cold processes of the document are created per link-group child further down.

                    if (_contingencyHelper.IsContingency(recProcessor.ProcessorData.TpEmis) && _contingencyHelper.ShouldAwaitAuthorizationOrForbiddenHQL(_cteProcessor.TorrelioJob as TorrelioCteJobVO, recProcessor.ProcessorData.LogDocID))
                    {
                        // In contingency, when the job must await authorization or denial, the
                        // document goes back to SendPending. This is skipped if the
                        // ContingencyInProcess status already exists.
                        if (!_servicesPool.LogDocumentStatusService.HasStatusHQL(recProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.ContingencyInProcess))
                        {
                            services.AddMethod(() => _servicesPool.LogDocumentService.SetDocumentStatus(recProcessor.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.SendPending));
                        }
                    }

                    // The integration process receives services, so it is committed in the same
                    // transaction as this document's other queued writes.
                    _integrationHelper.CreateIntegrationProcessHQL(
                                        recProcessor.ProcessorData,
                                        ProcessorEnum.RETORNO_AUTORIZADO,
                                        process.ProcessData.Id,
                                        recProcessor.ProcessorData.LogDocID,
                                        recProcessor.ProcessorData.RegistryProcessID,
                                        services);

                    // Kept outside the type-specific blocks because the cold-update step in the
                    // link-group loop needs the referenced key and log document.
                    string voidedCTeKey = string.Empty;
                    string replacedCTeKey = string.Empty;
                    LogDocumentVO voidedLogDoc = null;
                    LogDocumentVO replacedLogDoc = null;
                    ProcessVO voidedProcess = null;
                    ProcessVO replacedProcess = null;

                    // A cancellation marks this document as voided. The CT-e it cancels, named by
                    // infCteAnu/chCte, has its statistics replaced with a Voided one and is
                    // flagged as not deletable.
                    if (cteType == CTeTypeEnum.Anulacao)
                    {
                        services.AddMethod(() => _servicesPool.LogDocumentStatusService.Create(recProcessor.ProcessorData.ProcessID, recProcessor.ProcessorData.LogDocID, cStat, LogDocumentStatusEnum.Voided));

                        //Busca a chave do CT-e cancelado
                        voidedCTeKey = "CTe" + XDocument.Parse(uf).FindElement("infCteAnu").FindChild("chCte").ValueOrDefault();
                        // The cancelled CT-e is found by job id and prefixed key. When it is not
                        // found, no statistics, AllowDelete change or cold update is made for it.
                        voidedLogDoc = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.FindLogDocumentByKeyHQL(_cteProcessor.TorrelioJob.Id, voidedCTeKey));
                        if (voidedLogDoc != null)
                            voidedProcess = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.GetProcessHQL(voidedLogDoc.Id, ProcessorEnum.CTeSend));

                        if (voidedProcess != null && voidedLogDoc != null)
                        {
                            // remove o statistics do CT-e cancelado, para não percontabilizar.
                            StatisticsVO voidedLogDocStatistic = _statisticsHelperCTe.CreateStatisticsItemHQL(_databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessDataService.GetByIdHQL(voidedProcess.ProcessDataId)).DocumentLegacy, voidedLogDoc.DocumentKey, StatisticsStatusEnum.Voided, StatisticsDocumentTypeEnum.Saida, _cteProcessor.TorrelioJob, _cteConnection.AmbientType);
                            if (voidedLogDocStatistic != null)
                                services.AddMethod(() => _servicesPool.StatisticsService.InsertOrUpdateStatisticsItem(voidedLogDocStatistic));
                        }
                        if (voidedLogDoc != null)
                        {
                            // The in-memory flag is set here as well as in the queued database
                            // write.
                            voidedLogDoc.AllowDelete = false;
                            services.AddMethod(() => _servicesPool.LogDocumentService.SetAllowDelete(voidedLogDoc.Id, false));
                        }
                        // The current document's messages are removed now, not queued.
                        _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.RemoveByLogDocIdHQL(recProcessor.ProcessorData.LogDocID));
                    }
                    else if (cteType == CTeTypeEnum.Substituto)
                    {
                        // Mirrors the cancellation path, reading the referenced key from infCteSub
                        // and recording Replaced instead of Voided.
                        services.AddMethod(() => _servicesPool.LogDocumentStatusService.Create(recProcessor.ProcessorData.ProcessID, recProcessor.ProcessorData.LogDocID, cStat, LogDocumentStatusEnum.Replaced));

                        //Busca a chave do CT-e substituído
                        replacedCTeKey = "CTe" + XDocument.Parse(uf).FindElement("infCteSub").FindChild("chCte").ValueOrDefault();
                        // Same lookup as the cancellation path, using the prefixed key of the
                        // replaced CT-e.
                        replacedLogDoc = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.FindLogDocumentByKeyHQL(_cteProcessor.TorrelioJob.Id, replacedCTeKey));
                        if (replacedLogDoc != null)
                            replacedProcess = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.GetProcessHQL(replacedLogDoc.Id, ProcessorEnum.CTeSend));

                        if (replacedProcess != null && replacedLogDoc != null)
                        {
                            // remove o statistics do CT-e substituído, para não percontabilizar.
                            StatisticsVO replacedLogDocStatistic = _statisticsHelperCTe.CreateStatisticsItemHQL(_databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessDataService.GetByIdHQL(replacedProcess.ProcessDataId)).DocumentLegacy, replacedLogDoc.DocumentKey, StatisticsStatusEnum.Replaced, StatisticsDocumentTypeEnum.Saida, _cteProcessor.TorrelioJob, _cteConnection.AmbientType);
                            if (replacedLogDocStatistic != null)
                                services.AddMethod(() => _servicesPool.StatisticsService.InsertOrUpdateStatisticsItem(replacedLogDocStatistic));
                        }
                        if (replacedLogDoc != null)
                        {
                            replacedLogDoc.AllowDelete = false;
                            services.AddMethod(() => _servicesPool.LogDocumentService.SetAllowDelete(replacedLogDoc.Id, false));
                        }
                        // The current document's messages are removed now, not queued.
                        _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.RemoveByLogDocIdHQL(recProcessor.ProcessorData.LogDocID));
                    }

                    // The authorized statistics are built from recProcessor's eXml, which the
                    // duplicate path may have swapped for the matched send process's XML.
                    StatisticsVO statisticItem = _statisticsHelperCTe.CreateStatisticsItemHQL(recProcessor.ProcessorData.eXml, recProcessor.ProcessorData.DocumentKey, StatisticsStatusEnum.Authorized, StatisticsDocumentTypeEnum.Saida, _cteProcessor.TorrelioJob, _cteConnection.AmbientType);
                    if (statisticItem != null)
                        services.AddMethod(() => _servicesPool.StatisticsService.InsertOrUpdateStatisticsItem(statisticItem));

                    // The batch processor holds the last authorized document. CreateB2BProcess
                    // below reads _cteProcessor.eXml, so this assignment must come first.
                    _cteProcessor.eXml = uf;
                    _cteProcessor.eAutXml = protCTeXml;
                    recProcessor.ProcessorData.eAutXml = protCTeXml;

                    if (FSDAPrintBlockerManager.Instance.JobHasPrintBlockActive(recProcessor.ProcessorData.TorrelioJob.Id))
                    {
                        FSDAPrintBlockerManager.Instance.InformComunicationsOnline(recProcessor.ProcessorData.TorrelioJob.Id, process, _b2bHelper, services);
                    }

                    _b2bHelper.CreateB2BProcess(_cteProcessor.eXml, recProcessor.ProcessorData.AddDataXml, process, _log, services);

                    // Forms and cold processes are only built when the job's link component is a
                    // group with children.
                    if (_cteProcessor.TorrelioJob.TorrelioLinkComponent is TorrelioLinkGroupVO && ((TorrelioLinkGroupVO)_cteProcessor.TorrelioJob.TorrelioLinkComponent).Children.Count > 0)
                    {
                        bool linkedCanNotPrint = false;
                        // When printing is blocked for the job, a cold message and the
                        // PrintBlockedByERP status are queued, and Form children are skipped.
                        if(!FSDAPrintBlockerManager.Instance.CanPrint(_cteProcessor.TorrelioJob.Id))
                        {
                            services.AddMethod(() => _servicesPool.LogDocumentMessageService.Create(recProcessor.ProcessorData.ProcessID, recProcessor.ProcessorData.LogDocID, MessageKindEnum.Geral, StatusMessages.Sucesso, (int)Messages.EnviandoDocumentoCold));
                            services.AddMethod(() => _servicesPool.LogDocumentStatusService.Create(recProcessor.ProcessorData.ProcessID, recProcessor.ProcessorData.LogDocID, null, LogDocumentStatusEnum.PrintBlockedByERP));
                            linkedCanNotPrint = true;
                        }

                        // A "BloquearImpressao" substring anywhere in AddDataXml also suppresses
                        // the Form children, after queuing a message and the read-confirmation
                        // block status.
                        if (recProcessor.ProcessorData.AddDataXml.Contains("BloquearImpressao"))
                        {
                            services.AddMethod(() => _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.Create(recProcessor.ProcessorData.ProcessID, recProcessor.ProcessorData.LogDocID, MessageKindEnum.CTe, StatusMessages.Sucesso, (int)Messages.EnviandoDocumentoCold)));

                            services.AddMethod(() => _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.Create(recProcessor.ProcessorData.ProcessID, recProcessor.ProcessorData.LogDocID, null, LogDocumentStatusEnum.DOCUMENTO_BLOQUEADO_IMPRESSAO_SEM_CONFIRMACAO_LEITURA)));
                            linkedCanNotPrint = true;
                        }

                        string formsError = string.Empty;
                        string coldError = string.Empty;

                        foreach (TorrelioLinkComponentVO child in ((TorrelioLinkGroupVO)recProcessor.ProcessorData.TorrelioJob.TorrelioLinkComponent).Children)
                        {
                            switch (child.OutputConnection.ConnectionType)
                            {
                                case OutputConnectionType.Form:
                                    // The flag is needed because statuses queued just above are
                                    // not in logDocStatusList, which was loaded before this
                                    // iteration.
                                    if (linkedCanNotPrint)
                                        break;

                                    // A forms process is created only when none of these statuses
                                    // were already present and AddDataXml is null or lacks
                                    // "<NaoImprimirDocumento".
                                    if (!logDocStatusList.Contains(LogDocumentStatusEnum.SchemaFail)
                                        && !logDocStatusList.Contains(LogDocumentStatusEnum.RETENCAO_ICMS_PAUTA)
                                        && !logDocStatusList.Contains(LogDocumentStatusEnum.BOLETO_NAO_EMITIDO_COBRANCA_ACESSORIA)
                                        && !logDocStatusList.Contains(LogDocumentStatusEnum.DOCFISC_CT_EMITIDO_COM_SUCESSO_TOMADOR_CONSUMIDOR)
                                        && !logDocStatusList.Contains(LogDocumentStatusEnum.PrintBlockedByERP)
                                        && !logDocStatusList.Contains(LogDocumentStatusEnum.DOCUMENTO_BLOQUEADO_IMPRESSAO_SEM_CONFIRMACAO_LEITURA)
                                        && (recProcessor.ProcessorData.AddDataXml == null || !recProcessor.ProcessorData.AddDataXml.InvariantContains("<NaoImprimirDocumento")))
                                    {
                                        FormConnectionVO formConn = _databaseFacade.InvokeSingleMethod(() => _servicesPool.FormsConnectionService.GetByIdHQL(child.OutputConnection.Id));

                                        // Only direct-print form connections get a forms process
                                        // here; for other form connections nothing is created.
                                        if (formConn.PrintDirect)
                                        {
                                            FormsProcessorDTO formsProcessorDTO = (FormsProcessorDTO)_processorHelperCTe.GetFormsProcessorDTOHQL(recProcessor.ProcessorData, formConn, ref formsError, true, _xmlHelperCTe.IsCTeContingencyEmis(recProcessor.ProcessorData.TpEmis), false);
                                            if (formsProcessorDTO != null)
                                            {
                                                ProcessVO formsProcess = _processorHelperCTe.GetProcessVOHQL(child.OutputConnection.Id, ProcessorEnum.COMUM_IMPRESSAO, recProcessor.ProcessorData, recProcessor.ProcessorData.ProcessDataID, recProcessor.ProcessorData.LogDocID, recProcessor.ProcessorData.RegistryProcessID);
                                                // A printer is assigned only for a positive id;
                                                // otherwise the process keeps whatever printer
                                                // GetProcessVOHQL set.
                                                if (formsProcessorDTO.PrinterId > 0)
                                                {
                                                    if (formsProcess.Printer == null)
                                                        formsProcess.Printer = new PrinterVO();

                                                    formsProcess.Printer.Id = formsProcessorDTO.PrinterId;
                                                }
                                                services.AddMethod(
                                                    () => _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.Create(recProcessor.ProcessorData.ProcessID, recProcessor.ProcessorData.LogDocID, MessageKindEnum.CTe, StatusMessages.Sucesso, (int)Messages.EnviandoDocumentoForms))
                                                );
                                                processPairs[formsProcessorDTO] = formsProcess;
                                            }
                                        }
                                    }
                                    break;
                                case OutputConnectionType.Cold:
                                    // Every Cold child gets a cold process whether or not printing
                                    // is blocked. When the helper leaves Job empty, the batch job
                                    // is used.
                                    ColdProcessorDTO coldProcessorDTO = (ColdProcessorDTO)_processorHelperCTe.GetColdProcessorDTO(recProcessor.ProcessorData, child.OutputConnection, ref coldError, true);
                                    ProcessVO coldProcess = _processorHelperCTe.GetProcessVOHQL(child.OutputConnection.Id, ProcessorEnum.CTE_COLD_ENVIO_DM, recProcessor.ProcessorData, recProcessor.ProcessorData.ProcessDataID, recProcessor.ProcessorData.LogDocID, recProcessor.ProcessorData.RegistryProcessID);
                                    if (coldProcess.Job == null)
                                        coldProcess.Job = _cteProcessor.TorrelioJob;

                                    services.AddMethod(() => _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.Create(recProcessor.ProcessorData.ProcessID, recProcessor.ProcessorData.LogDocID, MessageKindEnum.CTe, StatusMessages.Sucesso, (int)Messages.EnviandoDocumentoCold)));

                                    processPairs[coldProcessorDTO] = coldProcess;

                                    // For a cancellation replacedLogDoc is always null, so this
                                    // reduces to voidedLogDoc not being null; for a replacement it
                                    // reduces to replacedLogDoc not being null.
                                    if ((cteType == CTeTypeEnum.Anulacao || cteType == CTeTypeEnum.Substituto) && (voidedLogDoc != null || replacedLogDoc != null))
                                    {

                                        ColdUpdateProcessorDTO coldUpdateProcessorDTO = null;

                                        ProcessVO coldUpdateProcess = new ProcessVO();
                                        // The new ProcessData takes the encoding and compression
                                        // setting from the job configuration.
                                        coldUpdateProcess.ProcessData = new ProcessDataVO(_cteProcessor.TorrelioJob.JobConfigXmlObject.Fields.EncodeCompressType);
                                        coldUpdateProcess.RegistryProcess = new ProcessVO();


                                        if (cteType == CTeTypeEnum.Anulacao)
                                        {
                                            coldUpdateProcessorDTO = (ColdUpdateProcessorDTO)_processorHelperCTe.GetColdUpdateProcessorDTO(recProcessor, child.OutputConnection, voidedCTeKey, voidedLogDoc.Id);
                                            coldUpdateProcessorDTO.NewStatus = LogDocumentStatusEnum.Voided;
                                            coldUpdateProcess.Kind = ProcessorEnum.COLD_UPDATE_CANCELLED;
                                        }
                                        else if (cteType == CTeTypeEnum.Substituto)
                                        {
                                            coldUpdateProcessorDTO = (ColdUpdateProcessorDTO)_processorHelperCTe.GetColdUpdateProcessorDTO(recProcessor, child.OutputConnection, replacedCTeKey, replacedLogDoc.Id);
                                            coldUpdateProcessorDTO.NewStatus = LogDocumentStatusEnum.Replaced;
                                            coldUpdateProcess.Kind = ProcessorEnum.COLD_UPDATE_REPLACED;
                                        }

                                        coldUpdateProcess.Connection = child.OutputConnection;
                                        coldUpdateProcess.ConnectionId = coldUpdateProcess.Connection.Id;

                                        // For a cold update, DocumentLegacy holds the referenced
                                        // document key rather than XML.
                                        coldUpdateProcess.ProcessData.DocumentLegacy = coldUpdateProcessorDTO.ReferencedDocumentKey;
                                        coldUpdateProcess.ProcessData.ProcessFileName = recProcessor.ProcessorData.InputFileName;

                                        coldUpdateProcess.Job = coldUpdateProcessorDTO.TorrelioJob;
                                        coldUpdateProcess.JobId = coldUpdateProcess.Job.Id;
                                        coldUpdateProcess.ProcessStatus = ProcessStatusEnum.NotProcessed;

                                        // The registry process is loaded now so its id can be
                                        // copied onto the new process.
                                        coldUpdateProcess.RegistryProcess = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.GetByIdHQL(recProcessor.ProcessorData.RegistryProcessID));
                                        coldUpdateProcess.RegistryProcessId = coldUpdateProcess.RegistryProcess.Id;

                                        // The log document is the current one, loaded by its id,
                                        // and only its in-memory DocumentKey is overwritten with
                                        // the DTO's key.
                                        coldUpdateProcess.LogDocument = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.GetByIdHQL((long)recProcessor.ProcessorData.LogDocID));
                                        coldUpdateProcess.LogDocId = coldUpdateProcess.LogDocument.Id;
                                        coldUpdateProcess.LogDocument.DocumentKey = coldUpdateProcessorDTO.DocumentKey;

                                        services.AddMethod(() => _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.Create(recProcessor.ProcessorData.ProcessID, recProcessor.ProcessorData.LogDocID, MessageKindEnum.CTe, StatusMessages.Sucesso, (int)Messages.EnviandoDocumentoCold)));

                                        services.AddMethod(() => _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.Create(recProcessor.ProcessorData.ProcessID, coldUpdateProcess.LogDocument.Id, MessageKindEnum.CTe, StatusMessages.Sucesso, (int)Messages.EnviandoDocumentoCold)));

                                        processPairs[coldUpdateProcessorDTO] = coldUpdateProcess;
                                    }

                                    break;
                            }
                        }
                    }

                    // Runs for every authorized document, whether or not the job has a link group.
                    CreateColdUserAutomatic((TorrelioCteJobVO)recProcessor.ProcessorData.TorrelioJob, uf);
                }
                else if (cStat.IsIn(110, 301, 302, 303, 304, 305, 306))
                {
                    // documento denegado
                    _log.DebugFormat("Documento: {0} - lote: {1} - DENEGADO", chaveCte, batchId);
                    // Unlike the authorized branch, the process and process-data updates run now
                    // rather than in the final transaction. The input file name is always read
                    // from the database.
                    ProcessVO process = new ProcessVO { Id = recProcessor.ProcessorData.ProcessID, ProcessData = new ProcessDataVO { Id = recProcessor.ProcessorData.ProcessDataID, ProcessFileName = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessDataService.GetInputFileName(recProcessor.ProcessorData.ProcessDataID)) } };

                    recProcessor.ProcessorData.eAutXml = protCTeXml;
                    process.ProcessData.RetXml = recProcessor.ProcessorData.eAutXml;
                    process.ProcessStatus = ProcessStatusEnum.Processed;
                    _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.UpdateById(process, process.GetPropertyInfo(() => process.ProcessStatus)));
                    _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessDataService.UpdateById(process.ProcessData, process.ProcessData.GetPropertyInfo(() => process.ProcessData.CompressedRetXml)));

                    string fileNameToJob = chAutorizacao + "-cte.xml";
                    // The denied document's file is written from the processor's eXml, not from
                    // the CTe matched in the batch.
                    _repository.AddFile(recProcessor.ProcessorData.eXml, fileNameToJob, _cteProcessor.TorrelioJob.Id, recProcessor.ProcessorData.DocumentKey, recProcessor.ProcessorData.LogDocID);
                    if (!string.IsNullOrEmpty(recProcessor.ProcessorData.ExtraDoc))
                    {
                        fileNameToJob = chAutorizacao + "-extradoc.xml";
                        _repository.AddFile(recProcessor.ProcessorData.ExtraDoc, fileNameToJob, _cteProcessor.TorrelioJob.Id, recProcessor.ProcessorData.DocumentKey, recProcessor.ProcessorData.LogDocID);
                    }

                    if (_cteProcessor.TorrelioJob.TorrelioLinkComponent is TorrelioLinkGroupVO && ((TorrelioLinkGroupVO)_cteProcessor.TorrelioJob.TorrelioLinkComponent).Children.Count > 0)
                    {
                        string coldError;
                        foreach (TorrelioLinkComponentVO child in ((TorrelioLinkGroupVO)_cteProcessor.TorrelioJob.TorrelioLinkComponent).Children)
                        {
                            switch (child.OutputConnection.ConnectionType)
                            {
                                case OutputConnectionType.Cold:
                                    coldError = string.Empty;
                                    // Only Cold children get a process for a denied document; Form
                                    // children are ignored. IsForbidden marks the DTO, and
                                    // ProcessDataID is taken from the process built for it.
                                    ColdProcessorDTO coldProcessorDTO = (ColdProcessorDTO)_processorHelperCTe.GetColdProcessorDTO((ProcessorDTO)recProcessor.ProcessorData, child.OutputConnection, ref coldError, true);
                                    ProcessVO coldProcess = _processorHelperCTe.GetProcessVOHQL(child.OutputConnection.Id, ProcessorEnum.CTE_COLD_OUTPUT_PROCESSOR, recProcessor.ProcessorData, recProcessor.ProcessorData.ProcessDataID, recProcessor.ProcessorData.LogDocID, recProcessor.ProcessorData.RegistryProcessID);
                                    coldProcess.Job = _cteProcessor.TorrelioJob;

                                    services.AddMethod(() => _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.Create(recProcessor.ProcessorData.ProcessID, recProcessor.ProcessorData.LogDocID, MessageKindEnum.CTe, StatusMessages.Sucesso, (int)Messages.EnviandoDocumentoCold)));

                                    coldProcessorDTO.ProcessDataID = coldProcess.ProcessDataId;
                                    coldProcessorDTO.IsForbidden = true;
                                    processPairs[coldProcessorDTO] = coldProcess;
                                    break;
                            }
                        }
                    }

                    // The denial protocol is stored under the "-den.xml" suffix.
                    fileNameToJob = chAutorizacao + "-den.xml";
                    _repository.AddFile(protCTeXml, fileNameToJob, _cteProcessor.TorrelioJob.Id, recProcessor.ProcessorData.DocumentKey, recProcessor.ProcessorData.LogDocID);

                    // The cold processes of the denied document are created per link-group child above.

                    if (_contingencyHelper.IsContingency(recProcessor.ProcessorData.TpEmis) && _contingencyHelper.ShouldAwaitAuthorizationOrForbiddenHQL(_cteProcessor.TorrelioJob as TorrelioCteJobVO, recProcessor.ProcessorData.LogDocID))
                    {
                        // Returns the document to SendPending in contingency when the job awaits
                        // authorization or denial.
                        services.AddMethod(() => _servicesPool.LogDocumentService.SetDocumentStatus(recProcessor.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.SendPending));
                    }

                    _integrationHelper.CreateIntegrationProcessHQL(
                                        recProcessor.ProcessorData,
                                        ProcessorEnum.RETORNO_DENEGADO,
                                        recProcessor.ProcessorData.ProcessDataID,
                                        recProcessor.ProcessorData.LogDocID,
                                        recProcessor.ProcessorData.RegistryProcessID,
                                        services);

                    // Denied documents are counted under the Forbidden statistics status.
                    StatisticsVO statisticItem = _statisticsHelperCTe.CreateStatisticsItemHQL(recProcessor.ProcessorData.eXml, recProcessor.ProcessorData.DocumentKey, StatisticsStatusEnum.Forbidden, StatisticsDocumentTypeEnum.Saida, _cteProcessor.TorrelioJob, _cteConnection.AmbientType);
                    if (statisticItem != null)
                        services.AddMethod(() => _servicesPool.StatisticsService.InsertOrUpdateStatisticsItem(statisticItem));
                }
                else
                {
                    // Everything else ends here, including a 204 or 999 not resolved by digest, a
                    // 697 whose EPEC was already rejected, and 42.
                    _log.DebugFormat("Documento: {0} - lote: {1} - REJEITADO", chaveCte, batchId);
                    if (cStat == 204)
                    {
                        // An unresolved 204 is recorded as ReturnPendency and creates an
                        // EPEC_TIMEOUT integration process rather than a rejection.
                        services.AddMethod(() => _servicesPool.LogDocumentStatusService.Create(recProcessor.ProcessorData.ProcessID, recProcessor.ProcessorData.LogDocID, cStat, LogDocumentStatusEnum.ReturnPendency));

                        if (_contingencyHelper.IsContingency(recProcessor.ProcessorData.TpEmis) && _contingencyHelper.ShouldAwaitAuthorizationOrForbiddenHQL(_cteProcessor.TorrelioJob as TorrelioCteJobVO, recProcessor.ProcessorData.LogDocID))
                        {
                            services.AddMethod(() => _servicesPool.LogDocumentService.SetDocumentStatus(recProcessor.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.SendPending));
                        }

                        _integrationHelper.CreateIntegrationProcessHQL(
                                            recProcessor.ProcessorData,
                                            ProcessorEnum.EPEC_TIMEOUT,
                                            recProcessor.ProcessorData.ProcessDataID,
                                            recProcessor.ProcessorData.LogDocID,
                                            recProcessor.ProcessorData.RegistryProcessID,
                                            services);
                    }
                    else
                    {
                        // Other codes queue a Rejected status and an error message.
                        services.AddMethod(() => _servicesPool.LogDocumentStatusService.Create(recProcessor.ProcessorData.ProcessID, recProcessor.ProcessorData.LogDocID, cStat, LogDocumentStatusEnum.Rejected));
                        services.AddMethod(() => _servicesPool.LogDocumentMessageService.Create(recProcessor.ProcessorData.ProcessID, recProcessor.ProcessorData.LogDocID, MessageKindEnum.CTe, StatusMessages.Erro, (int)Messages.ErroDocumentoRejeitado));

                        // The RETORNO_REJEITADO integration process is created only in contingency
                        // with the await setting and without ContingencyInProcess; otherwise a
                        // cold message is queued.
                        if (_contingencyHelper.IsContingency(recProcessor.ProcessorData.TpEmis) && _contingencyHelper.ShouldAwaitAuthorizationOrForbiddenHQL(_cteProcessor.TorrelioJob as TorrelioCteJobVO, recProcessor.ProcessorData.LogDocID) && !_servicesPool.LogDocumentStatusService.HasStatusHQL(recProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.ContingencyInProcess))
                        {
                            _integrationHelper.CreateIntegrationProcessHQL(
                                                recProcessor.ProcessorData,
                                                ProcessorEnum.RETORNO_REJEITADO,
                                                recProcessor.ProcessorData.ProcessDataID,
                                                recProcessor.ProcessorData.LogDocID,
                                                recProcessor.ProcessorData.RegistryProcessID,
                                                services);
                        }
                        else
                        {
                            services.AddMethod(() => _servicesPool.LogDocumentMessageService.Create(recProcessor.ProcessorData.ProcessID, recProcessor.ProcessorData.LogDocID, MessageKindEnum.CTe, StatusMessages.Sucesso, (int)Messages.EnviandoDocumentoCold));
                        }
                    }

                    // Rejected statistics are built from the namespace-free CTe matched in the
                    // batch and from the prefixed key.
                    StatisticsVO statisticItem = _statisticsHelperCTe.CreateStatisticsItemHQL(uf, chAutorizacao, StatisticsStatusEnum.Rejected, StatisticsDocumentTypeEnum.Saida, _cteProcessor.TorrelioJob, _cteConnection.AmbientType);
                    if (statisticItem != null)
                        services.AddMethod(() => _servicesPool.StatisticsService.InsertOrUpdateStatisticsItem(statisticItem));
                }
                // Runs now for every matched document that did not leave through the EPEC
                // reprocess path.
                _processorHelperCTe.VerifyProcessForAutoReprocessHQL(recProcessor.ProcessorData.ProcessID, cStat, recProcessor.ProcessorData.LogDocID, _log);

                // Queued last in each iteration, after every other write this document added to
                // services.
                services.AddMethod(() => _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.SetDocumentStatus(recProcessor.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized)));
            }

            _log.DebugFormat("Terminou de varrer as {0} notas do lote: {1}", ((EletronicSendProcessorDTO)_cteProcessor).IdentifyList.Count, batchId);
            // The batch is marked Received in the same transaction as all document writes.
            _batch.BatchStatus = BatchStatusEnum.Received;
            _batch.Id = Convert.ToInt64(batchId);
            services.AddMethod(() => _servicesPool.BatchService.UpdateById(_batch, _batch.GetPropertyInfo(() => _batch.BatchStatus)));

            // Receives services, so its writes join the same transaction as the documents handled
            // above.
            ProcessDocumentsWithoutReturn(cteProcessed, docKeyList, services);

            // All queued writes run here in one transaction with NHibernate's Commit flush mode.
            _databaseFacade.InvokeTransactionMethods(services, NHibernate.FlushMode.Commit);

            // Files and processor enqueues follow the commit, so an exception there leaves nothing
            // written or enqueued.
            if (counter > 0)
            {
                _repository.WriteFiles();
                EnqueueFormsAndColdProcessors(processPairs);
                _log.DebugFormat("Lote: {0} atualizado no banco de dados", batchId);
            }

            // Frees the processors held by the batch processor's own DicProcessors, which need not
            // be the dicProcessors argument.
            MemoryHelper.FreeMemoryOfProcessors(new List<IProcessor>(((EletronicSendProcessorDTO)_cteProcessor).DicProcessors.Values));
        }
        #endregion
    }
}
