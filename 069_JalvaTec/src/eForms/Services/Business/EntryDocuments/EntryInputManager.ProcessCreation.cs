/*
 * Registers an incoming NF-e or CT-e entry file as log-document and process records, with wrapper
 * tags optionally stripped from the stored XML. When DocSearch is enabled, a status query is first
 * queued there, retrying every three seconds until a protocol comes back. Values are then read
 * from the XML and written to the log-document table through MessagesManager. Two process rows
 * follow from one reused NewProcessVO: a Processed registry row, then a type-specific row linked
 * to it by RegistryProcessID. In the central environment, RemoveAdditionalTags strips wrapper tags
 * from the stored XML. Results are shared back through currentFile.LogDocID and
 * currentFile.processId, so callers read those fields after the call.
 */
#region using format
using JalvaTec.eForms.Remoting;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

using log4net;

using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection.OutputConnection;

using JalvaTec.eForms.DataServices;
using Ionic.Zip;

using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Util;

using JalvaTec.Util;

using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.SEFAZ.WebReferences;
using JalvaTec.eForms.SEFAZ.WebReferences.VO;
using JalvaTec.eForms.SEFAZ.WebReferences.Enum;



using JalvaTec.eFormsMessages;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Business.ColdUpdateReport;
using System.Globalization;
using System.Xml.XPath;
using System.Xml.Serialization;

#endregion

namespace JalvaTec.eForms.Services.Business.EntryDocuments
{
    public partial class EntryInputManager
    {
        /// <summary>
        /// Builds all records for one entry file; invalid marks a file that failed earlier and, in
        /// the central environment, makes the method reuse the earlier log document and keep every
        /// new process row marked Processed.
        /// </summary>
        private void CreateEspecificProcess(EntryDocumentsEntryTypeEnum entryType, FileItem currentFile, bool invalid = false)
        {
            DateTime datetimeBefore, emissionDate;

            // Default emission date for process types without their own branch below (for example
            // the cancellation types), which keep the time of processing.
            emissionDate = DateTime.Now;

            // Stays empty when DocSearch is disabled, and the check further down then lets
            // registration proceed; with DocSearch enabled it must be filled by one of the query
            // branches.
            string wsDocSearchPro = string.Empty;

            string _operacao = string.Empty;
            string _destRazao = string.Empty;
            string _destCnpj = string.Empty;

            // Parser instance used only later, to read tpEmis for the version-specific status
            // rows.
            Oblato.Parser.XmlManipulation tag = new Oblato.Parser.XmlManipulation();

            // Both amounts stay 0 when their XML tags are absent, and 0 is what gets stored in
            // that case.
            double _valueVnf = 0;
            double _totalValue = 0;

            // For a resubmitted invalid file in the central environment, locates the earlier log
            // document of the same job by access key so its id and its EntryFailed process id are
            // reused instead of new ones being inserted.
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient && invalid)
            {
                // The access key is needed for the lookup, so it is derived first when the file
                // arrived without one.
                if (string.IsNullOrEmpty(currentFile.AcessKey))
                    GetDocumentKey(currentFile);

                // Several log documents can share a key across entry jobs; only the one for this
                // file's job is taken, and a null result from the service is tolerated by the ?.
                // operator.
                var logDocument = _logDocumentService.FindLogDocumentsByKeyInEntryJobs(currentFile.AcessKey)?.FirstOrDefault(x => x.JobId == currentFile.Job.id);

                if (logDocument != null && logDocument.DocumentId > 0)
                {
                    currentFile.LogDocID = logDocument.DocumentId;
                    currentFile.processId = _processService.GetProcessId(logDocument.DocumentId, LogDocumentStatusEnum.EntryFailed);
                }
            }

