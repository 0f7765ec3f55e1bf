/*
 * Runs a background loop that confirms whether queued print jobs were actually printed, using
 * records pulled from each connected Impression Control endpoint. Callers queue jobs with
 * AddPrintJob into a dictionary guarded by a static lock, and that call also starts the "GCI"
 * connector thread, which runs Start. Every 20 seconds Start takes five steps in order: store
 * newly printed documents as print records, move the queued jobs into a working list, match that
 * list against the stored records in batches, abort jobs older than the configured timeout, and
 * then re-queue what is left. When both the queue and the working list are empty, the thread is
 * removed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using JalvaTec.eForms.DataServices;
using JalvaTec.eForms.New.Core.Business.Impl.Cache;
using JalvaTec.eForms.New.Core.Business.Impl.Cache.OutDocuments;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Instance;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.ServiceThreads;
using ConnectorServiceThreadManager = JalvaTec.eForms.New.Core.Business.Impl.Manager.ServiceThreads.ConnectorServiceThreadManager;
using JalvaTec.eForms.New.Core.Services.Impl.Pool.Factory;
using JalvaTec.eForms.New.ICTeServices;
using JalvaTec.eForms.New.Core.IBusiness;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.Remoting;
using JalvaTec.eForms.Services;
using log4net;
using JalvaTec.NFe.Impression.Control.Interface;
using JalvaTec.Util.Log;
using JalvaTec.Services.Util;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Impl.Util;
using JalvaTec.eForms.New.Core.Services.Impl.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Parameters;
using System.Diagnostics;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Pools.Services;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Facade;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.PrintManager;
using JalvaTec.eForms.New.Core.Business.Impl.Util.Printer;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Transaction;
using JalvaTec.eForms.New.Core.Interfaces;

namespace JalvaTec.eForms.New.Core.Business.Impl.Manager.Print
{
    /// <summary>
    /// Acts both as the print-control manager and as the worker body of the "GCI" connector thread,
    /// because Start runs the polling loop.
    /// </summary>
    public class PrintControlManager : IPrintControlManager, IThreadManager
    {
        /// <summary>
        /// Static lock, so every instance shares it; it guards _processDictionary between callers
        /// of AddPrintJob and the snapshot taken in GetJobList.
        /// </summary>
        private static readonly Object _lockObj = new Object();
        /// <summary>
        /// Batch size for the printed-record lookups in UpdatePrintedJobs; a working list of
        /// exactly 100 jobs still goes through the single-query path.
        /// </summary>
        private const int _limitRows = 100;
        #region Private Fields

        /// <summary>
        /// Holds the destination addresses of queued jobs, each address stored once.
        /// </summary>
        private readonly List<string> ActiveFormsList = new List<string>();
        /// <summary>
        /// Set to true only while GetJobList copies and clears the queue; AddPrintJob polls it
        /// every 100 ms before touching the dictionary.
        /// </summary>
        private bool _inCopy = false;

        /// <summary>
        /// Gives access to the services used here (process, log document, print record, message,
        /// status and form connection), resolved from the Spring context in the constructor.
        /// </summary>
        private IServicesPool _pool;
        /// <summary>
        /// _log records the flow of each cycle, while _detailLog gets one line for each row
        /// returned by Impression Control.
        /// </summary>
        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.PrintControl);
        private ILog _detailLog = LogFactory.Instance.GetLogger(LogFactory.DetailPrintControl);

        /// <summary>
        /// Used by CallPrint to create the integration process for jobs that have integration.
        /// </summary>
        private IIntegrationHelper _integrationHelper = null;
        #endregion

        #region Public Fields
        /// <summary>
        /// Every service call in this class goes through this facade, either one call at a time
        /// with InvokeSingleMethod or as a batch of queued methods with InvokeTransactionMethods.
        /// </summary>
        protected IDatabaseAccessFacade _databaseAccessFacade;
        /// <summary>
        /// Dictionario com os processos de impressão identificados.
        /// </summary>
        private IDictionary<IReceivePrintProcessDTO, IReceivePrintProcessDTO> _processDictionary = new Dictionary<IReceivePrintProcessDTO, IReceivePrintProcessDTO>();
        /// <summary>
        /// Lista de formulários que estão conectados no sistema.
        /// </summary>
        List<string> _formsConn = new List<string>();
        /// <summary>
        /// Lista de processos que foram identificados no dicionario _processDictionary.
        /// </summary>
        private List<IReceivePrintProcessDTO> _printProcesses = new List<IReceivePrintProcessDTO>();
        #endregion

        #region Constructors
        /// <summary>
        /// Both dependencies are fetched by object name from the Spring context, so construction
        /// needs the "ServicesPool" and "DatabaseAccessFacade" objects to be registered.
        /// </summary>
        public PrintControlManager()
        {
            _pool = (IServicesPool)SpringContextManager.Instance.GetObject("ServicesPool");
            _databaseAccessFacade = (IDatabaseAccessFacade)SpringContextManager.Instance.GetObject("DatabaseAccessFacade");
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Queues a job for confirmation and makes sure the polling thread exists. Duplicates are
        /// detected by the DTO's own equality, since the DTO is both key and value, and a duplicate
        /// is neither added again nor has its address recorded a second time.
        /// </summary>
        public void AddPrintJob(IReceivePrintProcessDTO printProcess)
        {
            lock (_lockObj)
            {
                // Waits while GetJobList is swapping the queue into the working list, so a job is
                // not added to a dictionary that is about to be cleared.
                while (_inCopy) { Thread.Sleep(100); }

                if (!_processDictionary.ContainsKey(printProcess))
                {
                    _processDictionary[printProcess] = printProcess;

                    if (!ActiveFormsList.Contains(printProcess.DestAddress)) ActiveFormsList.Add(printProcess.DestAddress);
                }

                // Starts the "GCI" thread at AboveNormal priority if it is not running. The call
                // is made for every job, duplicates included, so the first queued job is what
                // starts polling.
                if (!ConnectorServiceThreadManager.Instance.ThreadIsAlive("GCI")) ConnectorServiceThreadManager.Instance.CreateThread("PrintControlManager", "GCI", ThreadPriority.AboveNormal, true, null);
            }
        }

        /// <summary>
        /// Loop principal do gerenciador de controle de impressões.
        /// </summary>
        public void Start()
        {
            _log.Info("Gerenciador de impressão controlada inicializado");

            // Runs until the "GCI" thread is removed, which AddRemainJobs does when nothing is
            // pending, or until the instance is no longer alive.
            while (ConnectorServiceThreadManager.Instance.ThreadIsAlive("GCI") && InstanceManager.InstanceIsAlive)
            {
                // Opens one NHibernate session scope for each cycle, and the 20-second wait
                // happens inside that scope.
                using (Spring.Data.NHibernate.Support.SessionScope session = SessionHelper.CreateSessionScope())
                {
                    //Espera a execução de atualização das impressões.
                    Thread.Sleep(20000);
                    try
                    {
                        // The order matters. Printed records must be stored before
                        // UpdatePrintedJobs reads them, and GetJobList must fill _printProcesses
                        // before it is batched, timed out or re-queued.
                        GetDocumentsFromImpressionControl();
                        GetJobList();
                        UpdatePrintedJobs();
                        CheckJobTime();
                        AddRemainJobs();
                    }
                    catch (Exception ex)
                    {
                        _log.FatalFormat("Erro no controle de impressão. Detalhes: {0}", ExceptionHelper.FormatExceptionMsg(ex));
                        // GetJobList has already cleared the queue, so the working list is pushed
                        // back into it here; otherwise the jobs of a failed cycle would be lost.
                        _printProcesses.ForEach(AddPrintJob);
                    }
                    finally
                    {
                        session.Close();
                        session.Dispose();
                    }
                }
            }
            _log.Info("Gerenciador de impressão controlada finalizado");
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Método para remover threads que não serão mais necesárias. A remoção é realizada quando a varíavel 
        /// _processes (necesaria para lógica) e a variavel _activeProcesses (que contem os processos ativos no 
        /// momento da execução) estão vázias.
        /// </summary>
        private void AddRemainJobs()
        {
            lock (_lockObj)
            {
                // Only when both the working list and the queue are empty is the thread removed. A
                // job queued during this cycle keeps the dictionary non-empty and so keeps the
                // loop alive.
                if (_printProcesses.Count == 0 && _processDictionary.Count == 0)
                {
                    _log.Info("Removendo PrintControlManager do gerenciador de threads.");
                    ConnectorServiceThreadManager.Instance.RemoveThread("GCI");
                    return;
                }
            }

            // Puts every unconfirmed, non-timed-out job back into the queue so the next GetJobList
            // picks it up again.
            _printProcesses.ForEach(AddPrintJob);
        }

        /// <summary>
        /// Matches the working list against stored printed records and removes the matched jobs
        /// from it, asking for at most _limitRows jobs per query. Example with 250 jobs: Content =
        /// 2, so two batches of 100 are cut from the front; totalProcess goes 250, 150, 50, the
        /// last 50 are queried directly on _printProcesses, and the unmatched leftovers of both
        /// batches are appended back.
        /// </summary>
        private void UpdatePrintedJobs()
        {
            if (_printProcesses.Count > 0)
            {
                // For 1 to 100 jobs, a single query and a single processing pass are run over the
                // whole list.
                if (!(_printProcesses.Count > _limitRows))
                {
                    List<LogDocumentPrintVO> logDocumentPrinteds =
                        _databaseAccessFacade.InvokeSingleMethod<List<LogDocumentPrintVO>>(() => _pool.LogDocumentPrintService.GetLogDocumentPrintedsByLogDocIds(_printProcesses));
                    ProcessLogDocumentPrinteds(logDocumentPrinteds, _printProcesses);
                }
                else
                {
                    // Gives the number of full batches; a remainder smaller than _limitRows stays
                    // in _printProcesses for the query after the loop.
                    int Content = _printProcesses.Count / _limitRows;
                    int totalProcess = _printProcesses.Count;

                    List<IReceivePrintProcessDTO> pProcesses = new List<IReceivePrintProcessDTO>();
                    List<IReceivePrintProcessDTO> aux = new List<IReceivePrintProcessDTO>();

                    for (int i = 1; i <= Content; i++)
                    {
                        // GetRange returns a separate list, so the matched jobs
                        // ProcessLogDocumentPrinteds removes from pProcesses are dropped, and only
                        // the unmatched ones reach aux.
                        pProcesses = _printProcesses.GetRange(0, _limitRows);
                        _printProcesses.RemoveRange(0, _limitRows);

                        List<LogDocumentPrintVO> logDocumentPrinteds = _databaseAccessFacade.InvokeSingleMethod<List<LogDocumentPrintVO>>(() => _pool.LogDocumentPrintService.GetLogDocumentPrintedsByLogDocIds(pProcesses));
                        ProcessLogDocumentPrinteds(logDocumentPrinteds, pProcesses);
                        aux.AddRange(pProcesses);
                        totalProcess -= _limitRows;
                    }

                    // Is zero when the count is an exact multiple of _limitRows, for example 200,
                    // and then the now empty _printProcesses is not queried.
                    if (totalProcess > 0)
                    {
                        List<LogDocumentPrintVO> logDocumentPrinteds = _databaseAccessFacade.InvokeSingleMethod<List<LogDocumentPrintVO>>(() => _pool.LogDocumentPrintService.GetLogDocumentPrintedsByLogDocIds(_printProcesses));
                        ProcessLogDocumentPrinteds(logDocumentPrinteds, _printProcesses);
                    }
                    // Returns the unmatched jobs from the full batches to the working list, so
                    // CheckJobTime and AddRemainJobs still see them.
                    _printProcesses.AddRange(aux);
                }
            }
        }


        /// <summary>
        /// Método para atualizar a lista de impressões pendentes de documento do sistema e retirar da lista os 
        /// itens que foram impressos (atualizados pelo impression control).
        /// </summary>
        private void ProcessLogDocumentPrinteds(List<LogDocumentPrintVO> logDocumentPrinteds, List<IReceivePrintProcessDTO> printProcesses)
        {
            // All writes for one call are queued on this manager and committed together at the
            // end, including the integration work CallPrint adds.
            ITransactionMethodsManager transactionManager = (ITransactionMethodsManager)SpringContextManager.Instance.GetObject("TransactionMethodsManager");

            // With no printed records, nothing is written and the transaction manager is never
            // run.
            if (logDocumentPrinteds.Count > 0)
            {
                // IDs of the log documents that have a printed record; a job is confirmed only if
                // its LogDocID is in this list.
                List<long> logDocIds = logDocumentPrinteds.Select(x => x.LogDocument.Id).ToList();

                // Deletes every returned printed record, including any whose document matches no
                // job in this list.
                foreach (LogDocumentPrintVO logDocumentPrinted in logDocumentPrinteds)
                {
                    transactionManager.AddMethod(() => _pool.LogDocumentPrintService.Delete(logDocumentPrinted));
                }

                // Walks backwards so that RemoveAt(i) does not shift the jobs not yet visited.
                for (int i = printProcesses.Count - 1; i >= 0; i--)
                {
                    IReceivePrintProcessDTO printProcess = printProcesses[i];

                    if (!logDocIds.Contains(printProcess.LogDocID))
                    {
                        _log.Debug("lista de logdocids não contem o logdocid = " + printProcess.LogDocID);
                        continue;
                    }

                    // Each confirmed job loads its log document and its process one by one,
                    // outside the queued transaction.
                    LogDocumentVO logDocument = _databaseAccessFacade.InvokeSingleMethod<LogDocumentVO>(() => _pool.LogDocumentService.LoadById(printProcess.LogDocID));
                    ProcessVO process = _databaseAccessFacade.InvokeSingleMethod<ProcessVO>(() => _pool.ProcessService.GetById(printProcess.ProcessID));

                    // When a document has several printed records, the date of the first one in
                    // the list is used for both the status and the message.
                    DateTime printedDate = logDocumentPrinteds.FirstOrDefault(x => x.LogDocument.Id.Equals(printProcess.LogDocID)).PrintedDate;

                    transactionManager.AddMethod(() => _pool.LogDocumentStatusService.Create(
                        new LogDocumentStatusVO()
                        {
                            Document = logDocument,
                            Process = process,
                            Kind = (LogDocumentStatusEnum)printProcess.Kind,
                            StatusDate = printedDate
                        }
                    ));

                    // The message code is the enum value of the Messages entry picked from the
                    // job's Kind; Kind values with no case in the switch fall back to
                    // DocumentoImpresso.
                    string message = MessageFactory.Geral.GetMessage(GetMessageEnumByDocumentStatusEnum((LogDocumentStatusEnum)printProcess.Kind).GetHashCode());
                    // The description is cut to at most 500 characters; the null-conditional
                    // leaves it null when the lookup returns null.
                    transactionManager.AddMethod(() => _pool.LogDocumentMessageService.Create(
                        new LogDocumentMessageVO()
                        {
                            Document = logDocument,
                            Process = process,
                            MessageDate = printedDate,
                            Kind = MessageKindEnum.Geral,
                            MessageType = JalvaTec.eForms.New.Core.Business.Model.Enum.MessageType.Geral,
                            Status = StatusMessages.Sucesso,
                            MessageCode = GetMessageEnumByDocumentStatusEnum((LogDocumentStatusEnum)printProcess.Kind).GetHashCode(),
                            MessageDesc = message?.Substring(0, Math.Min(500, message.Length))
                        }
                    ));

                    // This sets the status on the loaded process object, which is the same object
                    // handed to CallPrint as the base process.
                    process.ProcessStatus = (ProcessStatusEnum.Processed);
                    // Passes printed = true and the shared transaction manager, so any integration
                    // process is committed together with the status and message.
                    CallPrint(printProcess, true, process, transactionManager);

                    // A confirmed job leaves the list, so it is not timed out or re-queued later
                    // in the cycle.
                    printProcesses.RemoveAt(i);
                }

                // Runs every queued delete, status create, message create and integration call in
                // one invocation with NHibernate's Auto flush mode.
                _databaseAccessFacade.InvokeTransactionMethods(transactionManager, NHibernate.FlushMode.Auto);
            }
        }

        /// <summary>
        /// Maps a print status to the message used for the printed-status record. Statuses with
        /// no case keep the default, DocumentoImpresso.
        /// </summary>
        private JalvaTec.eFormsMessages.Messages GetMessageEnumByDocumentStatusEnum(LogDocumentStatusEnum statusEnum)
        {
            JalvaTec.eFormsMessages.Messages messageEnum = JalvaTec.eFormsMessages.Messages.DocumentoImpresso;

            switch (statusEnum)
            {
                case LogDocumentStatusEnum.Printed:
                    messageEnum = JalvaTec.eFormsMessages.Messages.DocumentoImpresso;
                    break;
                case LogDocumentStatusEnum.Reprinted:
                    messageEnum = JalvaTec.eFormsMessages.Messages.DocumentoReImpresso;
                    break;
                case LogDocumentStatusEnum.PrintedInFS:
                    messageEnum = JalvaTec.eFormsMessages.Messages.DocumentoImpressoContingencia;
                    break;
                // PrintedInDPEC and PrintedInEPEC both map to the same electronic-contingency
                // message.
                case LogDocumentStatusEnum.PrintedInDPEC:
                    messageEnum = JalvaTec.eFormsMessages.Messages.DocumentoImpressoContingenciaEletronica;
                    break;
                case LogDocumentStatusEnum.PrintedInFSDA:
                    messageEnum = JalvaTec.eFormsMessages.Messages.DocumentoImpressoContingenciaFSDA;
                    break;
                case LogDocumentStatusEnum.PrintedInSVC:
                    messageEnum = JalvaTec.eFormsMessages.Messages.DocumentoImpressoContingenciaSVC;
                    break;
                case LogDocumentStatusEnum.PrintedInEPEC:
                    messageEnum = JalvaTec.eFormsMessages.Messages.DocumentoImpressoContingenciaEletronica;
                    break;
            }

            return messageEnum;
        }

        /// <summary>
        /// Método para buscar os processos de impressão da base de dados.
        /// </summary>
        private void GetJobList()
        {
            // The lock covers the whole try/finally, so _inCopy is true only while this thread
            // holds the lock.
            lock (_lockObj)
            try
            {
                _inCopy = true;
                // Copies the queued jobs into a new working list and empties the queue. From here
                // on, the jobs exist only in _printProcesses until AddRemainJobs or the catch in
                // Start queues them again.
                _printProcesses = new List<IReceivePrintProcessDTO>(_processDictionary.Values);
                _processDictionary.Clear();
            }
            finally
            {
                _inCopy = false;
            }
        }

        /// <summary>
        /// Método para marcar processos atrasados conforme configuração.
        /// </summary>
        private void CheckJobTime()
        {
            // A job times out when its age in whole-and-fractional minutes reaches the configured
            // limit. Example: StartDate 10:00, now 10:31 and a limit of 30 give 31 ≥ 30, so the
            // job is aborted.
            List<IReceivePrintProcessDTO> timeOutList = _printProcesses.FindAll(pp => DateTime.Now.Subtract(pp.StartDate).TotalMinutes >= GeneralSettingsCache.GeneralSettingsConfig.XmlObject.AbortConfirmImpressionTimeOut);
            timeOutList.ForEach(pp =>
            {
                ProcessVO proc = _databaseAccessFacade.InvokeSingleMethod<ProcessVO>(() => _pool.ProcessService.LoadById(pp.ProcessID));
                LogDocumentVO logdoc = _databaseAccessFacade.InvokeSingleMethod<LogDocumentVO>(() => _pool.LogDocumentService.LoadById(pp.LogDocID));

                _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(
                    proc,
                    logdoc, // Tive que usar a entidade inteira neste ponto e nos dois seguintes pois estava acontecendo um ObjectDeletedException no método invoke do _databaseAccessFacade.
                   JalvaTec.eForms.New.Core.Business.Model.Enum.MessageKindEnum.Geral
                   , JalvaTec.eForms.New.Core.Business.Model.Enum.StatusMessages.Erro
                   , (int)JalvaTec.eFormsMessages.Messages.DocumentoNaoImpressoNoIntervaloDeTempoConfigurado
                   , null
                   , JalvaTec.eForms.New.Core.Business.Model.Enum.MessageType.Geral
                   ));

                _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.SetProcessStatus(pp.ProcessID, ProcessStatusEnum.Aborted));

                CallPrint(pp, false, null);
                _log.DebugFormat("Documento {0} não foi impresso", pp.DocumentKey);
            }
           );

            _log.DebugFormat("Removendo {0} processos excedidos o tempo limite de um total de {1} processos pendentes",
              timeOutList.Count, _printProcesses.Count);

            // Removes the timed-out jobs so they are not re-queued; they are the exact same DTO
            // instances FindAll returned.
            _printProcesses.RemoveAll(timeOutList.Contains);

            _log.DebugFormat("{0} processos restantes", _printProcesses.Count);
        }

        /// <summary>
        /// Método para buscar os documentos já impressos do Impression Control.
        /// </summary>
        private void GetDocumentsFromImpressionControl()
        {
            //Busca lista de conexões do form 
            List<long> connectionIds = _databaseAccessFacade.InvokeSingleMethod<List<long>>(() => _pool.ProcessService.GetPendingProcessForConnectionIdByKind(ProcessorEnum.FormsReceive));

            //Faz o update da lista de _formsConn que armazena a array de conexões
            UpdateListFormsConnection(connectionIds);

            //Para cada form na lista _formsConn faz a busca no impression controller
            foreach (string destAddress in _formsConn)
            {
                // Builds a .NET Remoting TCP URI from the connection's destination address and the
                // configured Impression Control port.
                string icServerURI = "tcp://" + destAddress + ":" + GeneralSettingsCache.GeneralSettingsConfig.XmlObject.PortImpressionControl + "/ImpressionControl";
                string serverName = GeneralSettingsCache.GeneralSettingsConfig.XmlObject.ServerName;
                string serviceName = OutCacheManager.Instance.ConnectorInstance.ServiceName;

                try
                {
                    _log.DebugFormat("Buscando impressões do endereço {0}", icServerURI);
                    // Activator.GetObject only creates a proxy; a failure to connect shows up on
                    // the first remote call and is caught per address, so other addresses are
                    // still polled.
                    IImpressionControl icServer = (IImpressionControl)Activator.GetObject(typeof(IImpressionControl), icServerURI);
                    // The server and service names identify this connector to Impression Control
                    // when it asks for printed documents.
                    DataTable dtDocsPrinteds = icServer.getDocumentsPrinted(serverName, serviceName, false);

                    // The last row is taken as the newest event; its DATE and ID are sent back
                    // before the rows are stored here, so rows that fail to store below are not
                    // asked for again.
                    if (dtDocsPrinteds.Rows.Count > 0)
                    {
                        //Última linha retornada
                        DataRow dr = dtDocsPrinteds.Rows[dtDocsPrinteds.Rows.Count - 1];

                        _log.DebugFormat("Atualizando {0} documento(s) retornados pelo Impression Control: {1}", dtDocsPrinteds.Rows.Count, icServerURI);

                        //Pega a ultima data
                        string date = Convert.ToString(dr["DATE"]);
                        //Pega o id do registro mais recente
                        int id = Convert.ToInt32(dr["ID"]);

                        _log.DebugFormat("Enviando solicitação de atualização dos registros do impression control. Servidor: {0} , Serviço: {1}",
                            serverName,
                            serviceName);

                        // Marks everything up to this date and id as processed on the Impression
                        // Control side.
                        icServer.setLastEventProcessed(serverName, serviceName, date, id);
                    }
                    else
                        _log.DebugFormat("Nenhuma impressão retornada para o endereço {0}", icServerURI);

                    //***************************************
                    //Percore os documentos e os atualiza
                    //***************************************
                    foreach (DataRow dr in dtDocsPrinteds.Rows)
                    {
                        LogDocumentPrintVO docPrinted = new LogDocumentPrintVO();
                        try
                        {
                            long logDocId = Convert.ToInt64(dr["LOGDOCID"]);

                            // A row whose log document does not exist is skipped, and it gets no
                            // detail log line either.
                            bool bDocExists = this._databaseAccessFacade.InvokeSingleMethod<bool>(() => this._pool.LogDocumentService.LogDocExists(logDocId));

                            if (!bDocExists)
                            {
                                continue;
                            }

                            docPrinted.LogDocument = this._databaseAccessFacade.InvokeSingleMethod<LogDocumentVO>(() => this._pool.LogDocumentService.LoadById(logDocId));
                            docPrinted.PrintedStatus = true;
                            docPrinted.PrintedDate = Convert.ToDateTime(dr["DATE"]);

                            _databaseAccessFacade.InvokeSingleMethod<LogDocumentPrintVO>(() => _pool.LogDocumentPrintService.Create(docPrinted));
                        }
                        catch (Exception ex)
                        {
                            // Errors on a single row are logged and the loop goes on with the next
                            // row; the ID is null if the failure happened before the document was
                            // loaded.
                            _log.ErrorFormat("O documento ID {0} não foi atualizado na base. Detalhes: {1}", docPrinted.LogDocument?.Id, ExceptionHelper.FormatExceptionMsg(ex));
                        }

                        _detailLog.DebugFormat("Documento retornado pelo Impression Control: LOGDOCID {0}", docPrinted.LogDocument?.Id);
                    }
                }
                catch (Exception ex)
                {
                    _log.ErrorFormat("Erro durante a confirmação de impressão de documentos retornados pelo Impression Control: {0} - Detalhes: {1}", icServerURI, ExceptionHelper.FormatExceptionMsg(ex));
                }
            }
        }

        /// <summary>
        /// Atualiza a string _formsConn que armazena a array de conexões
        /// </summary>
        /// <param name="connectionIds"></param>
        private void UpdateListFormsConnection(List<long> connectionIds)
        {
            // Rebuilt from scratch each cycle, so addresses with no pending FormsReceive process
            // stop being polled.
            _formsConn.Clear();

            // Each connection ID becomes one address lookup, so an address shared by several
            // connections is polled once for each of them.
            foreach (int id in connectionIds)
            {
                FormConnectionVO conn = _databaseAccessFacade.InvokeSingleMethod<FormConnectionVO>(() => _pool.FormsConnectionService.GetById(id));
                _formsConn.Add(conn.DestAddress);
            }
        }

        /// <summary>
        /// Adds an integration process for a job that has integration and is not yet integrated;
        /// other jobs are left untouched. Confirmed jobs pass printed = true with the shared
        /// transaction, and timed-out jobs pass false with no process and no transaction manager.
        /// </summary>
        public void CallPrint(IReceivePrintProcessDTO pp, bool printed, ProcessVO baseProcess, ITransactionMethodsManager transactionManager = null)
        {
            // Insere o arquivo/documento na fila de integração.
            if (pp.HasIntegration && !pp.Integrated)
            {
                // The process is loaded only when the caller did not supply one and the job has a
                // positive ProcessID.
                if (baseProcess == null && pp.ProcessID > 0)
                    baseProcess = _databaseAccessFacade.InvokeSingleMethod<ProcessVO>(() => _pool.ProcessService.GetById(pp.ProcessID));

                // Marked as integrated before the integration process is created, so later calls
                // for the same DTO skip this branch.
                pp.Integrated = true;

                _integrationHelper.CreatePrintIntegrationProcess(pp.FileIntegration, printed, (int)DocumentImpressionKindEnum.Printed, baseProcess, transactionManager);
            }
        }
        #endregion


    }
}
