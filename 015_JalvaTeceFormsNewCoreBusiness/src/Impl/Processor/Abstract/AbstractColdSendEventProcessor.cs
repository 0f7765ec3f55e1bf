/*
 * Sends one document event to a cold connection, either by writing an event file for a local cold
 * processor instance or by calling the cold web service. Process runs each time the processor is
 * taken from the cold queue: it throttles each processor to one attempt per minute via
 * LastExecution and otherwise puts itself back on the queue. InsertEventDocument builds the event
 * XML once through the abstract GetXmlEventB2B, reloads the event, optionally reads a delivery
 * receipt number, sends, and on error re-enqueues, or on a created file marks the process
 * Processed. Recovery records the failure against the process and log document and sets the
 * process to Error. Subclasses supply the XML and the cold processor instance.
 */
using System;
using System.Xml.Linq;
using log4net;
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Event;
using JalvaTec.eForms.New.Core.Business.Impl.Pools.Services;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Cold;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Business.Util;
using JalvaTec.eForms.New.Core.Business.WSColdWebService;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.Util.Log;
using MessagesEnum = JalvaTec.eFormsMessages.Messages;

namespace JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract
{
    public abstract class AbstractColdSendEventProcessor : AbstractProcessor, IColdSendEventProcessor 
    {
        /// <summary>
        /// Both helpers start null; _coldHelper is dereferenced on the local file path, so it must
        /// be assigned before that path runs.
        /// </summary>
        protected IXmlHelper _xmlHelper = null;
        protected IColdHelper _coldHelper = null;
        protected ILog _log = LogFactory.Instance.GetLogger(LogFactory.ColdLog);
        /// <summary>
        /// Set at the start of Process and read afterwards by InsertEventDocument and Recovery, so
        /// Recovery depends on Process having assigned it.
        /// </summary>
        protected EventProcessorDTO processor;
        protected ColdConnectionVO connection;

        public AbstractColdSendEventProcessor(ProcessorDTO processorDTO)
            : base(processorDTO)
        {
            
        }

        public virtual string Name
        {
            get { return "ColdSendEvent"; }
        }

        public override void Process()
        {
            try
            {
                // ProcessorData must be an EventProcessorDTO whose OutputConnection is a
                // ColdConnectionVO; a failed cast is not a DatabaseException, so it leaves Process
                // uncaught.
                processor = (EventProcessorDTO)ProcessorData;
                connection = (ColdConnectionVO)processor.OutputConnection;

                // Example: last execution 30 seconds ago gives TotalMinutes 0.5, so the processor
                // waits and is re-queued; 61 seconds ago passes the check, stamps now and sends.
                TimeSpan ts = System.DateTime.Now.Subtract(processor.LastExecution);

                if (ts.TotalMinutes >= 1)
                {
                    // The timestamp is taken before sending, so a failed send that re-enqueues
                    // must also wait a full minute before the next attempt.
                    processor.LastExecution = DateTime.Now;
                    InsertEventDocument();
                }
                else
                {
                    // The short sleep slows spinning when every queued processor is still inside
                    // its one-minute window; the processor then goes to the tail of the queue.
                    System.Threading.Thread.Sleep(10);
                    processor.QueueManager.ColdQueue.Enqueue(this);
                }
            }
            catch (Core.Exceptions.DatabaseException exDB)
            {
                // Only database failures escaping this method reach here; the exception is kept on
                // the DTO and the processor goes on top of the queue, ahead of tail re-enqueues.
                ProcessorData.DBException = exDB;
                ProcessorData.QueueManager.ColdQueue.EnqueueOnTop(this);
            }
        }

