/*
 * Sends a CTe batch to the reception service and records what happens to its documents.
 * SendBatchReceipt picks the synchronous, CTeSimp or asynchronous call from the connection
 * settings and the shared UnstableConnectionManager state. ApproveLot marks the batch as sent and
 * the documents as awaiting a reply. FinalizaDocumentoTempoExcedido deals with documents that have
 * waited too long: it looks up the document by key and either processes a final status or rejects
 * the batch. Most per-document writes are queued on an ITransactionMethodsManager and only run
 * when RejectProcessors or a caller invokes InvokeTransactionMethods; batch status updates run at
 * once through InvokeSingleMethod.
 */
using log4net;
using JalvaTec.eForms.New.Core.Business.DTO.Send.Processor;
using JalvaTec.eForms.New.Core.Business.ExtensionHelper.Impl.CTe;
using JalvaTec.eForms.New.Core.Business.Impl.Util;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Batch;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Decompiler.CTe;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Job;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Transaction;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.User;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Util;
using JalvaTec.eForms.ServicesManager;
using JalvaTec.eFormsMessages;
using NHibernate;
using Spring.Context;
using Spring.Context.Support;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using JalvaTec.eForms.New.Core.Business.Model;
using StatusMessages = JalvaTec.eForms.New.Core.Business.Model.Enum.StatusMessages;
using MessageType = JalvaTec.eForms.New.Core.Business.Model.Enum.MessageType;

namespace JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract
{
    public abstract partial class AbstractBatchProcessor : AbstractProcessor, IBatchProcessor
    {

        /// <summary>
        /// Logs wait messages for each processor and handles the 20-minute timeout. success is set
        /// to true only when at least one processor reached the timeout branch; otherwise it keeps
        /// the value the caller passed in.
        /// </summary>
        private void FinalizaDocumentoTempoExcedido(List<IProcessor> processors, ITransactionMethodsManager transactionMethodsManager, BatchVO batch, bool useSyncWs, ref bool success, int cstat)
        {
            // A ref parameter cannot be captured by the lambda below, so a local copy collects the
            // result and is copied back into success after the loop.
            bool successProcess = success;


            processors.ForEach(processor =>
            {
                // Load gives NHibernate entities by id; StartDate, Job and LogDocument are read
                // from them further down.
                ProcessVO process = SessionHelper.GetCurrentSession().Load<ProcessVO>(processor.ProcessorData.ProcessID);
                LogDocumentVO logDocument = SessionHelper.GetCurrentSession().Load<LogDocumentVO>(processor.ProcessorData.LogDocID);


                // Each message is written immediately through InvokeSingleMethod rather than
                // queued. The synchronous and asynchronous paths log different "waiting" message
                // codes.
                if (useSyncWs)
                    _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(
                       process,
                       logDocument,
                       MessageKindEnum.Geral,
                       StatusMessages.Aguardando,
                       (int)Messages.Nfe_Retorno_ResultadoConsultaDocumento,
                       null,
                       MessageType.Geral));
                else
                    _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(
                        process,
                        logDocument,
                        MessageKindEnum.Geral,
                        StatusMessages.Aguardando,
                        (int)Messages.Nfe_Retorno_ResultadoConsultaDocumento_Sem_Protocolo,
                        null,
                        MessageType.Geral));


                if (useSyncWs)
                {
                    // Only the informative message depends on cstat. A value of 999 gets one
                    // message code, and every other value gets the _CStat_108_109 code.
                    if (cstat == 999)
                        _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(
                           process,
                           logDocument,
                           MessageKindEnum.Geral,
                           StatusMessages.Informativo,
                           (int)Messages.Nfe_RetornoSincrono_ConsultaStatusSemRetorno,
                           null,
                           MessageType.Geral));
                    else
                        _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(
                           process,
                           logDocument,
                           MessageKindEnum.Geral,
                           StatusMessages.Informativo,
                           (int)Messages.Nfe_RetornoSincrono_ConsultaStatusSemRetorno_CStat_108_109,
                           null,
                           MessageType.Geral));
                }

