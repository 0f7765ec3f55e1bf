/*
 * Sends a nullify (inutilização) document to the Cold store. Process reads the cold DTO and
 * connection from ProcessorData and runs the work at most once per minute per instance,
 * re-enqueuing itself otherwise. InsertNullifyDocument loads the process, has the subclass build
 * the XML, and delivers it either as a local file through the cold processor instance or through
 * the ColdWebService InutCte call. Failed deliveries go back on the cold queue with Reprocess set,
 * and database exceptions go back on top of it. Recovery writes an error message to the document
 * log and marks the process as Error.
 */
using log4net;
using JalvaTec.Core;
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Cold;
using JalvaTec.eForms.New.Core.Business.Exceptions;
using JalvaTec.eForms.New.Core.Business.Interfaces;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Cold;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Business.Util;
using JalvaTec.eForms.New.Core.Exceptions;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.Framework.Log;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using System;
using System.Linq;
using System.Threading;

namespace JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract
{
    public abstract class AbstractColdSendNullifyProcessor : AbstractProcessor, IColdSendNullifyProcessor
    {
        protected IXmlHelper _xmlHelper = null;

        /// <summary>
        /// Starts as null; the local-file route sets WorkPath on it and calls it, so a subclass
        /// must assign it before that route runs.
        /// </summary>
        protected IColdHelper _coldHelper = null;

        protected ILog _log = LogFactory.Instance.GetLogger(LogFactory.ColdLog);

        /// <summary>
        /// Reassigned at the start of every Process call and shared with InsertNullifyDocument,
        /// Enqueue and Recovery.
        /// </summary>
        protected ColdProcessorDTO processor;

        protected ColdConnectionVO connection;
        #region Constructor
        /// <summary>
        /// Nothing is stored here; the DTO is reached later through the base class's ProcessorData.
        /// </summary>
        public AbstractColdSendNullifyProcessor(ProcessorDTO processor)
            : base(processor)
        {
           
        }
        #endregion

        #region IProcessor 

        public override void Process()
        {
            try
            {
                // If ProcessorData is not a ColdProcessorDTO, the cast throws
                // InvalidCastException, which the DatabaseException handler below does not catch.
                processor = (ColdProcessorDTO)ProcessorData;
                connection = (ColdConnectionVO)processor.OutputConnection;

                var timeSpan = DateTime.Now.Subtract(processor.LastExecution);

                // Throttle: with LastExecution 40 s ago, TotalMinutes is about 0.67 and the
                // instance is re-enqueued; at 60 s or more it runs. LastExecution is stamped
                // before the work starts, so a copy that is re-queued meanwhile waits another
                // minute.
                if ( timeSpan.TotalMinutes >= 1)
                {
                    processor.LastExecution = DateTime.Now;
                    // Insere o log document job
                    InsertNullifyDocument();
                }
                else
                {
                    // The brief pause keeps a queue holding only throttled items from spinning the
                    // CPU.
                    Thread.Sleep(10); //para reduzir utilização de CPU
                    //redireciona para o gerenciador de fila (método protected assim invocado pela classe base, pois esta já possui uma instância do gerenciador)
                    processor.QueueManager.ColdQueue.Enqueue(this);
                }
            }

            catch (DatabaseException dbe)
            {
                // Database failures keep the exception on the DTO and put the instance at the
                // front of the cold queue; Reprocess is not set on this path.
                ProcessorData.DBException = dbe;
                ProcessorData.QueueManager.ColdQueue.EnqueueOnTop(this);
            }
        }

        private void InsertNullifyDocument()
        {
            // These loads and the XML build sit outside the inner try, so their errors are not
            // re-enqueued here and propagate to Process.
            var procVo = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.GetById(processor.ProcessID));
            procVo.ProcessData = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessDataService.GetById(procVo.ProcessDataId));
            // The XML is stored on the DTO so both delivery routes below read the same content.
            processor.eXml = GetXmlNullifyB2B(procVo);

            try
            {
                _log.DebugFormat("Processando envio de inutilização para o cold para o documento {0} - processo - {1}", processor.DocumentKey, processor.ProcessID);

                // Success log messages are written only on the first run, so a retry or a reprocess
                // does not duplicate them.
                if (!ProcessorData.Reprocess)
                {
                    // Looks up this log document's CTe/NFSe cold send processes; these calls are
                    // made directly rather than through _databaseFacade.
                    var processCTeInsert = _servicesPool.ProcessService.GetProcessList(processor.LogDocID, ProcessorEnum.ColdSendCte, ProcessorEnum.ColdSendNfse);

                    if (processCTeInsert.Any())
                    {
                        // Takes the Id of the process with the highest LogDocId; Any() above
                        // guarantees FirstOrDefault finds one.
                        var logDocuments = _servicesPool.LogDocumentService.FindAllLogDocsByProcessId(processCTeInsert.OrderByDescending(x => x.LogDocId).Select(y => y.Id).FirstOrDefault());

                        // The message enum's GetHashCode value is passed as the message
                        // identifier.
                        logDocuments.ForEach(x => _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(procVo, x, MessageKindEnum.Geral, StatusMessages.Sucesso, JalvaTec.eFormsMessages.Messages.InutilizacaoInseridaCold.GetHashCode())));
                    }
                }

                WSColdWebService.OperationSummary operationResult = null;

                var coldProcessor = GetColdProcessorInstance();

