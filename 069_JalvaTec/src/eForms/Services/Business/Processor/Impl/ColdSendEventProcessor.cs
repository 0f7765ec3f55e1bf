/*
 * Sends one event document to the Cold store, either by having the local cold service write an
 * event file or by calling the Cold web service. Process throttles the work: it runs the send only
 * when at least a minute has passed since the processor's last execution, and otherwise puts
 * itself back on the cold queue. InsertEventDocument builds the event XML if none is cached, picks
 * the cold instance for the job type, and chooses the local or web route. It then acts on the
 * returned status: Error re-enqueues the item and FileCreated marks the process as processed.
 * Recovery logs a failure and sets the process status to Error.
 */
using log4net;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.VO.ColdInstance;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.License.VO;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Manager;
using System;
using JalvaTec.Util.Log;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Util;
using JalvaTec.eForms.Services;
using JalvaTec.eForms.VO.ThreadJob;
using JalvaTec.eForms.Services.wsCold;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    public class ColdSendEventProcessor : AbstractProcessor, IProcessor
    {
        /// <summary>
        /// Both fields are set by Process and read by InsertEventDocument and Recovery.
        /// </summary>
        private EventProcessorVO processor;
        private ColdConnectionVO connection;

        public ColdSendEventProcessor(ProcessorVO processorVO) : base(processorVO)
        {
        }

        public void Process()
        {
            try
            {
                // Any other runtime type makes these casts throw, and that exception is not caught
                // by the handler below.
                processor = (EventProcessorVO)_processorVO;
                connection = (ColdConnectionVO)processor.OutputConnection;
                
                // Example: last execution 10:00:30 and now 10:01:10 gives 0.67 minutes, so the
                // item is re-queued; at 10:01:30 it is exactly 1.0 and the send runs.
                TimeSpan dif = DateTime.Now.Subtract(processor.LastExecution);

                if (dif.TotalMinutes >= 1)
                {
                    // The time is stamped before the send, so a failed send that re-enqueues still
                    // waits another minute before its next try.
                    processor.LastExecution = DateTime.Now;
                    InsertEventDocument();
                }
                else
                {
                    processor.QueueManager.ColdQueue.Enqueue(this);
                }
            }
            catch (DataBaseException dbEx)
            {
                // Building the XML happens outside InsertEventDocument's own try, so database
                // errors from that step land here. The item then goes to the top of the queue
                // rather than the back.
                ProcessorData.DBException = dbEx;
                ProcessorData.QueueManager.ColdQueue.EnqueueOnTop(this);
            }
        }

        public void Recovery(Exception ex)
        {
            ILog log = LogFactory.Instance.GetLogger(LogFactory.ColdLog);
            // The inner catch keeps a failure while reporting from escaping Recovery; it only
            // logs, without the original exception.
            try
            {
                var output = $"Erro no processo de evento no cold do processo: {processor.ProcessID} - documento: {processor.DocumentKey} - " + $"Detalhes: {ex.Message}";
                log.Error(output, ex);
                MessagesManager.InsertLogMessage(this, eFormsMessages.Messages.GeracaoColdIntegracaoNFe, eFormsMessages.StatusMessages.Erro, null);
                processor.ProcessService.SetProcessStatus(processor.ProcessID, NewProcessStatus.Error);
            }
            catch(Exception e)
            {
                var output = $"Erro no processo de recuperação do processo: {processor.ProcessID} - documento: {processor.DocumentKey}";
                log.Error(output, e);
            }

        }

        public string Name
        {
            get
            {
                return "ColdSendEvent";
            }
        }

        private void InsertEventDocument()
        {
            ILog log = LogFactory.Instance.GetLogger(LogFactory.ColdLog);
            // eXml is kept on the processor, so a re-queued item reuses the XML built on an
            // earlier attempt.
            if (string.IsNullOrEmpty(processor.eXml))
            {
                var process = processor.ProcessService.GetProcess(processor.ProcessID);

                // The job type picks the builder: MDFe, CTe, and any other type is handled as NFe.
                // Each builder gets the CabEvents of that job's output connection.
                if(processor.TorrelioJob is TorrelioMDFeJobVO)
                {
                    processor.eXml = B2BHelper.GetXmlEventB2BMDFe(process.Document, process.AutXml, (processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection as JalvaTec.eForms.Services.Business.OutputConnection.MdfeConnectionVO).CabEvents);
                }
                else if (processor.TorrelioJob is TorrelioCteJobVO)
                {
                    processor.eXml = B2BHelper.GetXmlEventB2BCTe(process.Document, process.AutXml, (processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection as CteConnectionVO).CabEvents);
                }
                else
                {
                    processor.eXml = B2BHelper.GetXmlEventB2BNFe(process.Document, process.AutXml, (processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection as JalvaTec.eForms.VO.Connection.OutputConnection.NfeConnectionVO).CabEvents);
                }

            }
            
            try
            {
                log.DebugFormat("Processando envio de evento de {0} sequencial {1} para o cold para o documento {2} - processo - {3}", processor.EventType, processor.EventSequentialNumber, processor.DocumentKey, processor.ProcessID);
                
                JalvaTec.eForms.Services.wsCold.OperationSummary summary = null;
                TORRELIOEletronicJobVO jobVO = processor.TorrelioJob as TORRELIOEletronicJobVO;
                // This instance is always replaced by one of the branches below. Each branch uses
                // the EventsExecutor's cold instance when one is set, and otherwise the thread
                // job's.
                ColdInstanceVO coldInstanceVO = new ColdInstanceVO();

                if (jobVO is TorrelioNfeJobVO)
                {
                    coldInstanceVO = (jobVO as TorrelioNfeJobVO).EventsExecutor == null ? jobVO.ThreadTORRELIOJob.ColdInstance : (jobVO as TorrelioNfeJobVO).EventsExecutor.ColdInstance;
                }
                else if(jobVO is TorrelioCteJobVO)
                {
                    coldInstanceVO = (jobVO as TorrelioCteJobVO).EventsExecutor == null ? jobVO.ThreadTORRELIOJob.ColdInstance : (jobVO as TorrelioCteJobVO).EventsExecutor.ColdInstance;
                }
                else
                {
                    // Any job that is neither NFe nor CTe is treated as MDFe here.
                    coldInstanceVO = (jobVO as TorrelioMDFeJobVO).EventsExecutor == null ? jobVO.ThreadTORRELIOJob.ColdInstance : (jobVO as TorrelioMDFeJobVO).EventsExecutor.ColdInstance;
                }

                if (RegConfig.Instance.ColdUseNewService && !string.IsNullOrEmpty(RegConfig.Instance.ColdFileSaveDirectory) &&
                   (connection.webServiceAddress.ToLower().IndexOf("localhost") != -1 || connection.webServiceAddress.ToLower().IndexOf("127.0.0.1") != -1 || RegConfig.Instance.ColdForceLocal) &&
                   coldInstanceVO != null)
                {
                    log.DebugFormat("Gerando arquivo diretamente para o Cold Processor para o evento de {0} sequencial {1} documento {2} - processo - {3}", processor.EventType, processor.EventSequentialNumber, processor.DocumentKey, processor.ProcessID);

                    var coldSvc = (IColdService)ServiceFactory.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.Cold);
                    // WorkPath must be set before CreateEventProcessFile so the file is written
                    // under this instance's path.
                    coldSvc.WorkPath = coldInstanceVO.WorkPath;
                    string coldFilePath = coldSvc.CreateEventProcessFile(connection.id, processor.eXml, processor.EventID, processor.DocumentKey, processor.EventType,
                        processor.EventSequentialNumber, processor.LogDocID, processor.ProcessID, string.Empty);

                    // A summary is built here to match the web service result, so the switch below
                    // handles both routes the same way.
                    summary = new JalvaTec.eForms.Services.wsCold.OperationSummary();

                    if (string.IsNullOrEmpty(coldFilePath))
                    {
                        summary.Status = JalvaTec.eForms.Services.wsCold.OperationStatusEnum.Error;
                        // The error text goes into InsertQuery because that is the field the error
                        // log below prints.
                        summary.InsertQuery = "Não foi possível gerar o arquivo de evento para o Cold Processor";
                    }
                    else
                    {
                        summary.Status = JalvaTec.eForms.Services.wsCold.OperationStatusEnum.FileCreated;
                    }
                }
                else
                {
                    log.DebugFormat("Invocando ColdServiceWeb para gerar arquivo para o Cold Processor para o evento de {0} sequencial {1} documento {2} - processo - {3}", processor.EventType, processor.EventSequentialNumber, processor.DocumentKey, processor.ProcessID);

                    ColdWebService coldService = new ColdWebService();
                    coldService.Url = connection.webServiceAddress;
                    // The web call takes the event type as an int, while the local call takes it
                    // as is.
                    summary = coldService.Event(connection.id, processor.eXml, processor.EventID, processor.DocumentKey, (int)processor.EventType,
                        processor.EventSequentialNumber, processor.LogDocID, processor.ProcessID, string.Empty);

                    coldService.Dispose();
                }

                // Only Error and FileCreated are handled. Any other status leaves the process
                // status unchanged and does not re-enqueue the item.
                switch (summary.Status)
                {
                    case JalvaTec.eForms.Services.wsCold.OperationStatusEnum.Error:
                        log.ErrorFormat("Erro processando envio de evento de {0} sequencial {1} para o cold para o documento {2} - processo - {3} - Detalhes: {4}", processor.EventType, processor.EventSequentialNumber, processor.DocumentKey, processor.ProcessID, summary.InsertQuery);
                        Enqueue();
                        break;
                    case JalvaTec.eForms.Services.wsCold.OperationStatusEnum.FileCreated:
                        log.DebugFormat("Arquivo de evento de {0} sequencial {1} do documento {2} gerado com sucesso para posterior inserção.", processor.EventType, processor.EventSequentialNumber, processor.DocumentKey);
                        processor.ProcessService.SetProcessStatus(processor.ProcessID, NewProcessStatus.Processed);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception during the send, including one from the web call, is logged and
                // the item is re-queued at the back.
                log.ErrorFormat("Erro inserindo evento no cold para o processo {0} - documento - {1} - Detalhes {2}", processor.ProcessID, processor.DocumentKey, HelperXml.FormatExceptionMsg(ex));
                Enqueue();
            }
        }

        /// <summary>
        /// Puts the item at the back of the cold queue; on its next run, Process checks the
        /// one-minute gap again.
        /// </summary>
        private void Enqueue()
        {
            processor.QueueManager.ColdQueue.Enqueue(this);
        }
    }
}