            if (currentFile.ProcessType == ProcessorEnum.EntryProcNFe)
            {
                // NF-e passes true and every CT-e variant passes false to GetEmissionDate,
                // selecting how the date is read from the document.
                emissionDate = HelperXml.GetEmissionDate(currentFile.XmlContent, true);
                                
            }            
            else if (currentFile.ProcessType.IsEqualsAny(ProcessorEnum.EntryProcCTe, ProcessorEnum.EntryProcCTeSimp))
            {
                emissionDate = HelperXml.GetEmissionDate(currentFile.XmlContent, false);                
            }
            else if (currentFile.ProcessType == ProcessorEnum.EntryProcCTeOS)
            {
                emissionDate = HelperXml.GetEmissionDate(currentFile.XmlContent, false);                
            }

            if (GeneralSettings.Instance.GeneralSettingsConfig.UseEformsDocSearch)
            {
                if (currentFile.ProcessType.IsEqualsAny(ProcessorEnum.EntryProcNFe, ProcessorEnum.EntryProcCancNFe))
                {
                    // Connection settings drive both the web-service parameters and the
                    // consultation XML built below.
                    NfeConnectionVO nfeConnection = GetNFeConnection(currentFile);

                    // Resgata os parâmetros de configuração. 
                    WSParams wsConfiguration = WSNFeManager.GetWSParams(WSKindEnum.NfeConsulta, nfeConnection, nfeConnection.uf, nfeConnection.nfeConsultation, nfeConnection.CabConsultation, currentFile.Job.CertName, String.Empty, nfeConnection.CabReceipt);
                    // NF-e parameters are serialized to a string before queuing, whereas the CT-e
                    // branches pass the consultation object as it is.
                    string xmlWsConfiguration = wsConfiguration.Serialize();
                    _log.DebugFormat("Inserindo solicitação ao DocSearch referente a chave {0}", currentFile.AcessKey);
                    // Retries until DocSearch returns a non-empty protocol, with no attempt limit,
                    // so this thread blocks for as long as DocSearch keeps failing.
                    while (string.IsNullOrEmpty(wsDocSearchPro))
                    {
                        try
                        {
                            _log.DebugFormat("INSERINDO 1");
                            // The full consultation message is built and only its consSitNFe node
                            // is sent, as outer XML, together with the UF and certificate name.
                            wsDocSearchPro = DocSearchManager.Instance.DocSearch.AddRequest(nfeConnection.uf, currentFile.Job.CertName, xmlWsConfiguration, HelperXml.GetXmlNode(HelperXml.CreateXmlConsult(nfeConnection, currentFile.AcessKey), "consSitNFe").OuterXml);
                            _log.DebugFormat("INSERINDO 2");
                        }
                        catch
                        {
                            // Any exception is swallowed and only logged, so a failure is treated
                            // like an empty protocol and leads to another attempt.
                            _log.Debug(MessageFactory.Geral.GetMessage(Messages.MSG_FALHA_NA_COMUNICACAO_COM_O_DOCSEARCH.GetHashCode()));
                        }

                        // Waits 3000 ms only when no protocol was obtained, so a successful first
                        // call returns without delay.
                        if (string.IsNullOrEmpty(wsDocSearchPro))
                            Thread.Sleep(3000);

                    }
                }
                else if (currentFile.ProcessType.IsEqualsAny(ProcessorEnum.EntryProcCTe, ProcessorEnum.EntryProcCancCTe))
                {
                    // The last argument marks cancellation files, so EntryProcCancCTe uses the
                    // cancellation connection.
                    CteConnectionVO cteConnection = _outputConService.GetCteConnection(currentFile.Job, currentFile.tpEmis, currentFile.Version, currentFile.UF, currentFile.tpAmb, currentFile.ProcessType == ProcessorEnum.EntryProcCancCTe);

                    object wsConsulta = WSCTeManager.GetWsConsultaSynchronous(cteConnection, currentFile.Job.CertName);
                    _log.DebugFormat("Inserindo solicitação ao DocSearch referente a chave {0}", currentFile.AcessKey);
                    while (string.IsNullOrEmpty(wsDocSearchPro))
                    {
                        try
                        {
                            // Same queuing as for NF-e, but the node extracted from the CT-e
                            // consultation is consSitCTe.
                            wsDocSearchPro = DocSearchManager.Instance.DocSearch.AddRequest(cteConnection.uf, currentFile.Job.CertName, wsConsulta, HelperXml.GetXmlNode(HelperXml.CreateXmlConsultCTe(cteConnection, currentFile.AcessKey), "consSitCTe").OuterXml);
                        }
                        catch
                        {
                            _log.Debug(MessageFactory.Geral.GetMessage(Messages.MSG_FALHA_NA_COMUNICACAO_COM_O_DOCSEARCH.GetHashCode()));
                        }

                        if (string.IsNullOrEmpty(wsDocSearchPro))
                        {
                            _log.DebugFormat("Problema na inserção da requisição no DocSearch referente a chave {0}.", currentFile.AcessKey);
                            Thread.Sleep(3000);
                        }
                    }
                }
                else if (currentFile.ProcessType.IsEqualsAny(ProcessorEnum.EntryProcCTeOS))
                {
                    // CT-e OS files take their connection from GetCteOSConnection and otherwise
                    // follow the CT-e retry loop.
                    CteConnectionVO cteConnection = _outputConService.GetCteOSConnection(currentFile.Job, currentFile.tpEmis, currentFile.Version, currentFile.UF, currentFile.tpAmb, currentFile.ProcessType == ProcessorEnum.EntryProcCancCTe);

                    object wsConsulta = WSCTeManager.GetWsConsultaSynchronous(cteConnection, currentFile.Job.CertName);
                    _log.DebugFormat("Inserindo solicitação ao DocSearch referente a chave {0}", currentFile.AcessKey);
                    while (string.IsNullOrEmpty(wsDocSearchPro))
                    {
                        try
                        {
                            wsDocSearchPro = DocSearchManager.Instance.DocSearch.AddRequest(cteConnection.uf, currentFile.Job.CertName, wsConsulta, HelperXml.GetXmlNode(HelperXml.CreateXmlConsultCTe(cteConnection, currentFile.AcessKey), "consSitCTe").OuterXml);
                        }
                        catch
                        {
                            _log.Debug(MessageFactory.Geral.GetMessage(Messages.MSG_FALHA_NA_COMUNICACAO_COM_O_DOCSEARCH.GetHashCode()));
                        }

                        if (string.IsNullOrEmpty(wsDocSearchPro))
                        {
                            _log.DebugFormat("Problema na inserção da requisição no DocSearch referente a chave {0}.", currentFile.AcessKey);
                            Thread.Sleep(3000);
                        }
                    }
                }
            }

