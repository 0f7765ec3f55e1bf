/*
 * Checks a received NFe proc document against the SEFAZ consult service and routes it by the
 * returned cStat. Process gates each run by elapsed time, then ReceiveNFeProc runs the consult,
 * writes the returned protocol into the stored proc XML, and picks a finalize path. The finalize
 * helpers do not write as they go. They append process creations, status changes, log messages and
 * statistics to one shared list, which runs in a single InvokeDAOMethods call at the end of each
 * branch. Process must set processor and _entryJob, and the consult must set retConsult, before
 * any helper runs, because every helper reads these fields.
 */
using System;
using System.Collections.Generic;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Process;
using JalvaTec.Util.Log;
using JalvaTec.eForms.Services.Util;
using JalvaTec.Services.Util;
using System.Xml.Linq;
using JalvaTec.Util;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.eFormsMessages;
using JalvaTec.eForms.Services.Business.Statistics;
using JalvaTec.eForms.Services.Business.Process;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.Core;
using log4net;
using JalvaTec.eForms.Services.Business.EntryDocuments.EntryConsultAlert;
using System.Runtime.Remoting;
using System.Linq;
using System.Threading;
using JalvaTec.eForms.Services.Business.PowerBI;
using JalvaTec.eForms.Services.Business.PowerBI.NFe;
using JalvaTec.eForms.VO.PowerBI.Enum;
using JalvaTec.eForms.Services.ConciliacaoFiscalFinanceira;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.EntryDocuments;

namespace JalvaTec.Services.Business.Processor.Impl
{
    /// <summary>
    /// One instance is queued per process. It is re-enqueued on the job's ProcessManager whenever
    /// the consult can't be finished yet, so its fields carry over between attempts.
    /// </summary>
    public class EntryProcNFeReceiveProcessor : AbstractProcessor, IProcessor
    {
        /// <summary>
        /// Taken from the service factory when the instance is built. It is used for the direct
        /// writes in UpdateEmissionDate and UpdateProcessConnection, which run outside the batched
        /// DAO list.
        /// </summary>
        private JalvaTec.Services.Business.Process.IProcessService ProcessService = (Services.Business.Process.IProcessService)JalvaTec.Services.Manager.ServiceFactory.Instance.Factory.GetService(ServiceConst.Process);

        ILog log = LogFactory.Instance.GetLogger(JalvaTec.Util.Log.LogFactory.EntryRecepcaoProc);

        /// <summary>
        /// Set from _processorVO at the start of each Process call. Every helper reads it, so none
        /// of them can run before Process.
        /// </summary>
        EntryProcessorVO processor;

        /// <summary>
        /// The job cast from processor.TorrelioJob. It provides the XMLConfig feature flags and the
        /// ProcessManager queue used for re-enqueueing.
        /// </summary>
        TorrelioEntryNFeJobVO _entryJob;


        public EntryProcNFeReceiveProcessor(ProcessorVO processorVO)
            : base(processorVO)
        {

        }

        /// <summary>
        /// The consult result shared by the finalize helpers, which read its cStat, xMotivo, nProt
        /// and dhRecbto. It is a field, so a value from an earlier attempt of this instance can
        /// still be here when the alert limit is reached.
        /// </summary>
        private RetConsult retConsult;

        /// <summary>
        /// Reset to false at the start of every ReceiveNFeProc run. It is set to true only when the
        /// legacy text holds an AutoRecebimento element.
        /// </summary>
        private bool _createAutoValidation;

        /// <summary>
        /// Runs one attempt. If too little time has passed since the last run, the processor goes
        /// back to the end of the queue. A DataBaseException puts it on top of the queue. Any other
        /// exception is wrapped in EntryException, which Recovery turns into an Error status.
        /// </summary>
        public void Process()
        {
            processor = (EntryProcessorVO)_processorVO;
            _entryJob = (TorrelioEntryNFeJobVO)processor.TorrelioJob;

            try
            {
                if (AllowProcess())
                {
                    // The time is stamped before the work starts, so a re-enqueued attempt of this
                    // instance waits the full interval again in AllowProcess.
                    processor.LastExecution = DateTime.Now;
                    ReceiveNFeProc();
                }
                else
                {
                    // A short pause before re-enqueueing, so a queue holding only waiting
                    // processors does not spin at full speed.
                    System.Threading.Thread.Sleep(10);
                    _entryJob.ProcessManager.Enqueue(this);
                }
            }
            catch (DataBaseException dbe)
            {
                // The exception is kept on ProcessorData and the processor goes to the head of the
                // queue, so the same work is retried first.
                ProcessorData.DBException = dbe;
                _entryJob.ProcessManager.EnqueueOnTop(this);
            }
            catch (Exception e)
            {
                // The event is logged here, then wrapped in EntryException. Recovery only acts on
                // that exception type.
                uUtil.WriteExceptionOnEventViewer(e);
                var msgError = $"Erro executando processo de recepção procNFe, ProcessID {processor.ProcessID}";
                throw new EntryException(msgError, e);
            }
        }

        /// <summary>
        /// Needs at least 2 minutes since LastExecution, or 60 minutes when HasToleratedReturn is
        /// set. For example, a run 1.5 minutes after the last one is refused, and a
        /// tolerated-return processor 30 minutes after its last run is also refused.
        /// </summary>
        private bool AllowProcess()
        {
            TimeSpan lastProcessTime = System.DateTime.Now.Subtract(processor.LastExecution);
            if (processor.HasToleratedReturn)
            {
                if (lastProcessTime.TotalMinutes >= 60) return true;
            }
            else if (lastProcessTime.TotalMinutes >= 2) return true;

            return false;
        }

