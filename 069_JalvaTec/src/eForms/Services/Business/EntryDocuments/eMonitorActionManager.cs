/*
 * Drives the operator actions of a monitoring screen on an incoming fiscal document identified by
 * its log document ID: confirming entry, waiting for cancellation, ignoring and reprocessing. Each
 * public action first reads the document's accumulated statuses through the log document service
 * and acts only when that combination allows it. The action then records a status and message
 * through MessagesManager, and for confirmation and ignore it also queues or finalizes work
 * through the process service. Log messages are tied to the ID of the document's processing
 * process, found by the document-key lookup or by the latest processed entry process.
 */
using JalvaTec.eForms.VO;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.Processor.Core;

namespace JalvaTec.eForms.Services.Business.EntryDocuments
{
    /// <summary>
    /// Gerencia as ações realizadas na tela de monitoramento.
    /// </summary>
    public sealed class eMonitorActionManager
    {
        /// <summary>
        /// Both services are resolved once, when the class is first used, and are shared by every
        /// static method. Only GetDocumentProcess resolves its own copy.
        /// </summary>
        private static IProcessService _processService = (IProcessService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Process);
        private static ILogDocumentService _logDocumentService = (ILogDocumentService)ServiceFactory.Instance.Factory.GetService(ServiceConst.LogDocument);
        
        /// <summary>
        /// Solicita confirmação de entrada da nota ao SEFAZ.
        /// </summary>
        /// <param name="logDocID">Identificador sequencial do documento.</param>
        /// <param name="ignoreSEFAZ">Indica se deve solicitar confirmação de entrada da nota ao SEFAZ.</param>
        /// <returns>True caso consiga solicitar a confirmação.</returns>
        public static bool Confirm(long logDocID, bool ignoreSEFAZ)
        {
            var processed = false;
            // Confirmation is allowed only while the document waits for confirmation and is
            // neither confirmed nor waiting for cancellation. A prior ConfirmationOK blocks it
            // unless a rejection was also recorded, so {WaitingConfirmation, ConfirmationOK,
            // RejectedConfirmation} passes again while {WaitingConfirmation, ConfirmationOK}
            // returns false.
            if (_logDocumentService.HasStatus(logDocID, LogDocumentStatusEnum.EntryWaitingConfirmation) &&
                (!_logDocumentService.HasStatus(logDocID, LogDocumentStatusEnum.EntryConfirmationOK) ||
                 _logDocumentService.HasStatus(logDocID, LogDocumentStatusEnum.EntryRejectedConfirmation)) &&
                 !_logDocumentService.HasStatus(logDocID, LogDocumentStatusEnum.EntryConfirmated) &&
                 !_logDocumentService.HasStatus(logDocID, LogDocumentStatusEnum.EntryWaitingCancellation))
            {
                NewProcessVO process = GetProcProcess(logDocID);
                // Recording ConfirmationOK here makes a second call fail the check above until a
                // rejection is logged.
                MessagesManager.InsertLogMessageAndStatus(process.ProcessID, logDocID, LogDocumentStatusEnum.EntryConfirmationOK, Messages.EntryConfirmacaoDocumentoRecebidaMonitor, StatusMessages.Sucesso);

                if (ignoreSEFAZ)
                    MessagesManager.InsertLogMessageAndStatus(process.ProcessID, logDocID, LogDocumentStatusEnum.EntryIgnoredSefaz, Messages.EntryIgnorarSEFAZ, StatusMessages.Sucesso);

                // The new confirmation process inherits job, document, log document and registry
                // process from the document's processing process. Its status is NotProcessed, so
                // it is only queued here, not run.
                NewProcessVO newProcess = new NewProcessVO();
                newProcess.InputFileName = "Solicitado via eMonitor";
                newProcess.JobID = process.JobID;
                newProcess.Document = process.Document;
                newProcess.LogDocId = process.LogDocId;
                newProcess.ProcessorType = ProcessorEnum.EntryAuthConfirm;
                newProcess.Status = NewProcessStatus.NotProcessed;
                newProcess.RegistryProcessID = process.RegistryProcessID;
                _processService.AddProcess(newProcess);

                // This message is logged only after AddProcess returns, so an exception there
                // leaves the ConfirmationOK status without it.
                MessagesManager.InsertLogMessage(process.ProcessID, logDocID, Messages.EntryConfirmacaoCriada, StatusMessages.Sucesso);

                processed = true;
            }
            return processed;
        }