            // With DocSearch enabled, the retry loops only exit with a protocol, so this branch is
            // reached when none of them ran, for example for EntryProcCTeSimp; such a file then
            // gets no log document and no process.
            if (string.IsNullOrEmpty(wsDocSearchPro) && GeneralSettings.Instance.GeneralSettingsConfig.UseEformsDocSearch)
            {
                _log.DebugFormat("O Entry Documents não conseguiu inserir a solicitação no DocSearch referente a chave {0}. Ocorreu um erro interno no DocSearch", currentFile.AcessKey);
            }
            else
            {
                // Operation, recipient name and recipient CNPJ are read only for NF-e and CT-e;
                // other types pass empty strings.
                if (currentFile.ProcessType.IsIn(ProcessorEnum.EntryProcNFe, ProcessorEnum.EntryProcCTe))
                {
                    if (currentFile.ProcessType == ProcessorEnum.EntryProcNFe)
                    {
                        // xPed under compra becomes the operation text; when compra is missing the
                        // ?. chain yields null.
                        _operacao = System.Xml.Linq.XDocument.Parse(currentFile.XmlContent)
                                                             .FindElement("compra")?
                                                             .FindChild("xPed")
                                                             .ValueOrDefault();

                        string tagVNF = System.Xml.Linq.XDocument.Parse(currentFile.XmlContent)
                                                            .FindElement("ICMSTot")?.ToString() ?? string.Empty;
                        if (tagVNF.IndexOf("<vNF>") > -1)
                        {
                            // Invariant culture makes a value such as 1234.56 parse as 1234.56
                            // even on a server whose locale uses a comma as decimal separator.
                            _valueVnf = Convert.ToDouble(System.Xml.Linq.XDocument.Parse(currentFile.XmlContent)
                                                             .FindElement("ICMSTot")
                                                             .FindChild("vNF")
                                                             .ValueOrDefault(),
                                                       System.Globalization.CultureInfo.InvariantCulture);
                        }
                    }

                    // Name and CNPJ of the dest element; null when dest is absent.
                    _destRazao = System.Xml.Linq.XDocument.Parse(currentFile.XmlContent)
                                                      .FindElement("dest")?
                                                      .FindChild("xNome")
                                                      .ValueOrDefault();

                    _destCnpj = System.Xml.Linq.XDocument.Parse(currentFile.XmlContent)
                                                     .FindElement("dest")?
                                                     .FindChild("CNPJ")
                                                     .ValueOrDefault();
                }

                // The total comes from a different element per type: total/vNFTot for NF-e,
                // imp/vTotDFe for CT-e and total/vTotDFe for simplified CT-e.
                if (currentFile.ProcessType == ProcessorEnum.EntryProcNFe)
                {
                    string tagVTOT = System.Xml.Linq.XDocument.Parse(currentFile.XmlContent)
                                                          .FindElement("total")?.ToString() ?? string.Empty;
                    if (tagVTOT.IndexOf("<vNFTot>") > -1)
                    {
                        _totalValue = Convert.ToDouble(System.Xml.Linq.XDocument.Parse(currentFile.XmlContent)
                                                                                .FindElement("total")
                                                                                .FindChild("vNFTot")
                                                                                .ValueOrDefault(),
                                                       System.Globalization.CultureInfo.InvariantCulture);
                    }
                }
                else if (currentFile.ProcessType == ProcessorEnum.EntryProcCTe)
                {
                    string tagvTotDFe = System.Xml.Linq.XDocument.Parse(currentFile.XmlContent)
                                                          .FindElement("imp")?.ToString() ?? string.Empty;
                    if (tagvTotDFe.IndexOf("<vTotDFe>") > -1)
                    {
                        _totalValue = Convert.ToDouble(System.Xml.Linq.XDocument.Parse(currentFile.XmlContent)
                                                                                .FindElement("imp")
                                                                                .FindChild("vTotDFe")
                                                                                .ValueOrDefault(),
                                                       System.Globalization.CultureInfo.InvariantCulture);
                    }
                }
                else if (currentFile.ProcessType == ProcessorEnum.EntryProcCTeSimp)
                {
                    string tagvTotDFe = System.Xml.Linq.XDocument.Parse(currentFile.XmlContent)
                                                                 .FindElement("total")?.ToString() ?? string.Empty;
                    if (tagvTotDFe.IndexOf("<vTotDFe>") > -1)
                    {
                        _totalValue = Convert.ToDouble(System.Xml.Linq.XDocument.Parse(currentFile.XmlContent)
                                                                                .FindElement("total")
                                                                                .FindChild("vTotDFe")
                                                                                .ValueOrDefault(),
                                                       System.Globalization.CultureInfo.InvariantCulture);
                    }
                }

                // Only a resubmitted invalid file in the central environment is recorded as not
                // processed; every other case is recorded as processed.
                bool processed = (GeneralSettings.Instance.CentralConfig.IsCentralAmbient && invalid) ? false : true;

                string nameArchive = string.Empty;
                string trackingCode = string.Empty;

                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                {
                    var xDocument = XDocument.Parse(currentFile.XmlContent);

                    // ?.Value leaves these null when the wrapper elements are absent.
                    nameArchive = xDocument.FindElement("nomeArquivo")?.Value;
                    trackingCode = xDocument.FindElement("codigoRastreamento")?.Value;

                    if (currentFile.LogDocID > 0)
                    {
                        var doc = _logDocumentService.FindLogDocumentByKey(currentFile.Job.id, currentFile.AcessKey);
                    }
                }

                // Detection is a plain text search, so the literal <avulsa> anywhere in the
                // content selects this path.
                bool avulsa = currentFile.XmlContent.Contains("<avulsa>");

                if (!avulsa)
                {
                    datetimeBefore = DateTime.Now;

                    // Characters 24 to 32 of the access key go in as a separate value, which
                    // requires a key of at least 33 characters. The current LogDocID is passed in
                    // and replaced by the id the call returns.
                    currentFile.LogDocID = MessagesManager.InsertLogDocument(
                            currentFile.AcessKey,
                            currentFile.AcessKey.Substring(24, 9),
                            currentFile.Job.id,
                            emissionDate,
                            LogDocumentPendingStatusEnum.Finalized,
                            _operacao,
                            currentFile.LogDocID,
                            processed,
                            _destRazao,
                            _destCnpj,
                            _valueVnf,
                            _totalValue,
                            currentFile.Cnpj
                        );
                }
                else if (avulsa)
                {
                    // Chooses the emitter identifier tag: CNPJ when emit has that child, otherwise
                    // CPF. emit is dereferenced without ?., so a file without it throws here.
                    string emitTag = System.Xml.Linq.XDocument.Parse(currentFile.XmlContent)
                                                          .FindElement("emit")
                                        .ContainsChild("CNPJ") ? "CNPJ" : "CPF";

                    string cnpjcpfEmit = System.Xml.Linq.XDocument.Parse(currentFile.XmlContent)
                                                                  .FindElement("emit")?
                                                                  .FindChild(emitTag)
                                                                  .ValueOrDefault();
                    // Outside the central environment these files are always recorded as processed
                    // and carry the emitter's CNPJ or CPF instead of currentFile.Cnpj.
                    if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        datetimeBefore = DateTime.Now;
                        currentFile.LogDocID = MessagesManager.InsertLogDocument(
                                currentFile.AcessKey,
                                currentFile.AcessKey.Substring(24, 9),
                                currentFile.Job.id,
                                emissionDate,
                                LogDocumentPendingStatusEnum.Finalized,
                                _operacao,
                                currentFile.LogDocID,
                                true,
                                _destRazao,
                                _destCnpj,
                                _valueVnf,
                                _totalValue,
                                cnpjcpfEmit
                            );
                    }
                    else if(currentFile.LogDocID == 0 && !invalid)
                    {
                        datetimeBefore = DateTime.Now;
                        currentFile.LogDocID = MessagesManager.InsertLogDocument(
                                currentFile.AcessKey,
                                currentFile.AcessKey.Substring(24, 9),
                                currentFile.Job.id,
                                emissionDate,
                                LogDocumentPendingStatusEnum.Finalized,
                                _operacao,
                                currentFile.LogDocID,
                                processed,
                                _destRazao,
                                _destCnpj,
                                _valueVnf,
                                _totalValue,
                                cnpjcpfEmit
                            );

                        _log.Debug($"Documento {currentFile.AcessKey}, LogDocId: {currentFile.LogDocID} inserido na tabela de documentos");
                    }
                }

