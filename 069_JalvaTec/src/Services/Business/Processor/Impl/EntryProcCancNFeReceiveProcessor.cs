/*
 * Handles one queued process for a received NF-e cancellation (procCancNFe): it waits until enough
 * time has passed since the last run, consults SEFAZ or builds a fake return, and ends the process
 * as cancelled, as a tolerated return to retry, or as an error. Process must run first, because it
 * sets the processor, _entryJob and retConsult fields that every private method reads. Most
 * database changes are not written at once: they are collected as DAOMethodInvocationItem entries
 * in one list and submitted together by InvokeDAOMethods. Requeue paths return before that call,
 * so nothing they might have collected is written.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml.Linq;
using log4net;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.Services.Business.EntryDocuments;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Business.Statistics;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.SEFAZ.WebReferences;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;

using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.EntryDocuments.EntryConsultAlert;

namespace JalvaTec.Services.Business.Processor.Impl
{
    /// <summary>
    /// Created per queued process and driven by the job's ProcessManager, which calls Process and,
    /// when Process throws, Recovery.
    /// </summary>
    public class EntryProcCancNFeReceiveProcessor : AbstractProcessor, IProcessor {

        /// <summary>
        /// Set by Process from the base _processorVO; null until Process has run.
        /// </summary>
        private EntryProcessorVO processor;
        private TorrelioEntryNFeJobVO _entryJob;
        /// <summary>
        /// Last SEFAZ (or fake) return. FinalizeProcessWithError reads its cStat from here, not
        /// from its parameter.
        /// </summary>
        private RetConsult retConsult;
        private ILog log = LogFactory.Instance.GetLogger(LogFactory.EntryRecepcaoProcCanc);

        public EntryProcCancNFeReceiveProcessor(ProcessorVO processorVO) : base(processorVO)
        {
        }

        /// <summary>
        /// Entry point: either runs the receive step or puts this processor back in the queue, so
        /// one instance can pass through here many times.
        /// </summary>
        public void Process()
        {
            processor = (EntryProcessorVO)_processorVO;
            _entryJob = (TorrelioEntryNFeJobVO)(processor.TorrelioJob);

            try
            {
                // LastExecution is stamped only when the step really runs, so the wait window in
                // AllowProcess counts from the last real attempt.
                if (AllowProcess())
                {
                    processor.LastExecution = DateTime.Now;
                    ReceiveNFeCancProc();
                }
                else
                {
                    // Too early: a short pause, then back to the end of the queue so other
                    // processes get their turn.
                    Thread.Sleep(10);
                    _entryJob.ProcessManager.Enqueue(this);
                }
            }
            catch (DataBaseException dataBaseException)
            {
                // A database failure keeps the exception on ProcessorData and puts the process at
                // the front of the queue so it is retried first.
                ProcessorData.DBException = dataBaseException;
                _entryJob.ProcessManager.EnqueueOnTop(this);
            }
            catch (Exception ex)
            {
                var msg = String.Format("Erro executando processo de recepção procCancNFe, ProcessID {0}", processor.ProcessID);
                // Any other failure, a bad key digit included, is wrapped in EntryException, the
                // only type Recovery acts on.
                throw new EntryException(msg, ex);
            }
        }

        /// <summary>
        /// Returns true once the wait has passed: 60 minutes after a tolerated SEFAZ return,
        /// otherwise 1 minute. Example: HasToleratedReturn is true and the last run was 30 minutes
        /// ago, so it returns false and the process is requeued.
        /// </summary>
        private Boolean AllowProcess()
        {
            var totalMinutesLastExecution = DateTime.Now.Subtract(processor.LastExecution);
            if (processor.HasToleratedReturn)
            {
                if (totalMinutesLastExecution.TotalMinutes >= 60)
                    return true;
            }
            else
            {
                if (totalMinutesLastExecution.TotalMinutes >= 1)
                    return true;
            }
            return false;
        }

        private void ReceiveNFeCancProc()
        {
            // Order of checks: connection lookup, fake or real consult, alert and null checks,
            // event search, cStat 217/526 swap, then one of three outcomes.
            log.DebugFormat("Iniciando a validação na SEFAZ para o procCancNFe do documento {0} processo {1}", processor.DocumentKey, processor.ProcessID);

            var sameTransactionMethods = new List<DAOMethodInvocationItem>();

            // The two leading digits of the key after its prefix are removed give the state code.
            // int.Parse throws if they are not digits.
            string UF = processor.DocumentKey.RemoveDocumentKeyPrefix().Substring(0, 2);
            var nfeConnectionVO = WSEntryHelper.GetNFeConnection(processor.tpEmis, processor.versao, int.Parse(UF), int.Parse(processor.tpAmb), processor, processor.DocumentKey, log, true);

            // With this setting the real consult and the alert checks are skipped, and a fake
            // return from WSEntryHelper is used instead.
            if (_entryJob.XMLConfig.DontValidateDocumentOnSefaz)
            {
                log.DebugFormat("O documento {0} não será validado na SEFAZ.", processor.DocumentKey);
                retConsult = WSEntryHelper.GetRetConsultFake(processor, nfeConnectionVO);
            }
            else
            {
                try
                {
                    // If the connection and certificate are already in alert, no consult is made;
                    // the process is requeued unchanged.
                    if (NFeEntryConsultAlertManager.Instance.HaveConsultInAlert(nfeConnectionVO, _entryJob.CertName))
                    {
                        log.DebugFormat("A conexão de saída está offline, o processo será reenfileirado aguardando sucesso na comunicação.");
                        _entryJob.ProcessManager.Enqueue(this);
                        return;
                    }
                    retConsult = WSEntryHelper.GetRetConsultWithSVRSFallback(processor, log, nfeConnectionVO);
                }
                catch (ConnectionNotFoundException)
                {
                    // No connection found: cStat 999 is set, the process ends as an error at once,
                    // and the collected items are written before returning.
                    retConsult = new RetConsult();
                    retConsult.cStat = 999;
                    FinalizeProcessWithError(sameTransactionMethods, retConsult.xMotivo, retConsult.cStat);
                    processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                    return;
                }
                catch (SEFAZConsultException ex)
                {
                    log.DebugFormat("Webservice indisponível. Motivo: {0} ", ex.Message);
                    // Webservice failure: cStat 999 is set and the checks below still run, so 999
                    // may hit the alert list or one of the outcomes.
                    retConsult = new RetConsult();
                    retConsult.cStat = 999;
                }

                // A null return means the document is not yet available; the process waits at the
                // end of the queue with nothing written.
                if (retConsult == null)
                {
                    log.DebugFormat("O documento {0} ainda não foi processado pelo DocSearch e seu processo voltará ao final da fila.", processor.DocumentKey);
                    _entryJob.ProcessManager.Enqueue(this);
                    return;
                }

                // A cStat in the alert list registers this connection in the alert manager, so
                // later processes on it are held back at the check above until the alert clears.
                if (retConsult.cStat.IsIn(NFeEntryConsultAlertManager.Instance.CStatsToAlert.ToArray()))
                {
                    log.DebugFormat("A conexão de saída está offline, o processo será reenfileirado aguardando sucesso na comunicação.");
                    NFeEntryConsultAlertManager.Instance.AddConsultToAlert(processor, nfeConnectionVO);
                    _entryJob.ProcessManager.Enqueue(this);
                    return;
                }
            }

            // Found events start a separate event-search process, whatever outcome this process
            // ends with.
            if (retConsult.RetXml.Contains("<procEventoNFe")) //Contém eventos
            {
                //SEFAZ com eventos
                log.DebugFormat("Documento {0} possui eventos", processor.DocumentKey);
                log.DebugFormat("Criando processo de busca de eventos para o procCancNFe do documento {0} processo {1}", processor.DocumentKey, processor.ProcessID);
                EventsHelper.CreateSearchEventsProcess(_entryJob, processor.LogDocID, retConsult.connectionId);
            }

            // With IgnoreCstat217, a 217 or 526 return is logged as an error. The cStat is then
            // replaced by the one read from the stored process document, and xMotivo is rebuilt
            // from it, so the outcome below depends on the document's own status.
            if (_entryJob.XMLConfig.IgnoreCstat217 && retConsult.cStat.IsIn(217, 526)) // 217 ou 526
            {
                NewProcessVO process = processor.ProcessService.GetProcessWithoutLogDocument(processor.ProcessID);
                MessagesManager.AddLogMessage(this, MessageFactoryType.NFe, StatusMessages.Erro, retConsult.cStat, sameTransactionMethods);
                var cstat = XDocument.Parse(process.Document).FindElement("cStat").ValueOrDefault();
                retConsult.cStat = Convert.ToInt32(cstat);
                retConsult.xMotivo = MessageFactory.NFe.GetMessage(retConsult.cStat);
            }

            // Enum members are compared through GetHashCode, which for these members gives their
            // numeric value.
            if ((retConsult.cStat == JalvaTec.eForms.Services.Util.cStats.Canceled.GetHashCode() ||
                retConsult.cStat == cStats.CanceletOutOfDate.GetHashCode())
                )
            {
                FinalizeProcessWithSucess(sameTransactionMethods, retConsult.cStat);
            }

            else if (WSEntryHelper.ToleratedError(retConsult.cStat, true)) // Tratando erro SEFAZ tolerado
            {
                // A tolerated return sets the 60-minute wait in AllowProcess and raises the
                // counter. Example: counts 1 and 2 requeue the process; count 3 ends it as an
                // error.
                processor.HasToleratedReturn = true;
                processor.CountReprocessTolerated++;
                if(processor.CountReprocessTolerated == 3)
                {
                    MessagesManager.AddLogMessage(this, MessageFactoryType.NFe, StatusMessages.Erro, retConsult.cStat, sameTransactionMethods);

                    log.DebugFormat("Processo {0} atingiu o limite de 3 tentativa para erro tolerado", processor.ProcessID);
                    FinalizeProcessWithError(sameTransactionMethods, retConsult.xMotivo, retConsult.cStat);
                }
                else
                {
                    // Retry branch: messages go through InsertLogMessage directly, and the return
                    // skips InvokeDAOMethods, so items already in the list are dropped.
                    MessagesManager.InsertLogMessage(this, MessageFactoryType.NFe, StatusMessages.Erro, retConsult.cStat);
                    log.DebugFormat("Retorno tolerado, reenfileirando processo {0} para tentativa posterior", processor.ProcessID);

                    MessagesManager.InsertLogMessage(this, Messages.ToleratedReturn);
                    _entryJob.ProcessManager.Enqueue(this);
                    return;
                }
            }
            else
            {
                FinalizeProcessWithError(sameTransactionMethods, retConsult.xMotivo, retConsult.cStat);
            }

            // Writes together all items collected by the chosen outcome.
            processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

        }

        /// <summary>
        /// Queues a new process that sends the rejection XML to the ERP integration, plus a
        /// Rejected statistics row. Only called when the job has UseErrorIntegration.
        /// </summary>
        private void CreateIntegrationRejectProcess(string rejectXML, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            var rejectProcessVO = new NewProcessVO();
            rejectProcessVO.Document = rejectXML;
            rejectProcessVO.InputFileName = processor.InputFileName;
            rejectProcessVO.JobID = _entryJob.id;
            rejectProcessVO.LogDocId = processor.LogDocID;
            rejectProcessVO.ProcessorType = ProcessorEnum.EntryERPIntegrationReject;
            rejectProcessVO.Status = NewProcessStatus.NotProcessed;

            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, rejectProcessVO));
            var statisticsVO = new StatisticsItemVO(
                rejectXML,
                processor.DocumentKey,
                StatisticsStatus.Rejected,
                true,
                StatisticsDocumentType.Entrada,
                processor.TorrelioJob,
                Convert.ToInt32(processor.tpAmb),
                -1L);
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateStatisticsItem, statisticsVO));
        }

        private void FinalizeProcessWithSucess(List<DAOMethodInvocationItem> sameTransactionMethods, int cstat)
        {
            // Outside a central environment, the cold/ERP follow-up processes and cancel
            // statistics are queued first.
            if(!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                CreateColdAndERPProcess(sameTransactionMethods);
                InsertStatistics(sameTransactionMethods);
            }
            InsertStatusAndMessages(sameTransactionMethods, cstat);

            // The manager may add its own removal items to the same list.
            EntryValidateReceivedDocumentsManager.Instance.VerifyAndRemoveProcess(processor.LogDocID, sameTransactionMethods);

            log.DebugFormat("Finalizando processo {0} com sucesso", processor.ProcessID);
            // Called directly rather than queued, so the document is marked not deletable before
            // the collected items are written.
            processor.LogDocumentService.SetAllowDelete(processor.LogDocID, false);
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processor.ProcessID, NewProcessStatus.Processed));

            // Runs right away, before the list is written and the Processed status is actually
            // stored.
            HelperXml.VerifyProcessForAutoReprocess(processor.ProcessID, cstat, processor.LogDocID, true, log, processor.TorrelioJob.kind);
        }

        private void FinalizeProcessWithError(List<DAOMethodInvocationItem> sameTransactionMethods, string xMotivo, int cStat)
        {
            // Builds the user message from cStat and xMotivo, and stores it with the EntryFailed
            // status.
            string msg = HelperXml.GetDynamicMessage(new NFeSendFactory(), cStat, xMotivo, string.Empty, false);

            MessagesManager.AddLogMessageAndStatus(this, LogDocumentStatusEnum.EntryFailed, MessageFactoryType.NFe, StatusMessages.Erro, retConsult.cStat, sameTransactionMethods, msg);

            // Built from the retConsult field, so that field must be set; every caller sets it
            // first.
            var rejectXML = HelperXml.GetEntryDocumentRejectionXml(
                processor.InputFileName, 
                processor.DocumentKey, 
                retConsult.cStat, 
                MessageFactory.NFe.GetMessage(retConsult.cStat));

            if (_entryJob.UseErrorIntegration)
            {
                CreateIntegrationRejectProcess(rejectXML, sameTransactionMethods);
            }
            // The -1L argument is also passed in CreateIntegrationRejectProcess for the same kind
            // of row.
            var statisticsVO = new StatisticsItemVO(
                rejectXML,
                processor.DocumentKey,
                StatisticsStatus.Rejected,
                true,
                StatisticsDocumentType.Entrada,
                processor.TorrelioJob,
                Convert.ToInt32(processor.tpAmb),
                -1L);
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateStatisticsItem, statisticsVO));

            log.DebugFormat("Finalizando processo {0} com erro", processor.ProcessID);
            // The Error status is only queued; it is stored when the caller runs InvokeDAOMethods.
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processor.ProcessID, NewProcessStatus.Error));
            HelperXml.VerifyProcessForAutoReprocess(processor.ProcessID, cStat, processor.LogDocID, true, log, processor.TorrelioJob.kind);
        }
        private void CreateColdAndERPProcess(List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            // newProcess first carries the cold connection ID so that its clone below keeps it.
            // Type and connection are set only after cloning, for the ERP process.
            var newProcess = new NewProcessVO();
            newProcess.JobID = _entryJob.id;
            newProcess.LogDocId = processor.LogDocID;
            newProcess.ProcessDataID = processor.ProcessDataID;
            newProcess.ConnectionID = ((TorrelioEntryNFeJobVO)(processor.TorrelioJob)).XMLConfig.NFeColdConnectionID;

            // Cold send only when the document was authorized and a cold connection is configured
            // (ID greater than 0).
            if (processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized) && newProcess.ConnectionID > 0)
            {
                //tem status de autorizado e tem cold configurado
                //alterar o status do processo de envio de auth para o cold para pendente e criar processo para envio de can para o cold
                var processIdAuthSend = processor.ProcessService.GetProcess(processor.LogDocID, ProcessorEnum.EntryColdNFeCteAuthSend);
                NewProcessVO processAuthSend = processor.ProcessService.GetProcess(processIdAuthSend);
                // An authorization send to cold that waits for confirmation is set back to
                // NotProcessed so it runs again alongside the new cancellation send.
                if (processAuthSend != null && processAuthSend.Status == NewProcessStatus.WaitingConfirm)
                {
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processIdAuthSend, NewProcessStatus.NotProcessed));
                    log.DebugFormat("Atualizando o status do processo e envio da autorização de uso para o cold do documento {0} para pendente. ProcessID: {1}", processor.DocumentKey, processIdAuthSend);
                }
                var processCancSend = (NewProcessVO)newProcess.Clone();
                processCancSend.ProcessorType = ProcessorEnum.EntryColdCancSend;
                processCancSend.Status = NewProcessStatus.NotProcessed;
                log.DebugFormat("Inserindo processo de envio do cancelamento para o Cold para o documento {0}", processor.DocumentKey);
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, processCancSend));
            }

            newProcess.ProcessorType = ProcessorEnum.EntryERPIntegrationProcCanc;
            newProcess.Status = NewProcessStatus.NotProcessed;
            // -1 clears the cold connection copied into newProcess, since the ERP integration
            // process does not use it.
            newProcess.ConnectionID = -1;
            log.DebugFormat("Inserindo processo de integração ProcCanc para o documento {0}", processor.DocumentKey);
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, newProcess));

        }

        private void InsertStatistics(List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            // eXml is loaded from the stored process document only when empty, and kept on the
            // processor for later use.
            if (string.IsNullOrEmpty(processor.eXml))
                processor.eXml = processor.ProcessService.GetProcess(processor.ProcessID).Document;

            log.DebugFormat("Inserindo estatísticas para o documento {0}", processor.DocumentKey);
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertStatisticsCancelStatus, processor.eXml, processor.DocumentKey, true, StatisticsDocumentType.Entrada, _entryJob, processor.LogDocID, Int32.Parse(processor.tpAmb)));
        }

        private void InsertStatusAndMessages(List<DAOMethodInvocationItem> sameTransactionMethods, int cstat)
        {

            // Statuses are queued in this order: cancelled, out-of-date only for that cStat, then
            // confirmation OK and confirmed.
            MessagesManager.AddLogMessageAndStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryCancelled, Messages.AuthorizedRequestCanc, StatusMessages.Sucesso, sameTransactionMethods);
            
            if(cstat == cStats.CanceletOutOfDate.GetHashCode())
                MessagesManager.AddLogStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryCancelledOutOfDate, sameTransactionMethods);

            MessagesManager.AddLogStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmationOK, sameTransactionMethods);
            MessagesManager.AddLogStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmated, sameTransactionMethods);
        }

        /// <summary>
        /// Called after Process throws. Only EntryException marks the process as Error, written
        /// directly rather than through a list. Relies on the processor field that Process set. A
        /// failure here is logged and not thrown again.
        /// </summary>
        public void Recovery(Exception ex)
        {
            if (ex is EntryException)
            {
                EntryProcessorVO entryProcessor = (EntryProcessorVO)_processorVO;
                try
                {
                    processor.ProcessService.SetProcessStatus(processor.ProcessID, NewProcessStatus.Error);
                }
                catch (Exception e)
                {
                    ILog log = LogFactory.Instance.GetLogger(LogFactory.EntryRecepcaoProcCanc);
                    String msg = String.Format("Erro no processo de recuperação do processo: {0} - documento: {1}", entryProcessor.ProcessID, entryProcessor.InputFileName);
                    log.Error(msg, e);
                }
            }
        }

        /// <summary>
        /// Fixed processor name returned to callers.
        /// </summary>
        public string Name
        {
            get { return "EntryProcCancNFeReceive"; }
        }
    }
}
