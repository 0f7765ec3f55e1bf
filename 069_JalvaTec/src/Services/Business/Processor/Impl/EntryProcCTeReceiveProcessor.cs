/*
 * Checks a received CT-e proc document against the SEFAZ consultation service and, from the
 * returned cStat, finalizes its entry process as authorized, cancelled, forbidden or failed.
 * Process runs one attempt. It throttles by the time since the last execution and re-enqueues the
 * instance when it may not run yet or when the output connection is in alert. It wraps unexpected
 * failures in an EntryException, which Recovery turns into an Error status. ReceiveCTeProc does
 * the work: the finalize and create helpers add their database changes as DAOMethodInvocationItem
 * entries to one shared list, which InvokeDAOMethods writes at the exits that finish the process.
 * The consult result sits in the retConsult field, so the helpers can read it and it survives when
 * the same instance is re-enqueued.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using log4net;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.Services.Business.EntryDocuments.EntryConsultAlert;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.LogDocument;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.PowerBI;
using JalvaTec.eForms.Services.Business.PowerBI.Context.CTe;
using JalvaTec.eForms.Services.Business.Process;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Business.Statistics;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using static JalvaTec.Util.Log.LogFactory;
using PowerBIManager = JalvaTec.eForms.Services.Business.PowerBI.PowerBIManager;
using CteConnectionVO = JalvaTec.Services.Business.OutputConnection.CteConnectionVO;

namespace JalvaTec.Services.Business.Processor.Impl
{
    /// <summary>
    /// Processor for the receive step of CT-e proc entry documents. The same instance goes back
    /// into the queue on retries, so its fields carry state from one Process call to the next.
    /// </summary>
    public class EntryProcCTeReceiveProcessor : AbstractProcessor, IProcessor
    {
        /// <summary>
        /// Logger used by the whole class; Recovery fetches its own logger with the same key.
        /// </summary>
        private readonly ILog log = Instance.GetLogger(EntryRecepcaoProc);

        /// <summary>
        /// Assigned from _processorVO at the start of every Process call; all other methods assume
        /// it is already set.
        /// </summary>
        private EntryProcessorVO processor;
        /// <summary>
        /// The processor's job cast to the CT-e entry job type. It supplies the XMLConfig switches,
        /// the process manager used to re-enqueue, the job id and the certificate name.
        /// </summary>
        private TorrelioEntryCTeJobVO _entryJob;

        /// <summary>
        /// Last consult result, read by the finalize helpers for cStat, nProt and dhRecbto. It is
        /// kept between runs: the alert retry limit reuses it and builds a new one with cStat 999
        /// only when it is still null.
        /// </summary>
        eForms.Services.Util.RetConsult retConsult;
        /// <summary>
        /// Message factory type passed to the log message helpers for the consult status; assigned
        /// only on the path that actually consults SEFAZ.
        /// </summary>
        eFormsMessages.MessageFactoryType _messageType;
        /// <summary>
        /// Reset at the start of each ReceiveCTeProc and set when the stored legacy XML contains an
        /// AutoRecebimento element.
        /// </summary>
        bool _createAutoValidation;

        /// <summary>
        /// The VO is handed to the base class, which exposes it as _processorVO; nothing is cast
        /// until Process runs.
        /// </summary>
        public EntryProcCTeReceiveProcessor(ProcessorVO processorVO) : base(processorVO)
        {
        }

        /// <summary>
        /// Throttling comes first, then the actual receive. A DataBaseException keeps the process
        /// at the front of the queue with the exception stored on ProcessorData. Any other
        /// exception becomes an EntryException carrying the process id, which Recovery handles.
        /// </summary>
        public void Process()
        {
            processor = (EntryProcessorVO)_processorVO;
            _entryJob = (TorrelioEntryCTeJobVO)processor.TorrelioJob;

            try
            {
                if (AllowProcess())
                {
                    // LastExecution is stamped before the work, so the next AllowProcess wait
                    // counts from the start of this run even if the run ends in a re-enqueue.
                    processor.LastExecution = DateTime.Now;
                    ReceiveCTeProc();
                }
                else
                {
                    // A short pause before putting the process back at the end of the queue, so a
                    // queue of processes that are not yet due is not cycled through without any
                    // delay.
                    System.Threading.Thread.Sleep(10);
                    _entryJob.ProcessManager.Enqueue(this);
                }
            }
            catch (DataBaseException ex)
            {
                // The exception is stored and the process goes on top of the queue instead of the
                // end, so it is retried first rather than being turned into an error.
                ProcessorData.DBException = ex;
                _entryJob.ProcessManager.EnqueueOnTop(this);
            }
            catch (Exception ex)
            {
                var message = string.Format("Erro executando processo de recepção procCTe, ProcessID {0}", processor.ProcessID);
                throw new EntryException(message, ex);
            }
        }

        /// <summary>
        /// Decides whether enough time has passed since LastExecution: 60 minutes when
        /// HasToleratedReturn is set, 2 minutes otherwise. Example: a last run 90 seconds ago
        /// without a tolerated return gives 1.5 minutes, which is under 2, so the result is false
        /// and Process re-enqueues.
        /// </summary>
        private bool AllowProcess()
        {
            TimeSpan timeSpan = DateTime.Now.Subtract(processor.LastExecution);

            if (processor.HasToleratedReturn)
            {
                if (timeSpan.TotalMinutes >= 60)
                    return true;
            }
            else
            {
                if (timeSpan.TotalMinutes >= 2)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Consults SEFAZ (or builds a fake result), maps the cStat to a final outcome and persists
        /// it through the collected DAO items. Early returns that only re-enqueue the process skip
        /// InvokeDAOMethods, so any messages queued before them are never written.
        /// </summary>
        private void ReceiveCTeProc()
        {
            _createAutoValidation = false;
            // Set only on the authorized path that reaches FinalizeProcess; it gates the Power BI
            // export at the end.
            bool finalizeWithSuccess = false;
            // Holds this run's DAO calls in the order they are added; the finalize and create
            // helpers append to it, and InvokeDAOMethods executes them in one call.
            var sameTransactionMethods = new List<DAOMethodInvocationItem>();

            //Não processar se estiver inatilizado, esse teste deverá ser executado antes de chamar a Sefaz para verificar em caso de saída indisponível deste forma ele irá retirar manualmente da fila dos alert em caso de o documento ser alertado e ter enviado manualmente neste status de ignorado.
            if (processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.EntryIgnored))
            {
                log.DebugFormat("Documento {0} está com o status de ignorado e não pode ser reprocessado", processor.DocumentKey);
                MessagesManager.AddLogMessage(this, eFormsMessages.Messages.NFeLowerCteHasIgnored, StatusMessages.Erro, sameTransactionMethods);
                // The process is closed as Processed, not Error, after the ignored-status message
                // is queued.
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, new object[] { processor.ProcessID, Services.Business.Process.NewProcessStatus.Processed }));
                processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                return;
            }

            log.DebugFormat("Iniciando a validação na SEFAZ para o procCTe do documento {0} processo {1}", processor.DocumentKey, processor.ProcessID);
            // State code taken from the first two characters of the key after
            // RemoveDocumentKeyPrefix; for a key starting with 35 it is "35". It selects the CT-e
            // consult connection below.
            string uf = processor.DocumentKey.RemoveDocumentKeyPrefix().Substring(0, 2);

            // The stored legacy XML is checked for an AutoRecebimento element only in the central
            // environment and only for EntryProcCTe processes. Finding it sets the auto validation
            // flag and queues a message that the auto-receipt was used for this proc.
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient && processor.ProcessType == ProcessorEnum.EntryProcCTe)
            {
                string xml = processor.ProcessService.GetDocumentLegacyFromProcessData(processor.ProcessDataID);
                if (!string.IsNullOrEmpty(xml) && xml.IndexOf("<AutoRecebimento") != -1)
                {
                    _createAutoValidation = true;
                    MessagesManager.AddLogMessage(this, eFormsMessages.Messages.EntryCTeAutorRecUsedForProcCTe, StatusMessages.Validated, sameTransactionMethods);
                }
            }

            // The connection is resolved before the DontValidateDocumentOnSefaz switch because the
            // fake result, the alert checks and the real consult all take it.
            CteConnectionVO cteConnection = WSEntryHelper.GetCTeConnection(processor, uf, false, processor.DocumentKey, log);

            //validando o parametro do xml de config para não validar o docto na sefaz.
            if (_entryJob.XMLConfig.DontValidateDocumentOnSefaz)
            {
                log.DebugFormat("O documento {0} não será validado na SEFAZ.", processor.DocumentKey);
                // With validation switched off, the result comes from GetRetConsultFake and all of
                // the alert handling below is skipped.
                retConsult = null;
                retConsult = WSEntryHelper.GetRetConsultFake(processor, cteConnection);
            }
            else
            {
                try
                {
                    // When this connection and certificate are already in alert, SEFAZ is not
                    // called at all. The process is either re-enqueued or, after enough attempts,
                    // failed.
                    if (CTeEntryConsultAlertManager.Instance.HaveConsultInAlert(cteConnection, processor.TorrelioJob.CertName))
                    {
                        log.Debug("A conexão de saída está indisponível, o processo voltará ao final da fila");

                        #region Bloqueando envio caso ultrapasse o valor máximo de tentativas

                        // The counter lives on the processor VO, so it grows across re-enqueues of
                        // the same process. Example: the tenth time the connection is found in
                        // alert, the counter reaches 10 and the process is finalized with an error
                        // instead of being re-enqueued.
                        processor.CountReprocessConsultInAlert++;

                        if (processor.CountReprocessConsultInAlert >= 10)
                        {
                            // 10 tentativas de consulta começando a contar a partir do momento que o StatusServiceAlert notificar o serviço como indisponível em consultasAlert
                            //após 10 tentavas de enviar com serviço com status indisponível, seta o processo e docto como com reprocessamento bloqueado. 

                            if (retConsult == null)
                            {
                                // retConsult may still hold the result of an earlier run of this
                                // instance; only when there is none is a new one built with cStat
                                // 999 and no xMotivo.
                                retConsult = new RetConsult();
                                retConsult.cStat = 999;
                            }

                            log.DebugFormat("Processo {0} atingiu o limite de 10 tentativa para saída indisponível", processor.ProcessID);

                            FinalizeProcessWithError(sameTransactionMethods, retConsult.xMotivo, retConsult.cStat);

                            // FinalizeProcessWithError only queues items; this call writes them
                            // before returning.
                            processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                        }
                        else
                            _entryJob.ProcessManager.Enqueue(this);

                        #endregion

                        return;
                    }
                    else
                    {
                        log.Debug("Consultando na SEFAZ o documento " + processor.DocumentKey + ".");

                        // The waiting-to-consult message is queued only in the central
                        // environment.
                        if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                            MessagesManager.AddLogMessage(processor, eFormsMessages.Messages.WaitingToConsultSEFAZ, StatusMessages.Validated, sameTransactionMethods);

                        // A null result is not treated as an error here; it is handled after the
                        // catch blocks by re-enqueueing.
                        retConsult = WSEntryHelper.GetRetConsultCTe(processor, log, false, cteConnection);
                    }
                }
                catch (ConnectionNotFoundException)
                {
                    // Without an output connection, the process fails at once with cStat 999
                    // instead of being retried.
                    retConsult = null;
                    retConsult = new RetConsult();
                    retConsult.cStat = 999;

                    FinalizeProcessWithError(sameTransactionMethods, retConsult.xMotivo, retConsult.cStat);
                    processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                    return;
                }
                catch (eForms.VO.SEFAZConsultException e)
                {
                    // An unavailable web service is not fatal here. The result gets cStat 999 and
                    // goes through the alert check below like any other status.
                    log.DebugFormat("Webservice indisponível. Motivo: {0} ", e.Message);
                    retConsult = null;
                    retConsult = new RetConsult();
                    retConsult.cStat = 999;
                }

                if (retConsult == null)
                {
                    // Reached only when GetRetConsultCTe returned null; the process goes back to
                    // the end of the queue without any database write.
                    log.DebugFormat("O documento {0} ainda não foi processado pelo DocSearch e seu processo voltará ao final da fila.", processor.DocumentKey);
                    _entryJob.ProcessManager.Enqueue(this);
                    return;
                }
                // Sets the message type used for the status messages of this consult.
                _messageType = retConsult.RetXml.Contains("versao=\"2.00\"") ? MessageFactoryType.CTe : MessageFactoryType.CTe;

                // Statuses listed in CStatsToAlert put the connection in alert and re-enqueue the
                // process. Any other status clears the alert, and processing continues.
                if (VerifyAndInsertSEFAZConsultAlert(retConsult, cteConnection))
                    return;
            }

            bool isEvent = false;
            bool hasCancelEvent = false;

            // The stored proc document is loaded and parsed here. The parsed form gets the
            // returned protocol, is read for the cStat fallback, and its text is what Power BI
            // receives at the end.
            var procProcess = processor.ProcessService.GetProcessWithoutLogDocument(processor.ProcessID);
            var procDocument = XDocument.Parse(procProcess.Document);

            // For authorized, cancelled and forbidden statuses, namespaces and prefixes are
            // stripped from the response and its infProt replaces the one in the stored proc. The
            // proc's default namespace is applied to the copy, and the updated document is saved.
            // If the response has no infProt, the stored document is left unchanged.
            if (retConsult.cStat.IsIn(cStats.Authorized.GetHashCode(), cStats.Canceled.GetHashCode(), cStats.Forbidden.GetHashCode(), cStats.ForbiddenDestIrregularity.GetHashCode(), cStats.ForbiddenEmitIrregularity.GetHashCode(), cStats.ForbiddenDestUfDisabled.GetHashCode()))
            {
                var retConsultXml = uUtil.RemoveNamespaceFromXml(retConsult.RetXml.RemovePrefixesFromXml());
                var xmlWithoutInfCanc = XDocument.Parse(retConsultXml);
                var element = (XElement)xmlWithoutInfCanc.FindElement("infProt");

                if (element != null)
                {
                    element.SetDefaultXmlNamespace(procDocument.Root.GetDefaultNamespace());
                    procDocument.FindElement("infProt").ReplaceWith(element);

                    procProcess.Document = procDocument.Document.ToString(SaveOptions.DisableFormatting);
                    processor.ProcessService.SetProcessData(procProcess);
                }
            }

            // Any procEventoCTe in the response marks the document as having events, and
            // hasCancelEvent is set when the response contains tpEvento 110111. The events search
            // process itself is created only after the DAO items are written.
            if (retConsult.RetXml.Contains("<procEventoCTe"))
            {
                log.DebugFormat("Documento {0} possui eventos", processor.DocumentKey);
                isEvent = true;
                hasCancelEvent = retConsult.RetXml.Contains("<tpEvento>110111</tpEvento>");
            }

            // With IgnoreCstat217 on, a 217 or 731 result is logged as an error message and then
            // replaced by the cStat read from the stored proc document, with xMotivo rebuilt from
            // the CT-e message factory. The branches below then decide on the stored status
            // instead.
            if (_entryJob.XMLConfig.IgnoreCstat217 && retConsult.cStat.IsIn(217, 731))
            {
                MessagesManager.AddLogMessage(this, _messageType, StatusMessages.Erro, retConsult.cStat, sameTransactionMethods);

                var cStatText = procDocument.FindElement("cStat").ValueOrDefault();
                retConsult.cStat = Convert.ToInt32(cStatText);
                retConsult.xMotivo = Services.Util.MessageFactory.CTe.GetMessage(retConsult.cStat);
            }

            if (retConsult.cStat == cStats.Authorized.GetHashCode())
            {
                log.DebugFormat("Documento {0} está com o status de autorizado", processor.DocumentKey);

                // Called for every authorized result before the digest checks, whatever their
                // outcome.
                ProcessorHelper.ADeAuditorProces((TorrelioEntryCTeJobVO)processor.TorrelioJob, processor.ProcessService, processor.LogDocID, processor.ProcessDataID);

                // A missing digVal on either side only queues an informational message; the
                // comparison below is then skipped, so the document can still be authorized.
                if (string.IsNullOrEmpty(processor.digValDoc))
                {
                    log.DebugFormat("Documento {0} não possui valor de digVal no proc", processor.DocumentKey);
                    MessagesManager.AddLogMessage(processor, eFormsMessages.Messages.RejectionDigValNotFound, StatusMessages.Validated, sameTransactionMethods);
                }

                if (string.IsNullOrEmpty(retConsult.digVal))
                {
                    log.Debug("XML de retorno da consulta não possui valor de digVal");
                    MessagesManager.AddLogMessage(processor, eFormsMessages.Messages.QueryNotReturnedDigVal, StatusMessages.Validated, sameTransactionMethods);
                }

                // With IgnoreDigestValueValidation off and both digVal values present, a mismatch
                // fails the document. It queues the EntryFailed status, then a rejection
                // integration process or Rejected statistics, then the Error process status, and
                // writes everything at once. This return skips the events process and the Power BI
                // export.
                if (!_entryJob.XMLConfig.IgnoreDigestValueValidation)
                {
                    if (!string.IsNullOrEmpty(processor.digValDoc) && !string.IsNullOrEmpty(retConsult.digVal))
                    {
                        log.Debug("Aplicando regra de verificação de digVal");
                        if (processor.digValDoc != retConsult.digVal)
                        {
                            log.DebugFormat("digVal documento {0} diverge do digVal da consulta {1}", processor.digValDoc, retConsult.digVal);
                            MessagesManager.AddLogMessageAndStatus(this, LogDocumentStatusEnum.EntryFailed, eFormsMessages.Messages.RejectionDigValDivergence, StatusMessages.Erro, sameTransactionMethods);

                            if (_entryJob.UseErrorIntegration)
                            {
                                string rejectionXml = HelperXml.GetEntryDocumentRejectionXml(processor.InputFileName, processor.DocumentKey, RejectMessages.DivergenceInDigVal);
                                CreateIntegrationRejectProcess(rejectionXml, sameTransactionMethods);
                            }
                            else
                            {
                                InsertStatistics(StatisticsStatus.Rejected, sameTransactionMethods);
                            }

                            log.DebugFormat("Finalizando processo {0} com erro", processor.ProcessID);
                            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, new object[] { processor.ProcessID, NewProcessStatus.Error }));
                            processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                            return;
                        }
                    }
                }
                // The emission date is written directly, outside the collected DAO items, before
                // the authorized finalization is queued.
                UpdateEmissionDate();
                FinalizeProcess((cStats)retConsult.cStat, hasCancelEvent, sameTransactionMethods);
                finalizeWithSuccess = true;
            }
            else if (retConsult.cStat == cStats.Canceled.GetHashCode())
            {
                // A cancelled result goes through the same finalization with the Canceled status;
                // finalizeWithSuccess stays false, so no Power BI export happens.
                FinalizeProcess(cStats.Canceled, hasCancelEvent, sameTransactionMethods);
            }
            else if (_entryJob.XMLConfig.ProcessForbiddenDocuments && retConsult.cStat.IsIn(cStats.Forbidden.GetHashCode(), cStats.ForbiddenDestIrregularity.GetHashCode(), cStats.ForbiddenEmitIrregularity.GetHashCode(), cStats.ForbiddenDestUfDisabled.GetHashCode()))
            {
                FinalizeForbiddenProcess(sameTransactionMethods);
            }
            else
            {
                // Any other status, including 999 from a failed consult, fails the process with
                // the returned xMotivo.
                FinalizeProcessWithError(sameTransactionMethods, retConsult.xMotivo, retConsult.cStat);
            }

            // Writes every item collected on the finalize paths in one call.
            processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

            if (isEvent)
            {
                log.DebugFormat("Criando processo de busca de eventos para o procCTe do documento {0} processo {1}", processor.DocumentKey, processor.ProcessID);
                // The events search process is created after the write and uses the connection id
                // carried by the consult result.
                EventsHelper.CreateSearchEventsProcessCTe(_entryJob, processor.LogDocID, retConsult.connectionId, false);
            }

            try
            {
                TorrelioEntryCTeJobVO job = (TorrelioEntryCTeJobVO)processor.TorrelioJob;

                // Power BI data is sent only for authorized documents when
                // TORRELIOSpaceDataAnalysis is on. The origin is Email when the input file name
                // contains _email or the job has no input connection, and Others otherwise.
                // Failures are only logged at debug level and never change the process result.
                if (job.XMLConfig.TORRELIOSpaceDataAnalysis & finalizeWithSuccess)
                {
                    var originType = processor.InputFileName?.Contains("_email") == true || job.InputConnection is null ? eForms.VO.PowerBI.Enum.OriginEnum.Email : eForms.VO.PowerBI.Enum.OriginEnum.Others;

                    var contextPowerBI = new CTeReceptionContext
                    {
                        Job = job,
                        DocumentKey = processor.DocKeyWithoutPrefix,
                        ProcCTe = procProcess.Document,
                        EntryDate = DateTime.Now,
                        DocumentType = eForms.VO.PowerBI.Enum.DocumentTypeEnum.Documento,
                        Origin = originType
                    };

                    PowerBIManager.InsertCTeReception(contextPowerBI);
                    PowerBIManager.UpdateProcCTeReception(processor.DocKeyWithoutPrefix, procProcess.Document);
                }
            }
            catch (Exception ex)
            {
                log.DebugFormat("Erro ao tentar inserir informações do Power BI. Detalhes: {0}", ex);
            }
        }

        /// <summary>
        /// Checks a consult result against CTeEntryConsultAlertManager.CStatsToAlert, treating a
        /// null result as cStat 999. On a match, it clears RetConsultXml, registers the connection
        /// in alert, re-enqueues this processor and returns true so the caller stops. With no
        /// match, it removes any alert for the connection and returns false.
        /// </summary>
        public bool VerifyAndInsertSEFAZConsultAlert(eForms.Services.Util.RetConsult retConsult, JalvaTec.Services.Business.OutputConnection.CteConnectionVO connection)
        {
            if (retConsult == null)
                retConsult = new RetConsult { cStat = 999 };

            if (retConsult.cStat.IsIn(CTeEntryConsultAlertManager.Instance.CStatsToAlert.ToArray()))
            {
                log.Debug("A conexão de saída está indisponível, o processo voltará ao final da fila");
                processor.RetConsultXml = string.Empty;
                CTeEntryConsultAlertManager.Instance.AddConsultToAlert(processor, connection);
                log.Debug($"Enfileirando processo de alerta, para o certificado: {_entryJob?.CertName}, endereço: {connection?.cteConsultation}, ao gerenciador: {_entryJob?.ProcessManager?.GetType().Name}");
                _entryJob?.ProcessManager?.Enqueue(this);
                log.Debug("Processo Enfileirado com sucesso.");
                return true;
            }
            else
                CTeEntryConsultAlertManager.Instance.RemoveConsultToAlert(processor, connection);

            return false;
        }

        /// <summary>
        /// Reads dhEmi from the stored process document with namespaces removed and writes it as
        /// the log document's emission date. It runs only when the document text contains dhEmi; a
        /// parse or write failure is logged and ignored.
        /// </summary>
        private void UpdateEmissionDate()
        {
            Business.Process.NewProcessVO process = processor.ProcessService.GetProcess(_processorVO.ProcessID);

            if (process != null && !string.IsNullOrWhiteSpace(process.Document) && process.Document.IndexOf("dhEmi") > -1)
            {
                try
                {
                    log.DebugFormat("Atualizando a data de emissão do documento {0} processo {1}", processor.DocumentKey, processor.ProcessID);
                    var xNFe = XDocument.Parse(uUtil.RemoveNamespaceFromXml(process.Document));
                    var dhEmi = DateTime.Parse(xNFe.FindElement("dhEmi").ValueOrDefault());
                    processor.LogDocumentService.SetEmissionDate(processor.LogDocID, dhEmi);
                }
                catch (Exception)
                {
                    log.ErrorFormat("Não foi possível atualizar a data de emissão do documento {0} processo {1}", processor.DocumentKey, processor.ProcessID);
                }
            }
        }

        /// <summary>
        /// Cria processo de validação de documentos rejeitados e não integrados ao ERP
        /// </summary>
        /// <param name="sameTransactionMethods"></param>
        private void CreateEntryStatusValidationProcess(List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            // Reuses this process's data, connection, id, file name and log document, with type
            // EntryStatusValidation and status NotProcessed. It is queued only for authorized
            // documents when ValidateReceivedDocuments is on.
            var processValidation = new NewProcessVO();
            processValidation.ProcessDataID = processor.ProcessDataID;
            processValidation.ConnectionID = processor.ConnectionID;
            processValidation.ProcessID = processor.ProcessID;
            processValidation.InputFileName = processor.InputFileName;
            processValidation.JobID = _entryJob.id;
            processValidation.LogDocId = processor.LogDocID;
            processValidation.ProcessorType = ProcessorEnum.EntryStatusValidation;
            processValidation.Status = NewProcessStatus.NotProcessed;
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, new object[] { processValidation }));
        }

        /// <summary>
        /// Queues a new EntryERPIntegrationReject process carrying the rejection XML and also
        /// queues Rejected statistics, so callers that use it do not add Rejected statistics
        /// separately.
        /// </summary>
        private void CreateIntegrationRejectProcess(string rejectXML, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            var rejectionProcess = new NewProcessVO();
            rejectionProcess.Document = rejectXML;
            rejectionProcess.InputFileName = processor.InputFileName;
            rejectionProcess.JobID = _entryJob.id;
            rejectionProcess.LogDocId = processor.LogDocID;
            rejectionProcess.ProcessorType = ProcessorEnum.EntryERPIntegrationReject;
            rejectionProcess.Status = NewProcessStatus.NotProcessed;
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, new object[] { rejectionProcess }));
            InsertStatistics(StatisticsStatus.Rejected, sameTransactionMethods);
        }

        /// <summary>
        /// Same shape as the rejection process but of type IntegrationSendForbidden, and counted as
        /// Forbidden in the statistics.
        /// </summary>
        private void CreateIntegrationForbiddenProcess(string rejectXML, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            var forbiddenProcess = new NewProcessVO();
            forbiddenProcess.Document = rejectXML;
            forbiddenProcess.InputFileName = processor.InputFileName;
            forbiddenProcess.JobID = _entryJob.id;
            forbiddenProcess.LogDocId = processor.LogDocID;
            forbiddenProcess.ProcessorType = ProcessorEnum.IntegrationSendForbidden;
            forbiddenProcess.Status = NewProcessStatus.NotProcessed;
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, new object[] { forbiddenProcess }));
            InsertStatistics(StatisticsStatus.Forbidden, sameTransactionMethods);
        }

        /// <summary>
        /// Outside the central environment, it queues the Cold and ERP processes plus statistics,
        /// counted as Authorized for Authorized and as Cancelled for any other status. It then
        /// queues status messages, an optional validation process and the Processed status. The
        /// auto-reprocess check is called directly rather than queued, so it runs before the caller
        /// writes the collected items. It is flagged only for the cancelled statuses.
        /// </summary>
        private void FinalizeProcess(cStats status, bool hasCancelEvent, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                CreateColdAndERPProcess(status, hasCancelEvent, sameTransactionMethods);

                InsertStatistics(status == cStats.Authorized ? StatisticsStatus.Authorized : StatisticsStatus.Cancelled, sameTransactionMethods);
            }

            InsertStatusAndMessages(status, sameTransactionMethods);

            if (status == cStats.Authorized && _entryJob.XMLConfig.ValidateReceivedDocuments)
                CreateEntryStatusValidationProcess(sameTransactionMethods);

            log.DebugFormat("Finalizando processo {0} com sucesso", processor.ProcessID);
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, new object[] { processor.ProcessID, NewProcessStatus.Processed }));

            bool autoReprocess = status == cStats.Canceled || status == cStats.CanceletOutOfDate || status == cStats.EventCanceledOutOfDate;
            HelperXml.VerifyProcessForAutoReprocess(processor.ProcessID, status.GetHashCode(), processor.LogDocID, autoReprocess, log, processor.TorrelioJob.kind);
        }

        private void FinalizeProcessWithError(List<DAOMethodInvocationItem> sameTransactionMethods, string xMotivo, int cStat)
        {
            // The status message carries a dynamic text built from the cStat and xMotivo arguments
            // and sets EntryFailed on the log document.
            var message = HelperXml.GetDynamicMessage(new eFormsMessages.NFeSendFactory(), cStat, xMotivo, string.Empty, false);
            MessagesManager.AddLogMessageAndStatus(this, LogDocumentStatusEnum.EntryFailed, _messageType, StatusMessages.Erro, retConsult.cStat, sameTransactionMethods, message);

            if (_entryJob.UseErrorIntegration)
            {
                // Transfer documents are detected only when DontIntegrateTransferDocuments is on.
                // They get a TransferDocumentDontIntegrate status instead of a rejection process,
                // and in that case no Rejected statistics are queued. Without UseErrorIntegration,
                // only Rejected statistics are queued.
                bool isTransferDocument = false;

                if (_entryJob.XMLConfig.DontIntegrateTransferDocuments)
                    isTransferDocument = VerifyTransferDocument();

                if (!isTransferDocument)
                {
                    string rejectXML = HelperXml.GetEntryDocumentRejectionXml(processor.InputFileName, processor.DocumentKey, retConsult.cStat, Services.Util.MessageFactory.CTe.GetMessage(retConsult.cStat));
                    CreateIntegrationRejectProcess(rejectXML, sameTransactionMethods);
                }

                if (isTransferDocument)
                {
                    MessagesManager.AddLogMessageAndStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.TransferDocumentDontIntegrate, eFormsMessages.Messages.TransferDocumentDontIntegrateERP, StatusMessages.Validated, sameTransactionMethods);
                    log.DebugFormat("Documento de transferência, não será criado processo de integração de rejeição para o documento " + processor.DocumentKey);
                }
            }
            else
            {
                InsertStatistics(StatisticsStatus.Rejected, sameTransactionMethods);
            }

            log.DebugFormat("Finalizando processo {0} com erro", processor.ProcessID);
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, new object[] { processor.ProcessID, NewProcessStatus.Error }));

            // Auto reprocessing is flagged only when cStat equals one of the cancelled statuses.
            bool autoReprocess = cStat == cStats.Canceled.GetHashCode() || cStat == cStats.CanceletOutOfDate.GetHashCode() || cStat == cStats.EventCanceledOutOfDate.GetHashCode();
            HelperXml.VerifyProcessForAutoReprocess(processor.ProcessID, cStat, processor.LogDocID, autoReprocess, log, processor.TorrelioJob.kind);
        }

        /// <summary>
        /// Queues the Forbidden status and, unless the document is a transfer, an
        /// IntegrationSendForbidden process with Forbidden statistics. Unlike the error path, it
        /// does not depend on UseErrorIntegration and does not call the auto-reprocess check; the
        /// process still ends with Error status.
        /// </summary>
        private void FinalizeForbiddenProcess(List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            bool isTransferDocument = false;

            MessagesManager.AddLogMessageAndStatus(this, LogDocumentStatusEnum.Forbidden, _messageType, StatusMessages.Erro, retConsult.cStat, sameTransactionMethods);

            if (_entryJob.XMLConfig.DontIntegrateTransferDocuments)
                isTransferDocument = VerifyTransferDocument();

            if (!isTransferDocument)
            {
                string rejectXML = HelperXml.GetEntryDocumentRejectionXml(processor.InputFileName, processor.DocumentKey, retConsult.cStat, Services.Util.MessageFactory.CTe.GetMessage(retConsult.cStat));
                CreateIntegrationForbiddenProcess(rejectXML, sameTransactionMethods);
            }

            if (isTransferDocument)
            {
                MessagesManager.AddLogMessageAndStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.TransferDocumentDontIntegrate, eFormsMessages.Messages.TransferDocumentDontIntegrateERP, StatusMessages.Validated, sameTransactionMethods);
                log.DebugFormat("Documento de transferência, não será criado processo de integração para o documento " + processor.DocumentKey);
            }

            log.DebugFormat("Finalizando processo {0} com erro", processor.ProcessID);
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, new object[] { processor.ProcessID, NewProcessStatus.Error }));
        }

        /// <summary>
        /// Authorized statuses queue the authorized message and then one of two outcomes. If
        /// immediate send to Cold or to ERP is off, they record a waiting-confirmation status. If
        /// both are on, they record EntryAuthorized, plus EntryAuthorizedOutOfDate for the
        /// out-of-date status. Any other status records EntryAuthorized first and then
        /// EntryCancelled with its message.
        /// </summary>
        private void InsertStatusAndMessages(cStats status, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            if (status == cStats.Authorized || status == cStats.AuthorizedOutOfDate)
            {
                MessagesManager.AddLogMessage(processor, eFormsMessages.Messages.EntryCTeAuthorized, StatusMessages.Validated, sameTransactionMethods);

                if (!_entryJob.XMLConfig.SendImmediatelyToCold || !_entryJob.XMLConfig.SendImmediatelyToERP)
                {
                    MessagesManager.AddLogMessageAndStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryWaitingConfirmation, eFormsMessages.Messages.EntryWaitingConfirmationSaveReturn, StatusMessages.Validated, sameTransactionMethods);
                }
                else
                {
                    MessagesManager.AddLogStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized, sameTransactionMethods);

                    if (status == cStats.AuthorizedOutOfDate)
                        MessagesManager.AddLogStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryAuthorizedOutOfDate, sameTransactionMethods);
                }
            }
            else
            {
                MessagesManager.AddLogStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized, sameTransactionMethods);
                MessagesManager.AddLogMessageAndStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryCancelled, eFormsMessages.Messages.NFeEntryCancelledMessage, StatusMessages.Validated, sameTransactionMethods);
            }
        }

        /// <summary>
        /// Skipped in the central environment. The proc XML is loaded from the process only when
        /// processor.eXml is empty and is kept there, so later calls in the same run reuse it.
        /// int.Parse on tpAmb throws if the value is not numeric.
        /// </summary>
        private void InsertStatistics(StatisticsStatus statisticsStatus, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                return;

            if (string.IsNullOrEmpty(processor.eXml))
                processor.eXml = processor.ProcessService.GetProcess(processor.ProcessID).Document;

            StatisticsItemVO statisticsItem = new StatisticsItemVO(processor.eXml, processor.DocumentKey, statisticsStatus, false, StatisticsDocumentType.Entrada, _entryJob, int.Parse(processor.tpAmb));
            log.DebugFormat("Inserindo estatísticas para o documento {0}", processor.DocumentKey);
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateStatisticsItem, new object[] { statisticsItem }));
        }

        /// <summary>
        /// The Cold process is added only for an authorized status, or a cancelled one with a
        /// cancel event, and only when a Cold connection id above zero is configured. Its status is
        /// NotProcessed or Waiting according to SendImmediatelyToCold.
        /// </summary>
        private void CreateColdAndERPProcess(cStats status, bool hasCancelEvent, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            var coldProcess = new NewProcessVO();
            coldProcess.JobID = _entryJob.id;
            coldProcess.LogDocId = processor.LogDocID;
            coldProcess.ProcessDataID = processor.ProcessDataID;
            coldProcess.DocumentKey = processor.DocumentKey;
            coldProcess.ConnectionID = ((TorrelioEntryCTeJobVO)processor.TorrelioJob).XMLConfig.CTeColdConnectionID;
            bool isTransferDocument = false;
            bool isTransferDocument2 = false;

            if ((status.IsEqualsAny(cStats.Authorized, cStats.AuthorizedOutOfDate) || (status.IsEqualsAny(cStats.Canceled, cStats.CanceletOutOfDate) && hasCancelEvent)) && coldProcess.ConnectionID > 0)
            {
                // When DontInsertColdTransferDocuments is on and the document is a transfer, no
                // Cold process is added. Instead, the log document is marked deletable right away
                // and a TransferDocumentDontInsertInCold status is queued.
                if (_entryJob.XMLConfig.DontInsertColdTransferDocuments)
                    isTransferDocument = VerifyTransferDocument();

                if (!isTransferDocument)
                {
                    coldProcess.ProcessorType = ProcessorEnum.EntryColdNFeCteAuthSend;
                    coldProcess.Status = (NewProcessStatus)(_entryJob.XMLConfig.SendImmediatelyToCold ? NewProcessStatus.NotProcessed : NewProcessStatus.Waiting);

                    log.DebugFormat("Inserindo processo de envio para o Cold para o documento {0}", processor.DocumentKey);
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, new object[] { coldProcess }));

                    //Criado para gerar as informações do timeline da central. Libera os processos de envio de eventos que estavam aguardando para que sejam processados na sequência.
                    List<long> receiveEventsIdList = processor.ProcessService.GetProcessIdList(coldProcess.LogDocId, NewProcessStatus.Waiting, ProcessorEnum.EntryColdSendEvent);
                    // These status changes are queued after the Cold AddProcess item, so they are
                    // written after it.
                    foreach (long eventProcess in receiveEventsIdList)
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, new object[] { eventProcess, NewProcessStatus.NotProcessed }));
                }

                if (isTransferDocument)
                {
                    processor.LogDocumentService.SetAllowDelete(processor.LogDocID, true);
                    MessagesManager.AddLogMessageAndStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.TransferDocumentDontInsertInCold, eFormsMessages.Messages.TransferDocumentDontInsertInColdMsg, StatusMessages.Validated, sameTransactionMethods);
                    log.DebugFormat("Documento de transferência, não será criado processo para o Cold para o documento " + processor.DocumentKey);
                }
            }

            // The transfer check is repeated on its own for the ERP side; with both switches on,
            // VerifyTransferDocument loads and parses the proc twice.
            if (_entryJob.XMLConfig.DontIntegrateTransferDocuments)
                isTransferDocument2 = VerifyTransferDocument();

            if (!isTransferDocument2)
            {
                // The ERP process is cloned from the Cold process whether or not the Cold one was
                // queued, so it takes its job, log document, data and key. The connection id is
                // set to -1, and the status follows SendImmediatelyToERP.
                var erpProcess = (NewProcessVO)coldProcess.Clone();
                erpProcess.ProcessorType = ProcessorEnum.EntryERPIntegrationProc;
                erpProcess.ConnectionID = -1;
                erpProcess.Status = (NewProcessStatus)(_entryJob.XMLConfig.SendImmediatelyToERP ? NewProcessStatus.NotProcessed : NewProcessStatus.Waiting);
                log.DebugFormat("Inserindo processo de integração Proc para o documento {0}", processor.DocumentKey);
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, new object[] { erpProcess }));
            }

            if (isTransferDocument2)
            {
                MessagesManager.AddLogMessageAndStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.TransferDocumentDontIntegrate, eFormsMessages.Messages.TransferDocumentDontIntegrateERP, StatusMessages.Validated, sameTransactionMethods);
                log.DebugFormat("Documento de transferência, não será criado processo de integração Proc para o documento " + processor.DocumentKey);
            }

            // A cancellation without a cancel event gets a cancel XML built from the consult's
            // nProt and dhRecbto. It is stored as AutXml and queued as a SetProcess on the Cold
            // process object.
            if ((status == cStats.Canceled || status == cStats.CanceletOutOfDate) && !hasCancelEvent)
            {
                coldProcess.AutXml = HelperXml.GetEntryDocumentCancelCutXml(coldProcess.DocumentKey, retConsult.nProt, retConsult.dhRecbto);
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcess, new object[] { coldProcess }));
            }
        }

        /// <summary>
        /// Treats the document as a transfer when the emitter and recipient CNPJ give the same
        /// GetRootCnpj result. It reloads and parses the stored proc on every call.
        /// </summary>
        private bool VerifyTransferDocument()
        {
            var process = processor.ProcessService.GetProcessWithoutLogDocument(processor.ProcessID);
            var procNFe = XDocument.Parse(process.Document);
            var emitCNPJ = procNFe.FindElement("emit").FindChild("CNPJ").ValueOrDefault();
            var destCNPJ = procNFe.FindElement("dest").FindChild("CNPJ").ValueOrDefault();

            if (emitCNPJ.GetRootCnpj() == destCNPJ.GetRootCnpj())
                return true;
            else
                return false;
        }

        /// <summary>
        /// Only EntryException is handled, by setting the process status to Error directly. A
        /// failure there is logged with the process id and input file name and is not rethrown.
        /// </summary>
        public void Recovery(Exception ex)
        {
            if (ex is EntryException)
            {
                EntryProcessorVO entryProcVO = (EntryProcessorVO)_processorVO;

                try
                {
                    processor.ProcessService.SetProcessStatus(processor.ProcessID, NewProcessStatus.Error);
                }
                catch (Exception exception)
                {
                    var log = Instance.GetLogger(EntryRecepcaoProc);
                    var exceptionMessage = string.Format("Erro no processo de recuperação do processo: {0} - documento: {1}", entryProcVO.ProcessID, entryProcVO.InputFileName);
                    log.Error(exceptionMessage, exception);
                }
            }
        }

        /// <summary>
        /// Fixed identifier of this processor type.
        /// </summary>
        public string Name
        {
            get { return "EntryProcCTeReceive"; }
        }
    }
}