        /// <summary>
        /// Altera o status da nota para aguardar processamento do evento de cancelamento.
        /// </summary>
        /// <param name="logDocID">Identificador sequencial do documento.</param>
        /// <returns>True caso consiga alterar a nota.</returns>
        public static bool WaitCancel(long logDocID)
        {
            var processed = false;
            // Only a document still waiting for confirmation and not yet confirmed can be moved to
            // waiting cancellation. Nothing is queued; only the status and message are written.
            if (!_logDocumentService.HasStatus(logDocID, LogDocumentStatusEnum.EntryConfirmated)
                && _logDocumentService.HasStatus(logDocID, LogDocumentStatusEnum.EntryWaitingConfirmation))
            {
                MessagesManager.InsertLogMessageAndStatus(GetProcProcess(logDocID).ProcessID, logDocID, LogDocumentStatusEnum.EntryWaitingCancellation, Messages.EntryConfirmacaoNegada, StatusMessages.Sucesso);

                processed = true;
            }
            return processed;
        }

        /// <summary>
        /// Ignora o documento.
        /// </summary>
        /// <param name="logDocID">Identificador sequencial do documento.</param>
        /// <returns>True caso consiga alterar a nota.</returns>
        public static bool Ignore(long logDocID)
        {
            var retorno = true;
            // The full status list is read once and the rules below test it in memory.
            var listaMsg = _logDocumentService.FindAllLogDocumentStatusEnum(logDocID);

            // The branches are checked in order and the first match decides. An authorized
            // document may be ignored only while it waits for confirmation without ConfirmationOK.
            // A cancelled one may be ignored only while it waits for cancellation and no
            // ProcCancReceived exists.
            if (listaMsg.Contains(LogDocumentStatusEnum.EntryAuthorized))
            {
                if (listaMsg.Contains(LogDocumentStatusEnum.EntryWaitingConfirmation) && listaMsg.Contains(LogDocumentStatusEnum.EntryConfirmationOK))
                    retorno = false;
                else if (!listaMsg.Contains(LogDocumentStatusEnum.EntryWaitingConfirmation))
                    retorno = false;
            }
            else if (listaMsg.Contains(LogDocumentStatusEnum.EntryCancelled))
            {
                if (listaMsg.Contains(LogDocumentStatusEnum.EntryWaitingCancellation) && listaMsg.Contains(LogDocumentStatusEnum.EntryProcCancReceived))
                    retorno = false;
                else if (!listaMsg.Contains(LogDocumentStatusEnum.EntryWaitingCancellation))
                    retorno = false;
            }
            else if (listaMsg.Contains(LogDocumentStatusEnum.EntryFailed) && !listaMsg.Contains(LogDocumentStatusEnum.EntryAuthorized) && !listaMsg.Contains(LogDocumentStatusEnum.EntryCancelled))
            {
                retorno = false;
            }
            else if (listaMsg.Contains(LogDocumentStatusEnum.EntryIgnoredSefaz) || listaMsg.Contains(LogDocumentStatusEnum.EntryIgnored))
                retorno = false;

            // A document with none of the tested statuses, including an empty list, keeps true and
            // is ignored.
            if (retorno)
            {
                // Logs against the processed document process when one exists, and otherwise
                // against the entry process found from the document key.
                NewProcessVO process = GetDocumentProcess(logDocID) ?? GetProcProcess(logDocID);
                
                MessagesManager.InsertLogMessageAndStatus(process.ProcessID, logDocID, LogDocumentStatusEnum.EntryIgnored, Messages.EntryDocumentoIgnorado, StatusMessages.Sucesso);
                // Waiting processes of the document are closed with Error so that no queued work
                // continues for an ignored document.
                _processService.FinalizeWaitingProcess(logDocID, NewProcessStatus.Error);
            }
            else
            {
                NewProcessVO process = GetProcProcess(logDocID);
                // Here the preference is reversed: the entry process first, then the processed
                // document process.
                MessagesManager.InsertLogMessage(process == null ? GetDocumentProcess(logDocID).ProcessID : process.ProcessID, logDocID, Messages.EntryIgnoreForbidden, StatusMessages.Warning);
            }

            return retorno;
        }

        /// <summary>
        /// Recupera o primeiro processo já processado do documento.
        /// </summary>
        /// <param name="logDocId">Identificador sequencial do documento.</param>
        /// <returns>O processo encontrado ou null.</returns>
        public static NewProcessVO GetDocumentProcess(long logDocId)
        {
            IProcessService _processService = (IProcessService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Process); 
            // Takes the first processed process of the listed entry, cancellation and event kinds.
            // On an empty list FirstOrDefault yields 0, which the next check turns into null.
            var process = _processService.GetProcessIdList(logDocId, NewProcessStatus.Processed, ProcessorEnum.EntryProcNFe,
		                                ProcessorEnum.EntryProcCTe, 
		                                ProcessorEnum.EntryProcCancNFe,
		                                ProcessorEnum.NFeOperationKnowledgeEvent, 
		                                ProcessorEnum.NFeOperationConfirmEvent, 
		                                ProcessorEnum.NFeOperationNotConfirmedEvent, 
		                                ProcessorEnum.NFeOperationUnknownEvent).FirstOrDefault();
            if (process > 0)
            {
                var processVO = _processService.GetProcess(process);
                return processVO;
            }
            else
                return null;
        }