                if (RegistryConfiguration.Instance.ColdUseNewService && !string.IsNullOrEmpty(RegistryConfiguration.Instance.ColdFileSaveDirectory) 
                    && (connection.WebServiceAddress.ToLower().IndexOf("localhost") != -1 || connection.WebServiceAddress.ToLower().IndexOf("127.0.0.1") != -1 || RegistryConfiguration.Instance.ColdForceLocal) && coldProcessor != null)
                {
                    _log.DebugFormat("Gerando arquivo diretamente para o Cold Processor para o documento {0} - processo - {1}", processor.DocumentKey, processor.ProcessID);
                    string filePath;

                    // The helper writes the file under this work path, so it must be set before
                    // CreateNullifyProcessFile.
                    _coldHelper.WorkPath = coldProcessor.WorkPath;
                    filePath = _coldHelper.CreateNullifyProcessFile(connection.Id, processor.eXml, processor.DocumentKey, processor.LogDocID, processor.ProcessID);

                    operationResult = new WSColdWebService.OperationSummary();

                    // An empty path becomes a synthetic Error result, so local and web-service
                    // outcomes go through the same switch below.
                    if (string.IsNullOrEmpty(filePath))
                    {
                        operationResult.Status = WSColdWebService.OperationStatusEnum.Error;
                        operationResult.InsertQuery = "Não foi possível gerar o arquivo de evento para o Cold Processor";
                    }
                    else
                    {
                        operationResult.Status = WSColdWebService.OperationStatusEnum.FileCreated;
                    }
                }
                else
                {
                    _log.DebugFormat("Invocando ColdServiceWeb para gerar arquivo para o Cold Processor para o documento {0} - processo - {1}", processor.DocumentKey, processor.ProcessID);

                    // Remote route: the service URL comes from the connection, and the returned
                    // summary drives the same switch.
                    var coldService = new WSColdWebService.ColdWebService();
                    coldService.Url = connection.WebServiceAddress;

                    operationResult = coldService.InutCte(processor.eXml, Convert.ToInt32(connection.Id), processor.LogDocID, processor.ProcessID);
                    coldService.Dispose();
                }

                // Only Error and FileCreated are handled; any other status leaves the process
                // status unchanged and does not re-enqueue.
                switch (operationResult.Status)
                {
                    case WSColdWebService.OperationStatusEnum.Error:
                        _log.ErrorFormat("Erro processando envio de inutilização para o cold para o documento {0} - processo - {1} - Detalhes: {2}", processor.DocumentKey, processor.ProcessID, operationResult.InsertQuery);
                        Enqueue();
                        break;

                    case WSColdWebService.OperationStatusEnum.FileCreated:
                        _log.DebugFormat("Arquivo de inutilização do documento {0} gerado com sucesso para posterior inserção.", processor.DocumentKey);
                        // FileCreated counts as done here, since the file is inserted later by the
                        // Cold Processor.
                        _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.SetProcessStatus(processor.ProcessID, ProcessStatusEnum.Processed));
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any other failure inside the delivery is logged and the instance is retried
                // through Enqueue.
                _log.ErrorFormat("Erro inserindo inutilização no cold para o processo {0} - documento - {1} - Detalhes {2}", processor.ProcessID, processor.DocumentKey, ExceptionHelper.FormatExceptionMsg(ex));
                Enqueue();
            }
        }

        /// <summary>
        /// Recoloca neste a fila de envio do processamento de inutilização para o cold para tentar processar mais tarde.
        /// </summary>
        private void Enqueue()
        {
            // Setting Reprocess makes the next run skip the success log messages, so they are not
            // duplicated.
            processor.Reprocess = true;
            processor.QueueManager.ColdQueue.Enqueue(this);
        }

        public virtual string Name
        {
            get { return "ColdSendNulliFy"; }
        }

        /// <summary>
        /// Recupera processo de envio de inutilização para o cold caso haja erro no processamento
        /// </summary>
        /// <param name="ex"></param>
        public void Recovery(Exception ex)
        {
            try
            {
                // Reads processor, which Process assigns, to identify the process and document in
                // the log.
                var msgErro = $"Erro no processo de envio de inutilização para o cold do processo: {processor.ProcessID} - documento: {processor.DocumentKey} - Detalhes: {ex.Message}";
                _log.Error(msgErro, ex);

                // Loads proxies of the process and log document to attach the error message to.
                ProcessVO processProxy = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.LoadById(processor.ProcessID));
                LogDocumentVO logDocumentProxy = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.LoadById(processor.LogDocID));

                //Grava log da mercadoria com mensagem de problema ao enviar o cold                
                _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(processProxy, logDocumentProxy, MessageKindEnum.Geral, StatusMessages.Erro, JalvaTec.eFormsMessages.Messages.ErroInsercaoCold.GetHashCode()));

                //Altera o status do processo para erro
                _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.SetProcessStatus(processor.ProcessID, ProcessStatusEnum.Error));
            }
            catch (Exception ex2)
            {
                // A failure during recovery is only logged; the process status may then stay
                // unchanged.
                var msgErro = $"Erro no processo de recuperação do processo: {processor.ProcessID} - documento: {processor.DocumentKey}";
                _log.Error(msgErro, ex2);
            }
        }
        #endregion

        /// <summary>
        /// Subclasses build the nullify XML from the loaded process, including its ProcessData.
        /// </summary>
        public abstract string GetXmlNullifyB2B(ProcessVO process);

        /// <summary>
        /// Retorna o coldprocessor desta instância ou nulo caso não exista.
        /// </summary>
        /// <returns></returns>
        public abstract ColdInstanceVO GetColdProcessorInstance();
    }
}
