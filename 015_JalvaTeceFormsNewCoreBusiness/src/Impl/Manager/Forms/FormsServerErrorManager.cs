/*
 * Holds forms send processors whose forms server could not be reached and retries them once a
 * server answers. Add records each processor with its main and alternative server addresses under
 * lockObject. Start loops while _keepAlive is set and the instance is alive. Each pass swaps the
 * pending lists into Temp copies and probes every distinct address with DCSManager. Processors
 * whose main or alternative server answered have their DTOs queued on the forms batch queue; the
 * rest get throttled error and retry messages in the document log and are re-added through Add.
 * The loop stops once a pass leaves nothing pending.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Forms;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Instance;
using JalvaTec.eForms.New.Core.Business.Impl.Processor.Forms;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Facade;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Forms;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Queues;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Pools.Services;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.Services.Util;
using JalvaTec.Util.Log;
using log4net;
using JalvaTec.eFormsMessages;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager;

namespace JalvaTec.eForms.New.Core.Business.Impl.Manager.Forms
{
    public class FormsServerErrorManager : IFormsServerErrorManager, IThreadManager
    {
        /// <summary>
        /// Static lock guarding the live lists in Add and GetFormsList.
        /// </summary>
        private static object lockObject = new Object();
        private bool _keepAlive;
        /// <summary>
        /// True only while GetFormsList copies the live lists.
        /// </summary>
        private bool _inCopy;
        /// <summary>
        /// Add fills the live lists; the Temp lists hold the batch being checked in the current
        /// pass.
        /// </summary>
        private List<string> _serverAddress = new List<string>();
        private List<string> _serverAddressTemp = new List<string>();
        private List<FormsProcessorError> _formsProcess = new List<FormsProcessorError>();
        private List<FormsProcessorError> _formsProcessTemp = new List<FormsProcessorError>();
        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.FormsLog);
        private IServicesPool _pool = null;
        protected IDatabaseAccessFacade _databaseAccessFacade = null;


        public void Add(IProcessor formsProcessor)
        {
            try
            {
                lock (lockObject)
                {
                    // Waits while GetFormsList swaps the lists. _inCopy is set inside lockObject,
                    // so the lock also keeps out the copy.
                    while (_inCopy)
                    {
                        Thread.Sleep(100);
                    }
                    // Only FormsBatchSendProcessor is handled, using the first DTO's output
                    // connection. For any other type procDTO stays null, the cast below throws,
                    // and the catch logs it, so that processor is not recorded.
                    FormsProcessorDTO procDTO = null;
                    if (formsProcessor is FormsBatchSendProcessor)
                    {
                        procDTO = (FormsProcessorDTO)((FormsBatchSendProcessor)formsProcessor).ProcessorsList[0];
                    }
                    FormConnectionVO mainConn = (FormConnectionVO)procDTO.OutputConnection;
                    // Addresses are kept distinct, so a server shared by many processors is probed
                    // once per pass.
                    if (!_serverAddress.Contains(mainConn.DestAddress))
                        _serverAddress.Add(mainConn.DestAddress);
                    FormsProcessorError fpe = new FormsProcessorError();
                    fpe.Processor = formsProcessor;
                    fpe.ServerAddress = mainConn.DestAddress;
                    // The alternative server is probed too; either address answering releases the
                    // processor.
                    if (procDTO.AlternativeFormsConnection != null)
                    {
                        if (!_serverAddress.Contains(procDTO.AlternativeFormsConnection.DestAddress))
                            _serverAddress.Add(procDTO.AlternativeFormsConnection.DestAddress);
                        fpe.AlternativeServerAddress = procDTO.AlternativeFormsConnection.DestAddress;
                    }
                    _formsProcess.Add(fpe);
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Erro adicionando processo de envio forms. Detalhes: {0}", ExceptionHelper.FormatExceptionMsg(e));
            }
        }

        private void GetFormsList()
        {
            lock (lockObject)
            {
                try
                {
                    // Moves the live lists into Temp copies and clears them, so Add calls made
                    // during a pass land in fresh lists and are picked up in the next pass.
                    _inCopy = true;
                    _formsProcessTemp = new List<FormsProcessorError>(_formsProcess);
                    _serverAddressTemp = new List<string>(_serverAddress);
                    _formsProcess.Clear();
                    _serverAddress.Clear();
                }
                finally
                {
                    _inCopy = false;
                }
            }
        }

        public void Start()
        {
            while (_keepAlive && InstanceManager.InstanceIsAlive)
            {
                try
                {
                    // Each pass swaps, probes and re-enqueues, then puts back what is still
                    // unreachable. An exception in a pass is logged and the loop goes on.
                    GetFormsList();
                    VerifyFormsConnections();
                    AddRemainProcess();
                }
                catch (Exception e)
                {

                    _log.ErrorFormat("Erro verificando comunicação com servidores Forms. Detalhes: {0}", ExceptionHelper.FormatExceptionMsg(e));
                }

            }
        }

        private void AddRemainProcess()
        {
            // _formsProcess holds arrivals during this pass and _formsProcessTemp the
            // still-unreachable processors; the loop ends only when both are empty.
            if (_formsProcess.Count == 0 && _formsProcessTemp.Count == 0)
            {
                _keepAlive = false;
            }
            else
            {
                // Re-adding through Add recomputes the server addresses, so the next pass probes
                // them again.
                _formsProcessTemp.ForEach(fpe => Add(fpe.Processor));
            }
        }

        private void VerifyFormsConnections()
        {
            // Verifica a disponibilidade de cada server
            List<string> connectedAddress = new List<string>();
            _serverAddressTemp.ForEach(address =>
            {
                _log.DebugFormat("Verificando a disponibilidade do servidor forms no endereço: {0}", address);
                // A new DCSManager is built for each address; only addresses that answer go into
                // connectedAddress.
                DCSManager _dcsManager = new DCSManager();
                if (_dcsManager.ServerIsOnLine(address))
                {
                    connectedAddress.Add(address);
                    _log.DebugFormat("Comunicação restabelecida com o servidor forms no endereço {0}", address);
                }
                else
                {
                    _log.DebugFormat("Servidor forms no endereço {0} permanece indisponível", address);
                }
            }
                );
            IDictionary<long, List<IProcessor>> processors = new Dictionary<long, List<IProcessor>>();
            // Coloca na fila novamente os processos que podem retornar
            _formsProcessTemp.RemoveAll(fpe =>
            {
                if (connectedAddress.Contains(fpe.ServerAddress) || connectedAddress.Contains(fpe.AlternativeServerAddress))
                {
                    if (fpe.Processor is FormsBatchSendProcessor)
                    {
                        if (!processors.ContainsKey(((FormsBatchSendProcessor)fpe.Processor).ProcessorsList[0].TorrelioJob.Executor.Id))
                            processors[((FormsBatchSendProcessor)fpe.Processor).ProcessorsList[0].TorrelioJob.Executor.Id] = new List<IProcessor>();
                        processors[((FormsBatchSendProcessor)fpe.Processor).ProcessorsList[0].TorrelioJob.Executor.Id].Add(fpe.Processor);
                    }
                    return true;
                }
                return false;
            }
                );

            IFormsBatchQueueManager _formsBatchQueueManager = ((IFormsBatchQueueManager)SpringContextManager.Instance.GetObject("FormsBatchQueueManager"));
            // Each DTO of every released batch processor is queued on the forms batch queue on its
            // own.
            foreach (List<IProcessor> procs in processors.Values)
            {
                if (procs[0] is FormsBatchSendProcessor)
                {
                    foreach (IProcessor proc in procs)
                    {
                        foreach (ProcessorDTO procDTO in ((FormsBatchSendProcessor)proc).ProcessorsList)
                        {
                            _formsBatchQueueManager.EnqueueProcessor(procDTO);
                        }
                    }
                }
            }
            // Verifica se ficou muito tempo e registra as mensagens no log do documento
            _formsProcessTemp.ForEach(fpe => LogErrorAttemptStatus(fpe.Processor));
            // Mantém na fila apenas os que ainda estão inacessíveis
            _serverAddressTemp.RemoveAll(connectedAddress.Contains);
        }

        private void LogErrorAttemptStatus(IProcessor proc)
        {
            if (proc is FormsBatchSendProcessor)
            {
                foreach (ProcessorDTO procDTO in ((FormsBatchSendProcessor)proc).ProcessorsList)
                {
                    var diffTime = DateTime.Now.Subtract(procDTO.LastLogEntry);
                    // With LastLogEntry at 10:00, a check at 10:03 skips, while one at 10:06
                    // writes the messages and stamps the new time.
                    if (diffTime.TotalMinutes < 5)
                        continue;
                    procDTO.LastLogEntry = DateTime.Now;
                    // Loads the process and log document by id to attach an error message followed
                    // by a waiting-to-retry message.
                    ProcessVO process = _databaseAccessFacade.InvokeSingleMethod<ProcessVO>(() => _pool.ProcessService.LoadById(procDTO.ProcessID));
                    LogDocumentVO logDocument = _databaseAccessFacade.InvokeSingleMethod<LogDocumentVO>(() => _pool.LogDocumentService.LoadById(procDTO.LogDocID));
                    _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(process, logDocument, MessageKindEnum.Geral, JalvaTec.eForms.New.Core.Business.Model.Enum.StatusMessages.Erro, Messages.ErroComunicacaoServidorForms.GetHashCode(), null, JalvaTec.eForms.New.Core.Business.Model.Enum.MessageType.Geral));
                    _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(process, logDocument, MessageKindEnum.Geral, JalvaTec.eForms.New.Core.Business.Model.Enum.StatusMessages.Aguardando, Messages.TentandoComunicarNovamente.GetHashCode(), null, JalvaTec.eForms.New.Core.Business.Model.Enum.MessageType.Geral));
                }
            }
        }
    }

    /// <summary>
    /// One failed processor with the addresses that can release it; AlternativeServerAddress stays
    /// null when the DTO has no alternative connection.
    /// </summary>
    class FormsProcessorError
    {
        public string ServerAddress;
        public string AlternativeServerAddress;
        public IProcessor Processor;
    }
}
