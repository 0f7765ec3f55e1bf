/*
 * Aborts one document's send or return processing and returns whether the abort was carried out.
 * It refuses when the log document's latest status is contingency in process; otherwise it records
 * an ERP integration process and branches on the job type (NFe or MDFe). It then checks whether an
 * earlier abort request stored a forced automate type, and takes either the forced path or the
 * normal send/return path. These paths write abort messages and statuses, may insert an automate
 * entry for the process data, may mark the process aborted, and may build and queue a nullify or
 * cancel process on the CanInuQueue. On success the log document is set to Finalized and any
 * pending abort request is dropped; on an exception the method returns false and skips both steps.
 */
using log4net;
using System;
using System.Linq;
using System.Xml.Linq;

using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.Services.Business.Automate;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using JalvaTec.eForms.VO.Util;
using JalvaTec.eFormsMessages;

namespace JalvaTec.eForms.Services.Business.Abort
{
    /// <summary>
    /// Classe responsável por executar o procedimento de Abort.
    /// </summary>
    public class AbortDocument
    {
        /// <summary>
        /// Responsável por executar o procedimento de Abort do processamento do documento.
        /// </summary>
        /// <param name="processor">Dados do processamento do documento.</param>
        /// <param name="processorType">Processo que será realizado.</param>
        /// <returns>Retorna verdadeiro caso o procedimento de Abort seja executado. Caso contrário, retorna falso.</returns>
        public static bool Abort(IProcessor processor, ProcessorEnum processorType)
        {
            // Logger and services come from process-wide factories; the automate service is used
            // by every helper that inserts an automate entry, and the log document service only
            // for this status guard.
            var logger = LogFactory.Instance.GetLogger(LogFactory.Abort);
            var automateService = (IAutomateService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Automate);
            var logDocumentService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
            // This guard runs before anything is written, so a refused abort leaves no integration
            // process, message or status behind.
            if (logDocumentService.FindLatestLogDocumentStatus(processor.ProcessorData.LogDocID) == LogDocumentStatusEnum.ContingencyInProcess)
            {
                // Returning false here is the only refusal path that does not go through an
                // exception handler.
                logger.DebugFormat("O documento {0} não será abortado pois está em processamento", processor.ProcessorData.DocumentKey);
                return false;
            }
            logger.DebugFormat("Iniciando o procedimento de Abort do processo de {0} do documento {1}", processorType.ToString(), processor.ProcessorData.DocumentKey);
            // The integration process is created outside the try block, so an exception here
            // leaves Abort uncaught instead of returning false. Once it succeeds, it stays
            // recorded even if the abort steps below fail.
            CreateERPIntegrationProcess(processor.ProcessorData, processorType);
            try
            {
                // This cast runs before the job type is checked, so a job that is not an
                // TORRELIOEletronicJobVO throws and ends in the generic catch with false. A null TorrelioJob
                // casts without error and fails both type checks below, so the document goes
                // straight to Finalized and true is returned.
                var torrelioJob = (TORRELIOEletronicJobVO)processor.ProcessorData.TorrelioJob;
                // Branch selection uses type tests on the job rather than processorType; the NFe
                // and MDFe checks are separate ifs, so a job matching neither skips straight to
                // finalization.
                if (processor.ProcessorData.TorrelioJob is TorrelioNfeJobVO)
                {
                    var nfeJob = (TorrelioNfeJobVO)torrelioJob;
                    var xmlData = string.Empty;
                    var xJust = string.Empty;
                    short forceAutomateType = 0;
                    var forceEpec = false;
                    // The first NFeAbort process of the same log document holds the abort
                    // request's stored data, from which the optional forcing parameters are read.
                    var relatedProcess = processor.ProcessorData.ProcessService.GetProcessList(processor.ProcessorData.LogDocID, ProcessorEnum.NFeAbort).FirstOrDefault();
                    if (relatedProcess != null)
                    {
                        xmlData = processor.ProcessorData.ProcessService.GetDocumentLegacyFromProcessData(relatedProcess.ProcessDataID);
                        // Convert.ToInt16 of a null value gives 0, so a missing forceAutomateType
                        // element falls back to the normal path; non-numeric text throws
                        // FormatException and ends in the generic catch.
                        forceAutomateType = Convert.ToInt16(XDocument.Parse(xmlData).FindElement("forceAutomateType")?.ValueOrDefault());
                        xJust = XDocument.Parse(xmlData).FindElement("xJust")?.ValueOrDefault();
                        // forceEpec depends only on the element being present; its value is not
                        // read.
                        forceEpec = XDocument.Parse(xmlData).ElementExists("forceEpec");
                    }

                    // Example: no NFeAbort process leaves xmlData empty and takes the normal path;
                    // a stored forceAutomateType of 2 takes the forced path with type 2, its xJust
                    // and forceEpec.
                    if (string.IsNullOrEmpty(xmlData) || forceAutomateType == 0)
                    {
                        // Only NFeSend is handled as a send; every other processor type reaching
                        // this branch is treated as a return.
                        if (processorType == ProcessorEnum.NFeSend)
                        {
                            AbortAndAutomateSendDocument(processor, processorType, logger, automateService, torrelioJob, nfeJob);
                        }
                        else
                        {
                            // In a central ambient the NFe return abort writes nothing here; the
                            // document is still finalized below.
                            if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                                AbortAndAutomateReturnDocument(processor, processorType, logger, automateService, torrelioJob, nfeJob);
                        }
                    }
                    else
                    {
                        ForceAbortAndAutomateDocuments(processor, processorType, logger, automateService, forceAutomateType, xJust, forceEpec);
                    }
                }

                if (processor.ProcessorData.TorrelioJob is TorrelioMDFeJobVO)
                {
                    // ProcessorData must be an MDFeProcessorVO; otherwise the cast throws and the
                    // generic catch returns false.
                    var mdfeProcessor = (MDFeProcessorVO)processor.ProcessorData;
                    var xmlData = string.Empty;
                    var xJust = string.Empty;
                    short forceAutomateType = 0;
                    // Same lookup as the NFe branch, but keyed on MDFeAbort and without a
                    // forceEpec flag.
                    var relatedProcess = processor.ProcessorData.ProcessService.GetProcessList(processor.ProcessorData.LogDocID, ProcessorEnum.MDFeAbort).FirstOrDefault();
                    if (relatedProcess != null)
                    {
                        xmlData = processor.ProcessorData.ProcessService.GetDocumentLegacyFromProcessData(relatedProcess.ProcessDataID);
                        forceAutomateType = Convert.ToInt16(XDocument.Parse(xmlData).FindElement("forceAutomateType")?.ValueOrDefault());
                        xJust = XDocument.Parse(xmlData).FindElement("xJust")?.ValueOrDefault();
                    }

                    // Same choice as the NFe branch: no stored request data or a zero type means
                    // the normal path.
                    if (string.IsNullOrEmpty(xmlData) || forceAutomateType == 0)
                    {
                        if (processorType == ProcessorEnum.MDFeSend)
                        {
                            AbortAndAutomateMDFeSendDocument(processor, automateService, torrelioJob, mdfeProcessor);
                        }
                        else
                        {
                            // Unlike the NFe branch, the MDFe return abort is not skipped in a
                            // central ambient.
                            AbortAndAutomateMDFeReturnDocument(processor, logger, automateService, torrelioJob, mdfeProcessor);
                        }
                    }
                    else
                    {
                        // processorType is passed so the forced helper can tell a send from a
                        // return.
                        ForceAbortAndAutomateMDFeDocuments(processor, mdfeProcessor, processorType, logger, automateService, forceAutomateType, xJust);
                    }
                }

                // Finalized is written for every branch that completes, including a job that
                // matched neither type test.
                processor.ProcessorData.LogDocumentService.SetDocumentStatus(processor.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized);
                // The request is removed only when present, so an abort started without a
                // registered request still finishes normally.
                if (AbortRequestsManager.Instance.ContainsDocument(processor.ProcessorData.LogDocID))
                {
                    AbortRequestsManager.Instance.RemoveAbortRequest(processor.ProcessorData.LogDocID);
                }
                logger.DebugFormat("Abort do processo de {0} do documento {1} finalizado", processorType.ToString(), processor.ProcessorData.DocumentKey);
                return true;
            }
            catch (OperationCanceledException)
            {
                // The message treats cancellation as a signing timeout; the document stays
                // unfinalized and a separate integration process is recorded.
                logger.DebugFormat("A assinatura do documento ultrapassou o tempo limite. Processo {0}", processor.ProcessorData.ProcessID);
                // The IntegrationSendRule10 process is created with NotProcessed, in addition to
                // the one recorded before the try.
                ERPManager.CreateIntegrationProcess(processor.ProcessorData, ProcessorEnum.IntegrationSendRule10, NewProcessStatus.NotProcessed);
                return false;
            }
            catch (Exception ex)
            {
                // Any other failure is only logged; the log document keeps its current pending
                // status and the abort request stays registered.
                logger.ErrorFormat("Erro ao executar o procedimento de Abort do processo de {0} do documento {1} - Detalhes: {2}", processorType.ToString(), processor.ProcessorData.DocumentKey, HelperXml.FormatExceptionMsg(ex));
                return false;
            }
        }

