/*
 * Takes a queued CT-e cancellation (procCancCTe) entry process, waits until its retry interval has
 * passed, gets a consult result from SEFAZ through WSEntryHelper (or a fake one when validation is
 * turned off), and uses the returned cStat to finish with success, retry later or finish with
 * error. Database writes for one run are gathered as DAOMethodInvocationItem entries in a list and
 * run together by InvokeDAOMethods at the end of ReceiveCTeCancProc, so the finalize helpers only
 * append to it. Process has to run first because it sets the processor and _entryJob fields that
 * the other methods read. The retry state (LastExecution, HasToleratedReturn,
 * CountReprocessTolerated) is kept on the EntryProcessorVO, which travels with this instance each
 * time it is put back on the queue.
 */
namespace JalvaTec.Services.Business.Processor.Impl
{
    using log4net;
    using JalvaTec.eForms.Core;
    using JalvaTec.eForms.Services.Business.EntryDocuments;
    using JalvaTec.eForms.Services.Business.EntryDocuments.EntryConsultAlert;
    using JalvaTec.eForms.Services.Business.TorrelioJob;
    using JalvaTec.eForms.Services.Business.Processor.Core;
    using JalvaTec.eForms.Services.Business.Statistics;
    using JalvaTec.eForms.Services.Util;
    using JalvaTec.eForms.VO;
    using JalvaTec.Services.Business.OutputConnection;
    using JalvaTec.Services.Business.Process;
    using JalvaTec.Services.Business.Processor.Core;
    using JalvaTec.Services.Util;
    using JalvaTec.Util;
    using JalvaTec.Util.Log;
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Xml.Linq;

    public class EntryProcCancCTeReceiveProcessor : AbstractProcessor, IProcessor
    {
        /// <summary>
        /// The base _processorVO cast to EntryProcessorVO. Process assigns it, so it is null before
        /// the first Process call, and Recovery reads it as well.
        /// </summary>
        private EntryProcessorVO processor;
        /// <summary>
        /// Objeto de torrelioJobVO
        /// </summary>
        private TorrelioEntryCTeJobVO _entryJob;
        /// <summary>
        /// Result of the latest consult in ReceiveCTeCancProc. FinalizeProcessWithError reads its
        /// cStat from this field for the log message, the rejection XML and the status message.
        /// </summary>
        RetConsult retConsult = null;
        private ILog log = LogFactory.Instance.GetLogger(LogFactory.EntryRecepcaoProcCanc);

        #region Constructor
        public EntryProcCancCTeReceiveProcessor(ProcessorVO processorVO)
            : base(processorVO)
        { }
        #endregion Constructor

        #region Methods

        /// <summary>
        /// Job responsavel por receber os arquivos XML e valida-lo na SEFAZ
        /// </summary>
        public void Process()
        {
            processor = (EntryProcessorVO)_processorVO;
            _entryJob = (TorrelioEntryCTeJobVO)processor.TorrelioJob;
            try
            {
                if (AllowProcess())
                {
                    // LastExecution is stamped before the consult, so the next interval is
                    // measured from the start of this attempt, even if the attempt ends by
                    // re-enqueueing.
                    processor.LastExecution = DateTime.Now;
                    ReceiveCTeCancProc();
                }
                else
                {
                    // When the interval has not passed yet, the processor waits 10 ms and goes
                    // back to the end of the queue. It keeps cycling like this until AllowProcess
                    // returns true.
                    Thread.Sleep(10);
                    _entryJob.ProcessManager.Enqueue(this);
                }
            }
            catch (DataBaseException ex)
            {
                // A database failure is stored on ProcessorData and the process goes to the top of
                // the queue, so it is retried before other work and is not turned into an
                // EntryException.
                this.ProcessorData.DBException = ex;
                _entryJob.ProcessManager.EnqueueOnTop(this);
                return;
            }
            catch (Exception ex)
            {
                // Any other failure is wrapped in EntryException. This is the only exception type
                // for which Recovery marks the process as Error.
                string errorMessage = string.Format("Erro executando processo de recepção procCancCTe, ProcessID {0}", processor.ProcessID);
                throw new JalvaTec.eForms.Services.Business.Processor.Core.EntryException(errorMessage, ex);
            }
        }