                // Fallback insert for the central environment, run only when every earlier path
                // left LogDocID at 0. It stores a total of 0 and no CNPJ.
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient && currentFile.LogDocID == 0 && !invalid)
                {
                    datetimeBefore = DateTime.Now;

                    currentFile.LogDocID = MessagesManager.InsertLogDocument(
                                currentFile.AcessKey,
                                currentFile.AcessKey.Substring(24, 9),
                                currentFile.Job.id,
                                emissionDate,
                                LogDocumentPendingStatusEnum.Finalized,
                                _operacao,
                                currentFile.LogDocID,
                                processed,
                                _destRazao,
                                _destCnpj,
                                _valueVnf,
                                0,
                                null // Caso seja central, o cnpj referente ao cliente já foi inserido com o valor correto.
                            );

                    _log.Debug($"Documento {currentFile.AcessKey}, LogDocId: {currentFile.LogDocID} inserido na tabela de documentos");
                }

                // Status rows tied to the emission type are written only for CT-e version 1.03 and
                // NF-e version 1.10; other versions get none here.
                if (currentFile.ProcessType == ProcessorEnum.EntryProcCTe && currentFile.Version == "1.03")
                {
                    LogDocumentStatusEnum logStatus = LogDocumentStatusEnum.CTeNormal;

                    // Codes without a case keep the normal status; for example tpEmis "4" on a
                    // 1.03 CT-e gives CTeEPEC, while "3" stays CTeNormal.
                    switch (tag.TagSeek(currentFile.XmlContent, "tpEmis"))
                    {
                        case "2":
                            logStatus = LogDocumentStatusEnum.CTeFS;
                            break;
                        case "4":
                            logStatus = LogDocumentStatusEnum.CTeEPEC;
                            break;
                    }

                    MessagesManager.InsertLogStatus(0, currentFile.LogDocID, logStatus);
                }
                else if (currentFile.ProcessType == ProcessorEnum.EntryProcNFe && currentFile.Version == "1.10")
                {
                    LogDocumentStatusEnum logStatus = LogDocumentStatusEnum.NFeNormal;

                    switch (tag.TagSeek(currentFile.XmlContent, "tpEmis"))
                    {
                        case "2":
                            logStatus = LogDocumentStatusEnum.NFeFS;
                            break;
                        case "3":
                            logStatus = LogDocumentStatusEnum.NFeSCAN;
                            break;
                        case "4":
                            logStatus = LogDocumentStatusEnum.NFeDPEC;
                            break;
                        case "5":
                            logStatus = LogDocumentStatusEnum.NFeFSDA;
                            break;
                    }

                    MessagesManager.InsertLogStatus(0, currentFile.LogDocID, logStatus);
                }
                