        /// <summary>
        /// Forced MDFe abort: a send writes SendAborted, inserts an automate entry with the
        /// requested type and justification, marks the process Aborted and drops the MDFe control
        /// entry. A return only writes ReturnAborted and inserts the entry. Exceptions are logged
        /// and swallowed, so Abort still finalizes and returns true.
        /// </summary>
        private static void ForceAbortAndAutomateMDFeDocuments(IProcessor processor, MDFeProcessorVO sendProcessor, ProcessorEnum processorType, ILog log, IAutomateService automateService, short automateType, string xJust)
        {
            log.Debug($"Criando contingência do tipo {automateType} com base no pedido de aborte do documento {processor.ProcessorData.DocumentKey}");
            try
            {
                if (processorType == ProcessorEnum.MDFeSend)
                {
                    MessagesManager.InsertLogMessageAndStatus(processor, LogDocumentStatusEnum.SendAborted, Messages.TORRELIOFloatingDocumentAbort, StatusMessages.Sucesso);
                    // forceEpec is always false on the MDFe path; the automate type and xJust come
                    // from the stored abort request.
                    automateService.Insert(Cache.OutDocuments.OutCacheManager.Instance.ConnectorInstance.Id, processor.ProcessorData.ProcessDataID, true, automateType, xJust, false);
                    processor.ProcessorData.ProcessService.SetProcessStatus(processor.ProcessorData.ProcessID, NewProcessStatus.Aborted);
                    sendProcessor.MdfeControlService.Remove(processor.ProcessorData.LogDocID);
                }
                else
                {
                    MessagesManager.InsertLogMessageAndStatus(processor, LogDocumentStatusEnum.ReturnAborted, Messages.ProcessoDeRetornoAbortado, StatusMessages.Sucesso);
                    // The return path leaves the process status and the MDFe control entry
                    // unchanged.
                    automateService.Insert(Cache.OutDocuments.OutCacheManager.Instance.ConnectorInstance.Id, processor.ProcessorData.ProcessDataID, true, automateType, xJust, false);
                }
            }
            catch (Exception ex)
            {
                log.Error($"Erro ao criar contingência forçada do pedido de aborte do documento {processor.ProcessorData.DocumentKey}. Detalhes: {ex.Message}");
            }
        }