        /// <summary>
        /// Main flow: skip ignored documents, consult SEFAZ (or build a fake result), merge the
        /// protocol, then choose among authorized, cancelled, forbidden and error finalization.
        /// After that it runs the batched DAO list, may create an events search process, and may
        /// feed the data-analysis and reconciliation modules. Early returns leave the process
        /// queued or already finalized.
        /// </summary>
        private void ReceiveNFeProc()
        {
            _createAutoValidation = false;

            // Set only in the authorized branch. It controls whether the data-analysis insert runs
            // at the end.
            bool hasAuth = false;

            // Collects every DAO call for this attempt. The list runs through InvokeDAOMethods
            // just before each exit that finalizes the process, and not at all on paths that only
            // re-enqueue.
            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();

            // A document already marked EntryIgnored is closed as Processed without any consult.
            if (processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.EntryIgnored))
            {
                log.DebugFormat("Documento {0} está com o status de ignorado e não pode ser reprocessado", processor.DocumentKey);
                MessagesManager.AddLogMessage(this, Messages.DocumentHasStatusIgnoredCantReprocess, StatusMessages.Erro, sameTransactionMethods);
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, new object[] { processor.ProcessID, NewProcessStatus.Processed }));
                processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
            }
            else
            {
                log.DebugFormat("Iniciando a validação na SEFAZ para o procNFe do documento {0} processo {1}", processor.DocumentKey, processor.ProcessID);

                // Only in a central environment, and only for EntryProcNFe processes, is the
                // legacy text checked for the AutoRecebimento marker.
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient && processor.ProcessType == ProcessorEnum.EntryProcNFe)
                {
                    var legacyText = processor.ProcessService.GetDocumentLegacyFromProcessData(processor.ProcessDataID);
                    if (!String.IsNullOrEmpty(legacyText) && (legacyText.IndexOf("<AutoRecebimento") != -1))
                    {
                        _createAutoValidation = true;
                        MessagesManager.AddLogMessage(this, Messages.CreateAutomaticValidationEntry, StatusMessages.Informativo, sameTransactionMethods);
                    }
                }

                NfeConnectionVO connection = null;

                bool legacyGetRetConsult;
                bool hasCancelEvent;
                bool hasEPECEvent;
                NewProcessVO process;
                XDocument procXmlDocument;
                try
                {
                    // The first two digits of the key, after its prefix is removed, are taken as
                    // the state code for choosing the connection. For example, a key starting with
                    // "35" gives 35.
                    var codState = Extension.RemoveDocumentKeyPrefix(processor.DocumentKey).Substring(0, 2);
                    connection = WSEntryHelper.GetNFeConnection(processor.tpEmis, processor.versao,
                        Int32.Parse(codState), Int32.Parse(processor.tpAmb), processor, processor.DocumentKey, log);
                    // With this flag on, no webservice call is made. A fake result is built from
                    // the processor and connection, and the alert bookkeeping below is skipped.
                    if (_entryJob.XMLConfig.DontValidateDocumentOnSefaz)
                    {
                        log.DebugFormat("O documento {0} não será validado na SEFAZ.", processor.DocumentKey);

                        retConsult = null;
                        retConsult = WSEntryHelper.GetRetConsultFake(processor, connection);
                    }

                    else
                    {
                        // While the connection is in alert, each attempt increments
                        // CountReprocessConsultInAlert. At the 10th attempt the process is
                        // finalized with an error, using cStat 999 if no earlier consult result
                        // exists. Before that, it just goes back to the end of the queue.
                        if (NFeEntryConsultAlertManager.Instance.HaveConsultInAlert(connection, processor.TorrelioJob.CertName))
                        {
                            log.Debug($"A conexão de saída está indisponível, o processo voltará ao final da fila");
                            processor.CountReprocessConsultInAlert++;
                            if (processor.CountReprocessConsultInAlert >= 10)
                            {
                                if (retConsult == null)
                                {
                                    retConsult = new RetConsult();
                                    retConsult.cStat = 999;
                                }
                                log.DebugFormat("Processo {0} atingiu o limite de 10 tentativa para saída indisponível", processor.ProcessID);
                                FinalizeProcessWithError(sameTransactionMethods, retConsult.xMotivo, retConsult.cStat);
                                processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                            }
                            else _entryJob.ProcessManager.Enqueue(this);

                            // Nothing is added to the DAO list on the re-enqueue path, so the
                            // process record stays as it is.
                            return;
                        }

                        log.Debug("Consultando na SEFAZ o documento " + processor.DocumentKey + ".");

                        if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                            MessagesManager.AddLogMessage(processor, Messages.DocumentTryWebSearch, StatusMessages.Informativo, sameTransactionMethods);

                        retConsult = null;
                        retConsult = WSEntryHelper.GetRetConsultWithSVRSFallback(processor, log, connection);

                        // A null result means the document is not ready yet. The process is
                        // re-enqueued, and no counter limits how many times.
                        if (retConsult == null)
                        {
                            log.DebugFormat("O documento {0} ainda não foi processado pelo DocSearch e seu processo voltará ao final da fila.", processor.DocumentKey);
                            _entryJob.ProcessManager.Enqueue(this);
                            return;
                        }

                        // A cStat in the alert list marks this connection as in alert and
                        // re-enqueues the process. Any other cStat clears the alert for this
                        // connection, as the line after this block does.
                        if (retConsult.cStat.IsIn(NFeEntryConsultAlertManager.Instance.CStatsToAlert.ToArray()))
                        {
                            log.Debug($"A conexão de saída está indisponível, o processo voltará ao final da fila");
                            processor.RetConsultXml = String.Empty;
                            NFeEntryConsultAlertManager.Instance.AddConsultToAlert(processor, connection);
                            _entryJob.ProcessManager.Enqueue(this);
                            return;
                        }
                        NFeEntryConsultAlertManager.Instance.RemoveConsultToAlert(processor, connection);
                    }
                }
                catch (ConnectionNotFoundException)
                {
                    // With no matching connection, the process is finalized at once with cStat
                    // 999.
                    retConsult = null;
                    retConsult = new RetConsult();
                    retConsult.cStat = 999;
                    FinalizeProcessWithError(sameTransactionMethods, retConsult.xMotivo, retConsult.cStat);
                    processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                    return;
                }
                catch (SEFAZConsultException se)
                {
                    // Unlike the other two handlers, this one does not finalize or return.
                    // Execution continues into the code below with a result whose cStat is 999.
                    log.DebugFormat("Webservice indisponível. Motivo: {0} ", se.Message);
                    retConsult = null;
                    retConsult = new RetConsult();
                    retConsult.cStat = 999;
                }
                catch (Exception ex)
                {
                    // Any other failure is finalized at once as an error with cStat 999.
                    log.DebugFormat("Erro no processamento. Motivo: {0} ", ex.Message);
                    retConsult = null;
                    retConsult = new RetConsult();
                    retConsult.cStat = 999;
                    FinalizeProcessWithError(sameTransactionMethods, retConsult.xMotivo, retConsult.cStat);
                    processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                    return;
                }

                legacyGetRetConsult = false;
                hasCancelEvent = false;
                hasEPECEvent = false;
                // The stored process is reloaded so the protocol merge and cStat lookups work on
                // the saved proc XML.
                process = processor.ProcessService.GetProcessWithoutLogDocument(processor.ProcessID);
                procXmlDocument = XDocument.Parse(process.Document);

                // For authorized, cancelled and forbidden results, the protNFe content of the
                // stored proc is replaced with the consult's infProt. It is saved right away
                // through SetProcessData, not through the batched list.
                if (retConsult.cStat.IsIn((int)cStats.Authorized, (int)cStats.AuthorizedOutOfDate, (int)cStats.Canceled,
                            (int)cStats.CanceletOutOfDate, (int)cStats.Forbidden, (int)cStats.ForbiddenDestIrregularity,
                            (int)cStats.ForbiddenEmitIrregularity, (int)cStats.ForbiddenDestUfDisabled))
                {
                    //Insere o protocolo da nota na consulta na proc.
                    string retXmlRemPrefixo = uUtil.RemoveNamespaceFromXml(HelperXml.RemovePrefixesFromXml(retConsult.RetXml));
                    // Prefixes and namespaces are stripped so FindElement can match infProt by
                    // local name.
                    var infProtNode = XDocument.Parse(retXmlRemPrefixo).FindElement("infProt");
                    if (infProtNode != null)
                    {
                        // The copied node takes the proc root's default namespace, so it matches
                        // the rest of the document.
                        infProtNode.SetDefaultXmlNamespace(procXmlDocument.Root.GetDefaultNamespace());
                        procXmlDocument.FindElement("protNFe").ReplaceNodes(infProtNode);
                        process.Document = procXmlDocument.Document.ToString(SaveOptions.DisableFormatting);
                        processor.ProcessService.SetProcessData(process);
                    }
                }

                // Event detection is done by plain text search of the consult XML. Event type
                // 110111 marks cancellation. 110140 counts as EPEC only when TpEmis is "4".
                if (retConsult.RetXml.Contains("<procEventoNFe"))
                {
                    log.DebugFormat($"Documento {processor.DocumentKey} possui eventos");

                    //Indica se o documento possui eventos. Utilizado para gerar o processo de busca de eventos nos serviços de ERP
                    legacyGetRetConsult = true;

                    hasCancelEvent = retConsult.RetXml.Contains("<tpEvento>110111</tpEvento>");
                    hasEPECEvent = retConsult.RetXml.Contains("<tpEvento>110140</tpEvento>") && processor.TpEmis == "4";
                }

                // When IgnoreCstat217 is set and the consult returns 217 or 526, the logged error
                // is followed by replacing the cStat with the one stored in the proc document. For
                // example, a consult of 217 over a proc holding cStat 100 continues down the
                // authorized branch. xMotivo is rebuilt from that new code.
                if (_entryJob.XMLConfig.IgnoreCstat217 && retConsult.cStat.IsIn(217, 526))
                {
                    MessagesManager.AddLogMessage(this, MessageFactoryType.NFe, StatusMessages.Erro, retConsult.cStat, sameTransactionMethods);

                    var cStat = Extension.FindElement(XDocument.Parse(process.Document), "cStat");

                    retConsult.cStat = Convert.ToInt32(cStat.ValueOrDefault());

                    retConsult.xMotivo = MessageFactory.NFe.GetMessage(retConsult.cStat);
                }

                if (retConsult.cStat == (int)cStats.Authorized || retConsult.cStat == (int)cStats.AuthorizedOutOfDate)
                {

                    // The stored connection is corrected to the one actually used for the consult.
                    // This is a direct write, outside the batch.
                    if (process.ConnectionID != connection.id) ProcessService.UpdateProcessConnection(processor.LogDocID, connection.id);

                    log.DebugFormat("Documento {0} está com o status de {1}", processor.DocumentKey, retConsult.cStat.Equals(100) ? "autorizado" : "autorizado fora do prazo");

                    CreateAuditorNFeProcess(sameTransactionMethods, process.Document);

                    // A missing digVal on either side only adds an informational message. The
                    // comparison below is then skipped.
                    if (string.IsNullOrEmpty(processor.digValDoc))
                    {
                        log.DebugFormat($"Documento {processor.DocumentKey} não possui valor de digVal no proc");

                        MessagesManager.AddLogMessage(processor, Messages.DocumentDigestValueIsNotFound, StatusMessages.Informativo, sameTransactionMethods);
                    }

                    if (string.IsNullOrEmpty(retConsult.digVal))
                    {
                        log.Debug("XML de retorno da consulta não possui valor de digVal");

                        MessagesManager.AddLogMessage(processor, Messages.ConsultDigestValueIsNotFound, StatusMessages.Informativo, sameTransactionMethods);
                    }

                    // When both digests exist and differ, the document is failed. A reject
                    // integration process, or a Rejected statistic without error integration, is
                    // added. The status is set to Error, the batch runs, and the method returns
                    // before the events search and analytics steps.
                    if (!_entryJob.XMLConfig.IgnoreDigestValueValidation)
                    {
                        if (!String.IsNullOrEmpty(processor.digValDoc) && !String.IsNullOrEmpty(retConsult.digVal))
                        {
                            log.Debug("Aplicando regra de verificação de digVal");

                            if (processor.digValDoc != retConsult.digVal)
                            {
                                log.DebugFormat("digVal documento {0} diverge do digVal da consulta {1}", processor.digValDoc, retConsult.digVal);

                                MessagesManager.AddLogMessageAndStatus(this, LogDocumentStatusEnum.EntryFailed, Messages.DivergenceInTheDocumentDigestValue, StatusMessages.Erro, sameTransactionMethods);

                                if (_entryJob.UseErrorIntegration)
                                {
                                    var xmlReject = HelperXml.GetEntryDocumentRejectionXml(processor.InputFileName, processor.DocumentKey, JalvaTec.eForms.Services.Util.RejectMessages.DivergenceInDigVal);
                                    CreateIntegrationRejectProcess(xmlReject, sameTransactionMethods);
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

                    // Runs directly, outside the batch, and before the batch for this attempt has
                    // run.
                    UpdateEmissionDate();

                    FinalizeProcess((cStats)retConsult.cStat, hasCancelEvent, hasEPECEvent, sameTransactionMethods);

                    hasAuth = true;
                }

                else if (retConsult.cStat == (int)cStats.Canceled || retConsult.cStat == (int)cStats.CanceletOutOfDate)
                {
                    FinalizeProcess((cStats)retConsult.cStat, hasCancelEvent, hasEPECEvent, sameTransactionMethods);
                }

                else if (_entryJob.XMLConfig.ProcessForbiddenDocuments && retConsult.cStat.IsIn((int)cStats.Forbidden,
                    (int)cStats.ForbiddenDestIrregularity, (int)cStats.ForbiddenEmitIrregularity, (int)cStats.ForbiddenDestUfDisabled))
                {
                    FinalizeForbiddenProcess(sameTransactionMethods);
                }

                else
                {
                    // Every other cStat, including 999 and the unhandled forbidden case, ends
                    // here.
                    FinalizeProcessWithError(sameTransactionMethods, retConsult.xMotivo, retConsult.cStat);
                }

                // Every branch that reaches this point writes its collected DAO calls here in one
                // call.
                processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

                // The events search process is created only after the batch has run, using the
                // connection recorded on the consult result.
                if (legacyGetRetConsult)
                {
                    log.DebugFormat("Criando processo de busca de eventos para o procNFe do documento {0} processo {1}", processor.DocumentKey, processor.ProcessID);

                    EventsHelper.CreateSearchEventsProcess(_entryJob, processor.LogDocID, retConsult.connectionId);
                }


                // Analytics failures are only logged. The process status has already been stored
                // by the batch above.
                try
                {
                    var job = (JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryNFeJobVO)processor.TorrelioJob;
                    if (job.XMLConfig.TORRELIOSpaceDataAnalysis || job.XMLConfig.TORRELIOSpaceFinancialReconciliation)
                    {
                        OriginEnum origin;
                        // The origin is Email when the input file name contains "_email" or the
                        // job has no input connection. Otherwise it is Others.
                        if (processor.InputFileName?.Contains("_email") == true || job.InputConnection == null)
                            origin = OriginEnum.Email;
                        else
                            origin = OriginEnum.Others;

                        NFeReceptionContext context =
                            new NFeReceptionContext()
                            {
                                Job = job,
                                DocumentKey = processor.DocKeyWithoutPrefix,
                                ProcNFe = process.Document,
                                EntryDate = DateTime.Now,
                                DocumentType = DocumentTypeEnum.Documento,
                                Origin = origin
                            };

                        // The non-short-circuit "&" evaluates both booleans and gives the same
                        // result as "&&". Data analysis runs only for authorized documents, while
                        // reconciliation below runs for any outcome that gets this far.
                        if (job.XMLConfig.TORRELIOSpaceDataAnalysis & hasAuth)
                        {
                            log.DebugFormat($"Iniciando processo de Análise de dados para o documento {context.DocumentKey}");

                            PowerBIManager.InsertNFeReception(context);

                            PowerBIManager.UpdateProcNFeReception(processor.DocKeyWithoutPrefix, process.Document);
                        }

                        if (job.XMLConfig.TORRELIOSpaceFinancialReconciliation)
                        {
                            log.DebugFormat($"Iniciando processo de Conciliação Fiscal-Financeira para o documento {context.DocumentKey}");
                            TaxFinancialReconciliationManager.InsertNFeReceptionCFF(context);
                        }
                    }
                }
                catch (Exception ex)
                {
                    log.DebugFormat("Erro ao tentar inserir informações do Power BI. Detalhes: {0}", ex);
                }
            }
        }

        /// <summary>
        /// Compresses Document and ExtraDoc with the job's encoding. Each field becomes null when
        /// it is empty.
        /// </summary>
        private void CompressXmls(NewProcessVO process)
        {
            var encoding = EncodingManager.GetEncodingToCompress(process.JobID);
            process.Document = string.IsNullOrEmpty(process.Document) ? null : Compression.Compress(process.Document, encoding);
            process.ExtraDoc = string.IsNullOrEmpty(process.ExtraDoc) ? null : Compression.Compress(process.ExtraDoc, encoding);
        }

        /// <summary>
        /// Reads dhEmi from the stored process and saves it as the emission date. The update is
        /// skipped when the process, its document or a dhEmi text is missing. A parse failure is
        /// logged and not rethrown.
        /// </summary>
        private void UpdateEmissionDate()
        {
            var proc = ProcessService.GetProcess(_processorVO.ProcessID);
            if (proc != null && !string.IsNullOrWhiteSpace(proc.Document) && proc.Document.IndexOf("dhEmi") > -1)
            {
                try
                {
                    log.DebugFormat("Atualizando a data de emissão do documento {0} processo {1}", processor.DocumentKey, processor.ProcessID);

                    var docXML = XDocument.Parse(uUtil.RemoveNamespaceFromXml(proc.Document));
                    DateTime emission = DateTime.Parse(Extension.FindElement(docXML, "dhEmi").ValueOrDefault());
                    processor.LogDocumentService.SetEmissionDate(processor.LogDocID, emission);
                }
                catch (Exception)
                {
                    log.ErrorFormat("Não foi possível atualizar a data de emissão do documento {0} processo {1}", processor.DocumentKey, processor.ProcessID);
                }
            }
        }

        /// <summary>
        /// Adds an EntrySendAuditorNFeProcNFe process when the auditor is enabled. With
        /// UseDocTransferAuditorNFe on, documents whose emitter and recipient share a root CNPJ are
        /// skipped as transfers. It reads the document passed in, not the one reloaded from
        /// storage.
        /// </summary>
        private void CreateAuditorNFeProcess(List<DAOMethodInvocationItem> sameTransactionMethods, string document)
        {
            var processorVoSp = (TorrelioEntryNFeJobVO)processor.TorrelioJob;

            if (processorVoSp.XMLConfig.UseAuditorNFe)
            {
                if (processorVoSp.XMLConfig.UseDocTransferAuditorNFe)
                {
                    var CnpjEmit = (Extension.FindElement(XDocument.Parse(document), "emit")).FindChild("CNPJ").ValueOrDefault();
                    var cnpjDest = (Extension.FindElement(XDocument.Parse(document), "dest")).FindChild("CNPJ").ValueOrDefault();

                    if (uUtil.GetRootCnpj(CnpjEmit) == uUtil.GetRootCnpj(cnpjDest))
                    {
                        log.DebugFormat("Não foi criado processo para o Auditor NF-e, pois o documento é do tipo transferência");
                        return;
                    }
                }

                log.DebugFormat("Criando processo de envio para o Auditor NF-e");

                var process = new NewProcessVO();
                process.JobID = processor.TorrelioJob.id;
                process.LogDocId = processor.LogDocID;
                process.ProcessDataID = processor.ProcessDataID;
                process.DocumentKey = processor.DocumentKey;
                process.Status = NewProcessStatus.NotProcessed;
                process.ProcessorType = ProcessorEnum.EntrySendAuditorNFeProcNFe;

                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, new object[] { process }));
                MessagesManager.AddLogMessage(processor, Messages.CreatedProcessForSendToAuditorNFe, StatusMessages.Informativo, sameTransactionMethods);
            }
        }

        /// <summary>
        /// Queues an EntryStatusValidation process that reuses this process's data, connection,
        /// input file and ProcessID.
        /// </summary>
        private void CreateEntryStatusValidationProcess(List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            var process = new NewProcessVO();
            process.ProcessDataID = processor.ProcessDataID;
            process.ConnectionID = processor.ConnectionID;
            process.ProcessID = processor.ProcessID;
            process.InputFileName = processor.InputFileName;
            process.JobID = _entryJob.id;
            process.LogDocId = processor.LogDocID;
            process.ProcessorType = ProcessorEnum.EntryStatusValidation;
            process.Status = NewProcessStatus.NotProcessed;

            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, new object[] { process }));
        }

        /// <summary>
        /// Queues an ERP reject integration process carrying the rejection XML, and records a
        /// Rejected statistic in the same batch.
        /// </summary>
        private void CreateIntegrationRejectProcess(string rejectXML, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            var process = new NewProcessVO();
            process.Document = rejectXML;
            process.InputFileName = processor.InputFileName;
            process.JobID = _entryJob.id;
            process.LogDocId = processor.LogDocID;
            process.ProcessorType = ProcessorEnum.EntryERPIntegrationReject;
            process.Status = NewProcessStatus.NotProcessed;

            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, new object[] { process }));

            InsertStatistics(StatisticsStatus.Rejected, sameTransactionMethods);
        }

        /// <summary>
        /// Same as the reject process, but of type IntegrationSendForbidden and with a Forbidden
        /// statistic.
        /// </summary>
        private void CreateIntegrationForbiddenProcess(string rejectXML, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            var process = new NewProcessVO();
            process.Document = rejectXML;
            process.InputFileName = processor.InputFileName;
            process.JobID = _entryJob.id;
            process.LogDocId = processor.LogDocID;
            process.ProcessorType = ProcessorEnum.IntegrationSendForbidden;
            process.Status = NewProcessStatus.NotProcessed;

            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, new object[] { process }));

            InsertStatistics(StatisticsStatus.Forbidden, sameTransactionMethods);
        }

        /// <summary>
        /// Success path for authorized and cancelled results. Outside the central environment it
        /// adds Cold/ERP processes and statistics. It then adds optional print processes, the
        /// status messages, a status validation process (for cStats.Authorized only) and Processed,
        /// in that order. The auto-reprocess check runs directly, before the batch is written.
        /// </summary>
        private void FinalizeProcess(cStats status, bool hasCancelEvent, bool hasEPECEvent, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                CreateColdAndERPProcess(status, hasCancelEvent, sameTransactionMethods);
                InsertStatistics((status == cStats.Authorized) ? StatisticsStatus.Authorized : StatisticsStatus.Cancelled, sameTransactionMethods);
            }

            if (_entryJob.XMLConfig.PrintEntryDocuments) CreateFormsProcess(sameTransactionMethods);

            InsertStatusAndMessages(status, hasEPECEvent, sameTransactionMethods);

            if (status == cStats.Authorized && _entryJob.XMLConfig.ValidateReceivedDocuments) CreateEntryStatusValidationProcess(sameTransactionMethods);

            log.DebugFormat("Finalizando processo {0} com sucesso", processor.ProcessID);

            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, new object[] { processor.ProcessID, NewProcessStatus.Processed }));

            bool hasBeenCanceled = status == cStats.Canceled || status == cStats.CanceletOutOfDate || status == cStats.EventCanceledOutOfDate;

            HelperXml.VerifyProcessForAutoReprocess(processor.ProcessID, (int)status, processor.LogDocID, hasBeenCanceled, log, processor.TorrelioJob.kind);
        }

        /// <summary>
        /// A print process is created only when a forms connection is configured, meaning its id is
        /// greater than 0.
        /// </summary>
        private void CreateFormsProcess(List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            if (((TorrelioEntryNFeJobVO)processor.TorrelioJob).XMLConfig.FormsConnectionId > 0)
            {
                var process = new NewProcessVO();
                process.JobID = _entryJob.id;
                process.LogDocId = processor.LogDocID;
                process.ProcessDataID = processor.ProcessDataID;
                process.DocumentKey = processor.DocumentKey;
                process.ConnectionID = ((TorrelioEntryNFeJobVO)processor.TorrelioJob).XMLConfig.FormsConnectionId;
                process.PrinterID = ((TorrelioEntryNFeJobVO)processor.TorrelioJob).XMLConfig.PrinterId;
                process.ProcessorType = ProcessorEnum.EntryFormsNFeSend;

                log.DebugFormat("Inserindo processo de impressão para o documento {0}", processor.DocumentKey);

                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, new object[] { process }));
            }
        }

        /// <summary>
        /// Error path. It logs the cStat's message with a dynamic complement and marks the document
        /// EntryFailed. With error integration on, it adds a reject process unless the document is
        /// a transfer and transfers are excluded. In that excluded case it adds neither a process
        /// nor a statistic. Without error integration it records a Rejected statistic. It finishes
        /// with status Error and the auto-reprocess check.
        /// </summary>
        private void FinalizeProcessWithError(List<DAOMethodInvocationItem> sameTransactionMethods, string xMotivo, int cStat)
        {
            var messageComplement = HelperXml.GetDynamicMessage(new NFeSendFactory(), cStat, xMotivo);

            MessagesManager.AddLogMessageAndStatus(this, LogDocumentStatusEnum.EntryFailed, MessageFactoryType.NFe, StatusMessages.Erro,
                retConsult.cStat, sameTransactionMethods, messageComplement);

            if (_entryJob.UseErrorIntegration)
            {
                bool dontIntegrateTransferDocuments = false;
                if (_entryJob.XMLConfig.DontIntegrateTransferDocuments) dontIntegrateTransferDocuments = VerifyTransferDocument();

                if (!dontIntegrateTransferDocuments)
                {
                    var XML = HelperXml.GetEntryDocumentRejectionXml(processor.InputFileName, processor.DocumentKey, retConsult.cStat, MessageFactory.NFe.GetMessage(retConsult.cStat));
                    CreateIntegrationRejectProcess(XML, sameTransactionMethods);
                }

                if (dontIntegrateTransferDocuments)
                {
                    MessagesManager.AddLogMessageAndStatus(processor.ProcessID, processor.LogDocID,
                        LogDocumentStatusEnum.TransferDocumentDontIntegrate, Messages.TransferDocumentCantBeIntegrated, StatusMessages.Informativo, sameTransactionMethods);

                    log.DebugFormat($"Documento de transferência, não será criado processo de integração de rejeição para o documento {processor.DocumentKey}");
                }
            }
            else
            {
                InsertStatistics(StatisticsStatus.Rejected, sameTransactionMethods);
            }

            log.DebugFormat("Finalizando processo {0} com erro", processor.ProcessID);
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, new object[] { processor.ProcessID, NewProcessStatus.Error }));

            bool hasBeenCanceled = cStat == (int)cStats.Canceled || cStat == (int)cStats.CanceletOutOfDate || cStat == (int)cStats.EventCanceledOutOfDate;

            HelperXml.VerifyProcessForAutoReprocess(processor.ProcessID, cStat, processor.LogDocID, hasBeenCanceled, log, processor.TorrelioJob.kind);
        }

        /// <summary>
        /// Forbidden path. The forbidden integration process does not depend on
        /// UseErrorIntegration, only on the transfer check. Unlike the error path, no
        /// auto-reprocess check is made.
        /// </summary>
        private void FinalizeForbiddenProcess(List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            bool dontIntegrateTransferDocuments = false;

            if (_entryJob.XMLConfig.PrintEntryDocuments) CreateFormsProcess(sameTransactionMethods);

            MessagesManager.AddLogMessageAndStatus(this, LogDocumentStatusEnum.Forbidden, MessageFactoryType.NFe, StatusMessages.Erro, retConsult.cStat, sameTransactionMethods);

            if (_entryJob.XMLConfig.DontIntegrateTransferDocuments) dontIntegrateTransferDocuments = VerifyTransferDocument();

            if (!dontIntegrateTransferDocuments)
            {
                var XML = HelperXml.GetEntryDocumentRejectionXml(processor.InputFileName, processor.DocumentKey, retConsult.cStat, MessageFactory.NFe.GetMessage(retConsult.cStat));
                CreateIntegrationForbiddenProcess(XML, sameTransactionMethods);
            }

            if (dontIntegrateTransferDocuments)
            {
                MessagesManager.AddLogMessageAndStatus(processor.ProcessID, processor.LogDocID,
                    LogDocumentStatusEnum.TransferDocumentDontIntegrate, Messages.TransferDocumentCantBeIntegrated, StatusMessages.Informativo, sameTransactionMethods);

                log.DebugFormat($"Documento de transferência, não será criado processo de integração para o documento {processor.DocumentKey}");
            }

            log.DebugFormat("Finalizando processo {0} com erro", processor.ProcessID);
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, new object[] { processor.ProcessID, NewProcessStatus.Error }));
        }

        /// <summary>
        /// For authorized results, an EPEC status goes in at once through InsertLogStatus, outside
        /// the batch. The document waits for confirmation unless both SendImmediatelyToCold and
        /// SendImmediatelyToERP are on. Cancelled results get EntryAuthorized and then
        /// EntryCancelled, plus EntryCancelledOutOfDate when it applies.
        /// </summary>
        private void InsertStatusAndMessages(cStats status, bool hasEPECEvent, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            if (status == cStats.Authorized || status == cStats.AuthorizedOutOfDate)
            {
                if (hasEPECEvent) MessagesManager.InsertLogStatus(0, processor.LogDocID, LogDocumentStatusEnum.NFeEPEC);

                MessagesManager.AddLogMessage(processor, Messages.DocumentWasAuthorized, StatusMessages.Informativo, sameTransactionMethods);

                if (!_entryJob.XMLConfig.SendImmediatelyToCold || !_entryJob.XMLConfig.SendImmediatelyToERP)
                {
                    MessagesManager.AddLogMessageAndStatus(processor.ProcessID, processor.LogDocID,
                        LogDocumentStatusEnum.EntryWaitingConfirmation, Messages.AuthorizedDocumentIsWaitingForConfirmation, StatusMessages.Informativo, sameTransactionMethods);
                }
                else
                {
                    //Coloca o status indicando que foi autorizado e está pronto para a integração.
                    MessagesManager.AddLogStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized, sameTransactionMethods);

                    //Caso autorizado fora de prazo, insere o status correspondente
                    if (status == cStats.AuthorizedOutOfDate) MessagesManager.AddLogStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryAuthorizedOutOfDate, sameTransactionMethods);
                }
            }

            else
            {
                MessagesManager.AddLogStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryAuthorized, sameTransactionMethods);

                MessagesManager.AddLogMessageAndStatus(processor.ProcessID, processor.LogDocID,
                    LogDocumentStatusEnum.EntryCancelled, Messages.DocumentoCancelado, StatusMessages.Informativo, sameTransactionMethods);

                if (status == cStats.CanceletOutOfDate) MessagesManager.AddLogStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryCancelledOutOfDate, sameTransactionMethods);
            }
        }

        /// <summary>
        /// Skipped in the central environment. When processor.eXml is empty it is loaded from the
        /// stored process and kept on the processor, so later calls reuse it.
        /// </summary>
        private void InsertStatistics(StatisticsStatus statisticsStatus, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient) return;

            if (String.IsNullOrEmpty(processor.eXml)) processor.eXml = processor.ProcessService.GetProcess(processor.ProcessID).Document;

            var statisticsItem = new StatisticsItemVO(
                                           processor.eXml,
                                           processor.DocumentKey,
                                           statisticsStatus,
                                           true,
                                           StatisticsDocumentType.Entrada,
                                           _entryJob,
                                           Int32.Parse(processor.tpAmb));

            log.DebugFormat("Inserindo estatísticas para o documento {0}", processor.DocumentKey);
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateStatisticsItem, new object[] { statisticsItem }));
        }

        /// <summary>
        /// A Cold process is added only for authorized results, or for cancelled ones with a
        /// received cancel event, and only when a Cold connection id above 0 exists. Queued Cold
        /// processes start NotProcessed or Waiting depending on SendImmediatelyToCold. An ERP proc
        /// process is cloned from the same base with ConnectionID -1, unless it is an excluded
        /// transfer.
        /// </summary>
        private void CreateColdAndERPProcess(cStats status, bool hasCancelEvent, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            var process = new NewProcessVO();
            process.JobID = _entryJob.id;
            process.LogDocId = processor.LogDocID;
            process.ProcessDataID = processor.ProcessDataID;
            process.DocumentKey = processor.DocumentKey;
            process.ConnectionID = ((TorrelioEntryNFeJobVO)processor.TorrelioJob).XMLConfig.NFeColdConnectionID;

            var dontInsertInCold = false;

            //Se o processo não for de autorizado, nem de cancelado com cancelamento recebido, não entra na regra.
            //Mesmo que desabilitado pelas constantes
            if ((status.IsEqualsAny(cStats.Authorized, cStats.AuthorizedOutOfDate) ||
                (status.IsEqualsAny(cStats.Canceled, cStats.CanceletOutOfDate) && hasCancelEvent)) && process.ConnectionID > 0)
            {
                //Verifica se o documento de transferência tem que ser inserido no COLD
                if (_entryJob.XMLConfig.DontInsertColdTransferDocuments) dontInsertInCold = VerifyTransferDocument();

                //Se esta configurado para o documento de transferência ser inserido no Cold e a nota não for uma transferência, insere
                if (!dontInsertInCold)
                {
                    process.ProcessorType = ProcessorEnum.EntryColdNFeCteAuthSend;
                    process.Status = _entryJob.XMLConfig.SendImmediatelyToCold ? NewProcessStatus.NotProcessed : NewProcessStatus.Waiting;

                    log.DebugFormat("Inserindo processo de envio para o Cold para o documento {0}", processor.DocumentKey);

                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, new object[] { process }));

                    //Consulta os processos em espera para o Cold e seta o status para não processado.
                    var processesWaitingIds = processor.ProcessService.GetProcessIdList(process.LogDocId, NewProcessStatus.Waiting, ProcessorEnum.EntryColdSendEvent);
                    // Cold event processes already waiting for this document are released to
                    // NotProcessed in the same batch.
                    foreach (var processID in processesWaitingIds)
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, new object[] { processID, NewProcessStatus.NotProcessed }));
                }

                //Se não esta configurado para o documento de transferência ser inserido no Cold e a nota for de transferência
                if (dontInsertInCold)
                {
                    // SetAllowDelete is written at once, outside the batch, for transfers kept out
                    // of Cold.
                    processor.LogDocumentService.SetAllowDelete(processor.LogDocID, true);
                    MessagesManager.AddLogMessageAndStatus(processor.ProcessID, processor.LogDocID,
                        LogDocumentStatusEnum.TransferDocumentDontInsertInCold, Messages.TransferDocumentCantBeInsertedInCold, StatusMessages.Informativo, sameTransactionMethods);

                    log.DebugFormat($"Documento de transferência, não será criado processo para o Cold para o documento {processor.DocumentKey}");
                }
            }

            var dontIntegrateInERP = false;

            //Verifica se o documento de transferência tem que ser inserido no ERP
            if (_entryJob.XMLConfig.DontIntegrateTransferDocuments) dontIntegrateInERP = VerifyTransferDocument();

            //Se esta configurado para o documento de transferência ser inserido no ERP e a nota não for uma transferência, insere
            if (!dontIntegrateInERP)
            {
                var processProc = (NewProcessVO)process.Clone();
                processProc.ProcessorType = ProcessorEnum.EntryERPIntegrationProc;
                processProc.ConnectionID = -1;
                processProc.Status = _entryJob.XMLConfig.SendImmediatelyToERP ? NewProcessStatus.NotProcessed : NewProcessStatus.Waiting;

                log.DebugFormat("Inserindo processo de integração Proc para o documento {0}", processor.DocumentKey);

                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, new object[] { processProc }));
            }

            //Se não esta configurado para o documento de transferência ser inserido no ERP e a nota for de transferência
            if (dontIntegrateInERP)
            {
                MessagesManager.AddLogMessageAndStatus(processor.ProcessID, processor.LogDocID,
                    LogDocumentStatusEnum.TransferDocumentDontIntegrate, Messages.TransferDocumentCantBeIntegrated, StatusMessages.Informativo, sameTransactionMethods);

                log.DebugFormat("Documento de transferência, não será criado processo de integração Proc para o documento " + processor.DocumentKey);
            }

            // A cancellation with no cancel event in the consult gets a cancellation XML built
            // from the protocol number and receipt time. It is queued as a SetProcess on the base
            // process object.
            if ((status == cStats.Canceled || status == cStats.CanceletOutOfDate) && !hasCancelEvent)
            {
                process.AutXml = HelperXml.GetEntryDocumentCancelCutXml(process.DocumentKey, retConsult.nProt, retConsult.dhRecbto);
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcess, new object[] { process }));
            }
        }

        /// <summary>
        /// Reloads and parses the stored proc on each call. It returns true when emitter and
        /// recipient CNPJs share the same root. Callers may invoke it several times for one
        /// document.
        /// </summary>
        private bool VerifyTransferDocument()
        {
            var process = processor.ProcessService.GetProcessWithoutLogDocument(processor.ProcessID);
            var procXmlDocument = XDocument.Parse(process.Document);

            string CnpjEmit = (Extension.FindElement(procXmlDocument, "emit")).FindChild("CNPJ").ValueOrDefault();
            string cnpjDest = (Extension.FindElement(procXmlDocument, "dest")).FindChild("CNPJ").ValueOrDefault();

            if (uUtil.GetRootCnpj(CnpjEmit) == uUtil.GetRootCnpj(cnpjDest)) return true;

            return false;
        }

        /// <summary>
        /// Acts only on EntryException, the type Process throws for unexpected errors. It sets the
        /// process to Error directly, and a failure there is only logged.
        /// </summary>
        public void Recovery(Exception ex)
        {

            if (ex is EntryException)
            {
                EntryProcessorVO recoveryProcessor = (EntryProcessorVO)_processorVO;
                try
                {
                    processor.ProcessService.SetProcessStatus(processor.ProcessID, NewProcessStatus.Error);
                }
                catch (Exception e)
                {
                    log4net.ILog exLog = LogFactory.Instance.GetLogger(LogFactory.EntryRecepcaoProc);
                    string message = String.Format("Erro no processo de recuperação do processo: {0} - documento: {1}", recoveryProcessor.ProcessID, recoveryProcessor.InputFileName);
                    exLog.Error(message, e);
                }
            }
        }

        public string Name
        {
            get { return "EntryProcNFeReceive"; }
        }

    }
}