                // First record: a registry process holding the original XML, with no processed
                // document and already marked Processed.
                NewProcessVO process = new NewProcessVO();
                process.DocSearchProtocol = wsDocSearchPro;
                process.Document = null;
                process.OriginalDocument = currentFile.XmlContent;
                process.InputFileName = currentFile.FileName;
                process.JobID = currentFile.Job.id;
                process.Status = NewProcessStatus.Processed;
                // The four NF-e operation events and the CT-e disagreement event use the event
                // registry processor; every other type uses the plain registry processor.
                process.ProcessorType = (currentFile.ProcessType.IsEqualsAny(ProcessorEnum.NFeOperationConfirmEvent,
                                                                            ProcessorEnum.NFeOperationKnowledgeEvent,
                                                                            ProcessorEnum.NFeOperationUnknownEvent,
                                                                            ProcessorEnum.NFeOperationNotConfirmedEvent,
                                                                            ProcessorEnum.CTeServiceDeliveryInDisagreementEvent) ? ProcessorEnum.RegistryEvent : ProcessorEnum.Registry);

                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                {
                    process.ConnectionID = currentFile.ConnectionId;
                    process.ExtraDoc = currentFile.ExtraData;

                    // Runs before AddProcess so the stored original lacks the wrapper tags; the
                    // second AddProcess reuses this object and inherits the stripped XML.
                    RemoveAdditionalTags(currentFile, process);
                }