        /// <summary>
        /// Normal MDFe return abort. When AutomateCanInu is set, a cancel event is queued and the
        /// control entry is kept; otherwise the control entry is removed. The automate entry
        /// depends only on AutomateContingencyDocumentsGenerationReturn.
        /// </summary>
        private static void AbortAndAutomateMDFeReturnDocument(IProcessor processor, ILog log, IAutomateService automateService, TORRELIOEletronicJobVO job, MDFeProcessorVO sendProcessor)
        {
            MessagesManager.InsertLogMessageAndStatus(processor, LogDocumentStatusEnum.ReturnAborted, Messages.ProcessoDeRetornoAbortado, StatusMessages.Sucesso);
            if (job.AutomateCanInu)
            {
                log.DebugFormat("Criando processo de cancelamento para o documento {0}", processor.ProcessorData.DocumentKey);
                CreateCanProcess(processor);
            }
            else
            {
                sendProcessor.MdfeControlService.Remove(processor.ProcessorData.LogDocID);
            }
            if (job.AutomateContingencyDocumentsGenerationReturn)
            {
                // Uses the three-argument Insert overload, with no automate type or justification.
                automateService.Insert(Cache.OutDocuments.OutCacheManager.Instance.ConnectorInstance.Id, processor.ProcessorData.ProcessDataID, false);
            }
        }

