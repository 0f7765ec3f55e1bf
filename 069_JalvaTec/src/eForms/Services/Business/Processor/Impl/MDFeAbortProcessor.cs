/*
 * Handles an ERP request to abort an MDF-e document, running at most once per 30 seconds per
 * processor state. Process compares the time since LastExecution and either runs the abort or
 * waits briefly and re-queues itself. A database error is stored on ProcessorData and the
 * processor is put back at the head of the queue. The abort records an abort-requested status only
 * for a found document with emission type 1 that is neither finalized nor already placed in a lot,
 * then runs the queued DAO calls and registers the request.
 */
using Oblato.Parser;
using JalvaTec.Services.Business.LogDocument;
using log4net;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util.Log;
using JalvaTec.eForms.Services.Business.Abort;
using JalvaTec.eForms.Core;
using System;
using System.Collections.Generic;
using eFormsMessages = JalvaTec.eFormsMessages.Messages;

namespace JalvaTec.eForms.Services.Business.Processor.Impl {
    public class MDFeAbortProcessor : AbstractProcessor, IProcessor {

        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.Abort);

        private XmlManipulation _xmap = new XmlManipulation();

        private MDFeProcessorVO processor;

        public MDFeAbortProcessor(ProcessorVO processorVO) : base(processorVO) {

        }

        public void Process() {
            try{
                processor = (MDFeProcessorVO) _processorVO;
                // With LastExecution 10 s ago the else branch sleeps 10 ms and re-queues; at 31 s
                // the timestamp is reset before aborting, so a failed abort still waits another 30
                // s.
                var diference = DateTime.Now.Subtract(processor.LastExecution);
                if (diference.TotalSeconds > 30){
                    processor.LastExecution = DateTime.Now;
                    AbortMDFe();
                }else{
                    System.Threading.Thread.Sleep(10);
                    processor.QueueManager.Enqueue(this);
                }
            }
            catch(DataBaseException dbex){
                // The exception is kept on the shared processor data and the processor goes on top
                // of the queue, so it is retried before other work.
                ProcessorData.DBException = dbex;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }

        }

        private void AbortMDFe(){

            // The XML and key are loaded only when empty, so a retried run reuses values fetched
            // earlier.
            if(string.IsNullOrEmpty(processor.eXml)) processor.eXml = processor.ProcessService.GetProcess(processor.ProcessID).Document;

            if(string.IsNullOrEmpty(processor.DocumentKey)) processor.DocumentKey = _xmap.TagSeek(processor.eXml, "chave");
            
            // Lista que armazenará os comandos que serão executados ao final do processo
            List<DAOMethodInvocationItem> processDAOMethods = new List<DAOMethodInvocationItem>();

            // A result below 1 means the key has no log document for this job.
            var docID = processor.LogDocumentService.FindLogDocumentIDByKey(processor.TorrelioJob.id, processor.DocumentKey);

            var abortAdded = false;

            if (docID < 1){
                _log.DebugFormat("Documento {0} não encontrado na base do Connector", processor.DocumentKey);
            }else{

                var tpEmis = string.Empty;

                // After removing "MDFe", the character at index 34 is taken; Substring throws if
                // fewer than 35 characters remain.
                tpEmis = processor.DocumentKey.Replace("MDFe", "").Substring(34, 1);

                if(tpEmis == "1") {
                    LogDocumentVO logDoc = processor.LogDocumentService.FindLogDocumentById(docID);

                    if (logDoc.PendingStatus == LogDocumentPendingStatusEnum.Finalized){
                        _log.DebugFormat("Documento {0} não pode ser abortado, pois já está finalizado na TBLOGDOCUMENT", processor.DocumentKey.ToString());
                    }else if (logDoc.PendingStatus == LogDocumentPendingStatusEnum.SendPending && processor.LogDocumentService.HasStatus(docID, LogDocumentStatusEnum.InsertedInALot)){
                        _log.DebugFormat("Documento {0} não pode ser abortado, pois está pendente de envio mas já foi adicionado a um lote anteriormente", processor.DocumentKey.ToString());
                    }else{
                        _log.DebugFormat("Inserindo mensagem e status de solicitação de Abort pelo ERP para Documento {0} - LOGDOCID {1}", processor.DocumentKey, docID);

                        // This only adds the message and status to the command list; nothing is
                        // written until InvokeDAOMethods runs.
                        MessagesManager.AddLogMessageAndStatus(processor.ProcessID, docID, LogDocumentStatusEnum.AbortRequested, eFormsMessages.Messages.AbortSolicitado, JalvaTec.eFormsMessages.StatusMessages.Processing, processDAOMethods);

                        abortAdded = true;
                    }
                }else{
                    _log.DebugFormat("Documento {0} não pode ser abortado, pois possui tpEmis {1}", processor.DocumentKey, tpEmis);
                }
            }

            _log.DebugFormat("Finalizando processo ID {0} de abort MDFe para o documento {1}", processor.ProcessID, processor.DocumentKey);

            // The process is marked Processed in every outcome, including not-found and refused
            // documents.
            processDAOMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, new object[]{processor.ProcessID, NewProcessStatus.Processed}));
            // All queued commands run in one call; if it throws, the abort request below is never
            // registered.
            processor.ProcessService.InvokeDAOMethods(processDAOMethods);
            
            // Registered only after the status was written, using the same docID.
            if(abortAdded)
                JalvaTec.eForms.Services.Business.Abort.AbortRequestsManager.Instance.AddAbortRequest(docID);
        }

        public void Recovery(Exception ex){
            // Other exception types are ignored here.
            if (ex is MDFeException){
                MDFeProcessorVO mdfeProcessor = (MDFeProcessorVO) _processorVO;
                try{
                    processor.ProcessService.SetProcessStatus(processor.ProcessID, NewProcessStatus.Error);
                }
                catch (Exception ex2)
                {
                    // A failure while setting the Error status is logged and not rethrown.
                    string message = string.Format("Erro no processo de recuperação do processo: {0} - arquivo: {1}", mdfeProcessor.ProcessID, mdfeProcessor.InputFileName);
                    _log.Error(message, ex2);
                }
            }
        }
        public string Name
        {
            get { return "MDFeAbort"; }
        }
    }
}
