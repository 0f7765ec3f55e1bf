/*
 * Runs the checks and adjustments a CTe document goes through in the connector filter before it is
 * sent or integrated. It rejects documents whose UF differs from the output connection and
 * delivery-receipt events whose content fails validation. It also strips configured tags and event
 * namespaces, copies an ERP control value into the log document, records certificate failures, and
 * copies B2B data from the earlier send onto cancel and CCe events. The rejection paths follow one
 * order: persist the log document, create process and process-data records, write status and
 * message logs, then register an integration process. Shared state comes from _filterProcessor,
 * its TorrelioJob and output connection, and the _pool services, mostly called through
 * _databaseAccessFacade.
 */
using JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract;
using JalvaTec.eForms.New.Core.Business.Model.Entity.TorrelioDocument;
using JalvaTec.eForms.New.Core.Business.Model.Entity.TorrelioXml;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.Object.Exception;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Geral;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Adapter;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.Services.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using JalvaTec.eFormsMessages;
using StatusMessages = JalvaTec.eForms.New.Core.Business.Model.Enum.StatusMessages;
using MessageType = JalvaTec.eForms.New.Core.Business.Model.Enum.MessageType;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;

namespace JalvaTec.eForms.New.CTeServices.Processor
{
    public partial class CTeConnectorFilterProcessor : AbstractConnectorFilterProcessor
    {
        #region Private Methods
        /// <summary>
        /// Returns false when the document must not go on: the first cUF in the XML differs from
        /// the UF of the job's output connection and the job enables the check. When the check is
        /// off, the XML is not parsed at all.
        /// </summary>
        private bool ValidateUFBeforaSend(string xml, ProcessVO process)
        {
            var torrelioCteJob = (JalvaTec.eForms.New.Core.Business.Model.VO.Job.TorrelioCteJobVO)_filterProcessor.TorrelioJob;

            GetUFByJob(torrelioCteJob, out int outputUF);

            if (torrelioCteJob.JobConfigXmlObject.Fields.ValidateUFBeforeSend)
            {
                XDocument doc = XDocument.Parse(xml);

                // A missing cUF element gives null, which Convert turns into 0, so it mismatches
                // any nonzero connection UF. Example: cUF 35 against a connection Uf of 41 takes
                // the rejection path.
                int xmlUF = Convert.ToInt16(doc.FindElement("cUF")?.ValueOrDefault());

                if (xmlUF != outputUF)
                {
                    // Stores the reason in the shared processor field so later code can see why
                    // this document stopped.
                    _errorIntegrationProcessType = ProcessorEnum.Integration_NotProcess_UF_Job;

                    // The log document needs a database id before the process, status and message
                    // rows below can point to it.
                    if (process.LogDocument != null && process.LogDocument.Id < 1)
                        process.LogDocument = _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentService.Create(process.LogDocument));

                    _filterProcessorRegistryProcess = SaveRegistryProcess(_filterProcessor);

                    if (process.LogDocument.Id > 0)
                    {
                        process.RegistryProcess = _filterProcessorRegistryProcess;

                        // Create returns the stored process, and it replaces the local reference
                        // so the status and message inserts use the persisted record.
                        process = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.Create(process));

                        // Status 2 is the same value the certificate-error path writes for a
                        // rejected document.
                        process.LogDocument.DocumentStatus = 2;

                        _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentService.UpdateById(process.LogDocument, process.LogDocument.GetPropertyInfo(() => process.LogDocument.DocumentStatus)));

                        _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(process, process.LogDocument
                            , MessageKindEnum.Geral, StatusMessages.Sucesso, Messages.m0369.GetHashCode(), null, MessageType.Geral));