        /// <summary>
        /// Normal MDFe send abort: the automate entry is optional, and its series/number reuse
        /// follows ReuseSerieAndNDocNormal with type 0 and no justification. The Aborted status and
        /// control-entry removal happen on every call.
        /// </summary>
        private static void AbortAndAutomateMDFeSendDocument(IProcessor processor, IAutomateService automateService, TORRELIOEletronicJobVO job, MDFeProcessorVO sendProcessor)
        {
            MessagesManager.InsertLogMessageAndStatus(processor, LogDocumentStatusEnum.SendAborted, Messages.TORRELIOFloatingDocumentAbort, StatusMessages.Sucesso);
            if (job.AutomateContingencyDocumentsGenerationSend)
                automateService.Insert(Cache.OutDocuments.OutCacheManager.Instance.ConnectorInstance.Id, processor.ProcessorData.ProcessDataID, job.ReuseSerieAndNDocNormal, 0, null, false);
            processor.ProcessorData.ProcessService.SetProcessStatus(processor.ProcessorData.ProcessID, NewProcessStatus.Aborted);
            sendProcessor.MdfeControlService.Remove(processor.ProcessorData.LogDocID);
        }

        /// <summary>
        /// Forced NFe abort. Message and status are written in two separate calls, and on send the
        /// process is marked Aborted after the automate insert. Exceptions are logged and
        /// swallowed, so a failed forced contingency still lets Abort finalize and return true.
        /// </summary>
        private static void ForceAbortAndAutomateDocuments(IProcessor processor, ProcessorEnum processorType, ILog log, IAutomateService automateService, short automateType, string xJust, bool forceEpec)
        {
            log.Debug($"Criando contingência do tipo {automateType} com base no pedido de aborte do documento {processor.ProcessorData.DocumentKey}");
            try
            {
                if (processorType == ProcessorEnum.NFeSend)
                {
                    if (processor.ProcessorData.TpEmis == "4") //if EPEC
                    {
                        // EPECAborted is skipped when the document already has EPECRejected, so
                        // the rejected state is not followed by an aborted one.
                        if (!processor.ProcessorData.LogDocumentService.HasStatus(processor.ProcessorData.LogDocID, LogDocumentStatusEnum.EPECRejected))
                        {
                            log.Debug($"Inserindo mensagem e status de EPEC abortado para o processo {processor.ProcessorData.ProcessID} e logdocid {processor.ProcessorData.LogDocID}.");
                            MessagesManager.InsertLogMessage(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, Messages.EPECAborted, StatusMessages.Sucesso);
                            MessagesManager.InsertLogStatus(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, LogDocumentStatusEnum.EPECAborted);
                        }
                    }

                    // SendAborted is written for every forced send, including EPEC documents,
                    // after any EPECAborted entry.
                    log.Debug($"Inserindo mensagem e status de envio abortado para o processo {processor.ProcessorData.ProcessID} e logdocid {processor.ProcessorData.LogDocID}.");
                    MessagesManager.InsertLogMessage(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, Messages.TORRELIOFloatingDocumentAbort, StatusMessages.Sucesso);
                    MessagesManager.InsertLogStatus(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, LogDocumentStatusEnum.SendAborted);
                    // Only this NFe forced path passes forceEpec through to the automate service.
                    automateService.Insert(Cache.OutDocuments.OutCacheManager.Instance.ConnectorInstance.Id, processor.ProcessorData.ProcessDataID, true, automateType, xJust, forceEpec);
                    log.Debug($"Definindo o processo {processor.ProcessorData.ProcessID} como abortado.");
                    processor.ProcessorData.ProcessService.SetProcessStatus(processor.ProcessorData.ProcessID, NewProcessStatus.Aborted);
                }
                else
                {
                    // The forced return path leaves the process status untouched, matching the
                    // MDFe forced return.
                    log.Debug($"Inserindo mensagem e status de retorno abortado para o processo {processor.ProcessorData.ProcessID} e logdocid {processor.ProcessorData.LogDocID}.");
                    MessagesManager.InsertLogMessage(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, Messages.ProcessoDeRetornoAbortado, StatusMessages.Sucesso);
                    MessagesManager.InsertLogStatus(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, LogDocumentStatusEnum.ReturnAborted);
                    automateService.Insert(Cache.OutDocuments.OutCacheManager.Instance.ConnectorInstance.Id, processor.ProcessorData.ProcessDataID, true, automateType, xJust, forceEpec);
                }
            }
            catch (Exception ex)
            {
                log.Error($"Erro ao criar contingência forçada do pedido de aborte do documento {processor.ProcessorData.DocumentKey}. Detalhes: {ex.Message}");
            }
        }