                // Time elapsed since the process started, measured in local time.
                TimeSpan dif = DateTime.Now.Subtract(process.StartDate);
                TorrelioCteJobVO torrelioCteJob = (TorrelioCteJobVO)process.Job;
                bool useSVC = torrelioCteJob.JobConfigXmlObject.Fields.UseSVC || torrelioCteJob.JobConfigXmlObject.Fields.UseEPEC || torrelioCteJob.JobConfigXmlObject.Fields.UseFSDA || torrelioCteJob.JobConfigXmlObject.Fields.UseOffline;
                int limiteCancelamento = 20;
                // Two conditions must both hold: at least 20 minutes have passed, and the emission
                // type is not "2", "4" or "5". For example, a process started at 10:00 and checked
                // at 10:25 with TpEmis "1" qualifies. The same process with TpEmis "4" is skipped
                // and leaves success unchanged.
                if (
                    (dif.TotalMinutes >= limiteCancelamento) &&
                    (!process.LogDocument.TpEmis.IsIn(new String[] { "2", "4", "5" }))
                    )
                {
                    log.DebugFormat("Consultando documento {0} que está pendentes de envio", logDocument.DocumentKey);
                    // A final status found by key (cStat 100 or 110) is processed as a normal
                    // return instead of rejecting; any other answer, an empty reply or an
                    // exception before a final status is found falls through to rejection.
                    if (ConsultStatusForUnstableRecept(logDocument.DocumentKey, true, batch))
                    {
                        log.DebugFormat("Encontrados o status final do documento {0} ", logDocument.DocumentKey);
                    }
                    else
                    {
                        log.DebugFormat("Finalizando documento {0} por tempo limite", logDocument.DocumentKey);
                        // This assigns to the captured cstat parameter, so later iterations of the
                        // loop see 37 in the 999 check above.
                        cstat = 37;
                        string unidadeTempo = "20 minutos";
                        String motivo = "Tempo limite de " + unidadeTempo + " para espera do retorno atingido";
                        // RejectBatch receives the whole processors list, and it runs once for
                        // each processor that reaches this branch.
                        RejectBatch(processors, cstat, motivo, transactionMethodsManager);
                    }

                    log.Debug($"Removendo conexão síncrona instável de id {_cteConnection.Id} para o job {torrelioCteJob.JobName}.");
                    // Runs whatever the lookup returned, so the connection leaves the unstable
                    // list for this certificate once the timeout is reached.
                    UnstableConnectionManager.Instance.TryToRemoveUnstableConnection(_cteConnection.Id, torrelioCteJob.CertficateName, "1", true);

                    successProcess = true;
                }


            });

            success = successProcess;
        }
        /// <summary>
        /// Looks up a document by its key. It returns true only when the reply's cStat is "100" or
        /// "110", and in that case the reply has already been handed to ProcessReturn.
        /// </summary>
        private bool ConsultStatusForUnstableRecept(String documentKey, bool rejectNotFound, BatchVO batch)
        {
            List<object> parameters = new List<object>();
            // Uses the batch XML held by the processor. If that is empty, it reloads the batch XML
            // stored with status Sent. This parsing sits outside the try block, so malformed batch
            // XML throws to the caller.
            string xmlBatch = _processor.eLotXml;
            if (string.IsNullOrEmpty(xmlBatch))
            {
                xmlBatch = _xmlHelperCTe.GetBatchXml(batch.Id, BatchStatusEnum.Sent, _processor.TorrelioJob);
            }
            XDocument xDoc = XDocument.Parse(xmlBatch);
            String nomeArquivo = xDoc.FindElement("nomeArquivo")?.Value;
            String codRastreio = xDoc.FindElement("codigoRastreamento")?.Value;
            bool statusFinal = false;
            try
            {
                log.ErrorFormat(@"Consultando documento com a chave - {0}", documentKey);
                string retConsultKey = ConsultKey(documentKey);
                if (!string.IsNullOrEmpty(retConsultKey))
                {
                    // An empty or null reply skips this block, and so does any other cStat; both
                    // end in a false result.
                    string cstatConsultKey = XDocument.Parse(retConsultKey).FindElement("cStat").ValueOrDefault();
                    if (cstatConsultKey.IsIn("100", "110"))
                    {
                        statusFinal = true;
                        // Namespaces are removed before ProcessReturn receives the XML, together
                        // with false, the batch and the processor's document XML.
                        retConsultKey = _xmlHelperCTe.RemoveNamespaceFromXml(retConsultKey);
                        ProcessReturn(retConsultKey, false, batch, _processor.eXml);
                        return true;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Errors from the lookup or from ProcessReturn are logged with their stack trace
                // only. The method then returns false, so the caller rejects the document.
                log.ErrorFormat(@"Erro consultando documento com a chave - {0} - Exception - {1}", documentKey, ex.StackTrace);
            }
            return statusFinal;
        }

        /// <summary>
        /// Builds a ProcessVO from the ids in ProcessorData without reading the session.
        /// RegistryProcess and ProcessData are new objects that carry only their ids, plus the
        /// legacy document XML on ProcessData.
        /// </summary>
        private ProcessVO FillProcessVo(IProcessor processor)
        {
            ProcessVO process = new ProcessVO();
            process.Id = processor.ProcessorData.ProcessID;
            process.ProcessDataId = processor.ProcessorData.ProcessDataID;
            process.LogDocId = processor.ProcessorData.LogDocID;
            process.Job = processor.ProcessorData.TorrelioJob;
            process.RegistryProcess = new ProcessVO();
            process.RegistryProcess.Id = processor.ProcessorData.RegistryProcessID;
            process.ProcessData = new ProcessDataVO();
            process.ProcessData.Id = processor.ProcessorData.ProcessDataID;
            process.ProcessData.DocumentLegacy = processor.ProcessorData.DocumentsXml;

            return process;
        }

        /// <summary>
        /// Returns the raw reply from the reception service. The synchronous path is taken when the
        /// connection has ConnectionCte400 set and is not marked unstable for this certificate.
        /// Otherwise CabVersionSynchronous decides: a non-empty value other than "4.00" means
        /// asynchronous, "4.00" means synchronous, and an empty value means asynchronous.
        /// </summary>
        private string SendBatchReceipt(BatchVO batch, String xmlBatch, String uf)
        {
            log.DebugFormat("Enviando o lote: ID = {0} - processo: {1}", batch.Id, _processor.ProcessID);
            TorrelioCteJobVO job = (TorrelioCteJobVO)batch.Job;
            String retorno;
            bool useSyncWs = ((CteConnectionVO)job.TorrelioLinkComponent.OutputConnection).ConnectionCte400;
            XDocument xBat = XDocument.Parse(xmlBatch);
            // A batch that contains a CTeSimp element goes to its own send method on both
            // synchronous paths.
            bool hasCteSimp = xBat.ElementExists("CTeSimp");
            if (useSyncWs && !UnstableConnectionManager.Instance.IsConnectionUnstable(_cteConnection.Id, job.CertficateName, "1", true))
            {
                batch.Synchronous = true;
                if (hasCteSimp)
                    retorno = SendBatchReceiptCTeSimp(xmlBatch);
                else
                    retorno = SendBatchReceiptSync(xmlBatch, uf);
            }
            else
            {
                if (!String.IsNullOrEmpty(_cteConnection.CabVersionSynchronous))
                {
                    if (!(_cteConnection.CabVersionSynchronous).Equals("4.00"))
                    {
                        // batch.Synchronous is set on two paths only. When the version is "4.00",
                        // or when no version is set, the flag keeps its current value.
                        batch.Synchronous = false;
                        // This calls the two-argument overload, not this method again.
                        retorno = SendBatchReceipt(xmlBatch, uf);
                    }
                    else
                    {
                        if (hasCteSimp)
                            retorno = SendBatchReceiptCTeSimp(xmlBatch);
                        else
                            retorno = SendBatchReceiptSync(xmlBatch, uf);
                    }
                }
                else
                {
                    retorno = SendBatchReceipt(xmlBatch, uf);
                }
            }
            // An unstable mark is cleared more than 5 minutes after _unstableConnectionStart. For
            // example, if the mark started at 10:00, a send at 10:06 removes it, while a send at
            // 10:04 keeps it and the next batch uses the asynchronous or version-based path again.
            if (UnstableConnectionManager.Instance.IsConnectionUnstable(_cteConnection.Id, job.CertficateName, "1", true) && _unstableConnectionStart.AddMinutes(5) < DateTime.Now)
            {
                log.Debug($"Removendo conexão síncrona instável de id {_cteConnection.Id} para o job {job.JobName}.");
                UnstableConnectionManager.Instance.TryToRemoveUnstableConnection(_cteConnection.Id, job.CertficateName, "1", true);
            }

            log.DebugFormat("Recepção OK do lote: ID = {0} - processo: {1} - Xml recebido: {2}", batch.Id, _processor.ProcessID, retorno);
            return retorno;
        }

        /// <summary>
        /// Saves the reply as the batch's Reception and sets its status to Sent, writing those two
        /// properties at once. It then queues status and message writes for each processor on
        /// transactionMethodsManager; they run only when that manager is invoked.
        /// </summary>
        private void ApproveLot(List<IProcessor> processors, string strRetorno, BatchVO batch, ITransactionMethodsManager transactionMethodsManager, LogDocumentVO logDocument)
        {
            batch.BatchStatus = BatchStatusEnum.Sent;
            batch.Reception = strRetorno;
            _databaseFacade.InvokeSingleMethod(() => _servicesPool.BatchService.UpdateById(batch, batch.GetPropertyInfo(() => batch.BatchStatus), batch.GetPropertyInfo(() => batch.Reception)));

            processors.ForEach(processor =>
            {
                ProcessVO process = FillProcessVo(processor);
                // The status history is read for the logDocument passed in, so every processor in
                // the loop checks the same document's statuses.
                List<LogDocumentStatusVO> documentStatus = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.FindAllLogDocumentStatusByLogDocument(logDocument.Id));
                List<LogDocumentStatusEnum> listDocumentStatus = GetDocumentStatus(documentStatus);
                // A document whose history already contains Cancelled gets no new status or
                // message here.
                Boolean bColocarEmDigitacao = listDocumentStatus.Contains(LogDocumentStatusEnum.Cancelled);
                if (!bColocarEmDigitacao)
                {
                    transactionMethodsManager.AddMethod(() => _servicesPool.LogDocumentService.SetDocumentStatus(processor.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.ReceivePending));

                    bool useSyncWs = ((CteConnectionVO)_processor.TorrelioJob.TorrelioLinkComponent.OutputConnection).ConnectionCte400;
                    // Only asynchronous connections queue the "file returned" message and the
                    // ReturnPendency status. Synchronous ones queue just the ReceivePending
                    // status.
                    if (!useSyncWs)
                    {
                        transactionMethodsManager.AddMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(process, logDocument, MessageKindEnum.Geral, StatusMessages.Aguardando, (int)Messages.Geral_Mensagem_ArquivoRetornado, null, MessageType.Geral));
                        transactionMethodsManager.AddMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(process, logDocument, null, LogDocumentStatusEnum.ReturnPendency));
                    }
                }
            });

            // Clearing the session detaches every loaded entity, so later reads go back to the
            // database.
            SessionHelper.GetCurrentSession().Clear();
        }

        private void CompressProcessDataXmls(ProcessVO fdfProcess)
        {
            // Each of the three XML fields is compressed as UTF-8 into its Compressed counterpart.
            // An empty or null source sets the counterpart to null.
            fdfProcess.ProcessData.CompressedDocumentLegacy = !string.IsNullOrEmpty(fdfProcess.ProcessData.DocumentLegacy) ? JalvaTec.eForms.New.Core.Util.CompressionHelper.Compress(fdfProcess.ProcessData.DocumentLegacy, System.Text.Encoding.UTF8) : null;
            fdfProcess.ProcessData.CompressedExtraDoc = !string.IsNullOrEmpty(fdfProcess.ProcessData.ExtraDoc) ? JalvaTec.eForms.New.Core.Util.CompressionHelper.Compress(fdfProcess.ProcessData.ExtraDoc, System.Text.Encoding.UTF8) : null;
            fdfProcess.ProcessData.CompressedRetXml = !string.IsNullOrEmpty(fdfProcess.ProcessData.RetXml) ? JalvaTec.eForms.New.Core.Util.CompressionHelper.Compress(fdfProcess.ProcessData.RetXml, System.Text.Encoding.UTF8) : null;
        }

        /// <summary>
        /// Copies each status Kind in the original order, keeping duplicates. An empty list gives
        /// an empty result.
        /// </summary>
        private List<LogDocumentStatusEnum> GetDocumentStatus(List<LogDocumentStatusVO> documentStatus)
        {
            List<LogDocumentStatusEnum> result = new List<LogDocumentStatusEnum>();
            foreach (LogDocumentStatusVO status in documentStatus)
            {
                result.Add(status.Kind);
            }
            return result;
        }

        /// <summary>
        /// Queues, for each processor, an error message that uses cstat as its message code, a
        /// Rejected status carrying cstat, and a RETORNO_REJEITADO integration process. Every
        /// processor logs against the batch's own LogDocument.
        /// </summary>
        protected void RejectProcessors(int cstat, List<IProcessor> processors, BatchVO batch, bool inContingency, ITransactionMethodsManager transactionMethodsManager)
        {
            foreach (IProcessor processor in processors)
            {
                ProcessVO process = FillProcessVo(processor);
                LogDocumentVO logDocument = batch.LogDocument;

                transactionMethodsManager.AddMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(process, logDocument, MessageKindEnum.CTe, StatusMessages.Erro, cstat, null, MessageType.Geral));
                transactionMethodsManager.AddMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(process, logDocument, cstat, LogDocumentStatusEnum.Rejected));

                _integrationHelper.CreateIntegrationProcess(processor.ProcessorData, ProcessorEnum.RETORNO_REJEITADO, transactionMethodsManager);
                // The session is cleared after each processor, so entities loaded for one
                // processor are not kept in the session for the next.
                SessionHelper.GetCurrentSession().Clear();
            }

            log.DebugFormat("Rejeitados os {0} documento(s) do lote: {1}", processors.Count, batch.Id);
            batch.BatchStatus = BatchStatusEnum.Error;
            // The batch's Error status is written first and on its own. The queued per-document
            // writes then run together with FlushMode.Auto.
            _databaseFacade.InvokeSingleMethod(() => _servicesPool.BatchService.UpdateById(batch, batch.GetPropertyInfo(() => batch.BatchStatus)));
            _databaseFacade.InvokeTransactionMethods(transactionMethodsManager, FlushMode.Auto);
        }
    }
}