                // The returned id links the type-specific process below to this registry row.
                var registryProcessId = _processService.AddProcess(process);

                // The entry-document row is written only for the four document types and never for
                // resubmitted invalid files.
                if (currentFile.ProcessType.IsEqualsAny(ProcessorEnum.EntryProcNFe, ProcessorEnum.EntryProcCTe, ProcessorEnum.EntryProcCTeOS, ProcessorEnum.EntryProcCTeSimp) && !invalid)
                {
                    string cnpjTomador = null;
                    int? operationType = null;

                    if (currentFile.ProcessType == ProcessorEnum.EntryProcCTe)
                    {
                        // Each helper yields the tomador CNPJ for its CT-e variant; for NF-e the
                        // operation type is read instead and cnpjTomador stays null.
                        GetCNPJTomadorFromProcCTe(out cnpjTomador, currentFile);
                    }
                    else if (currentFile.ProcessType == ProcessorEnum.EntryProcCTeOS)
                    {
                        GetCNPJTomadorFromProcCTeOS(out cnpjTomador, currentFile);
                        
                        // For CT-e OS a missing file CNPJ is filled from the tomador, so the entry
                        // row below gets a CNPJ.
                        if (String.IsNullOrWhiteSpace(currentFile.Cnpj) && !String.IsNullOrWhiteSpace(cnpjTomador))
                            currentFile.Cnpj = cnpjTomador != null ? cnpjTomador.ToString() : null; 
                    }
                    else if (currentFile.ProcessType == ProcessorEnum.EntryProcNFe)
                    {
                        GetOperationTypeFromProcNFe(out operationType, currentFile);
                    }
                    else if (currentFile.ProcessType == ProcessorEnum.EntryProcCTeSimp)
                    {
                        GetCNPJTomadorFromProcCTeSimp(out cnpjTomador, currentFile);
                    }

                    _log.Debug($"Inserido documento na TBENTRYDOCUMENT para o LogDocId: {currentFile.LogDocID}.");
                    // Uses the LogDocID settled above, so the log-document inserts must run before
                    // this call.
                    _docEntryService.InsertDocumentEntry(currentFile.LogDocID, currentFile.CorpName, currentFile.TotalValue, currentFile.Cnpj, cnpjTomador, entryType, operationType, currentFile.TotalValueDfe);

                    if (GeneralSettings.Instance.ColdConfig.UpdateReport)
                    {
                        // Key built from job and access key, with the third item left null.
                        Tuple<TorrelioEntryJobVO, string, long?> key = new Tuple<TorrelioEntryJobVO, string, long?>(currentFile.Job, currentFile.AcessKey, null);
                        _coldUpdateManagerService.InsertColdUpdate(_coldUpdateManagerService.CreateColdUpdateManagerReport(null, entryType.GetDescription(), false, ColdUpdateReportKindEnum.TypeEntry, key));
                    }
                }