        /// <summary>
        /// Picks one message/status pair from processorType and TpEmis. NFeSend with EPEC writes
        /// EPECAborted unless EPECRejected is already present, in which case nothing is written.
        /// NFeSend otherwise writes SendAborted, and any other type writes ReturnAborted.
        /// </summary>
        private static void InsertLogStatus(IProcessor processor, ProcessorEnum processorType)
        {
            var pro = processor.ProcessorData;
            if (processorType == ProcessorEnum.NFeSend)
            {
                if(pro.TpEmis == "4") //if EPEC
                {
                    if (!pro.LogDocumentService.HasStatus(pro.LogDocID, LogDocumentStatusEnum.EPECRejected))
                    {
                        MessagesManager.InsertLogMessageAndStatus(processor, LogDocumentStatusEnum.EPECAborted, Messages.EPECAborted, StatusMessages.Sucesso);
                    }
                }
                else
                {
                    MessagesManager.InsertLogMessageAndStatus(processor, LogDocumentStatusEnum.SendAborted, Messages.TORRELIOFloatingDocumentAbort, StatusMessages.Sucesso);
                }
            }
            else
            {
                MessagesManager.InsertLogMessageAndStatus(processor, LogDocumentStatusEnum.ReturnAborted, Messages.ProcessoDeRetornoAbortado, StatusMessages.Sucesso);
            }
        }

        /// <summary>
        /// Normal NFe return abort. ReturnAborted is written first, then flags are taken from the
        /// SVC set when TpEmis is 6, 7 or 8 and from the general job otherwise. Example: TpEmis
        /// "7", AutomateCanInuSVC true, UseFSDA and UseEPEC false queues a cancel/inutilization
        /// process but inserts no automate entry.
        /// </summary>
        private static void AbortAndAutomateReturnDocument(IProcessor processor, ProcessorEnum processorType, ILog log, IAutomateService automateService, TORRELIOEletronicJobVO job, TorrelioNfeJobVO nfeJob)
        {
            MessagesManager.InsertLogMessageAndStatus(processor, LogDocumentStatusEnum.ReturnAborted, Messages.ProcessoDeRetornoAbortado, StatusMessages.Sucesso);
            if (processor.ProcessorData.TpEmis.IsIn("6", "7", "8"))
            {
                if (nfeJob.AutomateCanInuSVC)
                {
                    log.DebugFormat("Criando processo de cancelamento/inutilização para o documento {0}", processor.ProcessorData.DocumentKey);
                    // processorType decides NFe or CTe inside CreateCanInuProcess: only NFeReceive
                    // yields the NFe variant.
                    CreateCanInuProcess(processor, processorType);
                }
                // For an SVC document the alternative contingency must be FSDA or EPEC; SVC itself
                // does not count.
                if (nfeJob.AutomateContingencyDocumentsGenerationReturnSVC && (nfeJob.UseFSDA || nfeJob.UseEPEC))
                {
                    automateService.Insert(Cache.OutDocuments.OutCacheManager.Instance.ConnectorInstance.Id, processor.ProcessorData.ProcessDataID, false);
                }
            }
            else
            {
                if (job.AutomateCanInu)
                {
                    log.DebugFormat("Criando processo de cancelamento/inutilização para o documento {0}", processor.ProcessorData.DocumentKey);
                    CreateCanInuProcess(processor, processorType);
                }
                // For a normal document any of the three contingency modes enables the insert.
                if (job.AutomateContingencyDocumentsGenerationReturn && (nfeJob.UseEPEC || nfeJob.UseSVC || nfeJob.UseFSDA))
                {
                    automateService.Insert(Cache.OutDocuments.OutCacheManager.Instance.ConnectorInstance.Id, processor.ProcessorData.ProcessDataID, false);
                }
            }
        }

