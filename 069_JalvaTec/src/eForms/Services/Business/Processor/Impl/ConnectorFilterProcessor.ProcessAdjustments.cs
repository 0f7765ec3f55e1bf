/*
 * Helpers of ConnectorFilterProcessor that adjust documents arriving on an input connection and
 * record their outcome. They edit request XML, strip configured tags, fill the ERP control value,
 * shift dates, pull B2B data from the emission process into cancel or correction extradocs, and
 * append stored additional data on reprocessing. When a document is rejected, a chain of calls
 * finalizes its log document, stores the original process, writes messages and statuses, and feeds
 * reporting. The methods share state through _filterProcessor and the _filterProcessID and
 * _errorIntegrationProcessType fields. Most of them mutate the NewProcessVO they receive rather
 * than returning a new one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using JalvaTec.eForms.DataServices.Extensions.Helper;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.PowerBI;
using JalvaTec.eForms.Services.Business.PowerBI.Context.NFe;
using JalvaTec.eForms.Services.ConciliacaoFiscalFinanceira;
using JalvaTec.eForms.Services.Util;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.Processor.Impl;
using JalvaTec.Services.Util;
using JalvaTec.Util;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    /// <summary>
    /// Classe resvponsável por tratar os documento recebidos nas CONEXÕES DE ENTRADA(inputConnection)
    /// </summary>
    public partial class ConnectorFilterProcessor : FilterProcessor
    {
        #region Methods

        /// <summary>
        /// Parses the request, writes the error code and description into it, and returns the
        /// re-serialized XML; XDocument.ToString does not emit an XML declaration.
        /// </summary>
        private string InsertErrorToRecopiRequest(string xmlRequest, string code, string message)
        {
            var xml = XDocument.Parse(xmlRequest);

            // The test is a plain text search on the raw string, not an element lookup, so any
            // occurrence of the name in the text selects the overwrite branch.
            if (xmlRequest.IndexOf("ErroGeralStatus") > -1)
            {
                xml.FindElement("ErroGeralStatus").SetValue(code);
                xml.FindElement("ErroGeralDescricao").SetValue(message);
            }
            else
            {
                var e = xml.FindElement("ListaSolicitacoes");
                // The new elements take the namespace of ListaSolicitacoes, so LINQ to XML
                // serializes them in the parent's namespace instead of adding xmlns="" to each;
                // they are appended after the existing children.
                var status = new XElement(e.Name.Namespace + "ErroGeralStatus");
                var descricao = new XElement(e.Name.Namespace + "ErroGeralDescricao");

                status.SetValue(code);
                descricao.SetValue(message);

                e.Add(status);
                e.Add(descricao);
            }

            return xml.ToString();
        }

        /// <summary>
        /// Logs each configured path, removes those tags from DocumentDeCompressed, then puts the
        /// NFe or MDFe default namespace back on the root.
        /// </summary>
        private void RemovePreConfiguredTags(NewProcessVO process)
        {
            List<string> tagsPath = new List<string>();

            tagsPath = GetTagsPaths();

            foreach (var path in tagsPath)
            {
                _log.Info("Tag configurada para remoção na conexão de saída: " + path);
            }

            process.DocumentDeCompressed = HelperXml.RemoveTagsByTagPaths(process.DocumentDeCompressed, tagsPath);

            // Only the exact text "<NFe>" or "<MDFe>" is replaced, so a root that already carries
            // attributes or an xmlns is left unchanged.
            process.DocumentDeCompressed = process.DocumentDeCompressed
                .Replace("<NFe>", "<NFe xmlns=\"http://www.portalfiscal.inf.br/nfe\">")
                .Replace("<MDFe>", "<MDFe xmlns=\"http://www.portalfiscal.inf.br/mdfe\">");
        }

        /// <summary>
        /// Returns the TagsToRemove list of the output connection when it is an NFe or MDFe
        /// connection; any other connection type yields an empty list, so no paths are removed.
        /// </summary>
        private List<string> GetTagsPaths()
        {
            if (_filterProcessor.TorrelioJob.TORRELIOLinkComponent.OutputConnection
                is eForms.VO.Connection.OutputConnection.NfeConnectionVO)
            {
                return (_filterProcessor.TorrelioJob.TORRELIOLinkComponent.OutputConnection as eForms.VO.Connection.OutputConnection.NfeConnectionVO).TagsToRemove;
            }
            if (_filterProcessor.TorrelioJob.TORRELIOLinkComponent.OutputConnection
              is eForms.Services.Business.OutputConnection.MdfeConnectionVO)
            {
                return (_filterProcessor.TorrelioJob.TORRELIOLinkComponent.OutputConnection as eForms.Services.Business.OutputConnection.MdfeConnectionVO).TagsToRemove;
            }


            return new List<string>();
        }

        /// <summary>
        /// The direct cast requires the job to be a TORRELIOEletronicJobVO. FileType or TypeFile is
        /// read depending on the integration class, and an empty string is returned for any other
        /// integration.
        /// </summary>
        private string GetIntegrationType()
        {
            var job = (TORRELIOEletronicJobVO)_filterProcessor.TorrelioJob;

            if (job.Integration is JalvaTec.Services.Business.Integration.DefaultIntegrationVO)
            {
                var integration = (JalvaTec.Services.Business.Integration.DefaultIntegrationVO)job.Integration;

                return integration.FileType;
            }

            if (job.Integration is JalvaTec.Services.Business.Integration.DatabaseIntegrationVO)
            {
                var integration = (JalvaTec.Services.Business.Integration.DatabaseIntegrationVO)job.Integration;

                return integration.TypeFile;
            }

            return string.Empty;
        }

        /// <summary>
        /// Only NFeSend and MDFeSend processes are handled, and only when ExtraDoc mentions
        /// erpcontrol in any letter case.
        /// </summary>
        private void SetErpControlValue(NewProcessVO process)
        {
            if (process.ProcessorType.IsEqualsAny(ProcessorEnum.NFeSend, ProcessorEnum.MDFeSend))
            {
                if (!string.IsNullOrEmpty(process.ExtraDoc) && process.ExtraDoc.ToLower().Contains("erpcontrol"))
                {
                    // The whole ExtraDoc is lowercased before parsing, so the element names match
                    // in any case; the value loses its original case and is uppercased below.
                    var erpControl = XDocument
                        .Parse(process.ExtraDoc.ToLower())
                        .FindElement("dadosadic")
                        .FindChild("erpcontrol")
                        .ValueOrDefault();

                    // Set only on a log document that exists but is not yet saved (LogDocId <= 0).
                    // The value is truncated to 50 characters, so a 60-character value keeps its
                    // first 50 in upper case.
                    if (process.LogDocId <= 0 && process.LogDoc != null)
                        process.LogDoc.ErpControl = erpControl.Substring(0, Math.Min(erpControl.Length, 50)).ToUpper();
                }
            }
        }

        /// <summary>
        /// Logs the certificate failure, rejects the document, then creates an integration process
        /// of type IntegrationSendRule10 with NotProcessed status.
        /// </summary>
        private void HandleCertificateError(NewProcessVO process, string errorMessage)
        {
            _log.DebugFormat("Falha ao carregar o certificado digital. Rejeitando o documento {0}, detalhes: {1}",
                  _filterProcessor.InputFileName, errorMessage);

            // RejectDocument returns the same instance it receives, so the caller's object already
            // carries the log document changes.
            process = RejectDocument(process);

            // The shared field is set before CreateIntegrationProcess so it matches the type used
            // for this error.
            _errorIntegrationProcessType = ProcessorEnum.IntegrationSendRule10;
            ERPManager.CreateIntegrationProcess(_filterProcessor.TorrelioJob, process, _errorIntegrationProcessType, NewProcessStatus.NotProcessed);
        }

        /// <summary>
        /// Finalizes the log document, stores the original process linked to it, records a rejected
        /// status with an internal-error message, and for NFeSend also feeds reporting.
        /// </summary>
        private NewProcessVO RejectDocument(NewProcessVO process)
        {
            // A saved log document is reloaded from the service, then marked Finalized both in
            // memory and in storage.
            if (process.LogDocId > 0)
            {
                process.LogDoc = _filterProcessor.LogDocumentService.FindLogDocumentById(process.LogDocId);
                process.LogDoc.PendingStatus = LogDocumentPendingStatusEnum.Finalized;
                _filterProcessor.LogDocumentService.SetDocumentStatus(process.LogDoc.DocumentId, LogDocumentPendingStatusEnum.Finalized);
            }
            else if (process.LogDoc != null && process.LogDocId < 1)
            {
                process.LogDoc.PendingStatus = LogDocumentPendingStatusEnum.Finalized;
                var logStatus = LogDocumentStatusEnum.Blocked;
                _filterProcessor.LogDocumentService.InsertLogDocument(process.LogDoc, true, logStatus);
                process.LogDocId = process.LogDoc.DocumentId;
            }

            // Whether the process type is an event decides which original process is fetched.
            var originProcess = GetOriginalProcess(_filterProcessor, EventsHelper.IsEventProcessType(process.ProcessorType));

            // In the central environment, the tracking data is stripped from the original document
            // before it is stored again.
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient && originProcess.OriginalDocument.IndexOf("<codigoRastreamento") != -1)
            {
                var originalDocument = HelperXml.ReplaceCharactersInXML(_filterProcessor.OriginalDocument);
                var xmlDoc = XDocument.Parse(originalDocument);

                // FindElement yields one element per call, so the loop removes nomeArquivo and
                // codigoRastreamento one pass at a time until neither exists.
                while (xmlDoc.ElementExists("nomeArquivo") || xmlDoc.ElementExists("codigoRastreamento"))
                {
                    xmlDoc.FindElement("nomeArquivo")?.Remove();
                    xmlDoc.FindElement("codigoRastreamento")?.Remove();
                }

                originProcess.OriginalDocument = xmlDoc.ToString();
            }

            originProcess.LogDocId = process.LogDocId;
            // The id of the stored process goes into _filterProcessID, and the message and status
            // calls below use it.
            _filterProcessID = _filterProcessor.ProcessService.AddProcess(originProcess);

            _processorVO.LogDocumentService.SetDocumentStatus(process.LogDocId, LogDocumentPendingStatusEnum.Finalized);

            // Nullify requests in the central environment get RejectedNullify, and every other
            // case gets Rejected. Both pass the ERRO_INTERNO message code as the enum's hash code.
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient && process.ProcessorType.IsEqualsAny(ProcessorEnum.NFeNullify, ProcessorEnum.CTeNullify))
                MessagesManager.InsertLogMessageAndStatus(_filterProcessID, process.LogDocId, LogDocumentStatusEnum.RejectedNullify, eFormsMessages.MessageFactoryType.NFe, eFormsMessages.StatusMessages.Erro, eFormsMessages.Messages.ERRO_INTERNO.GetHashCode());
            else
                MessagesManager.InsertLogMessageAndStatus(_filterProcessID, process.LogDocId, LogDocumentStatusEnum.Rejected, eFormsMessages.MessageFactoryType.NFe, eFormsMessages.StatusMessages.Erro, eFormsMessages.Messages.ERRO_INTERNO.GetHashCode());

            // Only NFe emissions are reported, with the internal-error code used as cStat.
            if (process.ProcessorType == ProcessorEnum.NFeSend)
                InsertPowerBIReport(process, eFormsMessages.Messages.ERRO_INTERNO.GetHashCode());

            return process;
        }

        /// <summary>
        /// Returns true, blocking the incoming document, only when its key is a contingency
        /// emission while the latest normal-emission log document with the same key is still
        /// pending a return or in processing.
        /// </summary>
        private bool VerifyIfPreviousDocumentIsProcessing(NewProcessVO process)
        {
            var docs = _filterProcessor.LogDocumentService.FindAllLogDocumentBySemanticKey(process.JobID, process.DocumentKey, true);

            if (docs.Count > 0)
            {
                // Takes the last document in list order whose TpEmis is "1". If there is none,
                // nothing blocks.
                var lastSavedDoc = docs.LastOrDefault(x => x.TpEmis.Equals("1"));

                if (lastSavedDoc == null)
                    return false;

                var lastSavedStatus = _filterProcessor.LogDocumentService.FindLatestLogDocumentStatus(lastSavedDoc.DocumentId);

                // After the prefix is removed, index 34 of the 44-digit access key is the tpEmis
                // digit, after cUF(2), AAMM(4), CNPJ(14), mod(2), serie(3) and nNF(9). The value
                // "2" is treated here as contingency.
                var isContingency = process.DocumentKey.RemoveDocumentKeyPrefix().Substring(34, 1).Equals("2");

                if (isContingency && lastSavedDoc.TpEmis.Equals("1") && lastSavedStatus.IsEqualsAny(LogDocumentStatusEnum.ReturnPendency, LogDocumentStatusEnum.DocumentInProcessing))
                {
                    _log.DebugFormat("Documento de contingência bloqueado, pois o documento anterior com chave: {0} está pendente de retorno", lastSavedDoc.DocumentKey);

                    // The message and the DocumentInProcessing status are written against the
                    // previous document, under the current ProcessID.
                    MessagesManager.InsertLogMessage(_filterProcessor.ProcessID, lastSavedDoc.DocumentId, eFormsMessages.Messages.DOCUMENTO_ANTERIOR_COM_STATUS_PENDENTE_DE_RETORNO,
                        eFormsMessages.StatusMessages.Erro, null);

                    MessagesManager.InsertLogStatus(_filterProcessor.ProcessID, lastSavedDoc.DocumentId, LogDocumentStatusEnum.DocumentInProcessing);

                    return true;
                }
            }

            return false;
        }

        private void InsertPowerBIReport(NewProcessVO process, int cstat)
        {
            // Any exception, including one from a job that is not TorrelioNfeJobVO, is swallowed,
            // so the caller continues either way.
            try
            {
                // Builds a synthetic protocol from cstat and its message text, then sends the same
                // context to data analysis and/or fiscal-financial reconciliation, depending on
                // which job flags are on.
                var job = _filterProcessor.TorrelioJob as TorrelioNfeJobVO;

                if (job.TORRELIOSpaceDataAnalysis || job.TORRELIOSpaceFinancialReconciliation)
                {
                    var documentKey = process.DocumentKey.RemoveDocumentKeyPrefix();
                    var xml = process.DocumentDeCompressed;
                    var xMotivo = JalvaTec.Services.Util.MessageFactory.NFe.GetMessage(cstat);
                    // MountFakeInfProt wraps the document with a protocol carrying this cstat and
                    // xMotivo, so reporting sees the rejection as a returned status.
                    var retXml = HelperXml.MountFakeInfProt(xml, cstat, xMotivo);

                    var context = new NFeEmissionContext()
                    {
                        Job = job,
                        DocumentKey = documentKey,
                        DocumentLegacy = xml,
                        DocumentType = eForms.VO.PowerBI.Enum.DocumentTypeEnum.Documento,
                        RetXml = retXml
                    };

                    if (job.TORRELIOSpaceDataAnalysis)
                    {
                        _log.DebugFormat("Iniciando processo de Análise de dados para o documento {0}", context.DocumentKey);
                        PowerBIManager.InsertNFeEmission(context);
                    }

                    if (job.TORRELIOSpaceFinancialReconciliation)
                    {
                        _log.DebugFormat("Iniciando processo de Conciliação Fiscal-Financeira para o documento {0}", context.DocumentKey);
                        TaxFinancialReconciliationManager.InsertNFeEmissionCFF(context);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Re-points the process to an earlier log document with the same semantic key that already
        /// reached an authorized, cancelled or closed status. It replaces LogDoc, LogDocId and
        /// DocumentKey; if no earlier document qualifies, the process is unchanged.
        /// </summary>
        private void ValidatePreviousDocumentKeyForAdjust(NewProcessVO process)
        {
            var logDocuments = _filterProcessor.LogDocumentService.FindAllLogDocumentBySemanticKey(process.JobID, process.DocumentKey, true);
            // The current log document and documents flagged BlockedDocumentKey are excluded. This
            // calls HasStatus once per candidate.
            logDocuments.RemoveAll(doc =>
            {
                if (doc.DocumentId == process.LogDocId)
                    return true;

                if (_filterProcessor.LogDocumentService.HasStatus(doc.DocumentId, LogDocumentStatusEnum.BlockedDocumentKey))
                    return true;

                return false;
            });

            if (logDocuments.Count > 0)
            {
                foreach (var logDocument in logDocuments)
                {
                    var allStatus = _filterProcessor.LogDocumentService.FindAllLogDocumentStatusEnum(logDocument.DocumentId);

                    // The first document in list order whose status history matches these statuses
                    // wins, and the loop stops there.
                    if (allStatus.Contains(LogDocumentStatusEnum.Authorized, LogDocumentStatusEnum.AuthorizedOutOfDate,
                        LogDocumentStatusEnum.Cancelled, LogDocumentStatusEnum.CancelledOutOfDate,
                        LogDocumentStatusEnum.Closed))
                    {
                        process.LogDoc = logDocument;
                        process.LogDocId = logDocument.DocumentId;
                        process.DocumentKey = logDocument.DocumentKey;

                        return;
                    }
                }
            }
        }

        private void ChangeDocumentDate(NewProcessVO process)
        {
            //Só deve alterar se o documento for NFEENVIO ou NFEEVENTO
            if (process.ProcessorType.IsEqualsAny(ProcessorEnum.NFeEvent, ProcessorEnum.NFeSend))
            {
                //Caso não seja trabalhado com ERP, então irá sair da aplicação sem alterar as datas do documento
                if ((_filterProcessor.TorrelioJob as TorrelioNfeJobVO).ERPState != eForms.VO.Schema.NFe.ERPState.ERPStateNFe.ERPState0)
                {
                    // The helper's result replaces the decompressed document.
                    process.DocumentDeCompressed = DataServiceHelper.ChangeDocumentDate(process.DocumentDeCompressed);
                }
            }
        }

        private void GenerateDateHourOut(NewProcessVO process)
        {
            // A job that is not TorrelioNfeJobVO never generates the date and hour.
            bool generateDateHour = _filterProcessor.TorrelioJob as TorrelioNfeJobVO != null ? (_filterProcessor.TorrelioJob as TorrelioNfeJobVO).GenerateDateHour : false;

            // All three conditions must hold: central environment, an NFeSend process, and the
            // job's GenerateDateHour flag.
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient && process.ProcessorType.IsEqualsAny(ProcessorEnum.NFeSend) && generateDateHour)
            {
                // The helper's result, with the date and hour out created or updated, replaces the
                // decompressed document.
                process.DocumentDeCompressed = DataServiceHelper.CreateOrUpdateDateHourOut(process.DocumentDeCompressed);
            }
        }

        /// <summary>
        /// Copies B2B data from the matching emission process into a cancel request's extradoc.
        /// This runs only when the job flag is on and the current ExtraDoc has no "&lt;b2b" in any
        /// case.
        /// </summary>
        private void SearchAutomaticallyB2BForCancel(NewProcessVO process, ProcessorEnum eventProcessType)
        {
            if ((process.ProcessorType.IsEqualsAny(ProcessorEnum.NFeCancel, ProcessorEnum.NFeCancelOrInut) || eventProcessType.IsEqualsAny(ProcessorEnum.NFeCancelEvent, ProcessorEnum.MDFeCancelEvent))
                && (_filterProcessor.TorrelioJob as TORRELIOEletronicJobVO).SearchAutomaticallyB2BForCancel && (string.IsNullOrEmpty(process.ExtraDoc) || !process.ExtraDoc.ToLower().Contains("<b2b")))
            {
                NewProcessVO nfeEmissionProcess = null;
                // The lookup follows process.ProcessorType. NFe cancel types and NFeEvent look for
                // NFeSend, MDFeEvent looks for MDFeSend, and any other type leaves the emission
                // process null, so nothing changes.
                switch (process.ProcessorType)
                {
                    case ProcessorEnum.NFeCancel:
                    case ProcessorEnum.NFeCancelOrInut:
                    case ProcessorEnum.NFeEvent:
                        nfeEmissionProcess = _filterProcessor.ProcessService.GetProcess(process.DocumentKey, ProcessorEnum.NFeSend);
                        break;
                    case ProcessorEnum.MDFeEvent:
                        nfeEmissionProcess = _filterProcessor.ProcessService.GetProcess(process.DocumentKey, ProcessorEnum.MDFeSend);
                        break;
                }

                if (nfeEmissionProcess != null && !string.IsNullOrEmpty(nfeEmissionProcess.ExtraDoc) && nfeEmissionProcess.ExtraDoc.ToLower().Contains("<b2b"))
                {
                    string dadosAdic = string.Empty;

                    // The check is case-sensitive. The child nodes of the current dadosAdic, text
                    // included, are serialized and kept after the B2B data.
                    if (!string.IsNullOrEmpty(process.ExtraDoc) && process.ExtraDoc.Contains("dadosAdic"))
                    {
                        var xelementDadosAdic = XDocument
                                                .Parse(process.ExtraDoc)
                                                .FindElement("dadosAdic");

                        foreach (var node in xelementDadosAdic.Nodes())
                        {
                            dadosAdic += node.ToString();
                        }
                    }

                    #region Busca o B2B no processo de emissão

                    // string.Join over the XElement sequence writes the full markup of every B2B
                    // element. Only the first B2BDirectory and B2BFileName are taken.
                    var extraDoc = XDocument.Parse(nfeEmissionProcess.ExtraDoc);
                    var b2B = extraDoc.FindElements("B2B");
                    var b2BDirectory = extraDoc.FindElement("B2BDirectory").ToStringOrEmpty();
                    var b2BFileName = extraDoc.FindElement("B2BFileName").ToStringOrEmpty();

                    #endregion

                    #region Junta infos do processo de cancelamento e do processo de emissão

                    // ExtraDoc is rebuilt whole in the order B2B, file name, directory, previous
                    // dadosAdic; anything else the old ExtraDoc held is dropped.
                    process.ExtraDoc = string.Format("<extradoc><dadosAdic>{0}{1}{2}{3}</dadosAdic></extradoc>",
                                                    b2B == null ? string.Empty : string.Join(string.Empty, b2B), b2BFileName, b2BDirectory, dadosAdic);
                    #endregion
                }

            }
        }
        /// <summary>
        /// Does the same for correction letters, keyed on eventProcessType NFeEvent or NFeCCe, and
        /// always looks up the NFeSend process for the same key.
        /// </summary>
        private void SearchAutomaticallyB2BForCCe(NewProcessVO process, ProcessorEnum eventProcessType)
        {
            // Procura pela B2B apenas para o tipo de processo nfeCCE e NfeCCeEvent e em documentos que não possuem parâmetro de B2B
            if (eventProcessType.IsEqualsAny(ProcessorEnum.NFeEvent, ProcessorEnum.NFeCCe)
                && (_filterProcessor.TorrelioJob as TORRELIOEletronicJobVO).SearchAutomaticallyB2BForCCe && (string.IsNullOrWhiteSpace(process.ExtraDoc) || !process.ExtraDoc.ToLower().Contains("<b2b")))
            {
                NewProcessVO nfeEmissionProcess = null;
                nfeEmissionProcess = _filterProcessor.ProcessService.GetProcess(process.DocumentKey, ProcessorEnum.NFeSend);

                // Realiza a montagem da B2b com base no NfeSend
                if (nfeEmissionProcess != null && !string.IsNullOrWhiteSpace(nfeEmissionProcess.ExtraDoc) && nfeEmissionProcess.ExtraDoc.ToLower().Contains("<b2b"))
                {
                    string dadosAdic = string.Empty;

                    // Procura por dados adicionais na documentação atual
                    if (!string.IsNullOrWhiteSpace(process.ExtraDoc) && process.ExtraDoc.Contains("dadosAdic"))
                    {
                        var xelementDadosAdic = XDocument
                                                .Parse(process.ExtraDoc)
                                                .FindElement("dadosAdic");

                        foreach (var node in xelementDadosAdic.Nodes())
                        {
                            dadosAdic += node.ToString();
                        }
                    }

                    #region Busca o B2B no processo de emissão

                    var extraDoc = XDocument.Parse(nfeEmissionProcess.ExtraDoc);
                    var b2B = extraDoc.FindElements("B2B");
                    // Unlike the cancel path, every B2BDirectory element is collected and joined
                    // here, not only the first.
                    var b2BDirectory = extraDoc.FindElements("B2BDirectory");
                    var b2BFileName = extraDoc.FindElement("B2BFileName").ToStringOrEmpty();

                    #endregion

                    #region Junta infos do processo de carta de correção e do processo de emissão
                    var b2BResult = b2B == null ? string.Empty : string.Join(string.Empty, b2B); // Adiciona o B2B no início
                    var b2BDirectoryResult = b2BDirectory == null ? string.Empty : string.Join(string.Empty, b2BDirectory);

                    process.ExtraDoc = string.Format("<extradoc><dadosAdic>{0}{1}{2}{3}</dadosAdic></extradoc>",
                                                    b2BResult, b2BFileName, b2BDirectoryResult, dadosAdic);

                    #endregion
                }

            }
        }

        /// <summary>
        /// On reprocessing (a Filter process with no ExtraDoc), finds the additional data stored
        /// for the same document number and job and injects it into every XML in the list.
        /// </summary>
        private void AddExtraDocData(List<string> eXmlList)
        {
            if (string.IsNullOrWhiteSpace(_filterProcessor.ExtraDoc)
                    && _filterProcessor.ProcessType == ProcessorEnum.Filter)
            {
                var newXmlList = new List<string>();
                var extraDoc = string.Empty;
                var docElement = SwitchDocElement();

                var xDoc = XDocument.Parse(_filterProcessor.OriginalDocument);
                // The key comes from the Id attribute of the document's inf element, with its
                // prefix removed.
                var docKey = xDoc.FindElement(docElement).FindAttribute("Id").ValueOrDefault().RemoveDocumentKeyPrefix();

                /*
                 * Avulso de MDF-e e CT-e vai com chave antiga, 44 dígitos
                 * Mas na hora de buscar no banco é 14 números com pontuação
                 * Por isso necessita da transformação abaixo
                 */
                var cnpj = default(string);
                var serie = default(string);
                var numeroDoc = default(string);
                var dataEmis = default(string);
                var modelo = default(string);

                HelperXml.GetDocumentNumberFields(docKey.ToString(), out cnpj, out serie, out numeroDoc, out dataEmis, out modelo);
                var paramsNCPJAlfa = HelperXml.GetParamsCNPJAlfa(cnpj);
                // When no CNPJ parameters resolve, the list is left as it was.
                if (paramsNCPJAlfa == null)
                {
                    _log.DebugFormat("Parâmetros do CNPJ não encontrados para o CNPJ '{0}'. Ignorando adição de dados adicionais.", cnpj);
                    return;
                }

                // The search uses the CNPJ split into base, order and check digits, together with
                // series, number and emission date.
                var docNumberFields = new DocNumberFields(paramsNCPJAlfa.CnpjBase, paramsNCPJAlfa.CnpjOrdem, paramsNCPJAlfa.CnpjDv, serie, numeroDoc, dataEmis);

                extraDoc = _filterProcessor.LogDocumentService.FindExtraDocByDocumentNumberCutAndJobID(docNumberFields, _filterProcessor.TorrelioJob.id);

                if (!string.IsNullOrWhiteSpace(extraDoc))
                {
                    extraDoc = CleanExtraDoc(extraDoc);

                    foreach (var eXml in eXmlList)
                    {
                        // If a dadosAdic exists, the data is appended inside it. Otherwise a new
                        // dadosAdic is placed before the closing inf tag, so "</infNFe>" becomes
                        // "<dadosAdic>X</dadosAdic>\n</infNFe>". Replace affects every occurrence.
                        if (eXml.Contains("</dadosAdic>"))
                            newXmlList.Add(eXml.Replace("</dadosAdic>", extraDoc + "</dadosAdic>"));
                        else
                            newXmlList.Add(eXml.Replace("</" + docElement + ">", "<dadosAdic>" + extraDoc + "</dadosAdic>\n</" + docElement + ">"));
                    }

                    // The list is refilled in place, so the caller's reference sees the new
                    // content.
                    eXmlList.Clear();
                    eXmlList.AddRange(newXmlList);
                }
                else
                    _log.DebugFormat("Não foram encontrados dados adicionais para adicionar ao reprocessamento do documento {0}", _filterProcessor.DocumentKey);

            }
        }

        /// <summary>
        /// Decompresses the stored extradoc and saves the full text in _filterProcessor.ExtraDoc.
        /// It then strips the extradoc and dadosAdic wrapper tags, so
        /// "&lt;extradoc&gt;&lt;dadosAdic&gt;&lt;B2B/&gt;&lt;/dadosAdic&gt;&lt;/extradoc&gt;"
        /// becomes "&lt;B2B/&gt;".
        /// </summary>
        private string CleanExtraDoc(string extraDoc)
        {
            extraDoc = Compression.DeCompress(extraDoc);
            _filterProcessor.ExtraDoc = extraDoc;
            extraDoc = extraDoc.Replace("<extradoc>", string.Empty);
            extraDoc = extraDoc.Replace("</extradoc>", string.Empty);
            extraDoc = extraDoc.Replace("<dadosAdic>", string.Empty);
            extraDoc = extraDoc.Replace("</dadosAdic>", string.Empty);

            return extraDoc;
        }

        /// <summary>
        /// Maps the job type to the name of the element that carries the document Id, falling back
        /// to "infDoc" for other jobs.
        /// </summary>
        private string SwitchDocElement()
        {
            if (_filterProcessor.TorrelioJob is TorrelioNfeJobVO) return "infNFe";

            if (_filterProcessor.TorrelioJob is TorrelioCteJobVO) return "infCTe";

            if (_filterProcessor.TorrelioJob is TorrelioMDFeJobVO) return "infMDFe";

            return "infDoc";
        }

        #endregion
    }
}