                // The same VO is mutated into the type-specific process. It keeps
                // DocSearchProtocol and OriginalDocument from the first insert, and now carries
                // the real processor type and a link to the registry row.
                process.LogDocId = currentFile.LogDocID;
                process.ProcessorType = currentFile.ProcessType;
                process.Status = NewProcessStatus.NotProcessed;
                process.RegistryProcessID = registryProcessId;
                process.ConnectionID = currentFile.ConnectionId;

                _log.Debug($"Inserindo processo específico na base");

                // Resubmitted invalid files in the central environment are recorded as already
                // processed, so the specific processor will not pick them up again.
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient && invalid)
                    process.Status = NewProcessStatus.Processed;

                var process_id = _processService.AddProcess(process);

                // The protocol is also set through the service by process id once the new id
                // exists.
                if (!string.IsNullOrEmpty(wsDocSearchPro))
                    _processService.SetProcessDocSearchProtocol(process_id, wsDocSearchPro);

                // Files flagged ProcGenerated get a warning message on the new process.
                if (currentFile.ProcGenerated)
                    MessagesManager.InsertLogMessage(process_id, currentFile.LogDocID, Messages.MSG_PROCESSO_NAO_INSERIDO, StatusMessages.Warning);

                // Insere log de registro do Documento Importado
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                {
                    // The literal <origem>10 in the content selects the imported-document status.
                    // The message factory is Geral when the access key contains NFe and CTe
                    // otherwise, and the text depends on whether the XML contains procEvento.
                    if (currentFile.XmlContent.IndexOf("<origem>10") != -1) // Central de documentos
                    {
                        MessageFactoryType messageFactoryType = currentFile.AcessKey.Contains("NFe") ? MessageFactoryType.Geral : MessageFactoryType.CTe;

                        if(currentFile.XmlContent.Contains("procEvento"))
                        {
                            MessagesManager.InsertLogMessageAndStatus(process_id, currentFile.LogDocID, LogDocumentStatusEnum.ImportedDocument, messageFactoryType, StatusMessages.Warning, -1, -1, "Evento Importado");
                        }
                        else
                            MessagesManager.InsertLogMessageAndStatus(process_id, currentFile.LogDocID, LogDocumentStatusEnum.ImportedDocument, messageFactoryType, StatusMessages.Warning, -1, -1, "Documento Importado");

                    }

                    // In the central environment the received-successfully status is skipped for
                    // invalid files; outside it, every file gets the received status.
                    if (!invalid)
                        MessagesManager.InsertLogMessageAndStatus(process_id, currentFile.LogDocID, LogDocumentStatusEnum.EntryProcessing, Messages.MSG_DOCUMENTO_RECEBIDO_COM_SUCESSO, StatusMessages.Warning);
                }
                else
                    MessagesManager.InsertLogMessageAndStatus(process_id, currentFile.LogDocID, LogDocumentStatusEnum.EntryProcessing, Messages.MSG_RECEBIDO_DOCUMENTOS, StatusMessages.Warning);

                // Cancellation files additionally get a status recording that the cancellation was
                // received.
                if (currentFile.ProcessType.IsEqualsAny(ProcessorEnum.EntryProcCancNFe, ProcessorEnum.EntryProcCancCTe))
                {
                    MessagesManager.InsertLogStatus(process_id, currentFile.LogDocID, LogDocumentStatusEnum.EntryProcCancReceived);
                }

                // Mantem o ProcessId para ser usado caso o EntryDocuments seja processado em MultiThread 
                currentFile.processId = process_id;
            }
        }

        /// <summary>
        /// Strips the central-environment wrapper elements from the XML stored on the process.
        /// Presence is tested on the raw text, but only direct children of the root element are
        /// removed. When none of the markers appear, process.OriginalDocument keeps whatever value
        /// was already set.
        /// </summary>
        private static void RemoveAdditionalTags(FileItem currentFile, NewProcessVO process)
        {
            var xmlOriginal = currentFile.XmlContent;
            XDocument xDocument= null;
            
            // <origem>10 only counts with that exact text, so an origem element with another value
            // neither triggers parsing nor gets removed.
            bool includeAdditionalTags = currentFile.XmlContent.IndexOf("<codigoRastreamento") != -1 || currentFile.XmlContent.IndexOf("<protocoloEnvio") != -1 || currentFile.XmlContent.IndexOf("<origem>10") != -1;
            if (includeAdditionalTags)
            {
                xDocument = XDocument.Parse(xmlOriginal);
                
                if (currentFile.XmlContent.IndexOf("<codigoRastreamento") != -1)
                {
                    // nomeArquivo is removed only when codigoRastreamento is present, because both
                    // belong to the same wrapper.
                    xDocument.Root.Elements().Where(e => e.Name.LocalName == "nomeArquivo").Remove();
                    xDocument.Root.Elements().Where(e => e.Name.LocalName == "codigoRastreamento").Remove();
                }
                
                if (currentFile.XmlContent.IndexOf("<protocoloEnvio") != -1)
                {
                    xDocument.Root.Elements().Where(e => e.Name.LocalName == "protocoloEnvio").Remove();
                }
                
                if (currentFile.XmlContent.IndexOf("<origem>10") != -1)
                {
                    xDocument.Root.Elements().Where(e => e.Name.LocalName == "origem").Remove();
                }

                // XDocument.ToString() omits the XML declaration and reformats the output, so the
                // stored text need not match the input byte for byte.
                xmlOriginal = xDocument.ToString();
                process.OriginalDocument = xmlOriginal;
            }
        }
               
        /// <summary>
        /// Reads ide/tpNF from an NF-e as an integer, for example "1" gives 1. A missing tag gives
        /// null, and so does any parse or conversion failure, for example a non-numeric value,
        /// because every exception is caught.
        /// </summary>
        private void GetOperationTypeFromProcNFe(out int? operationType, FileItem currentFile)
        {
            try
            {
                // Namespaces are removed first so the lookups can match local element names.
                var document = XDocument.Parse(currentFile.XmlContent.RemoveNamespaceFromXml());
                operationType = null;

                // ElementExists searches for tpNF anywhere, but the value is read from ide/tpNF;
                // if that path is missing, the resulting exception also ends in null.
                if (document.ElementExists("tpNF"))
                    operationType = Convert.ToInt32(document.FindElement("ide").FindChild("tpNF").ValueOrDefault());
            }
            catch
            {
                operationType = null;
            }
        }
    }
}