        /// <summary>
        /// Normal NFe send abort: SendAborted first, then a branch on TpEmis where each case may
        /// queue a nullify process and may insert an automate entry using that mode's series/number
        /// reuse flag. The process is marked Aborted last in every case.
        /// </summary>
        private static void AbortAndAutomateSendDocument(IProcessor processor, ProcessorEnum processorType, ILog log, IAutomateService automateService, TORRELIOEletronicJobVO job, TorrelioNfeJobVO nfeJob)
        {
            MessagesManager.InsertLogMessageAndStatus(processor, LogDocumentStatusEnum.SendAborted, Messages.TORRELIOFloatingDocumentAbort, StatusMessages.Sucesso);
            switch (processor.ProcessorData.TpEmis)
            {
                case "4": //if EPEC
                    if (nfeJob.AutomateNullifyEPEC)
                    {
                        log.DebugFormat("Criando processo de Inutilização para o documento {0}", processor.ProcessorData.DocumentKey);
                        CreateNullifyProcess(processor, processorType);
                    }
                    // An EPEC document can only fall back to SVC or FSDA, not to EPEC again.
                    if (nfeJob.AutomateAlternativeContingencyDocumentsGenerationEPEC && (nfeJob.UseSVC || nfeJob.UseFSDA))
                        automateService.Insert(Cache.OutDocuments.OutCacheManager.Instance.ConnectorInstance.Id, processor.ProcessorData.ProcessDataID, nfeJob.ReuseSerieAndNDocEPEC, 0, null, false);
                    // Written after SendAborted, so an EPEC abort carries both statuses unless
                    // EPECRejected is already recorded.
                    if(!processor.ProcessorData.LogDocumentService.HasStatus(processor.ProcessorData.LogDocID, LogDocumentStatusEnum.EPECRejected))
                        MessagesManager.InsertLogMessageAndStatus(processor, LogDocumentStatusEnum.EPECAborted, Messages.EPECAborted, StatusMessages.Sucesso);

                    break;
                case "6":
                case "7":
                case "8": //if SVC
                    if (nfeJob.AutomateNullifySVC)
                    {
                        log.DebugFormat("Criando processo de Inutilização para o documento {0}", processor.ProcessorData.DocumentKey);
                        CreateNullifyProcess(processor, processorType);
                    }
                    // An SVC document falls back only to FSDA or EPEC.
                    if (nfeJob.AutomateContingencyDocumentsGenerationSendSVC && (nfeJob.UseFSDA || nfeJob.UseEPEC))
                    {
                        automateService.Insert(Cache.OutDocuments.OutCacheManager.Instance.ConnectorInstance.Id, processor.ProcessorData.ProcessDataID, nfeJob.ReuseSerieAndNDocSVC, 0, null, false);
                    }
                    break;
                // Any TpEmis other than 4, 6, 7 or 8, including null, is handled here.
                default://if normal
                    if (job.AutomateNullifyNormal)
                    {
                        log.DebugFormat("Criando processo de inutilização para o documento {0}", processor.ProcessorData.DocumentKey);
                        CreateNullifyProcess(processor, processorType);
                    }
                    if (job.AutomateContingencyDocumentsGenerationSend && (nfeJob.UseEPEC || nfeJob.UseSVC || nfeJob.UseFSDA))
                    {
                        automateService.Insert(Cache.OutDocuments.OutCacheManager.Instance.ConnectorInstance.Id, processor.ProcessorData.ProcessDataID, job.ReuseSerieAndNDocNormal, 0, null, false);
                    }
                    break;
            }
            processor.ProcessorData.ProcessService.SetProcessStatus(processor.ProcessorData.ProcessID, NewProcessStatus.Aborted);
        }

