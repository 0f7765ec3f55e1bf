/*
 * Handles an ERP request to abort an NFe and is throttled to one run every 30 seconds. AbortNFe
 * finds the log document by the key from the chave tag and checks the emission type and the
 * document's statuses. When the abort is allowed, it queues an AbortRequested status and message
 * into a DAO batch. The batch always also marks this process Processed and is invoked once, and
 * only after that is the log document handed to AbortRequestsManager. In the central ambient, a
 * document carrying forceEpec is aborted at once through AbortDocument instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Manager;
using JalvaTec.eForms.DataServices;
using JalvaTec.eForms.DataServices.XmlData;
using JalvaTec.eForms.Services.Business.Abort;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.eForms.Services.Business.SefazStatusConsult;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.Util;
using JalvaTec.Services.Util;

using JalvaTec.License.Util;
using JalvaTec.Services.Business;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using log4net;
using JalvaTec.eForms.Core;
using Oblato.Parser;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    public class NFeAbortProcessor : AbstractProcessor, IProcessor
    {
        private NFeProcessorVO processor;
        /// <summary>
        /// Created with the instance, so logging works even before Process runs.
        /// </summary>
        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.Abort);
        private XmlManipulation _xmap = new XmlManipulation();
        /// <summary>
        /// Construtor da classe
        /// </summary>
        /// <param name="processorVO">Parâmetros para processamento do Processor</param>
        public NFeAbortProcessor(ProcessorVO processorVO)
            : base(processorVO)
        {
        }

        /// <summary>
        /// Método central do processamento.
        /// </summary>
        public void Process()
        {
            try {
                processor = (NFeProcessorVO)_processorVO;
                TimeSpan span = DateTime.Now.Subtract(processor.LastExecution);
                // Throttle: if more than 30 seconds have passed since LastExecution, the abort
                // runs; otherwise the processor sleeps 10 ms and re-enqueues itself.
                if (span.TotalSeconds > 30) {
                    processor.LastExecution = DateTime.Now;
                    AbortNFe();
                } else {
                    System.Threading.Thread.Sleep(10);
                    processor.QueueManager.Enqueue((IProcessor)this);
                }
            } catch (DataBaseException ex) {
                // A database failure pushes this processor back to the head of the queue for a
                // retry; other exceptions propagate.
                ProcessorData.DBException = ex;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
        }

        private void AbortNFe() {
            if (string.IsNullOrEmpty(processor.eXml))
                processor.eXml = processor.ProcessService.GetProcess(processor.ProcessID).Document;

            if (string.IsNullOrEmpty(processor.DocumentKey))
                processor.DocumentKey = _xmap.TagSeek(processor.eXml, "chave");

            List<DAOMethodInvocationItem> daoItens = new List<DAOMethodInvocationItem>();
            // A value below 1 means the key is unknown; the process is still finalized below.
            long logDocId = processor.LogDocumentService.FindLogDocumentIDByKey(processor.TorrelioJob.id, processor.DocumentKey);

            var jobAbort = false;
            if (logDocId < 1)
                _log.DebugFormat("Documento {0} não encontrado na base do Connector", processor.DocumentKey);
            else {
                var docType = processor.DocumentKey.RemoveDocumentKeyPrefix();
                // Index 34 is the 35th character of the stripped key, the emission type (tpEmis)
                // in the 44-digit NFe access key. Substring throws when the stripped key is
                // shorter than 35 characters. Only types 1, 4, 6 and 7 go on to the abort checks.
                var tipoEmissao = docType.Substring(34, 1);
                if (tipoEmissao.IsIn("1", "4", "6", "7")) {
                    var logDocument = processor.LogDocumentService.FindLogDocumentById(logDocId);
                    var status = processor.LogDocumentService.FindAllLogDocumentStatusEnum(logDocId);

                    // Forced path: it skips the status checks of the else branch and aborts at
                    // once through a fully built processor. jobAbort stays false here, so
                    // AbortRequestsManager is not used.
                    if (processor.eXml.IndexOf("<forceEpec") > 0 && GeneralSettings.Instance.CentralConfig.IsCentralAmbient) {
                        var proc = ProcessManager.GetCompleteProcessor(processor.ProcessID, processor.TorrelioJob, processor.QueueManager, null, 0);

                        ProcessorEnum processorType;
                        // A document whose return was aborted is aborted at the receive stage, and
                        // any other at the send stage.
                        if (status.Contains(LogDocumentStatusEnum.ReturnAborted))
                            processorType = ProcessorEnum.NFeReceive;
                        else
                            processorType = ProcessorEnum.NFeSend;

                        // Only queued in daoItens here; it is written when the batch is invoked,
                        // after AbortDocument.Abort has run.
                        MessagesManager.AddLogMessageAndStatus(this.processor.ProcessID, logDocId,
                            LogDocumentStatusEnum.AbortRequested, eFormsMessages.Messages.NFeEventSEFAZCreatedFromERP_M00179, eFormsMessages.StatusMessages.Sucesso, daoItens);
                            
                        AbortDocument.Abort(proc, processorType);
                    } else {
                        // Checked in order. The first matching reason only logs and refuses the
                        // abort, which leaves jobAbort false.
                        if (status.Contains(LogDocumentStatusEnum.ReturnAborted) || status.Contains(LogDocumentStatusEnum.SendAborted))
                            _log.DebugFormat("Documento já abortado: {0}", processor.DocumentKey);
                        else if (logDocument.PendingStatus == LogDocumentPendingStatusEnum.Finalized)
                            _log.DebugFormat("Documento {0} não pode ser abortado, pois já está finalizado na TBLOGDOCUMENT", processor.DocumentKey);
                        else if (tipoEmissao == "4" && logDocument.PendingStatus == LogDocumentPendingStatusEnum.ReceivePending) {
                            var epec = (this.processor.TorrelioJob as TorrelioNfeJobVO).UseEPEC;
                            // tpEmis 4 documents that are waiting for a return are refused; the
                            // log names the mode EPEC or DPEC by the job's UseEPEC flag.
                            _log.DebugFormat("Documento {0} não pode ser abortado, pois tem tpEmis {1} e está pendente de retorno", processor.DocumentKey, epec ? "EPEC" : "DPEC");
                        } else if (logDocument.PendingStatus == 0 && processor.LogDocumentService.HasStatus(logDocId, LogDocumentStatusEnum.InsertedInALot))
                            _log.DebugFormat("Documento {0} não pode ser abortado, pois está pendente de envio mas já foi adicionado a um lote anteriormente", processor.DocumentKey);
                        else {
                            _log.DebugFormat("Inserindo mensagem e status de solicitação de Abort pelo ERP para Documento {0} - LOGDOCID {1}",
                                processor.DocumentKey, logDocId);

                            MessagesManager.AddLogMessageAndStatus(this.processor.ProcessID, logDocId,
                                LogDocumentStatusEnum.AbortRequested, eFormsMessages.Messages.NFeEventSEFAZCreatedFromERP_M00179, eFormsMessages.StatusMessages.Sucesso, daoItens);

                            // Records that the request must reach AbortRequestsManager once the
                            // batch has been invoked.
                            jobAbort = true;
                        }
                    }
                } else
                    _log.DebugFormat("Documento {0} não pode ser abortado, pois possui tpEmis {1}", processor.DocumentKey, tipoEmissao);
            }

            _log.DebugFormat("Finalizando processo ID {0} de abort NFe para o documento {1}", processor.ProcessID, processor.DocumentKey);
            // Every path finalizes this process as Processed, including refusals and unknown keys.
            daoItens.Add(new DAOMethodInvocationItem(JalvaTec.Services.Business.Process.DAOMethod.SetProcessStatus, processor.ProcessID, NewProcessStatus.Processed));

            processor.ProcessService.InvokeDAOMethods(daoItens);

            
            // Registered only after InvokeDAOMethods returns, so an exception while writing the
            // batch keeps the request out of the manager.
            if (jobAbort)
                AbortRequestsManager.Instance.AddAbortRequest(logDocId);
        }


        /// <summary>
        /// Método para tratar recuperação do processamento.
        /// </summary>                
        public void Recovery(Exception ex)
        {
            // Only an NFeException sets the process to Error; other exceptions are ignored. If
            // setting the status fails, that is logged with the process ID and the input file
            // name.
            if (ex is NFeException)
            {
                NFeProcessorVO processorAux = (NFeProcessorVO)_processorVO;
                try
                {
                    processor.ProcessService.SetProcessStatus(processor.ProcessID, NewProcessStatus.Error);
                }
                catch (Exception eex)
                { 
                    string msg = string.Format("Erro no processo de recuperação do processo: {0} - arquivo: {1}", processorAux.ProcessID, processorAux.InputFileName);                                        
                    _log.Error(msg, eex);
                }
            }
        }

                
        /// <summary>
        /// Nome do Processor
        /// </summary>
        public string Name
        {
            // Fixed identifier for this processor type.
            get { return "NFeAbort"; }
        }
    }
}
