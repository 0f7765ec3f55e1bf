using log4net;
using JalvaTec.Core;
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Event;
using JalvaTec.eForms.New.Core.Business.Interfaces;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Cold;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Exceptions;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Queues;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract
{
    /// <summary>
    /// Provê estrutura necessária para a implementação de Abstract Cancel Event Processors,
    /// este é especificamente destinado ao processamento de eventos de cancelamento    
    /// </summary>
    public abstract class AbstractCancelEventProcessor : AbstractProcessor, ICancelEventProcessor
    {
        #region Fields & Properties

        protected EventProcessorDTO _eventProcessor;

        protected IRepositoryHelper _repositoryHelper = null;

        protected IOutputConnectionHelper _outputConnectionHelper = null;
        
        protected IProcessorHelper _processorHelper = null;

        protected ILog _log = LogFactory.Instance.GetLogger(LogFactory.SendEventLog);

        #endregion

        #region Constructor

        public AbstractCancelEventProcessor(EventProcessorDTO processorDTO)
            : base(processorDTO)
        {
            _eventProcessor = processorDTO;
        } 

        #endregion

        #region IProcessor Implementation

        /// <summary>
        /// Implementa IProcessor.Process() que por sua vez od processamentos comuns de todo sistema
        /// e expões dois métodos abstratos ProcessCancelEvent() e CheckAbortedDocuments() nos quais deverão conter lógicas especificas.
        /// </summary>
        public override void Process()
        {
            // A DatabaseException from any step below is not propagated: it is stored on the
            // processor data and the processor goes back to the front of the queue, so it is
            // retried ahead of other work.
            try
            {
                // The 30-second gate means a processor that comes back to the queue within 30
                // seconds of its last run is only requeued, not executed again.
                if (AllowProcess())
                {
                    // The timestamp is set before the checks run, so even a run that ends early or
                    // throws still starts a new 30-second wait.
                    _eventProcessor.LastExecution = DateTime.Now;
                    if (CheckAbortedDocuments())
                        ProcessCancelEvent();
                }
                else
                {
                    // Without this short pause, a processor that is not yet allowed to run would
                    // be dequeued and requeued in a tight loop.
                    Thread.Sleep(10); //para reduzir utilização de CPU
                    //redireciona para o gerenciador de fila (método protected assim invocado pela classe base, pois esta já possui uma instância do gerenciador)
                    _eventProcessor.QueueManager.Enqueue(this);
                }
            }
            catch (DatabaseException ex)
            {
                // The exception is recorded before requeueing so that whoever later handles the
                // processor can see why it came back.
                ProcessorData.DBException = ex;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
        } 

        #endregion

        #region Abstract NewProcessor Implementations

        /// <summary>
        /// Lógica específica de verificação de eventos de cancelamento abortados
        /// </summary>
        /// <returns>Retorna true caso seja necessário realizar cancelamento</returns>
        public abstract bool CheckAbortedDocuments();

        /// <summary>
        /// Lógica específica de processamento de eventos de cancelamento
        /// </summary>
        public abstract void ProcessCancelEvent();

        /// <summary>
        /// Avalia os itens relativos ao envio de cancelamento
        /// </summary>
        /// <returns>Retorna verdadeiro caso exista um tag relativo ao envio do cancelamento</returns>
        public abstract JalvaTec.eFormsMessages.Messages GetSendingEventMessage();

        /// <summary>
        /// Obtem o caminho do arquivo de schema de validação
        /// </summary>
        /// <returns>caminho do arquivo</returns>
        public abstract string GetSchemaFilePath();  

        public abstract string Code { get; }

        #endregion

        #region Common Event Processing Methods

        /// <summary>
        /// Verifica se o documento relacionado ao envento, já foi reenviado após o envio do evento.
        /// </summary>
        /// <returns></returns>
        protected bool ValidateReSentDocument()
        {
            var statusList = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.FindAllLogDocumentStatusEnum(_eventProcessor.LogDocID));
            var alreadyCancelled = _databaseFacade.InvokeSingleMethod(() => _servicesPool.EventService.HasPendingOrReceivedEvent(_eventProcessor.LogDocID, _eventProcessor.EventType, _eventProcessor.EventSequentialNumber));
            // Any of these four statuses blocks processing, whatever the event id or pending
            // state.
            var tryToProcessRewrittenin = statusList.Any(agg => agg == LogDocumentStatusEnum.Voided || agg == LogDocumentStatusEnum.Replaced
                || agg == LogDocumentStatusEnum.Annulment || agg == LogDocumentStatusEnum.Substitute);

            // A positive EventId skips the pending-or-received check; an id of zero or less is
            // allowed only when no such event exists yet for this document, type and sequence.
            return (_eventProcessor.EventId >= 1 || !alreadyCancelled) && !tryToProcessRewrittenin;
        }

        /// <summary>
        /// Verifica se este processo sofreu um reprocessamento e se está OK para processar o cancelamento
        /// </summary>
        /// <returns></returns>
        protected bool AllowProcess()
        {
            // Strictly greater than 30 seconds; with LastExecution at its default minimum value
            // the first call always passes.
            return DateTime.Now.Subtract(_eventProcessor.LastExecution).TotalSeconds > 30;
        }

        /// <summary>
        /// Salva o arquivo relativo ao evento
        /// </summary>
        /// <param name="procEventXml">Xml do Evento</param>
        protected void SaveProcEvent(string procEventXml)
        {
            // Anything that is neither a CTe nor an NFe event is named as MDFe, so a new document
            // type would be misnamed here.
            var docType = procEventXml.Contains("<eventoCTe") ? "CTe" : (procEventXml.Contains("<eventoNFe") ? "NFe" : "MDFe");
            // Example: docType "NFe", key without prefix "123", Code "110111", sequence 1 gives
            // "NFe123-110111-1-evt.xml".
            var eventFileName = $"{docType + _eventProcessor.DocumentKey.RemoveDocumentKeyPrefix()}-{Code}-{_eventProcessor.EventSequentialNumber}-evt.xml";

            // The file is only staged here; WriteFiles right after is what persists it.
            _repositoryHelper.AddFile(procEventXml, eventFileName, _eventProcessor.TorrelioJob.Id, _eventProcessor.DocumentKey, _eventProcessor.LogDocID);
            _repositoryHelper.WriteFiles();
        }
        /// <summary>
        /// Cria o processo de inserção do arquivo de evento no Cold para Log da Mercadoria
        /// </summary>
        /// <param name="procEventXml">Xml do Evento</param>
        /// <param name="coldProcessDic">Processos de inserção no Cold criados</param>
        protected void CreateColdEventProcess(string procEventXml, IDictionary<ProcessorDTO, ProcessVO> coldProcessDic)
        {
            var connection = _outputConnectionHelper.GetColdConnection(_eventProcessor.TorrelioJob);
            // A null connection list means no Cold output is configured, and nothing is created.
            connection?.ForEach(coldConnection => 
            {
                EventProcessorDTO processor = new EventProcessorDTO
                {
                    eXml = procEventXml,
                    RegistryProcessID = _eventProcessor.RegistryProcessID,
                    OutputConnection = coldConnection,
                    LogDocID = _eventProcessor.LogDocID,
                    QueueManager = _eventProcessor.QueueManager,
                    DocumentKey = _eventProcessor.DocumentKey,
                    TorrelioJob = _eventProcessor.TorrelioJob,
                    EventId = Convert.ToInt32(_eventProcessor.Event.Id),
                    EventSequentialNumber = _eventProcessor.EventSequentialNumber,
                    EventType = _eventProcessor.EventType,
                    ProcessDataID = _eventProcessor.ProcessDataID
                };

                // Entry jobs get a termination-check processor instead of a direct Cold send.
                var coldEventProcess = _processorHelper.GetProcessVO(coldConnection, _eventProcessor.TorrelioJob is TorrelioEntryJobVO ? ProcessorEnum.LogDaMercadoriaVerificaTermino : ProcessorEnum.ColdSendEvent, processor);

                if  (_eventProcessor.TorrelioJob is TorrelioEntryJobVO)
                {
                    // For entry jobs the process is created as WAITING until the document has the
                    // authorized-to-load status; entry-job processes are never added to
                    // coldProcessDic.
                    if (!_databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.HasStatus(_eventProcessor.LogDocID, LogDocumentStatusEnum.EntryAuthorized)))
                        coldEventProcess.ProcessStatus = ProcessStatusEnum.Waiting;
                }
                else
                    coldProcessDic[processor] = coldEventProcess;

                // The status is logged after any change to WAITING, so the log shows the status
                // that gets persisted.
                _log.DebugFormat("Criando processo de inserção do evento {0} no Cold com status '{1}' para o documento {2}", JalvaTec.Util.Extension.GetDescription(_eventProcessor.EventType), JalvaTec.Util.Extension.GetDescription(coldEventProcess.ProcessStatus), _eventProcessor.DocumentKey);
                _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.Create(coldEventProcess));
            }); 
        }
        #endregion
    }
}