        /// <summary>
        /// Receive processor types of NFe, CTe and MDFe map to IntegrationReturnAborted; every
        /// other type, e.g. MDFeSend, maps to IntegrationSendAborted.
        /// </summary>
        private static void CreateERPIntegrationProcess(ProcessorVO processor, ProcessorEnum procType)
        {
            var integrProcType = procType.IsEqualsAny(ProcessorEnum.NFeReceive, ProcessorEnum.CTeReceive, ProcessorEnum.MDFeReceive)
                                 ? ProcessorEnum.IntegrationReturnAborted
                                 : ProcessorEnum.IntegrationSendAborted;

            // The awaiting state is used only for NFe jobs that the contingency helper says should
            // await authorization and that have another contingency for the same key.
            if (processor.TorrelioJob is TorrelioNfeJobVO
                && ContingencyHelper.ShouldAwaitAuthorizationOrForbidden(processor.TorrelioJob)
                && ContingencyHelper.HasOtherContingency(processor.DocumentKey, processor.TorrelioJob))
            {
                // The HasProcess check makes the awaiting process unique per log document and
                // type, so repeated aborts do not add duplicates; the NotProcessed path has no
                // such check.
                if (!processor.ProcessService.HasProcess(processor.LogDocID, integrProcType, NewProcessStatus.AwaitingAuthorizationOrForbidden))
                    ERPManager.CreateIntegrationProcess(processor, integrProcType, NewProcessStatus.AwaitingAuthorizationOrForbidden);
            }
            else
            {
                ERPManager.CreateIntegrationProcess(processor, integrProcType, NewProcessStatus.NotProcessed);
            }
        }

        private static void CreateNullifyProcess(IProcessor baseProcessor, ProcessorEnum procType)
        {
            // Takes nine characters starting at index 28 of the document key; a key shorter than
            // 37 characters throws ArgumentOutOfRangeException, which Abort's generic catch turns
            // into false.
            var nfNumber = baseProcessor.ProcessorData.DocumentKey.Substring(28, 9);
            string xml = null;
            ProcessorEnum nextProcType;
            if (procType == ProcessorEnum.NFeSend)
            {

                // The same extracted number is passed as both of the last two arguments.
                var idInut = HelperXml.GetInutIDNFe(baseProcessor.ProcessorData.DocumentKey, nfNumber, nfNumber);

                // The output connection must be an NfeConnectionVO here, otherwise the cast
                // throws.
                xml = HelperXml.CreateXmlInutNFe((NfeConnectionVO)baseProcessor.ProcessorData.TorrelioJob.TORRELIOLinkComponent.OutputConnection, 
                    baseProcessor.ProcessorData.DocumentKey, idInut, "Inutilizar numeracao");
                // The signed XML replaces the unsigned one and becomes the new process's eXml.
                xml = HelperXml.SignXML(xml, baseProcessor.ProcessorData.TorrelioJob.CertName, false, HelperXml.SignXmlNullifyNFe);

                nextProcType = ProcessorEnum.NFeNullify;
            }
            else
            {
                var idInut = HelperXml.GetInutIDCTe(baseProcessor.ProcessorData.DocumentKey, nfNumber, nfNumber);

                xml = HelperXml.CreateXmlInutCTe((CteConnectionVO)baseProcessor.ProcessorData.TorrelioJob.TORRELIOLinkComponent.OutputConnection, baseProcessor.ProcessorData.DocumentKey, idInut, "Inutilizar numeracao");
                xml = HelperXml.SignXML(xml, baseProcessor.ProcessorData.TorrelioJob.CertName, false, HelperXml.SignXmlNullifyNFe);

                nextProcType = ProcessorEnum.CTeNullify;
            }

            // The new processor VO is derived from the aborted one, then given the nullify XML and
            // an empty authorized XML.
            var proVO = ReceiveManager.GetProcessorVO(baseProcessor);
            proVO.eXml = xml;
            proVO.eAutXml = string.Empty;
            var newProcessVO = ReceiveManager.GetNewProcessVO(baseProcessor.ProcessorData.TorrelioJob.TORRELIOLinkComponent.OutputConnection, nextProcType, proVO);
            // ProcessDataID is preset before AddProcess; the value left on newProcessVO after the
            // insert is then copied to proVO.
            newProcessVO.ProcessDataID = InitField.iNumberOpt;
            // ProcessID must be set before the specific processor is built, so the queued
            // processor points at the new process record.
            proVO.ProcessID = baseProcessor.ProcessorData.ProcessService.AddProcess(newProcessVO);
            proVO.ProcessDataID = newProcessVO.ProcessDataID;
            var specProcVO = ProcessManager.GetSpecificProcessor(nextProcType, proVO);
            var nextProc = ProcessorFactory.Instance.CreateProcessor(nextProcType, specProcVO);

            // The processor is only queued; it runs later from CanInuQueue, not inside the abort.
            baseProcessor.ProcessorData.QueueManager.CanInuQueue.Enqueue(nextProc);
        }

