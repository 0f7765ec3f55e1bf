using JalvaTec.Util;
using log4net;
using JalvaTec.Core;
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Event;
using JalvaTec.eForms.New.Core.Business.Exceptions;
using JalvaTec.eForms.New.Core.Business.Interfaces;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.TORRELIOLinkComponent;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Business.Util;
using JalvaTec.eForms.New.Core.Exceptions;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Queues;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.Threading;

namespace JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract
{    
    /// <summary>
    /// Provê estrutura necessária para a implementação de Abstract CCe Event Processors,
    /// este é especificamente destinado ao processamento de eventos de CCe    
    /// </summary>
    public abstract class AbstractCCeEventProcessor : AbstractProcessor, ICCeEventProcessor
    {
        protected ILog _log = LogFactory.Instance.GetLogger(LogFactory.SendEventLog);

        #region Fields & Properties

        protected IRepositoryHelper _repositoryHelper = null;

        protected IOutputConnectionHelper _outputConnectionHelper = null;
        
        protected IProcessorHelper _processorHelper = null;

        protected EventProcessorDTO _processorDTO;

        public abstract string Code { get; }

        #endregion

        #region Constructor

        public AbstractCCeEventProcessor(EventProcessorDTO processorDTO)
            : base(processorDTO) 
        {
            _processorDTO = processorDTO;
        } 

        #endregion

        #region IProcessor Implementation

        /// <summary>
        /// Implementa IProcessor.Process() que por sua vez od processamentos comuns de todo sistema
        /// e expões um método abstrato CCeEvent() no qual as implementações concretas deverão prover lógicas especificas.
        /// </summary>
        public override void Process()
        {
            // A DatabaseException is stored on the processor data and the processor is put back at
            // the front of the queue instead of failing.
            try
            {
                if (AllowProcess())
                {
                    //atualização de ultima execução por DTO, serve como trava no processo para evitar que instancias concorrentes possam ser incluidas na fila (caso ao término de algum processamento, elas voltem para fila.
                    _processorDTO.LastExecution = DateTime.Now;
                    // LastExecution is updated before CCeEvent runs, so a failed or slow run still
                    // waits 30 seconds before the next attempt.
                    CCeEvent();
                }
                else
                {
                    // Without the pause, a processor that is still inside its 30-second window
                    // would spin through the queue.
                    Thread.Sleep(10); //para reduzir utilização de CPU
                    //redireciona para o gerenciador de fila (método protected assim invocado pela classe base, pois esta já possui uma instância do gerenciador)
                    _processorDTO.QueueManager.Enqueue(this);
                }
            }
            catch (DatabaseException ex)
            {
                ProcessorData.DBException = ex;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }

        } 

        private bool AllowProcess()
        {
            // Strictly more than 30 seconds since the last run; a never-run DTO with the minimum
            // date passes at once.
            return DateTime.Now.Subtract(_processorDTO.LastExecution).TotalSeconds > 30;
        }

        /// <summary>
        /// Intentionally empty here: errors that reach Recovery for CCe events leave no status or
        /// log-message change from this class.
        /// </summary>
        public override void Recovery(Exception ex)
        {
        } 
        #endregion

        #region Abstract NewProcessor Implementations

        /// <summary>
        /// Lógica específica de processamento de evento CCe
        /// </summary>
        public abstract void CCeEvent();

        #endregion

        #region Common Event Processing Methods

