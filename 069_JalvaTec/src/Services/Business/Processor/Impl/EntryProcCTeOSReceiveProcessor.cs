/*
 * Receives an incoming procCTeOS document by checking its status with SEFAZ, then finishing its
 * process as authorized, cancelled, forbidden or failed. Process decides whether to run or
 * requeue, and ReceiveCTeProc does the consult and picks the outcome. The Finalize and Create
 * helpers only append DAO calls to a shared list, which the caller then commits in one
 * InvokeDAOMethods call. The fields processor, _entryJob, retConsult and _messageType are set
 * during a run and read by those helpers, so Process must run first. Once the list is committed, a
 * separate event-search process is created if the consult return contained events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using TORRELIO.Space.Base.Domain;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.EntryDocuments.ERPIntegration;
using JalvaTec.eForms.Services;
using JalvaTec.eForms.Services.Business.EntryDocuments;
using JalvaTec.eForms.Services.Business.EntryDocuments.EntryConsultAlert;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.LogDocument;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.Process;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Business.Statistics;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;

namespace JalvaTec.Services.Business.Processor.Impl
{
    /// <summary>
    /// Processador para o recebimento do XML procCTeOSProc. Que verificará a situação do documento Receberá ou Cancelará o procCTeOS com base na informação retornada
    /// na consulta SEFAZ, este procCTeOSProc sera enviado para o JobManager para ser entregue ao cliente.
    /// Chamado apenas para documentos do tipo procCTeOS com status EntryProcCTeOSArrived
    /// Nos seguintes casos:
    /// - Documento sem cancelamento, Retorno é 100 (Autorizado)
    /// - Existe cancelamento e o retorno é 101 (Cancelado)
    /// Para estes casos PO processo sera marcado como EntryProcCTeOSArrived
    /// </summary>
    public class EntryProcCTeOSReceiveProcessor : AbstractProcessor, IProcessor
    {
        /// <summary>
        /// Cast from _processorVO at the start of Process; every other method reads it, including
        /// Recovery.
        /// </summary>
        private JalvaTec.eForms.Services.Business.Processor.Core.EntryProcessorVO processor;

        /// <summary>
        /// Job settings (XMLConfig, UseErrorIntegration, id) and the ProcessManager queue used to
        /// requeue this processor are reached through this field, which is set from
        /// processor.TorrelioJob in Process.
        /// </summary>
        private TorrelioEntryCTeOSJobVO _entryJob;
        /// <summary>
        /// Log da aplicação
        /// </summary>
        private log4net.ILog log = LogFactory.Instance.GetLogger(LogFactory.EntryRecepcaoProc);

        /// <summary>
        /// Consult result for the current run, set in ReceiveCTeProc and read later by
        /// FinalizeProcessWithError, FinalizeForbiddenProcess and CreateColdAndERPProcess for
        /// cStat, nProt and dhRecbto.
        /// </summary>
        private RetConsult retConsult = null;

        /// <summary>
        /// Message family used for error and forbidden log messages; it is assigned only on the
        /// SEFAZ consult path, so with DontValidateDocumentOnSefaz it keeps whatever value it
        /// already holds.
        /// </summary>
        private MessageFactoryType _messageType;

        /// <summary>
        /// Reset to false at the start of every ReceiveCTeProc run and set to true only when the
        /// central legacy XML contains an AutoRecebimento element.
        /// </summary>
        private bool _createAutoValidation;

        /// <summary>
        /// Processador para o recebimento do XML procCTeOSProc. Que verificará a situação do documento Receberá ou Cancelará o procCTeOSProc com base na informação retornada
        /// na consulta SEFAZ, este procCTeOSProc sera enviado para o JobManager para ser entregue ao cliente.
        /// Chamado apenas para documentos do tipo procCTeOSProc com status EntryProcCTeOSArrived
        /// Nos seguintes casos:
        /// - Documento sem cancelamento, Retorno é 100 (Autorizado)
        /// - Existe cancelamento e o retorno é 101 (Cancelado)
        /// Para estes casos PO processo sera marcado como EntryProcCTeOSArrived
        /// </summary>
        /// <param name="processorVO">objeto do processo atual</param>        
        public EntryProcCTeOSReceiveProcessor(ProcessorVO processorVO)
            : base(processorVO)
        {
        }

        /// <summary>
        /// Processa o documento procCTeOSProc
        /// </summary>
        public void Process()
        {
            // The VO is cast on every call, so the fields below always reflect the processor this
            // instance was built with.
            processor = (JalvaTec.eForms.Services.Business.Processor.Core.EntryProcessorVO)_processorVO;

            _entryJob = (TorrelioEntryCTeOSJobVO)processor.TorrelioJob;
            
            try
            {
                // Throttles re-consults: when the minimum interval has not passed, the run is
                // skipped and the processor goes to the end of the queue.
                if (AllowProcess())
                {
                    // Stamped before the consult, so the next AllowProcess measures its interval
                    // from the start of this attempt, whatever the outcome.
                    processor.LastExecution = DateTime.Now;

                    ReceiveCTeProc();
                }
                else
                {
                    // A 10 ms pause before requeueing, so a queue holding only throttled
                    // processors does not cycle without any pause.
                    Thread.Sleep(10);

                    //Adiciona novamente o processo da fila, mas agora no final
                    _entryJob.ProcessManager.Enqueue(this);
                }
            }
            catch (JalvaTec.eForms.Core.DataBaseException ex)
            {
                //Manda o processo novamente para o inicio da fila
                ProcessorData.DBException = ex;
                // Database failures are not treated as document errors: the exception is stored on
                // ProcessorData and the processor is put back at the front of the queue to be
                // retried.
                _entryJob.ProcessManager.EnqueueOnTop(this);
            }
            catch (Exception ex)
            {
                string errMsg = string.Format("Erro executando processo de recepção procCTeOS, ProcessID {0}", processor.ProcessID);
                // Any other failure is wrapped in EntryException with the ProcessID; Recovery acts
                // only on that exception type and marks the process as Error.
                throw new EntryException(errMsg, ex);
            }
        }

        /// <summary>
        /// Verifica se o tempo mínimo para uma execução já expirou
        /// </summary>
        /// <returns></returns>
        private bool AllowProcess()
        {
            // Elapsed time since the last attempt; the threshold depends on whether the previous
            // return was tolerated.
            var span = DateTime.Now.Subtract(processor.LastExecution);
            if (processor.HasToleratedReturn)
            {
                // Example with a tolerated return: last execution 10:00, now 10:59, span is 59
                // minutes, so this returns false and the processor is requeued.
                if (span.TotalMinutes >= 60)
                {
                    return true;
                }
                return false;
            }
            else
            {
                // Example without a tolerated return: last execution 10:00:00, now 10:00:45, span
                // is 0.75 minutes, so this returns false; at 10:01:00 it returns true.
                if (span.TotalMinutes >= 1)
                {
                    return true;
                }
                return false;
            }


        }

        /// <summary>
        /// Verifica o retorno da consulta e recebe o procCTeOS e gera o status correspondente (Cancelado ou Autorizado)
        /// </summary>
        private void ReceiveCTeProc()
        {
            // Cleared first because the processor instance can be requeued and run again.
            _createAutoValidation = false;

            // Collects every DAO operation of this run so they are committed together; paths that
            // return before an InvokeDAOMethods call write none of what was queued.
            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();

            // A document already marked EntryIgnored is not consulted: an error message is logged
            // and the process is closed as Processed in a single commit.
            if (processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.EntryIgnored))
            {
                log.DebugFormat("Documento {0} está com o status de ignorado e não pode ser reprocessado", processor.DocumentKey);
                MessagesManager.AddLogMessage(this, Messages.EntryDocumentIgnored, StatusMessages.Erro, sameTransactionMethods);
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processor.ProcessID, NewProcessStatus.Processed));
                processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                return;
            }

            log.DebugFormat("Iniciando a validação na SEFAZ para o procCTeOS do documento {0} processo {1}", processor.DocumentKey, processor.ProcessID);

            // Only in the central environment and for EntryProcCTeOS processes, the legacy XML
            // from the process data is checked for an AutoRecebimento element.
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient && processor.ProcessType == ProcessorEnum.EntryProcCTeOS)
            {
                var legacyXml = processor.ProcessService.GetDocumentLegacyFromProcessData(processor.ProcessDataID);
                if (!(string.IsNullOrEmpty(legacyXml)) && legacyXml.IndexOf("<AutoRecebimento") != -1)
                {
                    _createAutoValidation = true;

                    MessagesManager.AddLogMessage(this, Messages.EntryAutoValidationMarkedAsNotValidate, StatusMessages.Informativo, sameTransactionMethods);
                }
            }

            // Takes the first two characters of the document key after its prefix is removed, to
            // choose the CTe-OS connection; a key shorter than two characters after removal makes
            // Substring throw.
            string docprefix = processor.DocumentKey.RemoveDocumentKeyPrefix().Substring(0, 2);
            CteConnectionVO connection = WSEntryHelper.GetCTeOSConnection(processor, docprefix, false, processor.DocumentKey, log);

            // With SEFAZ validation turned off, a fake consult result is built from the connection
            // and the alert and null checks below are skipped.
            if (_entryJob.XMLConfig.DontValidateDocumentOnSefaz)
            {
                log.DebugFormat("O documento {0} não será validado na SEFAZ.", processor.DocumentKey);
                retConsult = null;
                retConsult = WSEntryHelper.GetRetConsultFake(processor, connection);
            }
            else
            {
                try
                {
                    log.Debug($"Consultando na SEFAZ o documento {processor.DocumentKey}.");                    

                    // In the central environment an informative CTe200StatusValidated message is
                    // queued before the consult is made.
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        MessagesManager.AddLogMessage(processor as ProcessorVO, Messages.CTe200StatusValidated, StatusMessages.Informativo, sameTransactionMethods);

                    // If this connection and certificate already have a consult in alert, the
                    // webservice is not called and the processor goes to the end of the queue.
                    if (CTeEntryConsultAlertManager.Instance.HaveConsultInAlert(connection, processor.TorrelioJob.CertName))
                    {
                        log.Debug("A conexão de saída está indisponível, o processo voltará ao final da fila");
                        _entryJob.ProcessManager.Enqueue(this);
                        return;
                    }

                    retConsult = null;
                    // A null result means the document has not been processed yet on the consult
                    // side, which is handled below by requeueing.
                    retConsult = WSEntryHelper.GetRetConsultCTe(processor, log, false, connection);
                }
                catch (ConnectionNotFoundException)
                {
                    // A missing connection ends the process at once: a result with cStat 999 is
                    // built, the process is finalized with error, and the list is committed here.
                    retConsult = null;
                    retConsult = new RetConsult();
                    retConsult.cStat = 999;

                    FinalizeProcessWithError(sameTransactionMethods, retConsult.xMotivo, retConsult.cStat);
                    processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                    return;
                }
                catch (SEFAZConsultException sefazConsultEx)
                {
                    // A webservice failure is turned into cStat 999 and execution continues, so
                    // the alert check below decides whether to requeue or fail.
                    log.DebugFormat("Webservice indisponível. Motivo: {0} ", sefazConsultEx.Message);
                    retConsult = null;
                    retConsult = new RetConsult();
                    retConsult.cStat = 999;
                }
                if (retConsult == null)
                {
                    log.DebugFormat("O documento {0} ainda não foi processado pelo DocSearch e seu processo voltará ao final da fila.", processor.DocumentKey);
                    _entryJob.ProcessManager.Enqueue(this);
                    return;
                }

                _messageType = MessageFactoryType.CTe200;

                #region Verifica e envia para a geração de consulta de erro SEFAZ

                // When the cStat is in the manager's alert list, the consult is registered as an
                // alert and the processor is requeued, with nothing committed.
                if (VerifyAndInsertSEFAZConsultAlert(retConsult, connection))
                    return;

                #endregion Verifica e envia para a geração de consulta de erro SEFAZ
            }

            bool hasEvent = false;
            bool hasCancelEvent = false;

            // Reloads the stored process so its XML can be patched with the returned infProt and
            // used as a fallback source of cStat.
            var process = processor.ProcessService.GetProcessWithoutLogDocument(processor.ProcessID);
            var docCTeOS = XDocument.Parse(process.Document);

            #region Tratamento para QRCode
            // For authorized, cancelled and the four forbidden statuses, the stored document's
            // infProt is replaced by the one from the consult return.
            if (retConsult.cStat.IsIn(cStats.Authorized.GetHashCode(), cStats.Canceled.GetHashCode(), cStats.Forbidden.GetHashCode(),
                cStats.ForbiddenDestIrregularity.GetHashCode(), cStats.ForbiddenEmitIrregularity.GetHashCode(), cStats.ForbiddenDestUfDisabled.GetHashCode()))
            {
                // Namespaces are stripped from the return so FindElement can locate infProt; the
                // element then takes the stored document's default namespace before it is swapped
                // in.
                var retConsultClean = uUtil.RemoveNamespaceFromXml(retConsult.RetXml);

                var infProt = XDocument.Parse(retConsultClean).FindElement("infProt");
                infProt.SetDefaultXmlNamespace(docCTeOS.Root.GetDefaultNamespace());

                docCTeOS.FindElement("infProt").ReplaceWith(infProt);
                // Serialized without formatting; SetProcessData saves it right away, outside the
                // batched list, so UpdateEmissionDate later reads the patched document.
                process.Document = docCTeOS.Document.ToString(System.Xml.Linq.SaveOptions.DisableFormatting);


                processor.ProcessService.SetProcessData(process);
            }
            #endregion

            #region Verifica se o doc tem evento de cancelamento

            // Any procEventoCTe in the return triggers an event-search process after the commit;
            // the cancel flag is set only when a tpEvento of 110111 is present.
            if (retConsult.RetXml.Contains("<procEventoCTe"))
            {
                log.DebugFormat("Documento {0} possui eventos", processor.DocumentKey);
                hasEvent = true;
                hasCancelEvent = retConsult.RetXml.Contains("<tpEvento>110111</tpEvento>");
            }

            #endregion Verifica se o doc tem evento de cancelamento

            #region TrackId: 6317 - Verificação para tratamento de retorno 217

            // When the job ignores these statuses and the consult returns 217 or 731, the consult
            // status is logged as an error and replaced by the cStat stored in the document, along
            // with its message. Example: consult returns 217 and the document holds
            // cStats.Authorized, so the authorized branch below runs.
            if (_entryJob.XMLConfig.IgnoreCstat217 && retConsult.cStat.IsIn(217, 731))
            {
                MessagesManager.AddLogMessage(this, _messageType, StatusMessages.Erro, retConsult.cStat, sameTransactionMethods);
                var cStat1 = docCTeOS.FindElement("cStat").ValueOrDefault();
                retConsult.cStat = Convert.ToInt32(cStat1);
                retConsult.xMotivo = MessageFactory.CTe.GetMessage(retConsult.cStat);
            }
            #endregion

            #region Verifica se o doc tem o status de autorizado e faz a validação do digVal

            //Caso tenha retorno de autorizado
            if (retConsult.cStat == cStats.Authorized.GetHashCode())
            {
                log.DebugFormat("Documento {0} está com o status de autorizado", processor.DocumentKey);

                // A missing digVal on either side only adds an informative message; the comparison
                // below needs both values.
                if (string.IsNullOrEmpty(processor.digValDoc))
                {
                    log.DebugFormat("Documento {0} não possui valor de digVal no proc", processor.DocumentKey);
                    MessagesManager.AddLogMessage(processor as ProcessorVO, Messages.EntryDocumentXmlNotContainsDigVal, StatusMessages.Informativo, sameTransactionMethods);
                }

                if (string.IsNullOrEmpty(retConsult.digVal))
                {
                    log.Debug("XML de retorno da consulta não possui valor de digVal");
                    MessagesManager.AddLogMessage(processor as ProcessorVO, Messages.EntryXmlStatusAuthorizedWithoutDigVal, StatusMessages.Informativo, sameTransactionMethods);
                }

                if (!_entryJob.XMLConfig.IgnoreDigestValueValidation)
                {
                    // digVal values are compared only when the job does not skip this check and
                    // both values are present.
                    if ((!string.IsNullOrEmpty(processor.digValDoc)) && (!(string.IsNullOrEmpty(retConsult.digVal))))
                    {
                        log.Debug("Aplicando regra de verificação de digVal");
                        // On a mismatch the document is marked EntryFailed, either a reject
                        // integration process or a Rejected statistic is queued, and the process
                        // is closed as Error. This path commits and returns before the emission
                        // date update and the event search.
                        if (processor.digValDoc != retConsult.digVal)
                        {
                            log.DebugFormat("digVal documento {0} diverge do digVal da consulta {1}", processor.digValDoc, retConsult.digVal);
                            MessagesManager.AddLogMessageAndStatus(this, LogDocumentStatusEnum.EntryFailed, Messages.EntryXmlStatusWithDigValDivergentFromConsult, StatusMessages.Erro, sameTransactionMethods);
                            if (_entryJob.UseErrorIntegration)
                            {
                                var xmlReject = HelperXml.GetEntryDocumentRejectionXml(processor.InputFileName, processor.DocumentKey, RejectMessages.DivergenceInDigVal);
                                this.CreateIntegrationRejectProcess(xmlReject, sameTransactionMethods);
                            }
                            else
                            {
                                InsertStatistics(StatisticsStatus.Rejected, sameTransactionMethods);
                            }

                            log.DebugFormat("Finalizando processo {0} com erro", processor.ProcessID);
                            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processor.ProcessID, NewProcessStatus.Error));
                            processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                            return;
                        }
                    }
                }

                // Runs only for authorized documents and updates the log document at once, outside
                // the transaction list.
                UpdateEmissionDate();

                // The cast passes the consult's cStat, which at this point equals
                // cStats.Authorized.
                FinalizeProcess((cStats)retConsult.cStat, hasCancelEvent, sameTransactionMethods);

            }
            // Caso tenha retorno de cancelado
            else if (retConsult.cStat == cStats.Canceled.GetHashCode())
            {
                FinalizeProcess(cStats.Canceled, hasCancelEvent, sameTransactionMethods);
            }

            #endregion Verifica se o doc tem o status de autorizado e faz a validação do digVal
            else if (_entryJob.XMLConfig.ProcessForbiddenDocuments && retConsult.cStat.IsIn(cStats.Forbidden.GetHashCode(), cStats.ForbiddenEmitIrregularity.GetHashCode(), cStats.ForbiddenDestIrregularity.GetHashCode(), cStats.ForbiddenDestUfDisabled.GetHashCode()))
            {
                FinalizeForbiddenProcess(sameTransactionMethods);

            }
            //Caso tenha dado erro
            else
            {
                FinalizeProcessWithError(sameTransactionMethods, retConsult.xMotivo, retConsult.cStat);
            }

            // Commits every operation queued by whichever branch ran above.
            processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

            if (hasEvent)
            {
                log.DebugFormat("Criando processo de busca de eventos para o procCTeOS do documento {0} processo {1}", processor.DocumentKey, processor.ProcessID);
                // Created after the commit, with the connection id from the consult, for every
                // outcome in which the return contained events, including errors.
                EventsHelper.CreateSearchEventsProcessCTe(_entryJob, processor.LogDocID, retConsult.connectionId, string.Empty, string.Empty, true);
            }
        }

        /// <summary>
        /// Returns true when the consult status calls for an alert: it clears RetConsultXml,
        /// registers the consult with the alert manager and requeues the processor. A null result
        /// is treated locally as cStat 999.
        /// </summary>
        public bool VerifyAndInsertSEFAZConsultAlert(RetConsult retConsult, CteConnectionVO connection)
        {
            retConsult = retConsult ?? new RetConsult { cStat = 999 };
            if (retConsult.cStat.IsIn(CTeEntryConsultAlertManager.Instance.CStatsToAlert.ToArray()))
            {
                log.Debug("A conexão de saída está indisponível, o processo voltará ao final da fila");
                processor.RetConsultXml = string.Empty;
                CTeEntryConsultAlertManager.Instance.AddConsultToAlert(processor, connection);
                // Null-conditional calls allow this to run when no job or queue is attached; the
                // alert is still registered.
                _entryJob?.ProcessManager?.Enqueue(this);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Método que atualiza a data de emissão do documento
        /// </summary>
        private void UpdateEmissionDate()
        {
            // Reloads the process, so it sees the infProt that was already saved; it runs only
            // when the document text contains dhEmi.
            NewProcessVO _process = processor.ProcessService.GetProcess(_processorVO.ProcessID);
            if (_process != null && !string.IsNullOrWhiteSpace(_process.Document) && _process.Document.IndexOf("dhEmi") > -1)
            {
                try
                {
                    log.DebugFormat("Atualizando a data de emissão do documento {0} processo {1}", processor.DocumentKey, processor.ProcessID);
                    var xDocument = XDocument.Parse(uUtil.RemoveNamespaceFromXml(_process.Document));
                    // Namespaces are removed so dhEmi can be found; any parse or save failure is
                    // logged and swallowed, so a bad date never stops the receipt.
                    DateTime newDate = DateTime.Parse(xDocument.FindElement("dhEmi").ValueOrDefault());
                    processor.LogDocumentService.SetEmissionDate(processor.LogDocID, newDate);
                }
                catch (Exception)
                {
                    log.ErrorFormat("Não foi possível atualizar a data de emissão do documento {0} processo {1}", processor.DocumentKey, processor.ProcessID);
                }
            }
        }

        /// <summary>
        /// Queues an EntryStatusValidation process that shares the current process data,
        /// connection, file name and log document, in state NotProcessed.
        /// </summary>
        private void CreateEntryStatusValidationProcess(List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            NewProcessVO newStatusValidationProcess = new NewProcessVO();
            newStatusValidationProcess.ProcessDataID = processor.ProcessDataID;
            newStatusValidationProcess.ConnectionID = processor.ConnectionID;
            newStatusValidationProcess.ProcessID = processor.ProcessID;
            newStatusValidationProcess.InputFileName = processor.InputFileName;
            newStatusValidationProcess.JobID = _entryJob.id;
            newStatusValidationProcess.LogDocId = processor.LogDocID;
            newStatusValidationProcess.ProcessorType = ProcessorEnum.EntryStatusValidation;
            newStatusValidationProcess.Status = NewProcessStatus.NotProcessed;

            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, newStatusValidationProcess));
        }

        /// <summary>
        /// Queues an EntryERPIntegrationReject process carrying the rejection XML, plus a Rejected
        /// statistic, so callers using this method must not add that statistic again.
        /// </summary>
        private void CreateIntegrationRejectProcess(string rejectXML, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            //Cria o processo de integração de rejeição
            NewProcessVO newIntegrationProcess = new NewProcessVO();
            newIntegrationProcess.Document = rejectXML;
            newIntegrationProcess.InputFileName = processor.InputFileName;
            newIntegrationProcess.JobID = _entryJob.id;
            newIntegrationProcess.LogDocId = processor.LogDocID;
            newIntegrationProcess.ProcessorType = ProcessorEnum.EntryERPIntegrationReject;
            newIntegrationProcess.Status = NewProcessStatus.NotProcessed;

            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, newIntegrationProcess));

            //Gera a estatística de rejeição
            InsertStatistics(StatisticsStatus.Rejected, sameTransactionMethods);
        }

        /// <summary>
        /// Same as the reject variant but queues an IntegrationSendForbidden process and a
        /// Forbidden statistic.
        /// </summary>
        private void CreateIntegrationForbiddenProcess(string rejectXML, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            //Cria o processo de integração de rejeição
            NewProcessVO newIntegrationProcess = new NewProcessVO();
            newIntegrationProcess.Document = rejectXML;
            newIntegrationProcess.InputFileName = processor.InputFileName;
            newIntegrationProcess.JobID = _entryJob.id;
            newIntegrationProcess.LogDocId = processor.LogDocID;
            newIntegrationProcess.ProcessorType = ProcessorEnum.IntegrationSendForbidden;
            newIntegrationProcess.Status = NewProcessStatus.NotProcessed;

            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, newIntegrationProcess));

            //Gera a estatística de rejeição
            InsertStatistics(StatisticsStatus.Forbidden, sameTransactionMethods);
        }
        /// <summary>
        /// Método responsável por finalizar corretamente o processo de validação de status
        /// </summary>
        /// <param name="status">Status da NF-e</param>
        /// <param name="hasCancelEvent">Se tem o evento de cancelamento</param>
        private void FinalizeProcess(cStats status, bool hasCancelEvent, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            // Cold and ERP processes and output statistics are created only outside the central
            // environment; the status messages below are queued in both environments.
            if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                //Cria processo paraenviar pro ERP
                CreateColdAndERPProcess(status, hasCancelEvent, sameTransactionMethods);

                //Gerando estatística de saída
                InsertStatistics(status == cStats.Authorized ? StatisticsStatus.Authorized : StatisticsStatus.Cancelled, sameTransactionMethods);
            }            

            InsertStatusAndMessages(status, sameTransactionMethods);

            // TrackId: 6628
            if (status == cStats.Authorized && _entryJob.XMLConfig.ValidateReceivedDocuments)
                CreateEntryStatusValidationProcess(sameTransactionMethods);

            log.DebugFormat("Finalizando processo {0} com sucesso", processor.ProcessID);
            sameTransactionMethods.Add(
                new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processor.ProcessID, NewProcessStatus.Processed));

            // Auto-reprocess is requested for the three cancellation statuses;
            // VerifyProcessForAutoReprocess is called directly rather than queued, so it runs
            // before the caller commits the list.
            bool autoReprocess = status.IsEqualsAny(cStats.Canceled, cStats.CanceletOutOfDate, cStats.EventCanceledOutOfDate);

            HelperXml.VerifyProcessForAutoReprocess(processor.ProcessID, (int)status, processor.LogDocID, autoReprocess, log, processor.TorrelioJob.kind);
        }

        private void FinalizeProcessWithError(List<DAOMethodInvocationItem> sameTransactionMethods, string xMotivo, int cStat)
        {
            // Builds the message text from the CTe200 factory for this cStat and xMotivo, which is
            // stored with the EntryFailed status.
            var xMotivoReplacedFields = HelperXml.GetDynamicMessage(new CTe200SendFactory(), cStat, xMotivo, string.Empty);

            MessagesManager.AddLogMessageAndStatus(this, LogDocumentStatusEnum.EntryFailed, this._messageType, StatusMessages.Erro, retConsult.cStat, sameTransactionMethods, xMotivoReplacedFields);

            // With error integration on, a reject process (which also adds the Rejected statistic)
            // is queued; otherwise only the statistic is queued.
            if (_entryJob.UseErrorIntegration)
            {
                var errorMessage = MessageFactory.CTe.GetMessage(retConsult.cStat);

                var xmlReject = HelperXml.GetEntryDocumentRejectionXml(processor.InputFileName, processor.DocumentKey, retConsult.cStat, errorMessage);
                CreateIntegrationRejectProcess(xmlReject, sameTransactionMethods);
            }
            else
            {
                InsertStatistics(StatisticsStatus.Rejected, sameTransactionMethods);
            }

            log.DebugFormat("Finalizando processo {0} com erro", processor.ProcessID);

            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processor.ProcessID, NewProcessStatus.Error));

            // Same auto-reprocess rule as FinalizeProcess, compared on the raw int cStat instead
            // of the enum.
            bool autoReprocess = (cStat == cStats.Canceled.GetHashCode() || cStat == cStats.CanceletOutOfDate.GetHashCode() || cStat == cStats.EventCanceledOutOfDate.GetHashCode());

            HelperXml.VerifyProcessForAutoReprocess(processor.ProcessID, cStat, processor.LogDocID, autoReprocess, log, processor.TorrelioJob.kind);
        }

        /// <summary>
        /// Forbidden documents get the Forbidden log status, an IntegrationSendForbidden process
        /// with a rejection XML whether or not error integration is on, and the process closed as
        /// Error.
        /// </summary>
        private void FinalizeForbiddenProcess(List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            MessagesManager.AddLogMessageAndStatus(this, LogDocumentStatusEnum.Forbidden, this._messageType, StatusMessages.Erro, retConsult.cStat, sameTransactionMethods);
            var errorMessage = MessageFactory.CTe.GetMessage(retConsult.cStat);

            var xmlReject = HelperXml.GetEntryDocumentRejectionXml(processor.InputFileName, processor.DocumentKey, retConsult.cStat, errorMessage);
            CreateIntegrationForbiddenProcess(xmlReject, sameTransactionMethods);

            log.DebugFormat("Finalizando processo {0} com erro", processor.ProcessID);

            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processor.ProcessID, NewProcessStatus.Error));
        }

        /// <summary>
        /// Método que insere os status e mensagens nos logs
        /// </summary>
        /// <param name="status">Status da NF-e</param>
        private void InsertStatusAndMessages(cStats status, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            // Authorized documents go to EntryWaitingConfirmation unless both
            // SendImmediatelyToCold and SendImmediatelyToERP are on; in that case they get
            // EntryAuthorized, plus EntryAuthorizedOutOfDate when that was the status.
            if (status == cStats.Authorized || status == cStats.AuthorizedOutOfDate)
            {
                MessagesManager.AddLogMessage(processor, Messages.EntryXmlStatusAuthorized, StatusMessages.Informativo, sameTransactionMethods);

                if (!_entryJob.XMLConfig.SendImmediatelyToCold || !_entryJob.XMLConfig.SendImmediatelyToERP)
                {
                    MessagesManager.AddLogMessageAndStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryWaitingConfirmation,
                                    Messages.EntryDocWaitingConfirmation, StatusMessages.Informativo, sameTransactionMethods);
                }
                else
                {
                    MessagesManager.AddLogStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized, sameTransactionMethods);

                    if (status == cStats.AuthorizedOutOfDate)
                    {
                        MessagesManager.AddLogStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryAuthorizedOutOfDate, sameTransactionMethods);
                    }
                }
            }
            else
            {
                // Any other status is treated as a cancellation: EntryAuthorized is queued before
                // EntryCancelled, so the log keeps both states in that order.
                MessagesManager.AddLogStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized, sameTransactionMethods);
                MessagesManager.AddLogMessageAndStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryCancelled,
                                Messages.EntryXmlStatusCanceled, StatusMessages.Informativo, sameTransactionMethods);
            }
        }
        /// <summary>
        /// Método que insere as estatísticas nos logs
        /// </summary>
        /// <param name="statisticsStatus">Status da estatística</param>
        private void InsertStatistics(StatisticsStatus statisticsStatus, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            // Statistics are never produced in the central environment.
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                return;

            // The document XML is loaded once and cached on the processor; tpAmb must be numeric,
            // since int.Parse throws otherwise.
            if (string.IsNullOrEmpty(processor.eXml))
                processor.eXml = processor.ProcessService.GetProcess(processor.ProcessID).Document;

            StatisticsItemVO newStatisticsItem = new StatisticsItemVO(processor.eXml, processor.DocumentKey, statisticsStatus, false, StatisticsDocumentType.Entrada,
                                                                        _entryJob, int.Parse(processor.tpAmb));

            log.DebugFormat("Inserindo estatísticas para o documento {0}", processor.DocumentKey);

            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateStatisticsItem, newStatisticsItem));
        }
        /// <summary>
        /// Builds a cold process template; it is queued only for authorized statuses, or cancelled
        /// ones with a cancel event, and only when the job has a cold connection greater than 0.
        /// </summary>
        private void CreateColdAndERPProcess(cStats status, bool hasCancelEvent, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            //Cria o processo de cold caso necessário
            NewProcessVO coldProcess = new NewProcessVO();
            coldProcess.JobID = _entryJob.id;
            coldProcess.LogDocId = processor.LogDocID;
            coldProcess.ProcessDataID = processor.ProcessDataID;
            coldProcess.DocumentKey = processor.DocumentKey;
            coldProcess.ConnectionID = ((TorrelioEntryCTeOSJobVO)(processor.TorrelioJob)).XMLConfig.CTeColdConnectionID;

            if (((status.IsEqualsAny(cStats.Authorized, cStats.AuthorizedOutOfDate)) ||
                            (status.IsEqualsAny(cStats.Canceled, cStats.CanceletOutOfDate) && hasCancelEvent)) &&
                            coldProcess.ConnectionID > 0)
            {
                coldProcess.ProcessorType = ProcessorEnum.EntryColdNFeCteAuthSend;
                // With SendImmediatelyToCold off, the cold process waits in Waiting state instead
                // of running.
                coldProcess.Status = _entryJob.XMLConfig.SendImmediatelyToCold ? NewProcessStatus.NotProcessed : NewProcessStatus.Waiting;

                log.DebugFormat("Inserindo processo de envio para o Cold para o documento {0}", processor.DocumentKey);

                sameTransactionMethods.Add(
                    new DAOMethodInvocationItem(DAOMethod.AddProcess, coldProcess));

                // Waiting EntryColdSendEvent processes of the same log document are released to
                // NotProcessed in the same transaction, once the cold process for the document
                // itself is queued.
                List<long> coldProcessIds = processor.ProcessService.GetProcessIdList(coldProcess.LogDocId, NewProcessStatus.Waiting, ProcessorEnum.EntryColdSendEvent);

                foreach (long id in coldProcessIds)
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, id, NewProcessStatus.NotProcessed));
            }

            //Cria o processo de integração de NFe Proc sempre que autorizar ou cancelar
            NewProcessVO integrationProcess = (NewProcessVO)coldProcess.Clone();
            integrationProcess.ProcessorType = ProcessorEnum.EntryERPIntegrationProc;
            integrationProcess.ConnectionID = -1; //Sempre vai ser passado como -1 pois é um arquivo local e não uma URL
            integrationProcess.Status = _entryJob.XMLConfig.SendImmediatelyToERP ? NewProcessStatus.NotProcessed : NewProcessStatus.Waiting;

            log.DebugFormat("Inserindo processo de integração Proc para o documento {0}", processor.DocumentKey);

            sameTransactionMethods.Add(
                    new DAOMethodInvocationItem(DAOMethod.AddProcess, integrationProcess));

            // For a cancellation without a cancel event, a cancel XML built from the consult's
            // nProt and dhRecbto is set as AutXml and the cold VO is queued through SetProcess.
            if ((status == cStats.Canceled || status == cStats.CanceletOutOfDate) && !hasCancelEvent)
            {
                coldProcess.AutXml = HelperXml.GetEntryDocumentCancelCutXml(coldProcess.DocumentKey, retConsult.nProt, retConsult.dhRecbto);

                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcess, coldProcess));
            }
        }

        #region Implementacao IProcess
        /// <summary>
        /// Runs only for EntryException, which Process throws for non-database failures; it sets
        /// the Error status directly, and a failure there is only logged.
        /// </summary>
        public void Recovery(Exception ex)
        {
            if (ex is EntryException)
            {
                var entryProc = (EntryProcessorVO)_processorVO;

                try
                {
                    processor.ProcessService.SetProcessStatus(processor.ProcessID, NewProcessStatus.Error);
                }
                catch (Exception inner)
                {
                    var log = LogFactory.Instance.GetLogger(LogFactory.EntryRecepcaoProc);

                    string errMsg = string.Format("Erro no processo de recuperação do processo: {0} - documento: {1}", entryProc.ProcessID,
                                                    entryProc.InputFileName);

                    log.Error(errMsg, inner);
                }
            }
        }

        /// <summary>
        /// Fixed identifier of this processor.
        /// </summary>
        public string Name
        {
            get { return "EntryProcCTeOSReceive"; }
        }
        #endregion
    }
}