                        _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentStatusService.InsertLogStatus(process, process.LogDocument, null
                            , LogDocumentStatusEnum.Integrated));
                    }

                    // Process data is created only if it is not stored yet, and this happens even
                    // when the log document could not be persisted.
                    if (process.ProcessDataId < 1)
                    {
                        process.ProcessData = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessDataService.Create(process.ProcessData));
                    }

                    _log.DebugFormat("Documento {0} processado com UF diferente do configurado no job, não será processado", process.LogDocument.DocumentKey);

                    // Registers the UF-mismatch integration process last, after all database rows
                    // exist.
                    _integrationHelper.CreateIntegrationProcess(_filterProcessor.TorrelioJob, process, ProcessorEnum.Integration_NotProcess_UF_Job);

                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Reads the UF from the current job's output connection and does not use the job argument.
        /// </summary>
        private void GetUFByJob(TorrelioCteJobVO job, out int outputUF)
        {
            outputUF = (_filterProcessor.TorrelioJob.TorrelioLinkComponent.OutputConnection as CteConnectionVO).Uf;
        }

        /// <summary>
        /// Returns false only for a delivery-receipt event whose content fails validation, after
        /// recording the rejection. Any other document passes unchanged.
        /// </summary>
        protected virtual bool ValidateDeliveryReceiptEvent(ProcessVO process)
        {
            if (EventIsReceiptDelivery(process))
            {
                if (!ValidateContentDeliveryReceiptEvent(process))
                {
                    VerifyEventProcessLogDocIdAndStatus(process, true);

                    // Unsaved process data is created before the reject integration process is
                    // registered, so that record can refer to it.
                    if (process.ProcessData != null && process.ProcessData.Id < 1)
                        process.ProcessData = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessDataService.Create(process.ProcessData));

                    _integrationHelper.CreateIntegrationProcess(_filterProcessor.TorrelioJob, process, ProcessorEnum.IntegrationRejectDeliveryReceiptEvent);
                    // This message is written against _filterProcessorProcess rather than the
                    // process passed in.
                    _databaseAccessFacade.InvokeSingleMethod(() =>
                    _pool.LogDocumentMessageService.InsertLogMessage(_filterProcessorProcess, process.LogDocument, MessageKindEnum.Geral,
                        StatusMessages.Sucesso, Messages.m0364.GetHashCode(), null, MessageType.Geral)
                    );

                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// A plain substring test on the legacy XML. It matches only this exact text, so a
        /// namespace prefix or whitespace inside the tags is not detected.
        /// </summary>
        private bool EventIsReceiptDelivery(ProcessVO process)
        {
            return process.ProcessData.DocumentLegacy.Contains("<tpEvento>110180</tpEvento>");
        }

        /// <summary>
        /// Does nothing when the output connection lists no tag paths. Otherwise it logs each path,
        /// removes those tags from the legacy XML and rewrites it in place.
        /// </summary>
        private void RemovePreConfiguredTags(ProcessVO process)
        {
            List<string> tagsPaths = new List<string>();

            tagsPaths = GetTagsPaths();

            if (tagsPaths.Any())
            {
                foreach (var tagPath in tagsPaths)
                {
                    _log.Info("Tag configurada para remoção na conexão de saída: " + tagPath);
                }

                process.ProcessData.DocumentLegacy = _xmlHelper.RemoveTagsByTagPaths(process.ProcessData.DocumentLegacy, tagsPaths);
                // Only a bare `<CTe>` opening tag with no attributes is matched, and it gets the
                // portal fiscal CTe namespace added.
                process.ProcessData.DocumentLegacy = process.ProcessData.DocumentLegacy.Replace("<CTe>", "<CTe xmlns=\"http://www.portalfiscal.inf.br/cte\">");
            }
        }

        /// <summary>
        /// Gives an empty list when the output connection is not a CTe connection, so tag removal
        /// is skipped for other connection types.
        /// </summary>
        private List<string> GetTagsPaths()
        {
            if (_filterProcessor.TorrelioJob.TorrelioLinkComponent.OutputConnection is CteConnectionVO)
                return (_filterProcessor.TorrelioJob.TorrelioLinkComponent.OutputConnection as CteConnectionVO).ConfigXmlObject.Fields.TagsToRemove;
            return new List<string>();
        }

        /// <summary>
        /// Applies to CTeSend processes with non-blank ExtraDoc. It takes erpcontrol from
        /// dadosadic, keeps at most 50 characters and stores the value upper-cased on the log
        /// document.
        /// </summary>
        private void SetErpControlValue(ProcessVO process)
        {
            if (string.IsNullOrWhiteSpace(process.ProcessData.ExtraDoc))
                return;

            // The whole ExtraDoc is lower-cased before parsing, so element lookups below must use
            // lower-case names whatever the original casing was.
            var extraDoc = process.ProcessData.ExtraDoc.ToLower();

            if (process.Kind.IsEqualsAny(ProcessorEnum.CTeSend))
            {
                if (!string.IsNullOrEmpty(extraDoc) && extraDoc.Contains("erpcontrol"))
                {
                    XDocument doc = XDocument.Parse(extraDoc);

                    XElement dadosAdic = doc.FindElement("dadosadic");

                    string erpControl = dadosAdic?.FindChild("erpcontrol").ValueOrDefault();

                    if (!string.IsNullOrWhiteSpace(erpControl))
                    {
                        // Example: a 60-character value keeps its first 50 characters, and a
                        // 12-character value stays whole.
                        erpControl = erpControl.Substring(0, Math.Min(erpControl.Length, 50));

                        process.LogDocument.ErpControl = string.IsNullOrWhiteSpace(erpControl)
                            ? erpControl
                            : erpControl.ToUpper();
                    }
                }
            }
        }



        /// <summary>
        /// Only for ERP-format adapters. It rewrites each event XML in the list, stripping the CTe
        /// namespace declaration from known event root tags when the chosen connection enables
        /// RemoveEventNamespaces.
        /// </summary>
        private void CheckRemoveEventNamespaces(List<string> eXmlList, IAdapter adapter)
        {
            if (adapter.ProcessorType.IsEqualsAny(ProcessorEnum.ProcessaXML_FormatoSistemaERP))
            {
                List<string> newXmlList = new List<string>();
                foreach (var eXml in eXmlList)
                {
                    var eventChCTe = XDocument.Parse(eXml);

                    // Takes the single character at index 34 of the chCTe value after its prefix
                    // is removed. A key shorter than 35 characters makes Substring throw.
                    var cteNumber = eventChCTe.FindElement("chCTe").ValueOrDefault().RemoveDocumentKeyPrefix().Substring(34, 1);

                    CteConnectionVO conn;

                    // A character of 7 or 8 picks the job's SVC connection for that number, for
                    // example GetCTeSVCConnection(7, ...). Any other character uses the normal
                    // output connection.
                    if (cteNumber.IsEqualsAny("7", "8"))
                    {
                        conn = _outputConnectionHelper.GetCTeSVCConnection(Convert.ToInt32(cteNumber),
                            ((JalvaTec.eForms.New.Core.Business.Model.VO.Job.TorrelioCteJobVO)_filterProcessor.TorrelioJob).SVCConnection);
                    }
                    else
                    {
                        conn = (CteConnectionVO)_filterProcessor.TorrelioJob.TorrelioLinkComponent.OutputConnection;
                    }

                    string newXml = eXml;

                    if (conn != null && conn.ConfigXmlObject.Fields.RemoveEventNamespaces)
                    {
                        string[] eventTags = { "evCancCTe", "evCCeCTe", "evRegMultimodal", "evCECTe", "evCancCECTe", "evPrestDesacordo", "evCancPrestDesacordo", "evGTV", "evIECTe", "evCancIECTe", "evVincPgto", "evCancVincPgto" };

                        foreach (var tag in eventTags)
                        {
                            // Example: `<evCancCTe xmlns="...cte">` becomes `<evCancCTe>`. Single
                            // or double quotes and spaces around the equals sign are accepted, and
                            // the rest of the tag is kept.
                            newXml = Regex.Replace(newXml, $"<{tag}\\s+xmlns\\s*=\\s*[\"']http://www\\.portalfiscal\\.inf\\.br/cte[\"']", $"<{tag}");
                        }
                    }

                    newXmlList.Add(newXml);
                }

                // The list is refilled in place rather than replaced, so the caller's own
                // reference sees the rewritten XML.
                eXmlList.Clear();
                eXmlList.AddRange(newXmlList);
            }
        }
        /// <summary>
        /// Records a document rejected for a certificate load failure: the log document gets status
        /// 2, the process is stored as Error, status and messages are logged, then a
        /// signature-reject integration is registered.
        /// </summary>
        private void HandleCertificateError(ProcessVO process, string errorMessage)
        {
            _log.DebugFormat("Falha ao carregar o certificado digital. Rejeitando o documento {0}, detalhes: {1}", _filterProcessor.InputFileName, errorMessage);

            // An existing log document has only its status updated. A new one gets the status set
            // before Create, so it is stored already rejected.
            if (process.LogDocument.Id > 0)
            {
                process.LogDocument.DocumentStatus = 2;
                _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentService.UpdateById(process.LogDocument, process.LogDocument.GetPropertyInfo(() => process.LogDocument.DocumentStatus)));

            }
            else if (process.LogDocument != null && process.LogDocument.Id < 1)
            {
                process.LogDocument.DocumentStatus = 2;
                process.LogDocument = _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentService.Create(process.LogDocument));
            }

            process.ProcessStatus = ProcessStatusEnum.Error;
            process = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.Create(process));

            _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentStatusService.InsertLogStatus(process, process.LogDocument, 290, LogDocumentStatusEnum.Integrated));
            _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(process, process.LogDocument, MessageKindEnum.Geral, StatusMessages.Sucesso, Messages.m0305.GetHashCode(), null, MessageType.Geral));
            InsertLog(_filterProcessor, MessageFactory.Geral.GetMessage(Messages.m0082.GetHashCode()));
            // The log document id is copied after persistence so the reject integration created
            // next carries the stored id.
            _filterProcessor.LogDocID = process.LogDocument.Id;
            _integrationHelper.CreateIntegrationProcess(_filterProcessor, ProcessorEnum.IntegrationReject_Signature, null);
        }

        /// <summary>
        /// For the listed process kinds or a cancel event, when the job enables it and the current
        /// ExtraDoc has no `&lt;b2b` element, this copies the B2B data from the CTeSend process of
        /// the same log document.
        /// </summary>
        private void SearchAutomaticallyB2BForCancel(ProcessVO process, ProcessorEnum eventProcessType)
        {
            if (process.Kind.IsEqualsAny(ProcessorEnum.EmissorCte_Integration, ProcessorEnum.RecebeProcessaXmlCteProphetNfe_Padrao_Integration) || eventProcessType == ProcessorEnum.Integration_Cte_Cancel)
            {
                if ((_filterProcessor.TorrelioJob as TorrelioEletronicJobVO).JobConfigXmlObject.Fields.SearchAutomaticallyB2BForCancel
                    && (string.IsNullOrEmpty(process.ProcessData.ExtraDoc) || !process.ProcessData.ExtraDoc.ToLower().Contains("<b2b")))
                {
                    var processAssociated = _pool.ProcessService.GetProcess(process.LogDocument.Id, ProcessorEnum.CTeSend);

                    if (processAssociated != null)
                    {
                        processAssociated.ProcessData = _pool.ProcessDataService.GetById(processAssociated.ProcessDataId);

                        if (processAssociated.ProcessData != null && !string.IsNullOrEmpty(processAssociated.ProcessData.ExtraDoc) && processAssociated.ProcessData.ExtraDoc.ToLower().Contains("<b2b"))
                        {
                            var doc = XDocument.Parse(processAssociated.ProcessData.ExtraDoc);

                            var nodeB2B = doc.FindElements("B2B");

                            // Only the first B2BDirectory element is used here, while every B2B
                            // element is joined.
                            var nodeB2BDirectory = doc.FindElement("B2BDirectory").ToStringOrEmpty();

                            // Replaces the whole current ExtraDoc, so any other content it held is
                            // lost.
                            process.ProcessData.ExtraDoc = string.Format("<extradoc><dadosAdic>{0}{1}</dadosAdic></extradoc>",
                                nodeB2B == null ? string.Empty : string.Join(string.Empty, nodeB2B), nodeB2BDirectory);

                        }
                    }
                }
            }

        }
        /// <summary>
        /// Works like the cancel lookup but for CCe event types. Whitespace-only ExtraDoc counts as
        /// empty, and every B2BDirectory element is copied, not just the first.
        /// </summary>
        private void SearchAutomaticallyB2BForCCe(ProcessVO process, ProcessorEnum eventProcessType)
        {
            if (eventProcessType.IsEqualsAny(ProcessorEnum.ProcessaXML_FormatoSistemaERP, ProcessorEnum.Integration_Cte_Cancellation_Integration))
            {
                if ((_filterProcessor.TorrelioJob as TorrelioEletronicJobVO).JobConfigXmlObject.Fields.SearchAutomaticallyB2BForCCe
                    && (string.IsNullOrWhiteSpace(process.ProcessData.ExtraDoc) || !process.ProcessData.ExtraDoc.ToLower().Contains("<b2b")))
                {
                    var processAssociated = _pool.ProcessService.GetProcess(process.LogDocument.Id, ProcessorEnum.CTeSend);

                    if (processAssociated != null)
                    {
                        processAssociated.ProcessData = _pool.ProcessDataService.GetById(processAssociated.ProcessDataId);

                        if (processAssociated.ProcessData != null && !string.IsNullOrWhiteSpace(processAssociated.ProcessData.ExtraDoc) && processAssociated.ProcessData.ExtraDoc.ToLower().Contains("<b2b"))
                        {
                            XDocument doc = XDocument.Parse(processAssociated.ProcessData.ExtraDoc);

                            var nodeB2B = doc.FindElements("B2B");

                            var nodeB2BDirectory = doc.FindElements("B2BDirectory");

                            string strNodeB2B = nodeB2B == null ? string.Empty : string.Join(string.Empty, nodeB2B);

                            string strNodeB2BDirectory = nodeB2BDirectory == null ? string.Empty : string.Join(string.Empty, nodeB2BDirectory);

                            process.ProcessData.ExtraDoc = string.Format("<extradoc><dadosAdic>{0}{1}</dadosAdic></extradoc>",
                                strNodeB2B, strNodeB2BDirectory);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