        /// <summary>
        /// Obtem a conexão de retorno de formulários via connectorType e printServerAddres de um dado ExtraDoc
        /// </summary>
        /// <param name="processor">Processador cujos dados adicionais contêm os parâmetros necessários para o reconhecimento da conexão de formulários.</param>
        /// <returns>FormConnectionVO</returns>
        public FormConnectionVO GetFormsConnection(IProcessor processor)
        {
            // Verifica se é um grupo e se há jobs dentro dele
            if (processor.ProcessorData.TorrelioJob.TorrelioLinkComponent is TorrelioLinkGroupVO linkGroup
                && linkGroup.Children.Count > 0)
            {
                // Verifica a conexão de cada uma das conexões
                foreach(var link in linkGroup.Children)
                {
                    // Only the first FORMS child is considered; any other connection types are
                    // skipped.
                    switch(link.OutputConnection.ConnectionType)
                    {
                        // Retorna se encontrar uma conexão de formulários
                        case OutputConnectionType.Form:
                            // A forms connection named by the print server address in the extra
                            // data wins; the child's own connection is the fallback.
                            var formConn = _databaseFacade.InvokeSingleMethod(() => _servicesPool.FormsConnectionService.GetFormsConnectionByPrintServerAddressInExtraDoc(processor.ProcessorData.AddDataXml));
                            return formConn ?? (FormConnectionVO)link.OutputConnection;

                        default: continue;
                    }
                }
            }

            // Senão, verifica se é uma conexão de formulários
            // OBS: Foi feito assim para manter a lógica da Advanced Capture já existente
            if (processor.ProcessorData.TorrelioJob.TorrelioLinkComponent.OutputConnection.ConnectionType == OutputConnectionType.Form)
                return (FormConnectionVO)processor.ProcessorData.TorrelioJob.TorrelioLinkComponent.OutputConnection; // Deve ser feito o cast para o tipo filho, é necessário para o processador posterior buscar as configurações

            // Null when neither a group child nor the job's own connection is of FORMS type.
            return null;
        }

        /// <summary>
        /// Salva o arquivo relativo ao evento
        /// </summary>
        /// <param name="procEventXml">Xml do Evento</param>
        protected void SaveProcEvent(string procEventXml)
        {
            // Unlike the cancel processor, the document key is used as is, without a type prefix
            // or prefix removal.
            var eventFileName = $"{_processorDTO.DocumentKey}-{Code}-{_processorDTO.EventSequentialNumber}-evt.xml";

            _repositoryHelper.AddFile(procEventXml, eventFileName, _processorDTO.TorrelioJob.Id, _processorDTO.DocumentKey, _processorDTO.LogDocID);
            _repositoryHelper.WriteFiles();
        }

        /// <summary>
        /// Cria o processo de inserção do arquivo de evento no Cold para Log da Mercadoria
        /// </summary>
        /// <param name="procEventXml">Xml do Evento</param>
        /// <param name="coldProcessDic">Processos de inserção no Cold criados</param>
        protected void CreateColdEventProcess(string procEventXml, IDictionary<ProcessorDTO, ProcessVO> coldProcessDic)
        {
            var connections = _outputConnectionHelper.GetColdConnection(_processorDTO.TorrelioJob);

            // No configured Cold connections means no process is created and coldProcessDic is
            // left unchanged.
            if (connections == null) return;

            connections.ForEach(coldConnection =>
            {
                var processorDTO = new EventProcessorDTO
                {
                    eXml = procEventXml,
                    RegistryProcessID = _processorDTO.RegistryProcessID,
                    OutputConnection = coldConnection,
                    LogDocID = _processorDTO.LogDocID,
                    QueueManager = _processorDTO.QueueManager,
                    DocumentKey = _processorDTO.DocumentKey,
                    TorrelioJob = _processorDTO.TorrelioJob,
                    EventId = Convert.ToInt32(_processorDTO.Event.Id),
                    EventSequentialNumber = _processorDTO.EventSequentialNumber,
                    EventType = _processorDTO.EventType,
                    ProcessDataID = _processorDTO.ProcessDataID
                };

                var coldEventProcess = _processorHelper.GetProcessVO(coldConnection, _processorDTO.TorrelioJob is TorrelioEntryJobVO ? ProcessorEnum.LogDaMercadoriaVerificaTermino : ProcessorEnum.ColdSendEvent, processorDTO);

                // Entry-job processes wait for the authorized-to-load status and are never added
                // to coldProcessDic; all other processes are.
                if (_processorDTO.TorrelioJob is TorrelioEntryJobVO)
                {
                    if (!_databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.HasStatus(_processorDTO.LogDocID, LogDocumentStatusEnum.EntryAuthorized)))
                        coldEventProcess.ProcessStatus = ProcessStatusEnum.Waiting;
                }
                else
                    coldProcessDic[processorDTO] = coldEventProcess;

                _log.DebugFormat("Criando processo de inserção do evento {0} no Cold com status '{1}' para o documento {2}", _processorDTO.EventType.GetDescription(), coldEventProcess.ProcessStatus.GetDescription(), _processorDTO.DocumentKey);
                _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.Create(coldEventProcess));
            });
        }

        #endregion
    }
}
