/*
 * Receives a simplified CTe proc document, confirms its status with SEFAZ and finishes the process
 * with a result that depends on the returned cStat. Process must run first because it sets the
 * processor and _entryJob fields that every other method reads. ReceiveCTeProcSimp does the
 * consult, or builds a fake result, and stores it in retConsult, where the finalize helpers read
 * it. Those helpers add their database writes to one shared list of DAOMethodInvocationItem, and a
 * single InvokeDAOMethods call commits the list. When the process cannot finish yet (the throttle
 * interval has not passed, the connection is in alert, or the consult returned nothing), the same
 * instance is put back on the job's ProcessManager queue, so its fields survive into the next run.
 */
using log4net;
using JalvaTec.eForms.Core;
using JalvaTec.eFormsMessages;
using JalvaTec.eForms.Services.Business.EntryDocuments.EntryConsultAlert;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.Statistics;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Util;
using JalvaTec.Services.Util;
using JalvaTec.eForms.VO;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using JalvaTec.eForms.Services.Business.PowerBI;
using JalvaTec.eForms.Services.Business.PowerBI.Context.CTe;
using JalvaTec.eForms.VO.PowerBI.Enum;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    /// <summary>
    /// The process manager runs this class through IProcessor. Recovery is declared with new, so it
    /// hides the base member, and the static type of the caller's reference decides which of the
    /// two runs.
    /// </summary>
    public class EntryProcCTeSimpReceiveProcessor : AbstractProcessor, IProcessor
    {
        /// <summary>
        /// Typed view of _processorVO. It is assigned only in Process, so every other method,
        /// Recovery included, depends on Process having run first on this instance.
        /// </summary>
        private EntryProcessorVO processor;
        /// <summary>
        /// Job that owns this processor. It supplies the ProcessManager queue used for requeueing
        /// and the XMLConfig flags that pick each branch.
        /// </summary>
        private TorrelioEntryCTeJobVO _entryJob;
        /// <summary>
        /// Kept as a field so that FinalizeProcessWithError, FinalizeForbiddenProcess and
        /// CreateColdAndERPProcess can read cStat, nProt and dhRecbto from it. Because the instance
        /// itself is requeued, the value from an earlier run can still be here.
        /// </summary>
        private RetConsult retConsult;
        /// <summary>
        /// Set from the consult response's version only after a real SEFAZ consult. When validation
        /// is skipped, or the process is finished before that point, it keeps whatever value it
        /// already had.
        /// </summary>
        private MessageFactoryType _messageType;
        private ILog log = LogFactory.Instance.GetLogger(LogFactory.EntryRecepcaoProc);
        /// <summary>
        /// Set to true only in a central ambient, and only when the legacy document text contains
        /// an AutoRecebimento element.
        /// </summary>
        private bool _createAutoValidation;

        public EntryProcCTeSimpReceiveProcessor(ProcessorVO processorVO) : base(processorVO) { }

        /// <summary>
        /// Runs one attempt. It either does the work, or requeues itself at the back of the queue
        /// when the throttle interval has not yet passed.
        /// </summary>
        public void Process()
        {
            processor = (EntryProcessorVO)_processorVO;
            _entryJob = (TorrelioEntryCTeJobVO)processor.TorrelioJob;

            try
            {
                if (AllowProcess())
                {
                    // The time is stamped before the work starts, so the next AllowProcess check
                    // counts from this attempt even when the attempt ends by requeueing.
                    processor.LastExecution = DateTime.Now;

                    ReceiveCTeProcSimp();
                }
                else
                {
                    // Waits briefly, then puts this same instance at the back of the queue. It
                    // will be checked again later instead of spinning.
                    Thread.Sleep(10);
                    _entryJob.ProcessManager.Enqueue(this);
                }
            }
            catch (DataBaseException dbex)
            {
                // Database errors are not rethrown. The exception is stored and the process goes
                // to the top of the queue, so it is retried before other waiting processes.
                ProcessorData.DBException = dbex;
                _entryJob.ProcessManager.EnqueueOnTop(this);
            }
            catch (Exception ex)
            {
                // Every other exception is wrapped in EntryException. Recovery acts only on that
                // type, so these failures end with the process in Error status.
                string txtErr = string.Format("Erro executando processo de recepção procCTe, ProcessID {0}", processor.ProcessID);
                throw new EntryException(txtErr, ex);
            }
        }

       /// <summary>
       /// Requires at least 60 minutes since LastExecution when HasToleratedReturn is set,
       /// otherwise 2 minutes. Example: last run at 10:00 and now 10:01:30 gives 1.5 minutes, so
       /// the result is false and the process is requeued; at 10:02 it is true.
       /// </summary>
       private bool AllowProcess()
        {
            TimeSpan timeSpan = System.DateTime.Now.Subtract(processor.LastExecution);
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
        /// Main flow: ignore check, SEFAZ consult or fake result, merge of infProt, then a branch
        /// on cStat into a finalize helper. Queued items are committed once near the end. Events
        /// search and PowerBI updates come after that commit.
        /// </summary>
        private void ReceiveCTeProcSimp()
        {
            bool isAuthorized = false;
           // Collects every status, message and new-process write so they reach InvokeDAOMethods
           // together as one batch.
           List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();

            // An ignored document is not consulted. It gets an error message and is marked
            // Processed rather than Error, and both writes are committed together.
            if (processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.EntryIgnored))
            {
                log.DebugFormat("Documento {0} está com o status de ignorado e não pode ser reprocessado", processor.DocumentKey);
                MessagesManager.AddLogMessage(this, 176, StatusMessages.Erro, sameTransactionMethods);
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, new object[] { processor.ProcessID, NewProcessStatus.Processed }));
                processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
            }
            else
            {
                log.DebugFormat("Iniciando a validação na SEFAZ para o procCTeSimp do documento {0} processo {1}", processor.DocumentKey, processor.ProcessID);

                // The legacy document is only inspected in a central ambient and for the
                // EntryProcCTeSimp process type.
                if ( (GeneralSettings.Instance.CentralConfig.IsCentralAmbient && processor.ProcessType == ProcessorEnum.EntryProcCTeSimp))
                {
                    var documentNFE = processor.ProcessService.GetDocumentLegacyFromProcessData(processor.ProcessDataID);

                    // This is a plain substring search on the raw text, not an XML parse.
                    if (!string.IsNullOrEmpty(documentNFE) && documentNFE.IndexOf("<AutoRecebimento") != -1)
                    {
                        _createAutoValidation = true;
                        MessagesManager.AddLogMessage(this, 459, StatusMessages.Informativo, sameTransactionMethods);
                    }
                }

                // The UF is the first two characters of the key after RemoveDocumentKeyPrefix. For
                // a stripped key starting "35", uf is "35", and that value picks the connection.
                var uf = processor.DocumentKey.RemoveDocumentKeyPrefix().Substring(0, 2);
                var connection = WSEntryHelper.GetCTeConnection(processor, uf, false, processor.DocumentKey, log);

                // The fake result skips the alert check, the null check and the _messageType
                // assignment that follow a real consult.
                if (_entryJob.XMLConfig.DontValidateDocumentOnSefaz)
                {
                    log.DebugFormat("O documento {0} não será validado na SEFAZ.", processor.DocumentKey);
                    retConsult = WSEntryHelper.GetRetConsultFake(processor, connection);
                }
                else
                {
                    try
                    {

                        // While this connection and certificate are in alert, each pass raises
                        // CountReprocessConsultInAlert on the processor. On the tenth pass the
                        // process ends with an error; before that it is requeued. Both paths
                        // return here, so nothing below runs.
                        if (CTeEntryConsultAlertManager.Instance.HaveConsultInAlert(connection, processor.TorrelioJob.CertName))
                        {
                            log.Debug("A conexão de saída está indisponível, o processo voltará ao final da fila");
                            processor.CountReprocessConsultInAlert++;

                            if (processor.CountReprocessConsultInAlert >= 10)
                            {
                                // Reuses a result left by an earlier run of this instance. A new
                                // result with cStat 999 is built only when none exists.
                                retConsult ??= new RetConsult { cStat = 999 };

                                log.DebugFormat("Processo {0} atingiu o limite de 10 tentativa para saída indisponível", processor.ProcessID);
                                FinalizeProcessWithError(sameTransactionMethods, retConsult.xMotivo, retConsult.cStat);
                                // FinalizeProcessWithError only adds items to the list. This call
                                // is what commits them.
                                processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                            }
                            else
                            {
                                _entryJob.ProcessManager.Enqueue(this);
                            }

                            return;
                        }

                        log.Debug("Consultando na SEFAZ o documento " + processor.DocumentKey + ".");
                        MessagesManager.AddLogMessage(processor, 29, StatusMessages.Informativo, sameTransactionMethods);

                        // In a central ambient, FileName and Tracking are copied from the log
                        // document so they are already on processor when it is passed to
                        // GetRetConsultCTe.
                        if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        {
                            var logDocument = processor.LogDocumentService.FindLogDocumentById(processor.LogDocID);
                            processor.FileName = logDocument.FileName;
                            processor.Tracking = logDocument.Tracking;
                        }

                        retConsult = WSEntryHelper.GetRetConsultCTe(processor, log, false, connection);
                    }
                    catch (ConnectionNotFoundException)
                    {
                        retConsult = new RetConsult { cStat = 999 };
                        FinalizeProcessWithError(sameTransactionMethods, retConsult.xMotivo, retConsult.cStat);
                        processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                        return;
                    }
                    catch (SEFAZConsultException e)
                    {
                        log.DebugFormat("Webservice indisponível. Motivo: {0} ", e.Message);
                        retConsult = new RetConsult { cStat = 999 };
                    }

                    // A null result requeues the process at the back of the queue. Unlike the
                    // alert path, this path has no retry counter.
                    if (retConsult == null)
                    {
                        log.DebugFormat("O documento {0} ainda não foi processado pelo DocSearch e seu processo voltará ao final da fila.", processor.DocumentKey);
                        _entryJob.ProcessManager.Enqueue(this);
                        return;
                    }

                    // A version="2.00" attribute anywhere in the response text selects the CTe
                    // message factory; anything else selects the NFe one.
                    _messageType = retConsult.RetXml.Contains("versao=\"2.00\"") ? MessageFactoryType.CTe : MessageFactoryType.NFe;

                    // A true result means the process was already requeued for an alert, so this
                    // run stops here.
                    if (VerifyAndInsertSEFAZConsultAlert(retConsult, connection)) return;
                }

                var hasEvents = false;
                var hasCancelEvent = false;
                // The stored process is parsed once. The parsed document is reused for the infProt
                // merge, the cStat fallback and the PowerBI payload.
                var currentProcess = processor.ProcessService.GetProcessWithoutLogDocument(processor.ProcessID);
                var currentProcessXdocument = XDocument.Parse(currentProcess.Document);

                // Enum members are compared through GetHashCode, which for an int-based enum
                // equals its numeric value. For these statuses the infProt returned by SEFAZ
                // replaces the stored one.
                if (retConsult.cStat.IsIn(cStats.Authorized.GetHashCode(), cStats.Canceled.GetHashCode(),
                    cStats.Forbidden.GetHashCode(), cStats.ForbiddenDestIrregularity.GetHashCode(),
                    cStats.ForbiddenEmitIrregularity.GetHashCode(), cStats.ForbiddenDestUfDisabled.GetHashCode()))
                {
                    // Prefixes and namespaces are stripped so FindElement can locate infProt by
                    // its bare name.
                    var retXmlWithoutPeridOrNamespace = uUtil.RemoveNamespaceFromXml(retConsult.RetXml.RemovePrefixesFromXml());
                    var infProtXml = XDocument.Parse(retXmlWithoutPeridOrNamespace).FindElement("infProt");

                    if (infProtXml != null)
                    {
                        // The stored root's default namespace is applied to the element before it
                        // is swapped in, so the element matches the document it is inserted into.
                        // This SetProcessData write happens right away, outside the batched list.
                        infProtXml.SetDefaultXmlNamespace(currentProcessXdocument.Root.GetDefaultNamespace());
                        currentProcessXdocument.FindElement("infProt").ReplaceWith(infProtXml);
                        currentProcess.Document = currentProcessXdocument.Document.ToString(SaveOptions.DisableFormatting);
                        processor.ProcessService.SetProcessData(currentProcess);
                    }
                }

                // Events are detected by substring. hasCancelEvent is set when a tpEvento element
                // with the value 110111 appears in the response.
                if (retConsult.RetXml.Contains("<procEventoCTe"))
                {
                    log.DebugFormat("Documento {0} possui eventos", processor.DocumentKey);
                    hasEvents = true;
                    hasCancelEvent = retConsult.RetXml.Contains("<tpEvento>110111</tpEvento>");
                }

                // With IgnoreCstat217 on, a response of 217 or 731 is logged as an error. The
                // cStat stored in the process document then replaces it, along with its CTe
                // message, and that stored value decides the branch taken below.
                if (_entryJob.XMLConfig.IgnoreCstat217 && retConsult.cStat.IsIn(217, 731))
                {
                    MessagesManager.AddLogMessage(this, _messageType, StatusMessages.Erro, retConsult.cStat, sameTransactionMethods);

                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        MessagesManager.AddLogStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.SefazDocumentNotFound, sameTransactionMethods);

                    var cStat = currentProcessXdocument.FindElement("cStat").ValueOrDefault();
                    retConsult.cStat = Convert.ToInt32(cStat);
                    retConsult.xMotivo = MessageFactory.CTe.GetMessage(retConsult.cStat);
                }

                if (retConsult.cStat == cStats.Authorized.GetHashCode())
                {
                    log.DebugFormat("Documento {0} está com o status de autorizado", processor.DocumentKey);

                    // A missing digVal on either side only adds an informational message. The
                    // comparison below needs both values to be present.
                    if (string.IsNullOrEmpty(processor.digValDoc))
                    {
                        log.DebugFormat("Documento {0} não possui valor de digVal no proc", processor.DocumentKey);
                        MessagesManager.AddLogMessage(processor, 170, StatusMessages.Informativo, sameTransactionMethods);
                    }

                    if (string.IsNullOrEmpty(retConsult.digVal))
                    {
                        log.Debug("XML de retorno da consulta não possui valor de digVal");
                        MessagesManager.AddLogMessage(processor, 171, StatusMessages.Informativo, sameTransactionMethods);
                    }

                    if (!_entryJob.XMLConfig.IgnoreDigestValueValidation)
                    {
                        if (!string.IsNullOrEmpty(processor.digValDoc) && !string.IsNullOrEmpty(retConsult.digVal))
                        {
                            log.Debug("Aplicando regra de verificação de digVal");

                            // A digVal mismatch fails the entry: error status, a rejection
                            // integration or statistics, and Error process status. Everything is
                            // committed and the method returns, skipping the emission date update,
                            // the events search and PowerBI.
                            if (processor.digValDoc != retConsult.digVal)
                            {
                                log.DebugFormat("digVal documento {0} diverge do digVal da consulta {1}", processor.digValDoc, retConsult.digVal);
                                MessagesManager.AddLogMessageAndStatus(this, LogDocumentStatusEnum.EntryFailed, 169, StatusMessages.Erro, sameTransactionMethods);

                                if (_entryJob.UseErrorIntegration)
                                {
                                    string rejectXML = HelperXml.GetEntryDocumentRejectionXml(processor.InputFileName, processor.DocumentKey, RejectMessages.DivergenceInDigVal);
                                    CreateIntegrationRejectProcess(rejectXML, sameTransactionMethods);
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

                    // Writes the emission date directly through LogDocumentService, not through
                    // the batched list.
                    UpdateEmissionDate();
                    FinalizeProcess((cStats)retConsult.cStat, hasCancelEvent, sameTransactionMethods);
                    // This is the only place isAuthorized becomes true, and it gates the PowerBI
                    // step.
                    isAuthorized = true;
                }
                else if (retConsult.cStat == cStats.Canceled.GetHashCode())
                {
                    FinalizeProcess(cStats.Canceled, hasCancelEvent, sameTransactionMethods);
                }
                else if (_entryJob.XMLConfig.ProcessForbiddenDocuments && retConsult.cStat.IsIn(cStats.Forbidden.GetHashCode(), cStats.ForbiddenDestIrregularity.GetHashCode(),
                            cStats.ForbiddenEmitIrregularity.GetHashCode(), cStats.ForbiddenDestUfDisabled.GetHashCode()))
                {
                    FinalizeForbiddenProcess(sameTransactionMethods);
                }
                else
                {
                    FinalizeProcessWithError(sameTransactionMethods, retConsult.xMotivo, retConsult.cStat);
                }

                // Single commit of everything queued by the branch above.
                processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

                if (hasEvents)
                {
                    log.DebugFormat("Criando processo de busca de eventos para o procCTeSimp do documento {0} processo {1}",
                                                                                processor.DocumentKey, processor.ProcessID);
                    // The events search process is created after the commit, on the connection id
                    // reported in the response.
                    EventsHelper.CreateSearchEventsProcessCTe(_entryJob, processor.LogDocID, retConsult.connectionId, true);
                }

                // PowerBI failures are logged and swallowed, so they never reach Process and never
                // fail the entry.
                try
                {
                    TorrelioEntryCTeJobVO entryCTeJobVO = (TorrelioEntryCTeJobVO)processor.TorrelioJob;

                    if (entryCTeJobVO.XMLConfig.TORRELIOSpaceDataAnalysis && isAuthorized)
                    {
                        OriginEnum origin;

                        // The origin is Email when the input file name contains "_email" or the
                        // job has no input connection. A null file name counts as no match.
                        if ((processor.InputFileName?.Contains("_email") ?? false) || entryCTeJobVO.InputConnection == null)
                            origin = OriginEnum.Email;
                        else
                            origin = OriginEnum.Others;

                        CTeReceptionContext cteReceptionContext = new CTeReceptionContext
                        {
                            Job = entryCTeJobVO,
                            DocumentKey = processor.DocKeyWithoutPrefix,
                            ProcCTe = currentProcess.Document,
                            EntryDate = DateTime.Now,
                            DocumentType = DocumentTypeEnum.Documento,
                            Origin = origin
                        };

                        PowerBIManager.InsertCTeReception(cteReceptionContext);
                        PowerBIManager.UpdateProcCTeReception(processor.DocKeyWithoutPrefix, currentProcess.Document);
                    }
                }
                catch (Exception e)
                {
                    log.DebugFormat("Erro ao tentar inserir informações do Power BI. Detalhes: {0}", e);
                }
            }
        }

        /// <summary>
        /// Also used as a gate after a real consult. A null result is treated as cStat 999.
        /// </summary>
        public bool VerifyAndInsertSEFAZConsultAlert(RetConsult retConsult, CteConnectionVO connection)
        {
            retConsult ??= new RetConsult { cStat = 999 };

            // When the cStat is one the alert manager watches, RetConsultXml is cleared, the
            // connection is registered in alert and the process is requeued, and the method
            // returns true. Any other cStat asks the manager to remove the alert for this
            // processor and connection, and returns false.
            if (retConsult.cStat.IsIn(CTeEntryConsultAlertManager.Instance.CStatsToAlert.ToArray()))
            {
                log.Debug("A conexão de saída está indisponível, o processo voltará ao final da fila");
                processor.RetConsultXml = string.Empty;
                CTeEntryConsultAlertManager.Instance.AddConsultToAlert(processor, connection);
                log.Debug("Enfileirando processo de alerta, para o certificado: " + _entryJob?.CertName + ", endereço: " + connection?.cteConsultation + ", ao gerenciador: " + _entryJob?.ProcessManager?.GetType().Name);
                // If the job or its manager is null, nothing is enqueued, yet the method still
                // returns true.
                _entryJob?.ProcessManager?.Enqueue(this);
                log.Debug("Processo Enfileirado com sucesso.");
                return true;
            }
            else
            {
                CTeEntryConsultAlertManager.Instance.RemoveConsultToAlert(processor, connection);
                return false;
            }
        }

        /// <summary>
        /// Runs only when the stored document text contains "dhEmi". Namespaces are removed before
        /// parsing, and DateTime.Parse reads the value with the current culture. Parse or date
        /// errors are logged and swallowed, so finalizing continues.
        /// </summary>
        private void UpdateEmissionDate()
        {
            var process = processor.ProcessService.GetProcess(_processorVO.ProcessID);

            if (process != null && !string.IsNullOrWhiteSpace(process.Document) && process.Document.IndexOf("dhEmi") > -1)
            {
                try
                {
                    log.DebugFormat("Atualizando a data de emissão do documento {0} processo {1}", processor.DocumentKey, processor.ProcessID);
                    var procDocument = XDocument.Parse(uUtil.RemoveNamespaceFromXml(process.Document));
                    DateTime emissionDate = DateTime.Parse(procDocument.FindElement("dhEmi").ValueOrDefault());
                    processor.LogDocumentService.SetEmissionDate(processor.LogDocID, emissionDate);
                }
                catch (Exception)
                {
                    log.ErrorFormat("Não foi possível atualizar a data de emissão do documento {0} processo {1}", processor.DocumentKey, processor.ProcessID);
                }
            }
        }

        /// <summary>
        /// Queues an EntryStatusValidation process with NotProcessed status that shares this
        /// process's data, connection, job and log document.
        /// </summary>
        private void CreateEntryStatusValidationProcess(List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            NewProcessVO newProcess = new NewProcessVO();

            newProcess.ProcessDataID = processor.ProcessDataID;
            newProcess.ConnectionID = processor.ConnectionID;
            newProcess.ProcessID = processor.ProcessID;
            newProcess.InputFileName = processor.InputFileName;
            newProcess.JobID = _entryJob.id;
            newProcess.LogDocId = processor.LogDocID;
            newProcess.ProcessorType = ProcessorEnum.EntryStatusValidation;
            newProcess.Status = NewProcessStatus.NotProcessed;


            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, new object[] { newProcess }));
        }

        /// <summary>
        /// Also queues Rejected statistics. Callers therefore must not add statistics again for the
        /// same rejection.
        /// </summary>
        private void CreateIntegrationRejectProcess(string rejectXML, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            NewProcessVO newProcess = new NewProcessVO();

            newProcess.Document = rejectXML;
            newProcess.InputFileName = processor.InputFileName;
            newProcess.JobID = _entryJob.id;
            newProcess.LogDocId = processor.LogDocID;
            newProcess.ProcessorType = ProcessorEnum.EntryERPIntegrationReject;
            newProcess.Status = NewProcessStatus.NotProcessed;


            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, new object[] { newProcess }));

            InsertStatistics(StatisticsStatus.Rejected, sameTransactionMethods);
        }

        /// <summary>
        /// Same shape as the reject process, but with the IntegrationSendForbidden type and
        /// Forbidden statistics.
        /// </summary>
        private void CreateIntegrationForbiddenProcess(string rejectXML, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            NewProcessVO newProcess = new NewProcessVO();

            newProcess.Document = rejectXML;
            newProcess.InputFileName = processor.InputFileName;
            newProcess.JobID = _entryJob.id;
            newProcess.LogDocId = processor.LogDocID;
            newProcess.ProcessorType = ProcessorEnum.IntegrationSendForbidden;
            newProcess.Status = NewProcessStatus.NotProcessed;


            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, new object[] { newProcess }));

            InsertStatistics(StatisticsStatus.Forbidden, sameTransactionMethods);
        }

        /// <summary>
        /// Called with Authorized or Canceled. Outside a central ambient it queues the Cold and ERP
        /// processes and statistics: Authorized for Authorized, Cancelled for any other status.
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
            // The process is marked Processed in the same batch as the statuses and messages
            // queued above.
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, new object[] { processor.ProcessID, NewProcessStatus.Processed }));

            var isCanceledStatus =
                status == cStats.Canceled ||
                status == cStats.CanceletOutOfDate ||
                status == cStats.EventCanceledOutOfDate;

            // Called before the caller commits the list, so it runs while those writes are still
            // only queued.
            HelperXml.VerifyProcessForAutoReprocess(processor.ProcessID, status.GetHashCode(), processor.LogDocID,
                isCanceledStatus, log, processor.TorrelioJob.kind);
        }

        /// <summary>
        /// Builds the rejection text from the passed cStat and xMotivo, while the log call reads
        /// retConsult.cStat. Each caller sets retConsult before calling.
        /// </summary>
        private void FinalizeProcessWithError(List<DAOMethodInvocationItem> sameTransactionMethods, string xMotivo, int cStat)
        {
            string rejectMessage = HelperXml.GetDynamicMessage(new NFeSendFactory(), cStat, xMotivo, string.Empty);
            MessagesManager.AddLogMessageAndStatus(this, LogDocumentStatusEnum.EntryFailed, _messageType, StatusMessages.Erro, retConsult.cStat, sameTransactionMethods, rejectMessage);

            // Outside a central ambient, with error integration on, a rejection integration
            // process is queued unless the document is a transfer and
            // DontIntegrateTransferDocuments is set. In the else branch InsertStatistics does
            // nothing in a central ambient.
            if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient && _entryJob.UseErrorIntegration)
            {
                bool hasTransferDocument = false;

                if (_entryJob.XMLConfig.DontIntegrateTransferDocuments)
                    hasTransferDocument = VerifyTransferDocument();

                if (!hasTransferDocument)
                {
                    string rejectXML = HelperXml.GetEntryDocumentRejectionXml(processor.InputFileName, processor.DocumentKey, retConsult.cStat, MessageFactory.CTe.GetMessage(retConsult.cStat));
                    CreateIntegrationRejectProcess(rejectXML, sameTransactionMethods);
                }

                if (hasTransferDocument)
                {
                    MessagesManager.AddLogMessageAndStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.TransferDocumentDontIntegrate, 353, StatusMessages.Informativo, sameTransactionMethods);
                    log.DebugFormat("Documento de transferência, não será criado processo de integração de rejeição para o documento " + processor.DocumentKey);
                }
            }
            else
            {
                InsertStatistics(StatisticsStatus.Rejected, sameTransactionMethods);
            }

            log.DebugFormat("Finalizando processo {0} com erro", processor.ProcessID);
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, new object[] { processor.ProcessID, NewProcessStatus.Error }));

            var isCanceledStatus =
                cStat == cStats.Canceled.GetHashCode() ||
                cStat == cStats.CanceletOutOfDate.GetHashCode() ||
                cStat == cStats.EventCanceledOutOfDate.GetHashCode();

            HelperXml.VerifyProcessForAutoReprocess(processor.ProcessID, cStat, processor.LogDocID, isCanceledStatus, log, processor.TorrelioJob.kind);
        }

        /// <summary>
        /// Unlike the other finalizers, this one does not check for a central ambient and does not
        /// call VerifyProcessForAutoReprocess. A transfer document gets no statistics here.
        /// </summary>
        private void FinalizeForbiddenProcess(List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            bool hasTransferDocument = false;
            MessagesManager.AddLogMessageAndStatus(this, LogDocumentStatusEnum.Forbidden, _messageType, StatusMessages.Erro, retConsult.cStat, sameTransactionMethods);

            if (_entryJob.XMLConfig.DontIntegrateTransferDocuments)
                hasTransferDocument = VerifyTransferDocument();

            if (!hasTransferDocument)
            {
                string rejectXML = HelperXml.GetEntryDocumentRejectionXml(processor.InputFileName, processor.DocumentKey, retConsult.cStat, MessageFactory.CTe.GetMessage(retConsult.cStat));
                CreateIntegrationForbiddenProcess(rejectXML, sameTransactionMethods);
            }

            if (hasTransferDocument)
            {
                MessagesManager.AddLogMessageAndStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.TransferDocumentDontIntegrate, 353, StatusMessages.Informativo, sameTransactionMethods);
                log.DebugFormat("Documento de transferência, não será criado processo de integração para o documento " + processor.DocumentKey);
            }

            log.DebugFormat("Finalizando processo {0} com erro", processor.ProcessID);
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, new object[] { processor.ProcessID, NewProcessStatus.Error }));
        }

        /// <summary>
        /// For authorized statuses, the log document moves to EntryWaitingConfirmation unless both
        /// SendImmediatelyToCold and SendImmediatelyToERP are on; in that case it goes to
        /// EntryAuthorized, plus EntryAuthorizedOutOfDate when that applies. Every other status
        /// records EntryAuthorized and then EntryCancelled.
        /// </summary>
        private void InsertStatusAndMessages(cStats status, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            if (status == cStats.Authorized || status == cStats.AuthorizedOutOfDate)
            {
                MessagesManager.AddLogMessage(processor, 165, StatusMessages.Informativo, sameTransactionMethods);

                if (!_entryJob.XMLConfig.SendImmediatelyToCold || !_entryJob.XMLConfig.SendImmediatelyToERP)
                    MessagesManager.AddLogMessageAndStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryWaitingConfirmation, 166, StatusMessages.Informativo, sameTransactionMethods);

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
                MessagesManager.AddLogMessageAndStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryCancelled, 167, StatusMessages.Informativo, sameTransactionMethods);
            }
        }

        /// <summary>
        /// Does nothing in a central ambient. The document XML is loaded only when eXml is empty,
        /// and int.Parse throws on a non-numeric tpAmb.
        /// </summary>
        private void InsertStatistics(StatisticsStatus statisticsStatus, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                if (string.IsNullOrEmpty(processor.eXml))
                    processor.eXml = processor.ProcessService.GetProcess(processor.ProcessID).Document;

                StatisticsItemVO statisticsItem = new StatisticsItemVO(processor.eXml, processor.DocumentKey, statisticsStatus, false, StatisticsDocumentType.Entrada, _entryJob, int.Parse(processor.tpAmb));

                log.DebugFormat("Inserindo estatísticas para o documento {0}", processor.DocumentKey);
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateStatisticsItem, new object[] { statisticsItem }));
            }
        }

        /// <summary>
        /// Builds a template process that the Cold process uses directly and that is cloned for the
        /// ERP process. The template is also the object updated at the end for cancellations
        /// without a cancel event.
        /// </summary>
        private void CreateColdAndERPProcess(cStats status, bool hasCancelEvent, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            NewProcessVO newProcess = new NewProcessVO
            {

                JobID = _entryJob.id,
                LogDocId = processor.LogDocID,
                ProcessDataID = processor.ProcessDataID,
                DocumentKey = processor.DocumentKey,
                ConnectionID = ((TorrelioEntryCTeJobVO)processor.TorrelioJob).XMLConfig.CTeColdConnectionID
            };

            bool hasTransferDocumentInvalidToCold = false;
            bool hasTransferDocumentInvalidToERP = false;

            // A Cold process is needed only for authorized statuses, or for cancellations that
            // carry a cancel event, and only when CTeColdConnectionID is above zero. For example,
            // Canceled with hasCancelEvent false creates no Cold process.
            if ((status.IsEqualsAny(cStats.Authorized, cStats.AuthorizedOutOfDate) || (status.IsEqualsAny(cStats.Canceled, cStats.CanceletOutOfDate) && hasCancelEvent)) && newProcess.ConnectionID > 0)
            {

                if (_entryJob.XMLConfig.DontInsertColdTransferDocuments)
                    hasTransferDocumentInvalidToCold = VerifyTransferDocument();

                if (!hasTransferDocumentInvalidToCold)
                {
                    newProcess.ProcessorType = ProcessorEnum.EntryColdNFeCteAuthSend;
                    newProcess.Status = _entryJob.XMLConfig.SendImmediatelyToCold ? NewProcessStatus.NotProcessed : NewProcessStatus.Waiting;

                    log.DebugFormat("Inserindo processo de envio para o Cold para o documento {0}", processor.DocumentKey);
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, new object[] { newProcess }));

                    // Any Waiting EntryColdSendEvent processes for this log document are released
                    // to NotProcessed in the same batch.
                    var sendEventProcessIdList = processor.ProcessService.GetProcessIdList(newProcess.LogDocId, NewProcessStatus.Waiting, new[] { ProcessorEnum.EntryColdSendEvent });

                    foreach (long processId in sendEventProcessIdList)
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, new object[] { processId, NewProcessStatus.NotProcessed }));
                }

                if (hasTransferDocumentInvalidToCold)
                {
                    // SetAllowDelete runs at once, not in the batch, before the transfer-document
                    // message is queued.
                    processor.LogDocumentService.SetAllowDelete(processor.LogDocID, true);

                    MessagesManager.AddLogMessageAndStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.TransferDocumentDontInsertInCold, 352, StatusMessages.Informativo, sameTransactionMethods);
                    log.DebugFormat("Documento de transferência, não será criado processo para o Cold para o documento " + processor.DocumentKey);

                }
            }

            if (_entryJob.XMLConfig.DontIntegrateTransferDocuments)
                hasTransferDocumentInvalidToERP = VerifyTransferDocument();

            if (!hasTransferDocumentInvalidToERP)
            {
                // ERP settings go on the object that Clone returns rather than on newProcess,
                // which is still used afterwards. ConnectionID -1 replaces the Cold connection id.
                var auxNewProcess = (NewProcessVO)newProcess.Clone();
                auxNewProcess.ProcessorType = ProcessorEnum.EntryERPIntegrationProc;
                auxNewProcess.ConnectionID = -1;
                auxNewProcess.Status = _entryJob.XMLConfig.SendImmediatelyToERP ? NewProcessStatus.NotProcessed : NewProcessStatus.Waiting;

                log.DebugFormat("Inserindo processo de integração Proc para o documento {0}", processor.DocumentKey);
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, new object[] { auxNewProcess }));
            }

            if (hasTransferDocumentInvalidToERP)
            {
                MessagesManager.AddLogMessageAndStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.TransferDocumentDontIntegrate, 353, StatusMessages.Informativo, sameTransactionMethods);
                log.DebugFormat("Documento de transferência, não será criado processo de integração Proc para o documento " + processor.DocumentKey);
            }

            if ((status == cStats.Canceled || status == cStats.CanceletOutOfDate) && !hasCancelEvent)
            {
                // For a cancellation without a cancel event, a cut XML is built from the
                // response's protocol number and receipt time and stored through SetProcess.
                newProcess.AutXml = HelperXml.GetEntryDocumentCancelCutXml(newProcess.DocumentKey, retConsult.nProt, retConsult.dhRecbto);
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcess, new object[] { newProcess }));
            }
        }

        /// <summary>
        /// Loads and parses the stored process on each call, so one finalize can do this twice. A
        /// document counts as a transfer when the root CNPJ of emit equals that of dest.
        /// </summary>
        private bool VerifyTransferDocument()
        {
            var process = processor.ProcessService.GetProcessWithoutLogDocument(processor.ProcessID);
            var docXml = XDocument.Parse(process.Document);

            var cnpjEmit = docXml.FindElement("emit").FindChild("CNPJ").ValueOrDefault();
            var cnpjDest = docXml.FindElement("dest").FindChild("CNPJ").ValueOrDefault();

            if (uUtil.GetRootCnpj(cnpjEmit) == uUtil.GetRootCnpj(cnpjDest))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Reacts only to EntryException, the type Process wraps unexpected errors in. It sets
        /// Error status directly, outside any batch, and logs a failure of that call instead of
        /// throwing.
        /// </summary>
        public new void Recovery(Exception ex)
        {
            if (ex is EntryException)
            {
                EntryProcessorVO epVO = (EntryProcessorVO)_processorVO;
                try
                {
                    processor.ProcessService.SetProcessStatus(processor.ProcessID, NewProcessStatus.Error);
                }
                catch (Exception ex2)
                {
                    var log = LogFactory.Instance.GetLogger(LogFactory.EntryRecepcaoProc); 
                    var txtErr = string.Format("Erro no processo de recuperação do processo: {0} - documento: {1}", epVO.ProcessID, epVO.InputFileName);
                    log.Error(txtErr, ex2); 
                }
            }
        }

        public string Name
        {
            get { return "EntryProcCTeReceive"; }
        }
    }
}