        /// <summary>
        /// Verifica se passou um minuto da execução e permite ser processado
        /// </summary>
        /// <returns></returns>
        private bool AllowProcess()
        {
            // Minutes since the last attempt. Example: with HasToleratedReturn set, a gap of 30
            // minutes returns false and a gap of 61 minutes returns true. Without the flag, any
            // gap of 1 minute or more is enough.
            TimeSpan span = DateTime.Now.Subtract(processor.LastExecution);
            if (processor.HasToleratedReturn)
            {
                if (span.TotalMinutes >= 60)
                    return true;
            }
            else
            {
                if (span.TotalMinutes >= 1)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Recebe o XML e o valida na SEFAZ
        /// </summary>
        private void ReceiveCTeCancProc()
        {
            log.DebugFormat("Iniciando a validação na SEFAZ para o procCancCTe do documento {0} processo {1}", processor.DocumentKey, processor.ProcessID);

            // Organiza a lista de métodos que invocam o DAO
            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();

            // The first two characters of the access key, once the prefix is removed, are the
            // state code (cUF), which is used to choose the CT-e connection.
            string uf = processor.DocumentKey.RemoveDocumentKeyPrefix().Substring(0, 2);

            CteConnectionVO conexao;

            conexao = WSEntryHelper.GetCTeConnection(processor, uf, true, processor.DocumentKey, log);


            // Verifica se não existe a necessidade da consulta pois os CStats no BC já respondem direto.
            if (_entryJob.XMLConfig.DontValidateDocumentOnSefaz)
            {
                log.DebugFormat("O documento {0} não será validado na SEFAZ.", processor.DocumentKey);
                // With validation turned off, no web service call is made. The fake result then
                // goes through the same cStat handling below.
                retConsult = WSEntryHelper.GetRetConsultFake(processor, conexao);
            }
            else
            {
                try
                {
                    //Validação do DocSearch

                    if (CTeEntryConsultAlertManager.Instance.HaveConsultInAlert(conexao, _entryJob.CertName))
                    {
                        // While this connection and certificate are in alert, the process is put
                        // back on the queue without a consult and nothing is written.
                        log.DebugFormat("A conexão de saída está offline, o processo será reenfileirado aguardando sucesso na comunicação.");
                        _entryJob.ProcessManager.Enqueue(this);
                        return;
                    }

                    retConsult = WSEntryHelper.GetRetConsultCTe(processor, log, true, conexao);

                }
                catch (ConnectionNotFoundException)
                {
                    // With no connection found, the process is finalized with error using cStat
                    // 999, and the DAO items are run at once because the method returns right
                    // after.
                    retConsult = new RetConsult();
                    retConsult.cStat = 999;
                    FinalizeProcessWithError(sameTransactionMethods, retConsult.xMotivo, retConsult.cStat);
                    processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                    return;
                }
                catch (SEFAZConsultException ex)
                {
                    log.DebugFormat("Webservice indisponível. Motivo: {0} ", ex.Message);
                    // An unavailable web service becomes cStat 999, which then goes through
                    // VerifyAndInsertSEFAZConsultAlert like any other result.
                    retConsult = new RetConsult();
                    retConsult.cStat = 999;
                }
                // A null result means DocSearch has not handled the document yet. The process goes
                // to the end of the queue without any database writes.
                if (retConsult == null)
                {
                    log.DebugFormat("O documento {0} ainda não foi processado pelo DocSearch e seu processo voltará ao final da fila.", processor.DocumentKey);
                    _entryJob.ProcessManager.Enqueue(this);
                    return;
                }

                // If the cStat is one of the alert codes, the connection is put in alert and the
                // process is re-enqueued there, so nothing more is done in this run.
                if (VerifyAndInsertSEFAZConsultAlert(retConsult, conexao))
                    return;
            }

            // For 217 or 731 with IgnoreCstat217 set, the original cStat is logged first. It is
            // then replaced by the cStat found in the reloaded process document, and xMotivo is
            // rebuilt from the CT-e message factory.
            if (_entryJob.XMLConfig.IgnoreCstat217 && (retConsult.cStat == 217 || retConsult.cStat == 731))
            {
                //pega o processo novamente do serviço pois a parte de chamada do DocSearch pode ter levado muito tempo, e existe a possibilidade do campo document ter sido alterado pelo DocSearch
                NewProcessVO process = processor.ProcessService.GetProcessWithoutLogDocument(processor.ProcessID);
                MessagesManager.AddLogMessage(this, JalvaTec.eFormsMessages.MessageFactoryType.DocSearch, JalvaTec.eFormsMessages.StatusMessages.Erro, retConsult.cStat, sameTransactionMethods, null);
                string newCStat = XDocument.Parse(process.Document).FindElement("cStat").ValueOrDefault();
                retConsult.cStat = Convert.ToInt32(newCStat);
                retConsult.xMotivo = JalvaTec.Services.Util.MessageFactory.CTe.GetMessage(retConsult.cStat);
            }

            // Chama a procedure / metodo DAO passando o protNFe e o ID do processo.
            if (retConsult.cStat == JalvaTec.eForms.Services.Util.cStats.Canceled.GetHashCode())
            {
                // Success only when the cStat equals the numeric code taken from cStats.Canceled.
                // Every other code is either tolerated or finalized as an error.
                FinalizeProcessWithSucess(sameTransactionMethods, retConsult.cStat);
            }
            else if (WSEntryHelper.ToleratedError(retConsult.cStat, false))
            {
                // Setting HasToleratedReturn moves AllowProcess to the 60-minute interval. The
                // counter counts tolerated returns across re-enqueues. The attempt where it
                // reaches 3 finalizes with error, and earlier attempts re-enqueue.
                processor.HasToleratedReturn = true;
                processor.CountReprocessTolerated++;

                if (processor.CountReprocessTolerated == 3)
                {
                    MessagesManager.AddLogMessage(this, JalvaTec.eFormsMessages.MessageFactoryType.DocSearch, JalvaTec.eFormsMessages.StatusMessages.Erro, retConsult.cStat, sameTransactionMethods, null);
                    log.DebugFormat("Processo {0} atingiu o limite de 3 tentativa para erro tolerado", processor.ProcessID);
                    FinalizeProcessWithError(sameTransactionMethods, retConsult.xMotivo, retConsult.cStat);
                }
                else
                {
                    // These two messages are inserted straight away instead of going into
                    // sameTransactionMethods, because this branch returns before InvokeDAOMethods
                    // runs.
                    MessagesManager.InsertLogMessage(this, JalvaTec.eFormsMessages.MessageFactoryType.DocSearch, JalvaTec.eFormsMessages.StatusMessages.Erro, retConsult.cStat);

                    log.DebugFormat("Retorno tolerado, reenfileirando processo {0} para tentativa posterior", processor.ProcessID);
                    MessagesManager.InsertLogMessage(this, JalvaTec.eFormsMessages.Messages.EntryReturnTolerated, JalvaTec.eFormsMessages.StatusMessages.Informativo);
                    _entryJob.ProcessManager.Enqueue(this);
                    return;
                }
            }
            else
            {
                FinalizeProcessWithError(sameTransactionMethods, retConsult.xMotivo, retConsult.cStat);
            }
            // Runs every item collected on the success path, the plain error path or the third
            // tolerated return, as one group.
            processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

        }

        /// <summary>
        /// Verifica se deve inserir os alertas do sefaz do docsearch
        /// </summary>
        /// <param name="retConsult">retorno do consult caso exista</param>
        /// <returns>retorna se a situação atual é para alerta</returns>
        public bool VerifyAndInsertSEFAZConsultAlert(RetConsult retConsult, CteConnectionVO connection)
        {
            // A missing result is treated as cStat 999 before the alert list is checked.
            retConsult = retConsult ?? new RetConsult() { cStat = 999 };

            if (retConsult.cStat.IsIn(CTeEntryConsultAlertManager.Instance.CStatsToAlert.ToArray()))
            {
                log.DebugFormat("A conexão de saída está offline, o processo será reenfileirado aguardando sucesso na comunicação.");
                CTeEntryConsultAlertManager.Instance.AddConsultToAlert(processor, connection);

                // The null-conditional calls let this public method run even when _entryJob has
                // not been set by Process.
                _entryJob?.ProcessManager?.Enqueue(this);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Cria o XML de rejeição para ser enviado para o ERP
        /// </summary>
        /// <param name="rejectXML"></param>
        /// <param name="sameTransactionMethods"></param>
        private void CreateIntegrationRejectProcess(string rejectXML, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            // Builds a new process of type EntryERPIntegrationReject that carries the rejection
            // XML. It is queued as NotProcessed under the same job and LogDocId.
            NewProcessVO process = new NewProcessVO();
            process.Document = rejectXML;
            process.InputFileName = processor.InputFileName;
            process.JobID = this._entryJob.id;
            process.LogDocId = processor.LogDocID;
            process.ProcessorType = ProcessorEnum.EntryERPIntegrationReject;
            process.Status = NewProcessStatus.NotProcessed;

            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, process));

            // Appends a Rejected statistics row after the AddProcess item. tpAmb is converted to
            // Int32 here, so a non-numeric value throws.
            StatisticsItemVO statItem = new StatisticsItemVO(rejectXML, processor.DocumentKey, StatisticsStatus.Rejected, false, StatisticsDocumentType.Entrada, processor.TorrelioJob, Convert.ToInt32(processor.tpAmb), -1L);
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateStatisticsItem, statItem));
        }

