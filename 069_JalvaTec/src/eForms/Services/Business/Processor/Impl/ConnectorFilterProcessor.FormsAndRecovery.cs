/*
 * Handles the print, recovery and ERP-return steps of the connector filter. CreateFormsProcess
 * decides whether a document may be printed and records a log status that matches the contingency
 * emission type found in the document XML. It then registers a FormsSend process whose input name
 * carries a matching suffix, passes that processor to FormsLotManager and asks ERPManager for a
 * print integration. Each CreateDirect* method builds one return XML and hands it to
 * ERPManager.Integrate only when the job has a file integration and a positive integration id.
 * VerifyNotAuthorizedKeys sorts document keys by authorization status and follows aborted
 * documents to related ones, and Recovery cleans up after a FilterException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Caching;
using JalvaTec.eForms.Services.Business.FSDA;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Parser.TXT;
using JalvaTec.Services.Util;
using JalvaTec.Util;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    public partial class ConnectorFilterProcessor : JalvaTec.Services.Business.Processor.Impl.FilterProcessor
    {
        /// <summary>
        /// The checks run in order and the first match wins: an FSDA print block, then a
        /// NaoImprimirDocumento tag, then a BloquearImpressao tag in the additional-data XML. A
        /// print process is built only when none of them applies, and the contingency flag then
        /// selects both the logged status and the input file suffix.
        /// </summary>
        void CreateFormsProcess(IProcessor processor, bool contingency)
        {
            if (!FSDAPrintBlockerManager.Instance.CanPrint(processor.ProcessorData.TorrelioJob.id))
            {
                // The block is stored as a status on the document log, so the skip shows up there,
                // and no process is created.
                MessagesManager.InsertLogMessageAndStatus(processor, LogDocumentStatusEnum.FSDAPrintBlocked, Messages.ImpressaoAutomaticaFSDABloqueada, StatusMessages.Informativo);
            }
            else if(processor.ProcessorData.AddDataXml.InvariantContains("<NaoImprimirDocumento"))
            {
                // Only a debug line is written here. Unlike the other two blocks, no log status is
                // stored.
                _log.DebugFormat("Não será gerado processo de impressão para o documento {0} pois tem a tag indicando para não imprimir o documento", processor.ProcessorData.DocumentKey);
            }
            else if (processor.ProcessorData.AddDataXml.InvariantContains("<BloquearImpressao"))
            {
                _log.DebugFormat("Não será gerado processo de impressão para o documento {0} pois foi informada a tag de bloqueio de impressão", processor.ProcessorData.DocumentKey);
                MessagesManager.InsertLogMessageAndStatus(processor, LogDocumentStatusEnum.PrintBlockedByERP, Messages.ImpressaoAutomaticaBloqueadaPeloERP, StatusMessages.Informativo);
            }
            else
            {
                // A null connection ends the method silently, with no status logged and nothing
                // enqueued.
                FormConnectionVO conn = GetFormsConnection(processor);

                if (conn == null)
                    return;

                var phase = string.Empty;
                var formsProcessorVO = ReceiveManager.GetFormsProcessorVO(processor, conn, ref phase, true, contingency);

                // Returning here happens before any Printed status is written, so a document whose
                // forms data cannot be built leaves no print entry.
                if (formsProcessorVO == null)
                    return;

                if (contingency)
                {
                    // The emission type is found by substring search of eXml. For CT-e, tpEmis 7
                    // or 8, and for NF-e, tpEmis 6 or 7, are logged as printed in SVC. The same
                    // conditions are repeated below for the file suffix, so both chains must
                    // change together.
                    if ((processor.ProcessorData.TorrelioJob is TorrelioCteJobVO && (processor.ProcessorData.eXml.Contains("<tpEmis>7") || processor.ProcessorData.eXml.Contains("<tpEmis>8"))) ||
                        (processor.ProcessorData.TorrelioJob is TorrelioNfeJobVO && (processor.ProcessorData.eXml.Contains("<tpEmis>6") || processor.ProcessorData.eXml.Contains("<tpEmis>7"))))
                    {
                        MessagesManager.InsertLogMessageAndStatus(processor, LogDocumentStatusEnum.PrintedInSVC, Messages.DocumentoEnviadoImpressaoContingenciaSVC);
                    }
                    else if ((processor.ProcessorData.TorrelioJob is TorrelioNfeJobVO || processor.ProcessorData.TorrelioJob is TorrelioCteJobVO) && processor.ProcessorData.eXml.Contains("<tpEmis>5"))
                    {
                        // tpEmis 5 on either an NF-e or a CT-e maps to the FSDA status.
                        MessagesManager.InsertLogMessageAndStatus(processor, LogDocumentStatusEnum.PrintedInFSDA, Messages.DocumentoEnviadoImpressaoContingenciaFSDA);
                    }
                    else if (processor.ProcessorData.TorrelioJob is TorrelioCteJobVO && processor.ProcessorData.eXml.Contains("<tpEmis>2"))
                    {
                        // tpEmis 2 is treated as offline contingency for CT-e only. An NF-e with
                        // tpEmis 2 falls through to the generic PrintedInFS status.
                        MessagesManager.InsertLogMessageAndStatus(processor, LogDocumentStatusEnum.PrintedInOffline, Messages.DocumentoEnviadoImpressaoContingenciaOFFLINE);
                    }
                    else if (processor.ProcessorData.TorrelioJob is TorrelioNfeJobVO && processor.ProcessorData.eXml.Contains("<tpEmis>4"))
                    {
                        // For an NF-e with tpEmis 4, the job's UseEPEC flag chooses between the
                        // EPEC and DPEC statuses.
                        var statusLog = ((TorrelioNfeJobVO)processor.ProcessorData.TorrelioJob).UseEPEC ? LogDocumentStatusEnum.PrintedInEPEC : LogDocumentStatusEnum.PrintedInDPEC;
                        MessagesManager.InsertLogMessageAndStatus(processor, statusLog, Messages.DocumentoEnviadoImpressaoContingenciaEletronica);
                    }
                    else
                        MessagesManager.InsertLogMessageAndStatus(processor, LogDocumentStatusEnum.PrintedInFS, Messages.DocumentoEnviadoImpressaoContingencia);
                }
                else
                {
                    // Outside contingency, every document that reaches this point is logged as
                    // sent to forms, whatever its tpEmis.
                    MessagesManager.InsertLogMessageAndStatus(processor, LogDocumentStatusEnum.Printed, Messages.DocumentoEnviadoParaForms);
                }

                // The status is written before the process exists, so it stays stored even if a
                // later step throws.
                NewProcessVO process = ReceiveManager.GetNewProcessVO(conn, ProcessorEnum.FormsSend, processor);

                if (contingency)
                {
                    if ((processor.ProcessorData.TorrelioJob is TorrelioCteJobVO && (processor.ProcessorData.eXml.Contains("<tpEmis>7") || processor.ProcessorData.eXml.Contains("<tpEmis>8"))) ||
                        (processor.ProcessorData.TorrelioJob is TorrelioNfeJobVO && (processor.ProcessorData.eXml.Contains("<tpEmis>6") || processor.ProcessorData.eXml.Contains("<tpEmis>7"))))
                    {
                        // GetFileNameWithoutExtension drops both the folder and the extension. For
                        // example, C:\in\doc.xml becomes doc-svc-imp.xml, a bare file name.
                        process.InputFileName = Path.GetFileNameWithoutExtension(process.InputFileName) + "-svc-imp.xml";
                    }
                    else if ((processor.ProcessorData.TorrelioJob is TorrelioNfeJobVO || processor.ProcessorData.TorrelioJob is TorrelioCteJobVO) && processor.ProcessorData.eXml.Contains("<tpEmis>5"))
                    {
                        process.InputFileName = Path.GetFileNameWithoutExtension(process.InputFileName) + "-fsda-imp.xml";
                    }
                    else if (processor.ProcessorData.TorrelioJob is TorrelioNfeJobVO && processor.ProcessorData.eXml.Contains("<tpEmis>4"))
                    {
                        // Mirrors the EPEC/DPEC choice made above for the log status.
                        if (((TorrelioNfeJobVO)processor.ProcessorData.TorrelioJob).UseEPEC)
                            process.InputFileName = Path.GetFileNameWithoutExtension(process.InputFileName) + "-epec-imp.xml";
                        else
                            process.InputFileName = Path.GetFileNameWithoutExtension(process.InputFileName) + "-dpec-imp.xml";
                    }
                    else
                    {
                        // A CT-e with tpEmis 2, logged as offline above, has no branch of its own
                        // in this chain and gets the plain -imp.xml suffix.
                        process.InputFileName = Path.GetFileNameWithoutExtension(process.InputFileName) + "-imp.xml";
                    }
                }

                // Copies the final name, suffixed or not, so the forms processor and the stored
                // process carry the same input file name.
                formsProcessorVO.InputFileName = process.InputFileName;
                // AddProcess must run before the processor is created, because the id it returns
                // is what ties the forms processor to its stored process.
                formsProcessorVO.ProcessID = processor.ProcessorData.ProcessService.AddProcess(process);

                IProcessor formPro = JalvaTec.Services.Business.Processor.Core.ProcessorFactory.Instance.CreateProcessor(ProcessorEnum.FormsSend, formsProcessorVO);

                // The created processor is handed to FormsLotManager and is not run directly by
                // this method.
                Util.FormsLotManager.Instance.EnqueueProcessor(formPro);

                // The job is cast to TORRELIOEletronicJobVO here, and any other job type throws
                // after the job is already enqueued.
                JalvaTec.Services.Util.ERPManager.CreatePrintIntegrationProcess(((TORRELIOEletronicJobVO)processor.ProcessorData.TorrelioJob).FileIntegration, true, 1, process);
            }
        }

        /// <summary>
        /// Only a FilterException triggers recovery, and any other exception returns without
        /// action. Failures inside the try block are logged with the process id and input file name
        /// and are not rethrown.
        /// </summary>
        public override void Recovery(Exception ex)
        {
            if (ex is FilterException)
            {
                var procVO = (FilterProcessorVO)_processorVO;

                try
                {
                    // An empty or null OriginalDocument skips the ERP integration and goes
                    // straight to the marker cleanup.
                    if (!string.IsNullOrEmpty(procVO.OriginalDocument))
                    {
                        CreateERPIntegrationProcess();
                    }

                    // The marker is the input file name with .filter appended, so doc.xml gives
                    // doc.xml.filter. It is only removed for input that did not come from the
                    // database.
                    if (!procVO.FromDBInput)
                    {
                        if (File.Exists(procVO.InputFileName + ".filter"))
                            File.Delete(procVO.InputFileName + ".filter");
                    }
                }
                catch (Exception e)
                {
                    String msg = string.Format("Erro no processo de recuperação do processo: {0} - documento: {1}", procVO.ProcessID, procVO.InputFileName);
                    this._log.Error(msg, e);
                }
            }
        }

        public override string Name
        {
            get { return "ConnectorFilterProcessor"; }
        }

        /// <summary>
        /// MemoryCache.Default is the process-wide default cache, so anything stored through this
        /// field is shared with every other user of MemoryCache.Default.
        /// </summary>
        private static readonly MemoryCache _cache = MemoryCache.Default;

        /// <summary>
        /// Sends a synthetic number-cancellation (inut) return to the ERP for an NF-e that failed
        /// schema validation. Returns false without sending when no file integration or integration
        /// id is configured. The job must be a TorrelioNfeJobVO or the cast throws.
        /// </summary>
        bool CreateDirectSchemaFailInutIntegration(string documentkey)
        {
            TorrelioNfeJobVO torrelioNfeJob = (TorrelioNfeJobVO)_filterProcessor.TorrelioJob;
            if (torrelioNfeJob.FileIntegration != null && torrelioNfeJob.Integration?.Id > 0)
            {
                NfeConnectionVO nfeConn = GetNFeConnection(torrelioNfeJob);

                // The payload is a minimal infInut fragment carrying only the document key as its
                // Id and the current two-digit year. HelperXml then wraps it into the ERP nullify
                // XML, using the connection's nullify header and environment type.
                System.Text.StringBuilder response = new System.Text.StringBuilder();
                response.Append("<infInut Id=\"" + documentkey + "\">");

                response.Append("<ano>" + DateTime.Now.ToString("yy") + "</ano>");

                response.Append("</infInut>");

                string nullifyXml = HelperXml.GetNullifyXmlERP(response.ToString(), 215, DocumentType.NFe, nfeConn.CabNullify, nfeConn.ambientType.ToString());


                // The method returns whatever ERPManager.Integrate reports.
                return ERPManager.Integrate(torrelioNfeJob,
                                     torrelioNfeJob.FileIntegration,
                                     nullifyXml,
                                     ERPCall.ReturnInut, torrelioNfeJob.Integration.Id, _log);
            }
            else
                return false;
        }

        /// <summary>
        /// Re-parses the original TXT document with send validation switched on, to collect its
        /// conversion errors, and sends them to the ERP as an error return. Nothing is parsed or
        /// sent unless a file integration and a positive integration id are configured.
        /// </summary>
        void CreateDirectErrorDetailsIntegration(string documentkey)
        {
            TORRELIOEletronicJobVO torrelioEletronicJob = (TORRELIOEletronicJobVO)_filterProcessor.TorrelioJob;

            if (torrelioEletronicJob.FileIntegration != null && torrelioEletronicJob.Integration?.Id > 0)
            {
                TXTParser parser = new TXTParser();
                parser.TorrelioJob = torrelioEletronicJob;
                parser.Document = _filterProcessor.OriginalDocument;
                parser.DocumentPath = _filterProcessor.InputFileName.ToLower();
                parser.ValidateSendDocuments = true;

                // When the job defines a final tag and the document, ignoring trailing whitespace,
                // ends with it, everything from the last occurrence of that tag onward is cut
                // before parsing. For example, with tag END, a text ending in END plus a line
                // break keeps only what precedes that END.
                if (!String.IsNullOrEmpty(_filterProcessor.TorrelioJob.FileFinalTag))
                    if (parser.Document.TrimEnd().EndsWith(torrelioEletronicJob.FileFinalTag))
                        parser.Document = parser.Document.Remove(parser.Document.LastIndexOf(torrelioEletronicJob.FileFinalTag));

                parser.Parser();

                // The error list comes from parser.ConversionErrors, filled by Parser(). The
                // document key and input file name identify the document in the return XML.
                string erroDetailsXml = HelperXml.GetConversionErrorIntegrationXml(documentkey, _filterProcessor.InputFileName, parser.ConversionErrors);

                ERPManager.Integrate(torrelioEletronicJob,
                                     torrelioEletronicJob.FileIntegration,
                                     erroDetailsXml,
                                     ERPCall.ReturnError, torrelioEletronicJob.Integration.Id, _log);
            }
        }

        /// <summary>
        /// Reports a boleto outcome for a document key. A failure is written to the log of the
        /// key's NFeSend process if one exists. The ERP return is sent independently, so the log
        /// entry is made even when no ERP integration is configured.
        /// </summary>
        void CreateDirectPedBolIntegration(string documentkey, StatusBoleto status)
        {
            NewProcessVO process = _filterProcessor
                .ProcessService
                .GetProcess(documentkey, ProcessorEnum.NFeSend);

            if (status == StatusBoleto.Falha && process != null)
            {
                MessagesManager.InsertLogMessage(process.ProcessID
                    , process.LogDocId
                    , Messages.ErrorAddingBoletoToDocument
                    , StatusMessages.Erro);
            }
            TORRELIOEletronicJobVO torrelioEletronicJob = (TORRELIOEletronicJobVO)_filterProcessor.TorrelioJob;

            if (torrelioEletronicJob.FileIntegration != null && torrelioEletronicJob.Integration?.Id > 0)
            {
                string bolXml = HelperXml.GetXmlBol(documentkey, status);
                                
                ERPManager.Integrate(torrelioEletronicJob,
                                     torrelioEletronicJob.FileIntegration,
                                     bolXml,
                                     ERPCall.ReturnBol, torrelioEletronicJob.Integration.Id, _log);
            }
        }

        /// <summary>
        /// Forwards an already built Recopi XML to the ERP unchanged, under the same integration
        /// conditions as the other returns.
        /// </summary>
        void CreateDirectPedRecopiIntegration(string integrationXml)
        {
            TORRELIOEletronicJobVO torrelioEletronicJob = (TORRELIOEletronicJobVO)_filterProcessor.TorrelioJob;

            if (torrelioEletronicJob.FileIntegration != null && torrelioEletronicJob.Integration?.Id > 0)
            {
                ERPManager.Integrate(torrelioEletronicJob,
                                     torrelioEletronicJob.FileIntegration,
                                     integrationXml,
                                     ERPCall.ReturnRecopi, torrelioEletronicJob.Integration.Id, _log);
            }
        }

        /// <summary>
        /// Splits keys into authorized and not authorized and returns only the latter. A key whose
        /// own log document is not authorized but has SendAborted or ReturnAborted is followed to
        /// its related log document, and if needed one more step to that document's related one.
        /// When either of these is authorized, the related key replaces the original in
        /// process.DocumentDeCompressed and counts as authorized.
        /// </summary>
        List<string> VerifyNotAuthorizedKeys(List<string> keys, NewProcessVO process)
        {
            List<string> keysNotAuthorized = new List<string>();
            List<string> keysAuthorized = new List<string>();

            foreach (var key in keys)
            {
                // The emission type is read from the key itself, not from the log, and decides
                // whether a status check is needed.
                string emissionTypeNotAuthorized = Util.DocKeyHelper.GetEmissionTypeFromDocumentKey(key);
                // The log document is looked up by the job id together with the key.
                long logDocIDNotAuthorized = _filterProcessor.LogDocumentService.FindLogDocumentIDByKey(_filterProcessor.TorrelioJob.id, key);

                if (VerifyIfDocumentIsAutorized(logDocIDNotAuthorized, emissionTypeNotAuthorized))
                {
                    keysAuthorized.Add(key);
                }
                else
                {
                    if (_filterProcessor.LogDocumentService.HasStatus(logDocIDNotAuthorized, LogDocumentStatusEnum.SendAborted, LogDocumentStatusEnum.ReturnAborted))
                    {
                        long relatedLogDocIDNotAuthorized = _filterProcessor.LogDocumentService.FindRelatedLogDocId(logDocIDNotAuthorized);
                        // A related id of zero or less is treated as missing without any query,
                        // and so is a lookup that returns null. Both cases make the key not
                        // authorized.
                        var relatedNotAuthorizedLog = relatedLogDocIDNotAuthorized > 0
                            ? _filterProcessor.LogDocumentService.FindLogDocumentById(relatedLogDocIDNotAuthorized)
                            : null;
                        if (relatedNotAuthorizedLog == null)
                        {
                            _log.ErrorFormat(
                                "VerifyNotAuthorizedKeys: documento relacionado não encontrado para chave {0}, LogDocId {1}, RelatedLogDocId {2}, arquivo {3}, Job {4}. Chave será tratada como inválida. Evidência de inconsistência no ped-bol (possível NullReference).",
                                key, logDocIDNotAuthorized, relatedLogDocIDNotAuthorized, _filterProcessor.InputFileName,
                                _filterProcessor.TorrelioJob?.jobName);
                            keysNotAuthorized.Add(key);
                            continue;
                        }
                        string relatedKey = relatedNotAuthorizedLog.DocumentKey;
                        // The related document's emission type is read from its own key, since it
                        // can differ from that of the original key.
                        emissionTypeNotAuthorized = Util.DocKeyHelper.GetEmissionTypeFromDocumentKey(relatedKey);

                        if (VerifyIfDocumentIsAutorized(relatedLogDocIDNotAuthorized, emissionTypeNotAuthorized))
                        {
                            // string.Replace changes every occurrence of the old key in the
                            // decompressed document, so all references to the aborted document now
                            // point to the authorized related one.
                            process.DocumentDeCompressed = process.DocumentDeCompressed.Replace(key, relatedKey);

                            keysAuthorized.Add(relatedKey);
                            continue;
                        }

                        if (_filterProcessor.LogDocumentService.HasStatus(logDocIDNotAuthorized, LogDocumentStatusEnum.SendAborted, LogDocumentStatusEnum.ReturnAborted))
                        {
                            // The second hop starts from the related id rather than the original
                            // one, walking the chain one step further.
                            long secondRelatedLogDocIDNotAuthorized = _filterProcessor.LogDocumentService.FindRelatedLogDocId(relatedLogDocIDNotAuthorized);
                            var secondRelatedNotAuthorizedLog = secondRelatedLogDocIDNotAuthorized > 0
                                ? _filterProcessor.LogDocumentService.FindLogDocumentById(secondRelatedLogDocIDNotAuthorized)
                                : null;
                            if (secondRelatedNotAuthorizedLog == null)
                            {
                                _log.ErrorFormat(
                                    "VerifyNotAuthorizedKeys: segundo documento relacionado não encontrado para chave {0}, LogDocId {1}, RelatedLogDocId {2}, SecondRelatedLogDocId {3}, arquivo {4}, Job {5}. Chave será tratada como inválida. Evidência de inconsistência no ped-bol (possível NullReference).",
                                    key, logDocIDNotAuthorized, relatedLogDocIDNotAuthorized, secondRelatedLogDocIDNotAuthorized,
                                    _filterProcessor.InputFileName, _filterProcessor.TorrelioJob?.jobName);
                                keysNotAuthorized.Add(key);
                                continue;
                            }
                            // The id and key are overwritten so that the check and the replacement
                            // below apply to the second related document.
                            relatedLogDocIDNotAuthorized = secondRelatedLogDocIDNotAuthorized;
                            relatedKey = secondRelatedNotAuthorizedLog.DocumentKey;
                            emissionTypeNotAuthorized = Util.DocKeyHelper.GetEmissionTypeFromDocumentKey(relatedKey);

                            if (VerifyIfDocumentIsAutorized(relatedLogDocIDNotAuthorized, emissionTypeNotAuthorized))
                            {
                                process.DocumentDeCompressed = process.DocumentDeCompressed.Replace(key, relatedKey);

                                keysAuthorized.Add(relatedKey);
                                continue;
                            }
                        }
                    }

                    // Reached when the key is not authorized and either has no aborted status or
                    // neither related document is authorized.
                    keysNotAuthorized.Add(key);
                }
            }

            keys = keysAuthorized;

            return keysNotAuthorized;
        }

        /// <summary>
        /// The order of checks matters. A cancelled status rejects the document first, so a
        /// cancelled document with emission type 2 or 5 is still not authorized. Emission types 2
        /// and 5 are then accepted without a status check. Any other type needs one of the listed
        /// authorized statuses, which include EPECAuthorized and PrintedInSVC.
        /// </summary>
        private bool VerifyIfDocumentIsAutorized(long logDocid, string emissionType)
        {
            if (_filterProcessor.LogDocumentService.HasStatus(logDocid, LogDocumentStatusEnum.Cancelled, LogDocumentStatusEnum.CancelledOutOfDate))
            {
                return false;
            }
            else if (emissionType.IsEqualsAny("2", "5"))
            {
                return true;
            }
            else if (_filterProcessor.LogDocumentService.HasStatus(logDocid, LogDocumentStatusEnum.Authorized, LogDocumentStatusEnum.AuthorizedOutOfDate, LogDocumentStatusEnum.EPECAuthorized, LogDocumentStatusEnum.PrintedInSVC))
            {
                return true;
            }

            return false;
        }
    }
}