        public void Recovery(Exception ex)
        {
            try
            {
                string message = string.Format("Erro no processo de evento no cold do processo: {0} - documento: {1} - Detalhes: {2}", processor.ProcessID, processor.DocumentKey, ex.Message);
                _log.Error(message, ex);

                // Process and log document are loaded so the error message can be attached to
                // both; any failure in these steps is only logged by the inner catch.
                ProcessVO processProxy = _databaseFacade.InvokeSingleMethod<ProcessVO>(() => _servicesPool.ProcessService.LoadById(processor.ProcessID));
                LogDocumentVO logDocumentProxy = _databaseFacade.InvokeSingleMethod<LogDocumentVO>(() => _servicesPool.LogDocumentService.LoadById(processor.LogDocID));

                _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(processProxy, logDocumentProxy, MessageKindEnum.Geral, StatusMessages.Erro, MessagesEnum.ErroEnviandoEventoParaCold.GetHashCode(), null, MessageType.Geral));
                _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.SetProcessStatus(processor.ProcessID, ProcessStatusEnum.Error));
            }
            catch (Exception recoveryEx)
            {
                string message = string.Format("Erro no processo de recuperação do processo: {0} - documento: {1}", processor.ProcessID, processor.DocumentKey);
                _log.Error(message, recoveryEx);
            }
        }

        #region "Métodos"
        private void InsertEventDocument()
        {
            string protocolDeliveryConfirmationNumber = string.Empty;

            // The XML is built once and cached on the DTO, so re-enqueued retries reuse it instead
            // of rebuilding.
            if (string.IsNullOrEmpty(processor.eXml))
            {
                ProcessVO process = FillProcessVo();
                processor.eXml = GetXmlEventB2B(process);
            }

            try
            {

                // Reloaded on each attempt; its TpEvento and NSeq feed the logs and the local
                // file.
                processor.Event = _databaseFacade.InvokeSingleMethod(() => _servicesPool.EventService.GetById(processor.EventId));

                _log.DebugFormat("Processando envio de evento de {0} sequencial {1} para o cold para o documento {2} - processo - {3}", processor.Event.TpEvento, processor.Event.NSeq, processor.DocumentKey, processor.ProcessID);

                OperationSummary insertStatus = null;

                ColdInstanceVO processorInstance = GetColdProcessorInstance();

                // The delivery receipt number is sought only for CT-e delivery receipt events on
                // connections configured to store the receipt image; otherwise it stays an empty
                // string.
                if (connection.ColdConfig.OtherConfig.StoreDeliveryReceiptImage && processor.EventType == EventEnum.CTeDeliveryReceipt)
                {
                    // When no additional data XML is present, the process data record's ExtraDoc
                    // is copied onto ProcessorData; the null-conditional yields null if no record
                    // is found.
                    if(string.IsNullOrWhiteSpace(ProcessorData.AddDataXml))
                        ProcessorData.ExtraDoc = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessDataService.GetById(processor.ProcessDataID))?.ExtraDoc;

                    if(!string.IsNullOrWhiteSpace(ProcessorData.AddDataXml))
                    {
                        var deliveryReceiptImage = XDocument.Parse(ProcessorData.AddDataXml);
                        // The ComprovanteEntrega element's value becomes the protocol number
                        // passed to either send path.
                        protocolDeliveryConfirmationNumber = deliveryReceiptImage.FindElement("ComprovanteEntrega").ValueOrDefault();
                    }
                }

                if (RegistryConfiguration.Instance.ColdUseNewService && !String.IsNullOrEmpty(RegistryConfiguration.Instance.ColdFileSaveDirectory) && (connection.WebServiceAddress.ToLower().IndexOf("localhost") != -1 || connection.WebServiceAddress.ToLower().IndexOf("127.0.0.1") != -1 || RegistryConfiguration.Instance.ColdForceLocal) && processorInstance != null)
                {
                    _log.DebugFormat("Gerando arquivo diretamente para o Cold Processor para o evento de {0} sequencial {1} documento {2} - processo - {3}", JalvaTec.Util.Extension.GetDescription(processor.Event.TpEvento), processor.Event.NSeq, processor.DocumentKey, processor.ProcessID);
                    // Set before CreateEventProcessFile so the helper works against the selected
                    // instance's work path.
                    _coldHelper.WorkPath = processorInstance.WorkPath;
                    string filePath = _coldHelper.CreateEventProcessFile(connection.Id, processor.eXml, processor.Event.Id, processor.DocumentKey, processor.Event.TpEvento, processor.Event.NSeq, processor.LogDocID, processor.ProcessID, protocolDeliveryConfirmationNumber);
                    insertStatus = new OperationSummary();

                    // An empty path is treated as failure; the message goes into InsertQuery
                    // because the Error case logs that field as the details.
                    if (string.IsNullOrEmpty(filePath))
                    {
                        insertStatus.Status = OperationStatusEnum.Error;
                        insertStatus.InsertQuery = "Não foi possível gerar o arquivo de evento para o Cold Processor";
                    }
                    else
                    {
                        insertStatus.Status = OperationStatusEnum.FileCreated;
                    }
                }
                else
                {
                    _log.DebugFormat("Invocando ColdServiceWeb para gerar arquivo para o Cold Processor para o evento de {0} sequencial {1} documento {2} - processo - {3}", processor.Event.TpEvento, processor.Event.NSeq, processor.DocumentKey, processor.ProcessID);
                    ColdWebService ws = new ColdWebService();
                    ws.Url = connection.WebServiceAddress;
                    // This path passes the DTO's EventId and EventSequentialNumber and the event
                    // type as an int, where the file path uses the loaded event's Id, TpEvento and
                    // NSeq.
                    insertStatus = ws.Event(Convert.ToInt32(connection.Id), processor.eXml, processor.EventId, processor.DocumentKey, (int) processor.Event.TpEvento, processor.EventSequentialNumber, processor.LogDocID, processor.ProcessID, protocolDeliveryConfirmationNumber);
                    ws.Dispose();
                }

                // Statuses other than Error and FileCreated leave the process status unchanged and
                // do not re-enqueue, ending this processor's handling.
                switch (insertStatus.Status)
                {
                    case OperationStatusEnum.Error:
                        _log.ErrorFormat("Erro processando envio de evento de {0} sequencial {1} para o cold para o documento {2} - processo - {3} - Detalhes: {4}", JalvaTec.Util.Extension.GetDescription(processor.Event.TpEvento), processor.Event.NSeq, processor.DocumentKey, processor.ProcessID, insertStatus.InsertQuery);
                        Enqueue();
                        break;
                    case OperationStatusEnum.FileCreated:
                        _log.DebugFormat("Arquivo de evento de {0} sequencial {1} do documento {2} gerado com sucesso para posterior inserção.", JalvaTec.Util.Extension.GetDescription(processor.Event.TpEvento), processor.Event.NSeq, processor.DocumentKey);
                        _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.SetProcessStatus(processor.ProcessID, ProcessStatusEnum.Processed));
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception inside this try, database ones included, is handled here by
                // logging and tail re-enqueue, so it never reaches Process's DatabaseException
                // handler.
                _log.ErrorFormat("Erro inserindo evento no cold para o processo {0} - documento - {1} - Detalhes {2}", processor.ProcessID, processor.DocumentKey, ExceptionHelper.FormatExceptionMsg(ex));
                Enqueue();
            }
        }

        public abstract string GetXmlEventB2B(ProcessVO process);

        public abstract ColdInstanceVO GetColdProcessorInstance();

        /// <summary>
        /// Builds a minimal ProcessVO from the DTO's identifiers and legacy document XML without
        /// any database call, as input for GetXmlEventB2B.
        /// </summary>
        private ProcessVO FillProcessVo()
        {
            ProcessVO processVo = new ProcessVO();
            processVo.Id = ProcessorData.ProcessID;
            processVo.ProcessDataId = ProcessorData.ProcessDataID;
            processVo.LogDocId = ProcessorData.LogDocID;
            processVo.Job = ProcessorData.TorrelioJob;

            processVo.LogDocument = new LogDocumentVO();
            processVo.LogDocument.Id = ProcessorData.LogDocID;

            processVo.RegistryProcess = new ProcessVO();
            processVo.RegistryProcess.Id = ProcessorData.RegistryProcessID;

            processVo.ProcessData = new ProcessDataVO();
            processVo.ProcessData.Id = ProcessorData.ProcessDataID;
            processVo.ProcessData.DocumentLegacy = ProcessorData.DocumentsXml;

            return processVo;
        }

        /// <summary>
        /// Adds to the tail of the cold queue; the retry goes through Process again, so the
        /// one-minute throttle applies before it resends.
        /// </summary>
        private void Enqueue()
        {
            processor.QueueManager.ColdQueue.Enqueue(this);
        }
        #endregion
    }
}