        private static void CreateCanInuProcess(IProcessor baseProcessor, ProcessorEnum procType)
        {
            string xml = null;
            ProcessorEnum nextProcType;
            // Only NFeReceive produces the NFe variant; any other processor type produces a CTe
            // cancel/inutilization request.
            if (procType == ProcessorEnum.NFeReceive)
            {
                xml = HelperXml.CreateXmlCanInuNFe(baseProcessor.ProcessorData.DocumentKey, "Cancelar numeracao", "Inutilizar numeracao");
                nextProcType = ProcessorEnum.NFeCancelOrInut;
            }
            else
            {
                xml = HelperXml.CreateXmlCanInuCTe(baseProcessor.ProcessorData.DocumentKey, "Cancelar numeracao", "Inutilizar numeracao");
                nextProcType = ProcessorEnum.CTeCancelOrInut;
            }

            var proVO = ReceiveManager.GetProcessorVO(baseProcessor);
            proVO.eXml = xml;
            proVO.eAutXml = string.Empty;
            // The new process record is built with the same steps as CreateNullifyProcess, and its
            // processor is queued on the same CanInuQueue.
            var newProcessVO = ReceiveManager.GetNewProcessVO(baseProcessor.ProcessorData.TorrelioJob.TORRELIOLinkComponent.OutputConnection, nextProcType, proVO);
            newProcessVO.ProcessDataID = InitField.iNumberOpt;
            proVO.ProcessID = baseProcessor.ProcessorData.ProcessService.AddProcess(newProcessVO);
            proVO.ProcessDataID = newProcessVO.ProcessDataID;
            var specProcVO = ProcessManager.GetSpecificProcessor(nextProcType, proVO);
            var nextProc = ProcessorFactory.Instance.CreateProcessor(nextProcType, specProcVO);

            baseProcessor.ProcessorData.QueueManager.CanInuQueue.Enqueue(nextProc);
        }

        /// <summary>
        /// Builds an MDFe cancel event from the document key, with an empty third argument and a
        /// fixed justification text, then creates and queues its process like the other creators.
        /// The output connection must be an MdfeConnectionVO.
        /// </summary>
        private static void CreateCanProcess(IProcessor baseProcessor)
        {
            string xml = null;
            ProcessorEnum nextProcType;

            nextProcType = ProcessorEnum.MDFeCancelEvent;
            xml = HelperXml.CreateXmlCancelMDFe((MdfeConnectionVO)baseProcessor.ProcessorData.TorrelioJob.TORRELIOLinkComponent.OutputConnection, baseProcessor.ProcessorData.DocumentKey, string.Empty, "Cancelamento do MDFe");


            var proVO = ReceiveManager.GetProcessorVO(baseProcessor);
            proVO.eXml = xml;
            proVO.eAutXml = string.Empty;
            var newProcessVO = ReceiveManager.GetNewProcessVO(baseProcessor.ProcessorData.TorrelioJob.TORRELIOLinkComponent.OutputConnection, nextProcType, proVO);
            newProcessVO.ProcessDataID = InitField.iNumberOpt;
            proVO.ProcessID = baseProcessor.ProcessorData.ProcessService.AddProcess(newProcessVO);
            proVO.ProcessDataID = newProcessVO.ProcessDataID;
            var specProcVO = ProcessManager.GetSpecificProcessor(nextProcType, proVO);
            var nextProc = ProcessorFactory.Instance.CreateProcessor(nextProcType, specProcVO);

            // Shares CanInuQueue with the NFe and CTe nullify and cancel processes.
            baseProcessor.ProcessorData.QueueManager.CanInuQueue.Enqueue(nextProc);
        }
    }
}