        /// <summary>
        /// Finaliza o processo com sucesso
        /// </summary>
        /// <param name="sameTransactionMethods"></param>
        /// <param name="cStat"></param>
        private void FinalizeProcessWithSucess(List<DAOMethodInvocationItem> sameTransactionMethods, Int32 cStat)
        {
            // The cold and ERP processes and the cancellation statistics are created only outside
            // the central environment. Status messages and the batch removal happen in both.
            if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                //Insere processo de integração com ERP
                CreateColdAndERPProcess(sameTransactionMethods);

                // Insere estatísticas do processo de procCancCTe_v2.00
                InsertStatistics(sameTransactionMethods);
            }

            // Insere o evento na tabela LOG_DOCUMENT_MESSAGE e update no status da tabela LOG_DOCUMENT para finalizar o processo.
            InsertStatusAndMessages(sameTransactionMethods);

            // VERIFICA SE O PROCESSO PERTENCE A ALGUM LOTE E REMOVE CASO EXISTA
            EntryValidateReceivedDocumentsManager.Instance.VerifyAndRemoveProcess(processor.LogDocID, sameTransactionMethods);

            log.DebugFormat("Finalizando processo {0} com sucesso", processor.ProcessID);

            // Runs immediately, not through sameTransactionMethods, so it takes effect even if the
            // collected items later fail.
            processor.LogDocumentService.SetAllowDelete(processor.LogDocID, false);