        /// <summary>
        /// Reprocessa o documento.
        /// </summary>
        /// <param name="logDocID">Invoice ID.</param>
        /// <returns>True caso consiga o reprocessar.</returns>
        public static bool Reprocess(long logDocID)
        {
            // Only failed documents are reprocessed. For any other document the method returns
            // false without changes.
            if (_logDocumentService.HasStatus(logDocID, LogDocumentStatusEnum.EntryFailed))
            {
                // The candidate is the most recently ended process of the entry, cancellation or
                // event kinds. With none, the document cannot be reprocessed and an exception is
                // thrown.
                NewProcessVO process = GetProcessToReprocess(logDocID);

                if (process == null)
                    throw new PedDownReprocessException("Este documento de ped-down não pode ser reprocessado.");

                if (!ValidateDuplicity(logDocID, process.ProcessorType))
                    throw new Exception("O processo que deseja reprocessar já foi finalizado com sucesso.");

                // Reprocessing is just resetting the chosen process to NotProcessed. No new
                // process is created.
                _processService.SetProcessStatus(process.ProcessID, NewProcessStatus.NotProcessed);
                

                return true;
            }
            else
                return false;
        }


        private static bool ValidateDuplicity(long logDocID, ProcessorEnum kind)
        {
            // A cancelled document blocks every kind. For an uncancelled document only the NFe,
            // CTe and CTeOS entry kinds are blocked, and only once Authorized exists. For example,
            // EntryProcCancNFe on an authorized, uncancelled document returns true.
            if (_logDocumentService.HasStatus(logDocID, LogDocumentStatusEnum.EntryCancelled))
            {
                return false;
            }
            else if (kind.IsEqualsAny(ProcessorEnum.EntryProcNFe, ProcessorEnum.EntryProcCTe, ProcessorEnum.EntryProcCTeOS))
            {
                if (_logDocumentService.HasStatus(logDocID, LogDocumentStatusEnum.EntryAuthorized))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Recupera o processo de um documento.
        /// </summary>
        /// <param name="logDocId">Identificador sequencial do documento.</param>
        /// <returns></returns>
        private static NewProcessVO GetProcProcess(long logDocId)
        {
            LogDocumentVO logDocument = _logDocumentService.FindLogDocumentById(logDocId);

            // The two characters at offset 20 of the unprefixed key select the processor. "55"
            // maps to EntryProcNFe, "67" to EntryProcCTeOS, and any other value, such as "57", to
            // EntryProcCTe.
            bool isNfeDoc = logDocument.DocumentKey.RemoveDocumentKeyPrefix().Substring(20, 2) == "55";
            bool isCTeOSDoc = logDocument.DocumentKey.RemoveDocumentKeyPrefix().Substring(20, 2) == "67";

            ProcessorEnum procCode = isNfeDoc ? ProcessorEnum.EntryProcNFe : isCTeOSDoc ? ProcessorEnum.EntryProcCTeOS : ProcessorEnum.EntryProcCTe;

            // The inner call finds the ID of this document's process of that kind. The outer call
            // loads the full process record.
            return _processService.GetProcess(_processService.GetProcess(logDocId, procCode));
        }

        private static NewProcessVO GetProcessToReprocess(long logDocId)
        {
            List<NewProcessVO> pedDownProc = _processService.GetProcessList(logDocId,
                ProcessorEnum.EntryProcNFe,
                ProcessorEnum.EntryProcCTe,
                ProcessorEnum.EntryProcCTeSimp,
                ProcessorEnum.EntryProcCTeOS,
                ProcessorEnum.EntryProcCancCTe,
                ProcessorEnum.EntryProcCancNFe,
                ProcessorEnum.NFeOperationKnowledgeEvent,
                ProcessorEnum.NFeOperationConfirmEvent,
                ProcessorEnum.NFeOperationNotConfirmedEvent,
                ProcessorEnum.NFeOperationUnknownEvent);

            // The list is sorted by EndDate descending so that index 0 is the latest finished
            // process. An empty list gives null.
            pedDownProc = pedDownProc.OrderByDescending(x => x.EndDate).ToList();
            return pedDownProc.Count > 0 ? pedDownProc[0] : null;
        }
    }
}