            // The process is marked Processed by the last item in the list, after the messages,
            // statuses and new processes.
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, new object[] { processor.ProcessID, NewProcessStatus.Processed }));

            // Called directly with the final cStat, so it is not part of the grouped DAO work.
            HelperXml.VerifyProcessForAutoReprocess(processor.ProcessID, cStat, processor.LogDocID, true, log, processor.TorrelioJob.kind);
        }

        /// <summary>
        /// Finaliza o processo com erro
        /// </summary>
        /// <param name="sameTransactionMethods"></param>
        /// <param name="xMotivo"></param>
        /// <param name="cStat"></param>
        private void FinalizeProcessWithError(List<DAOMethodInvocationItem> sameTransactionMethods, string xMotivo, Int32 cStat)
        {
            // Builds the message XML from the cStat and xMotivo parameters with the NFe send
            // factory. This XML is attached to the EntryFailed log message below.
            string xml = HelperXml.GetDynamicMessage(
                new JalvaTec.eFormsMessages.NFeSendFactory(),
                cStat,
                xMotivo,
                string.Empty,
                false
                );

            // Sets the log document to EntryFailed. The message code comes from the retConsult
            // field, not from the cStat parameter.
            MessagesManager.AddLogMessageAndStatus(
                this,
                JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.EntryFailed,
                JalvaTec.eFormsMessages.MessageFactoryType.DocSearch,
                JalvaTec.eFormsMessages.StatusMessages.Erro,
                retConsult.cStat,
                sameTransactionMethods,
                xml,
                JalvaTec.eFormsMessages.MessageType.Document
            );

            // The rejection XML gets its text from the CT-e message factory for the current cStat.
            // It is used both for the optional ERP reject process and for the statistics row.
            string rejectXML = HelperXml.GetEntryDocumentRejectionXml(
                 processor.InputFileName,
                 processor.DocumentKey,
                 retConsult.cStat,
                 JalvaTec.Services.Util.MessageFactory.CTe.GetMessage(retConsult.cStat)
            );

            // Verifica se deve criar processo de integração com o ERP em caso de erro
            if (_entryJob.UseErrorIntegration)
            {
                // The ERP reject process is created only when the job has UseErrorIntegration set.
                // The statistics row and the Error status are added either way.
                CreateIntegrationRejectProcess(rejectXML, sameTransactionMethods);
            }

            // Monta o objeto de estatísticas e insere a linha na tabela STATISTICS_ITEM
            StatisticsItemVO statItem = new StatisticsItemVO(rejectXML, processor.DocumentKey, StatisticsStatus.Rejected, false, StatisticsDocumentType.Entrada, processor.TorrelioJob, Convert.ToInt32(processor.tpAmb), -1L);
            // When UseErrorIntegration is set, this makes a second InsertOrUpdateStatisticsItem
            // with the same values as the one in CreateIntegrationRejectProcess.
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateStatisticsItem, statItem));

            log.DebugFormat("Finalizando processo {0} com erro", processor.ProcessID);

            // Atualiza o status da tabela PROCESS para ERROR
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, new object[] { processor.ProcessID, NewProcessStatus.Error }));

            HelperXml.VerifyProcessForAutoReprocess(processor.ProcessID, cStat, processor.LogDocID, true, log, processor.TorrelioJob.kind);

        }

        /// <summary>
        /// Cria os processos de envio para o cold e integração com ERP
        /// </summary>
        /// <param name="sameTransactionMethods"></param>
        private void CreateColdAndERPProcess(List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            // process serves as the template for the cold cancellation send and is then reused as
            // the ERP integration process itself.
            NewProcessVO process = new NewProcessVO();
            process.JobID = this._entryJob.id;
            process.LogDocId = processor.LogDocID;
            process.ProcessDataID = processor.ProcessDataID;
            process.ConnectionID = ((TorrelioEntryCTeJobVO)processor.TorrelioJob).XMLConfig.CTeColdConnectionID;

            // Verifica se é necessario criar o processo para enviar autorização de uso para o cold.
            if (processor.LogDocumentService.HasStatus(processor.LogDocID, JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.EntryAuthorized) && process.ConnectionID > 0)
            {
                // An authorization send to the cold that is held in WaitingConfirm is put back to
                // NotProcessed, so it runs alongside the cancellation send.
                long procID = processor.ProcessService.GetProcess(processor.LogDocID, JalvaTec.Services.Business.Processor.Core.ProcessorEnum.EntryColdNFeCteAuthSend);
                NewProcessVO proc = processor.ProcessService.GetProcess(procID);
                if (proc != null && proc.Status == NewProcessStatus.WaitingConfirm)
                {
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, new object[] { procID, NewProcessStatus.NotProcessed }));
                    log.DebugFormat("Atualizando o status do processo e envio da autorização de uso para o cold do documento {0} para pendente. ProcessID: {1}", processor.DocumentKey, procID);
                }

                NewProcessVO proc2 = (NewProcessVO)process.Clone();
                proc2.ProcessorType = JalvaTec.Services.Business.Processor.Core.ProcessorEnum.EntryColdCancSend;
                proc2.Status = JalvaTec.Services.Business.Process.NewProcessStatus.NotProcessed;
                log.DebugFormat("Inserindo processo de envio do cancelamento para o Cold para o documento {0}", processor.DocumentKey);
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, proc2));
            }

            process.ProcessorType = ProcessorEnum.EntryERPIntegrationProcCanc;
            process.Status = NewProcessStatus.NotProcessed;
            // The ERP integration process uses no cold connection, so the ConnectionID copied from
            // the template is replaced with -1.
            process.ConnectionID = -1;

            log.DebugFormat("Inserindo processo de integração ProcCanc para o documento {0}", processor.DocumentKey);
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, process));
        }

        /// <summary>
        /// Insere as estatísticas
        /// </summary>
        /// <param name="sameTransactionMethods"></param>
        private void InsertStatistics(List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            // When eXml is empty, the document is loaded from the stored process so that the
            // cancellation statistics have XML to work from.
            if (string.IsNullOrEmpty(processor.eXml))
                processor.eXml = processor.ProcessService.GetProcess(processor.ProcessID).Document;

            log.DebugFormat("Inserindo estatísticas para o documento {0}", processor.DocumentKey);

            // tpAmb is parsed with Int32.Parse. A non-numeric value throws, and Process wraps that
            // in EntryException.
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertStatisticsCancelStatus, new object[] { processor.eXml, processor.DocumentKey, false, StatisticsDocumentType.Entrada, _entryJob, processor.LogDocID, Int32.Parse(processor.tpAmb) }));
        }

        /// <summary>
        /// Insere o Status e Mensagens
        /// </summary>
        private void InsertStatusAndMessages(List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            // Insere o evento na tabela LOG_DOCUMENT_MESSAGE e update no status da tabela LOG_DOCUMENT para finalizar o processo
            MessagesManager.AddLogMessageAndStatus(processor.ProcessID, processor.LogDocID, JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.EntryCancelled, JalvaTec.eFormsMessages.Messages.EntryProtCancDocumentCanceledSummary, JalvaTec.eFormsMessages.StatusMessages.Sucesso, sameTransactionMethods, null);

            // After the Cancelled status and summary message, two more statuses
            // (EntryConfirmationOK and EntryConfirmated) are added for the same log document.
            MessagesManager.AddLogStatus(processor.ProcessID, processor.LogDocID, JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.EntryConfirmationOK, sameTransactionMethods);
            MessagesManager.AddLogStatus(processor.ProcessID, processor.LogDocID, JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.EntryConfirmated, sameTransactionMethods);
        }
        #endregion Methods

        #region Recovery
        public void Recovery(Exception ex)
        {
            EntryProcessorVO manipulated;
            // Only EntryException is handled. Any other exception passed in leaves the process
            // status as it is.
            if (ex is EntryException)
            {
                manipulated = (EntryProcessorVO)_processorVO;
                try
                {
                    // Written directly, not through a DAO list. If this write fails, the failure
                    // is logged with the process ID and input file name and is not thrown again.
                    processor.ProcessService.SetProcessStatus(processor.ProcessID, JalvaTec.Services.Business.Process.NewProcessStatus.Error);
                }
                catch (Exception internalEx)
                {
                    ILog logger = LogFactory.Instance.GetLogger(LogFactory.EntryRecepcaoProcCanc);
                    string errorMessage = string.Format("Erro no processo de recuperação do processo: {0} - documento: {1}", manipulated.ProcessID, manipulated.InputFileName);
                    logger.Error(errorMessage, internalEx);
                }
            }
        }
        #endregion Recovery

        #region Properties
        public string Name
        {
            // Fixed name that identifies this processor type.
            get { return "EntryProcCancCTeReceive"; }
        }
        #endregion Properties

    }
}
