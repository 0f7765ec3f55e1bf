#region

using log4net;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.ServicesManager;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.Processor.Impl;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SendPendingLotsManager = JalvaTec.eForms.Services.Util.SendPendingLotsManager;

#endregion

namespace JalvaTec.Services.Business.MDFeSend
{
    public class MDFeSendThread
    {
        /// <summary>
        /// Wait between database-online checks, in milliseconds.
        /// </summary>
        private const int ONLINE_CHECK_INTERVAL_MILLISEC = 10000;

        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.SendLog);

        private int _processLimit = 50;

        private EletronicSendVO _processorVO;

        /// <summary>
        /// Set at thread start and whenever a lot is sent. It drives the 10-minute idle exit and
        /// the ETimeOut flush.
        /// </summary>
        private DateTime _lastLotSentNormal;
        private DateTime _lastLotSentNormalInsertedInALot;
        private DateTime _lastLotSentContingency;

        /// <summary>
        /// Each queue is a list of inner lists: one per added batch in per-file mode, or a single
        /// shared list at index 0. Each queue is shared with AddProcessorsList and guarded by the
        /// lock of its kind.
        /// </summary>
        private List<List<IProcessor>> _normalProcessorsList = new List<List<IProcessor>>();
        private List<List<IProcessor>> _normalInsertedInALotProcessorsList = new List<List<IProcessor>>();
        private List<List<IProcessor>> _contingencyProcessorsList = new List<List<IProcessor>>();

        /// <summary>
        /// Blocked and current lists are used only by the sending thread of their kind, including
        /// through HasPendingProcess called from it. That is why some accesses to them happen
        /// outside the lock.
        /// </summary>
        private List<IProcessor> _normalBlockedProcessorsList = new List<IProcessor>();
        private List<IProcessor> _normalInsertedInALotBlockedProcessorsList = new List<IProcessor>();
        private List<IProcessor> _contingencyBlockedProcessorsList = new List<IProcessor>();

        private List<IProcessor> _normalCurrentProcessorList = new List<IProcessor>();
        private List<IProcessor> _normalInsertedInALotCurrentProcessorList = new List<IProcessor>();
        private List<IProcessor> _contingencyCurrentProcessorList = new List<IProcessor>();

        /// <summary>
        /// One LotManager is shared by the three threads and by the parallel sync sends.
        /// </summary>
        private LotManager _lot = new LotManager();

        private bool _thNormalIsAlive;
        private bool _thNormalInsertedInALotIsAlive;
        private bool _thContingencyIsAlive;
        private Thread _threadNormal;
        private Thread _threadNormalInsertedInALot;
        private Thread _threadConting;

        private object _lockNormal = new object();
        private object _lockNormalInsertedInALot = new object();
        private object _lockContingency = new object();

        public MDFeSendThread(EletronicSendVO processor)
        {
            _processorVO = processor;
            // MountLotsByFile is forced to false on the shared QueueManager, so the branch below
            // always runs and each of the three queues starts with one empty inner list at index
            // 0. Every [0] access in this class depends on that slot existing. While the flag is
            // false, nothing in this class removes it.
            _processorVO.QueueManager.MountLotsByFile = false;

            if (!_processorVO.QueueManager.MountLotsByFile)
            {
                _normalProcessorsList.Add(new List<IProcessor>());
                _normalInsertedInALotProcessorsList.Add(new List<IProcessor>());
                _contingencyProcessorsList.Add(new List<IProcessor>());
            }
        }
        /// <summary>
        /// Running threads keep the job they read at start. Only code reading
        /// _processorVO.TorrelioJob sees the new one.
        /// </summary>
        internal void UpdateJob(TorrelioMDFeJobVO newJob)
        {
            _processorVO.TorrelioJob = newJob;
        }
        /// <summary>
        /// Clears all three alive flags. Each thread leaves its loop at its next condition check.
        /// </summary>
        public void KillAllMDFeSendThreads()
        {
            _thNormalIsAlive = false;
            _thNormalInsertedInALotIsAlive = false;
            _thContingencyIsAlive = false;

            // Sleep inicial para dar chance das threads setarem ThreadState para Running caso tenham sido iniciadas no momento da finalização
            Thread.Sleep(500);

            // Threads never started are null and pass this check. The loop waits only while a
            // thread reports Running.
            while (new Thread[] { _threadNormal, _threadNormalInsertedInALot, _threadConting }.Any(x => x?.ThreadState == ThreadState.Running))
            {
                _log.Debug($"Aguardando as threads de envio do job {_processorVO.TorrelioJob.id} - {_processorVO.TorrelioJob.jobName} finalizarem...");
                Thread.Sleep(1000);
            }

            _log.Debug($"As threads de envio do job {_processorVO.TorrelioJob.id} - {_processorVO.TorrelioJob.jobName} foram finalizadas com sucesso!");
        }

        #region THREADS START

        /// <summary>
        /// The flag is set before Start so the new thread's loop condition holds. The last-sent
        /// time is reset so the 10-minute idle limit and the ETimeOut flush count from thread
        /// start, not from the previous thread's last lot.
        /// </summary>
        private void StartNormalThread()
        {
            _threadNormal = new Thread(ProcessNormalList);
            _threadNormal.Priority = ThreadPriority.Highest;
            _threadNormal.Name = "TN_J" + _processorVO.TorrelioJob.id;

            _thNormalIsAlive = true;
            _lastLotSentNormal = DateTime.Now;
            _threadNormal.Start();
        }

        /// <summary>
        /// Same order as StartNormalThread: the flag and the last-sent time are set before Start.
        /// </summary>
        private void StartNormalInsertedInALotThread()
        {
            _threadNormalInsertedInALot = new Thread(ProcessNormalInsertedInALotList);
            _threadNormalInsertedInALot.Priority = ThreadPriority.Highest;
            _threadNormalInsertedInALot.Name = "TNL_J" + _processorVO.TorrelioJob.id;

            _thNormalInsertedInALotIsAlive = true;
            _lastLotSentNormalInsertedInALot = DateTime.Now;
            _threadNormalInsertedInALot.Start();
        }

        /// <summary>
        /// Same order as StartNormalThread: the flag and the last-sent time are set before Start.
        /// </summary>
        private void StartContingencyThread()
        {
            _threadConting = new Thread(ProcessContingencyList);
            _threadConting.Priority = ThreadPriority.Highest;
            _threadConting.Name = "TC_J" + _processorVO.TorrelioJob.id;

            _thContingencyIsAlive = true;
            _lastLotSentContingency = DateTime.Now;
            _threadConting.Start();
        }
        #endregion

        #region THREADS PROCESS LISTS

        /// <summary>
        /// Processa a lista de lotes com emissão Normal
        /// </summary>
        private void ProcessNormalList()
        {
            // Job and connection are read once per thread start. A job set later through UpdateJob
            // reaches this loop only through direct reads of _processorVO.TorrelioJob.
            var mdfeJob = (TorrelioMDFeJobVO)_processorVO.TorrelioJob;
            var connection = (MdfeConnectionVO)_processorVO.TorrelioJob.TORRELIOLinkComponent.OutputConnection;
            DateTime offlineMessageTime = DateTime.MinValue;
            bool processWasFinished = false;

            #region COMENTARIOS DA FUNÇÃO

            /* As variáveis que controlam os lotes são:     "_normalProcessorsList", "_normalCurrentProcessorList" e "_normalBlockedProcessorsList"
             * 
             * O _normalProcessorsList sempre terá pelo menos 1 item de List<MdfeProcessorVO>, 
             * para não ter variáveis diferentes com lógicas diferentes separadas por se estiver configurado para montar lotes de um arquivo ou não.
             * No caso de ter a opção configurada como falso para MdfeProcessorManager, a propriedade QueueManager.MountLotsByFile = false o _normalProcessList[0] sempre virá com uma lista vazia 
             * que será preenchida com novos processos a medida que forem verificados no BD
             * 
             * Já no caso de MountLotsByFile = true, a lista de processos virá separada pelos arquivos de origem que puderam ser processados. Sendo assim, o _normalProcessorsList.Count terá a quantidade referente ao número de arquivos que possuem pelo menos 1 processo
             * aguardando ser montado o lote e enviado.
             * 
             * O _normalCurrentProcessorList é o processo que está aguardando para ser montado o lote e enviado ao webservice. 
             * Ele é preenchido mantendo a configuração de quantidade máxima de processos, lotes por job e número máximo de docs por lote. 
             * Observa-se nessa configuração que a medida que um processo é colocado nessa variável, ele é removido da variável _normalProcessorsList[0] que é a fila principal de processos normais.
             * Quando essa variável atinge o limite de algum dos parâmetros o lote é formado e enviado. Se ela ainda possui processo, então limpa a variável e processa novamente.
             * 
             * No caso dos XMLs que possuem eventos pendentes de cancelamento/encerramento bloqueados para envio esses processos são movimentados de _normalProcessorsList[0] para as variáveis _normalBlockedProcessorsList.
             */

            #endregion
            _log.Debug("Iniciando a thread de envio de documentos com tipo de emissão Normal...");
            while (_thNormalIsAlive && Manager.Manager.InstanceIsAlive)
            {
                try
                {
                    #region VALIDA SE A THREAD JÁ ESTÁ OCIOSA POR TANTO TEMPO E A FINALIZA

                    lock (_lockNormal)
                    {
                        // HasPendingProcess also returns true while a current lot holds documents.
                        // The thread stops only when both the queue and the current lot are empty
                        // and 10 minutes have passed since the last lot or thread start.
                        if (!HasPendingProcess(MDFeSendProcessKindEnum.Normal))
                        {
                            var idleTime = DateTime.Now.Subtract(_lastLotSentNormal);
                            if (idleTime.TotalMinutes >= 10)
                            {
                                _log.Debug($"A thread de envio de documentos com tipo de emissão Normal está ociosa a mais de 10 minutos e será finalizada...");
                                _thNormalIsAlive = false;
                                // With the flag cleared, break leaves the lock and the loop
                                // ends. AddProcessorsList starts a new thread when more documents
                                // arrive.
                                break;
                            }
                        }
                    }

                    #endregion

                    #region WAIT FOR DATABASE COMMUNICATION TO BE REESTABLISHED
                    // While the database is offline, nothing is checked or sent. The queues keep
                    // their documents and the thread polls every 10 seconds.
                    if (!DataBaseFailManager.DataBaseIsOnline)
                    {
                        _log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                        Thread.Sleep(ONLINE_CHECK_INTERVAL_MILLISEC);
                        continue;
                    }
                    #endregion

                    #region VALIDA OS BLOQUEIOS DE CANCELAMENTO E ENCERRAMENTO
                    lock (_lockNormal)
                    {
                        if (mdfeJob.WaitPendingCancOrCloseEvents && _normalProcessorsList.Count > 0)
                        {
                            // Block checks run only while the current lot can still take
                            // documents, matching the fill condition below. Each check saves the
                            // control record and may write messages.
                            if (_normalCurrentProcessorList.Count < mdfeJob.lotSize && _normalProcessorsList[0].Count > 0 && !processWasFinished)
                            {
                                #region VALIDA SE ALGUM PROCESSO ESTÁ BLOQUEADO PARA ENVIO
                                foreach (var processor in _normalProcessorsList[0])
                                {
                                    var sendProcessor = (MDFeProcessorVO)processor.ProcessorData;

                                    if (CheckMDFeControlSendBlock(sendProcessor, mdfeJob, true))
                                    {
                                        // This reset makes the AlwaysWaitReceptionTime abort timer
                                        // count from the last pass in which the document was found
                                        // blocked. Only this thread resets it; the other two kinds
                                        // have no abort step.
                                        processor.ProcessorData.StartDateInSendQueue = DateTime.Now;
                                        _normalBlockedProcessorsList.Add(processor);
                                    }
                                }

                                // Blocked documents leave slot 0 for this pass only. They are
                                // appended back at the end of the pass, so they are rechecked each
                                // time and count as pending for the idle check.
                                _normalProcessorsList[0].RemoveAll(x => _normalBlockedProcessorsList.Contains(x));

                                // If every queued document is blocked, the thread waits a second
                                // and puts them all back. They are then checked again on the next
                                // pass instead of the loop spinning.
                                if (!_normalProcessorsList.Any(x => x.Count > 0))
                                {
                                    Thread.Sleep(1000);
                                    _normalProcessorsList[0].AddRange(_normalBlockedProcessorsList);
                                    _normalBlockedProcessorsList.Clear();
                                    continue;
                                }

                                #endregion
                            }
                        }
                    }
                    #endregion

                    #region OBTEM O TIPO DE EMISSÃO = 1 DO XML
                    IProcessor firstProcessor = null;
                    MDFeProcessorVO sendProcess = null;

                    lock (_lockNormal)
                    {
                        if (_normalProcessorsList.Count >= 1 && _normalProcessorsList[0].Count >= 1)
                        {
                            firstProcessor = _normalProcessorsList[0][0];
                            sendProcess = (MDFeProcessorVO)firstProcessor.ProcessorData;
                        }
                    }

                    // An empty queue falls back to emission type "1" for the unstable-connection
                    // lookup, which is keyed by connection, certificate and emission type.
                    var sendType = sendProcess?.TpEmis ?? "1";

                    #endregion

                    #region VERIFICA SE A CONEXÃO ESTÁ OFF-LINE E/OU INSTÁVEL
                    var connectionOffline = !MDFeConnectionStatusManager.Instance.IsOnline(mdfeJob.CertName, connection.id);
                    var unstableConnection = UnstableConnectionManager.Instance.GetUnstableConnection(connection.id, mdfeJob.CertName, sendType);
                    var isUnstableConnection = unstableConnection != null;

                    if (connectionOffline || !isUnstableConnection) SendPendingLotsManager.Instance.TryRegisterConnectionAsOnline(mdfeJob.CertName, connection.id, connection.name);
                    #endregion

                    #region VALIDA REGRAS PARA AUTOMATIZAR CONINGENCIA_OPERACAO_BLOQUEADA

                    // Aborting needs both the automation flag and a positive SendTimeout. With
                    // SendTimeout 0 or below, nothing is aborted, but queued documents still wait
                    // out the offline or unstable state below.
                    var wantToAbort = mdfeJob.AutomateContingencyDocumentsGenerationSend && mdfeJob.SendTimeout > 0;
                    try
                    {
                        if (connectionOffline && wantToAbort)
                        {
                            // This means more than 5 minutes since the last lot or thread start.
                            // It affects only the log lines below.
                            var firstTimeConnectionOffline = DateTime.Now.Subtract(_lastLotSentNormal).TotalMinutes > 5;
                            var uf = ((MdfeConnectionVO)mdfeJob.TORRELIOLinkComponent.OutputConnection).Uf;
                            var conn = (MdfeConnectionVO)mdfeJob.TORRELIOLinkComponent.OutputConnection;

                            if (firstTimeConnectionOffline)
                            {
                                _log.DebugFormat("Job {0} configurado para não automatizar para contigência caso o WS não esteja habilitado. Validando status da conexão: \"{1}\"", mdfeJob.jobName, conn.name);
                                _log.DebugFormat("Status da conexão SVC \"{0}\": {1}", conn.name, connectionOffline ? "Habilitada" : "Desabilitada");
                            }
                        }

                        lock (_lockNormal)
                        {
                            #region VALIDA DOCUMENTOS PARA ABORTAR ENVIO

                            _normalProcessorsList.RemoveAll(lst =>
                            {
                                lst.RemoveAll(proc =>
                                {
                                    // Documents held back for a pending cancellation or closing
                                    // are never aborted here.
                                    if (_normalBlockedProcessorsList.Contains(proc))
                                        return false;

                                    TimeSpan idleTime;

                                    if (!mdfeJob.AlwaysWaitReceptionTime)
                                    {
                                        // Without AlwaysWaitReceptionTime, the waiting time is
                                        // counted from when the connection was registered as
                                        // unstable, so all queued documents share one clock. With
                                        // no unstable record the time is about zero, and only the
                                        // offline rule can abort.
                                        var startTime = unstableConnection?.AddingDate ?? DateTime.Now;
                                        idleTime = DateTime.Now.Subtract(startTime);
                                    }
                                    else
                                    {
                                        // With AlwaysWaitReceptionTime, each document uses its own
                                        // StartDateInSendQueue. The block check above resets that
                                        // date on every pass in which the document is found
                                        // blocked.
                                        idleTime = DateTime.Now.Subtract(proc.ProcessorData.StartDateInSendQueue);
                                    }

                                    var mustAbortDocOffline = wantToAbort && (idleTime.TotalMinutes > mdfeJob.SendTimeout);
                                    // When offline with aborting enabled, every queued document is
                                    // aborted at once with no waiting time. On an unstable
                                    // connection, documents are aborted only after idle time
                                    // exceeds SendTimeout minutes. Example: with SendTimeout 10
                                    // and a connection unstable since 12:00, documents stay queued
                                    // until just after 12:10 and are aborted on the next pass.
                                    if ((connectionOffline && wantToAbort) || (mustAbortDocOffline && isUnstableConnection && wantToAbort))
                                    {
                                        // A document leaves the queue only when Abort returns
                                        // true. On false it stays and is tried again on the next
                                        // pass.
                                        return JalvaTec.eForms.Services.Business.Abort.AbortDocument.Abort(proc, ProcessorEnum.MDFeSend);
                                    }

                                    return false;
                                });

                                // Emptied inner lists are dropped only in per-file mode. Slot 0 of
                                // the shared queue is kept even when it is empty.
                                return _processorVO.QueueManager.MountLotsByFile && lst.Count == 0;
                            });
                            #endregion
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors in the abort step are logged here, so the offline handling and
                        // sending below still run in the same pass.
                        _log.ErrorFormat("Erro na thread de envio do Job {0}. Detalhes: {1}", _processorVO.TorrelioJob.jobName, HelperXml.FormatExceptionMsg(ex));
                        JalvaTec.Util.uUtil.WriteExceptionOnEventViewer(ex, "Connector Service");
                    }

                    // Without AutomateContingencyDocumentsGenerationSend, the loop goes on to send
                    // even when the connection is offline or unstable.
                    if (mdfeJob.AutomateContingencyDocumentsGenerationSend && (connectionOffline || isUnstableConnection))
                    {
                        #region MENSAGEM DE CONEXÃO OFFLINE
                        // offlineMessageTime starts at DateTime.MinValue, so the first offline
                        // pass logs at once and later passes log at most once a minute.
                        if (DateTime.Now.Subtract(offlineMessageTime).TotalSeconds >= 60)
                        {
                            var uf = SendPendingLotsManager.Instance.LotInProcessing(mdfeJob.CertName, connection.id, connection.NumberLotsToOffline, connection.CurrentStatus);
                            _log.DebugFormat("Conexão {0} ID {1} está offline para o certificado {2}. Lotes desta conexão estão aguardando na fila de envio", connection.name, connection.id, mdfeJob.CertName);
                            offlineMessageTime = DateTime.Now;
                        }
                        #endregion

                        #region MOVIMENTA PROCESSOS CURRENT E BLOQUEADOS PARA O VETOR PRINCIPAL

                        if (_normalCurrentProcessorList.Count > 0)
                        {
                            lock (_lockNormal)
                            {
                                // The current lot goes back to the end of slot 0, behind the
                                // documents still queued. Lot order after an outage is therefore
                                // not the arrival order.
                                _normalProcessorsList[0].AddRange(_normalCurrentProcessorList);
                            }
                            _normalCurrentProcessorList.Clear();
                        }

                        if (_normalBlockedProcessorsList.Any())
                        {
                            lock (_lockNormal)
                            {
                                _normalProcessorsList[0].AddRange(_normalBlockedProcessorsList);
                            }
                            _normalBlockedProcessorsList.Clear();
                        }
                        #endregion

                        // Nothing is sent while the connection is offline or unstable. The queue
                        // is rechecked every second.
                        Thread.Sleep(1000);
                        continue;
                    }

                    #endregion

                    #region ENVIA OS LOTES NORMAIS DE ACORDO COM OS PROCESSOS EXISTENTES NO PROCESSOR SE CONNECTION ONLINE
                    // Sync mode ignores lotSize and ETimeOut. Each queued document is sent as its
                    // own one-document lot.
                    if (mdfeJob.UseSyncWS && _normalProcessorsList.Count > 0)
                    {
                        if (_normalProcessorsList[0].Count > 0)
                        {
                            List<IProcessor> currentProcessors = new List<IProcessor>();

                            lock (_lockNormal)
                            {
                                // Entry checks only slot 0, but documents are taken from every
                                // inner list.
                                currentProcessors = _normalProcessorsList.SelectMany(p => p).ToList();
                                // Remove da lista principal os que devem ser processados
                                foreach (List<IProcessor> processorList in _normalProcessorsList)
                                {
                                    // Documents come off the shared queue under the lock and are
                                    // sent outside it, so AddProcessorsList is not held up during
                                    // sends. If a send throws, Parallel.ForEach rethrows an
                                    // AggregateException to the outer catch, and the removed
                                    // documents are not put back by this method.
                                    processorList.RemoveAll(p => currentProcessors.Contains(p));
                                }

                            }

                            if (currentProcessors.Any())
                            {
                                // MaxDegreeOfParallelism is read from the current job, not from
                                // the mdfeJob captured at thread start. A value of -1 means no
                                // limit, while 0 or anything below -1 makes ParallelOptions throw.
                                Parallel.ForEach(currentProcessors, new ParallelOptions { MaxDegreeOfParallelism = _processorVO.TorrelioJob.SyncParalelism }, process =>
                                {
                                    var processors = new List<IProcessor>() { process };
                                    var lot = _lot.createLot(ref processors, mdfeJob.CertName, mdfeJob.FileSize, true, connection, mdfeJob.id);
                                    ValidateAndSendLot(lot, MDFeSendProcessKindEnum.Normal, connection, mdfeJob);
                                });
                            }
                        }
                    }
                    else if (_normalProcessorsList.Count > 0)
                    {
                        #region MONTA O LOTE DE ACORDO COM O QueueManager.MountLotsByFile
                        /* O tratamento do _normalProcessorsList[0] virá de acordo com o QueueManager.MountLotsByFile
                         * 
                         * Caso MountLotsByFile = false, o vetor _normalProcessorsList contém apenas 1 posição, contendo todos os processos inseridos no lote.
                         * No caso de MountLotsByFile = true, o vetor _normalProcessorsList é separado por arquivo, então sempre o envio deve respeitar os arquivos.
                         * 
                         */

                        // _normalCurrentProcessor - variável para onde será jogado cada processo dentro da MODEL para ser "processado" aos poucos
                        // Condições para parar o preenchimento do _normalCurrentProcessor para envio do lote:
                        //    1. Alcançar o máximo de processos que deve ter na MODEL
                        //    2. Ultrapassar o tempo limite (TIMEOUT) permitido para chamar o serviço do webserver
                        if ((_normalCurrentProcessorList.Count < mdfeJob.lotSize) && _normalProcessorsList[0].Count > 0 && !processWasFinished)
                        {
                            // Only one document moves into the current lot per pass. Filling a lot
                            // with lotSize 50 takes 50 passes of the loop, and when
                            // WaitPendingCancOrCloseEvents is set each pass re-runs the block
                            // check over the whole queue.
                            lock (_lockNormal)
                            {
                                var processor2 = _normalProcessorsList[0][0];
                                _normalCurrentProcessorList.Add(processor2);
                                _normalProcessorsList[0].RemoveAt(0);

                                // In per-file mode the emptied file list is dropped and
                                // processWasFinished stops further pulls, so a lot never mixes
                                // documents from two files. The partial lot then leaves through
                                // the ETimeOut flush below. Example: lotSize 50 and a file of 30
                                // documents gives one lot of 30, sent once ETimeOut seconds have
                                // passed since the last lot.
                                if (_normalProcessorsList[0].Count == 0 && _processorVO.QueueManager.MountLotsByFile)
                                {
                                    _normalProcessorsList.RemoveAt(0);
                                    processWasFinished = true;
                                }
                            }
                        }

                        /* Se _normalCurrentProcessor atingiu o tamanho máximo do lote ele deve montar o lote e
                             * chamar o método para envio.
                             */
                        if ((_normalCurrentProcessorList.Count == mdfeJob.lotSize))
                        {
                            var lot = _lot.createLot(ref _normalCurrentProcessorList, mdfeJob.CertName, mdfeJob.FileSize, true, connection, mdfeJob.id);
                            ValidateAndSendLot(lot, MDFeSendProcessKindEnum.Normal, connection, mdfeJob);

                        }
                        #endregion
                    }

                    /* 
                     * Se o tempo de espera exceder um tempo limite definido pelo usuário e _normalCurrentProcessor é maior que zero, 
                     * ele deve montar o lote que tenha e efetuar a chamada do método para envio.
                     */
                    var _timeouttime = DateTime.Now.Subtract(_lastLotSentNormal);
                    // ETimeOut is in seconds and is measured from the last lot sent (or from
                    // thread start), not from when the oldest document joined the current lot.
                    // Example: with ETimeOut 30 and the last lot sent 40 seconds ago, a current
                    // lot of 3 documents is sent on this pass even though lotSize is 50.
                    if (_timeouttime.TotalSeconds >= mdfeJob.ETimeOut && _normalCurrentProcessorList.Count > 0)
                    {
                        var lot = _lot.createLot(ref _normalCurrentProcessorList, mdfeJob.CertName, mdfeJob.FileSize, true, connection, mdfeJob.id);
                        ValidateAndSendLot(lot, MDFeSendProcessKindEnum.Normal, connection, mdfeJob);
                    }

                    /* Propriedade criada para controlar se o lote está processando a mesma fila de processos.
                     * true = está processando a fila atual
                     * false = a fila já foi processada, então pode montar outro vetor de processos
                     */
                    if (_normalCurrentProcessorList.Count == 0)
                    {
                        // processWasFinished is cleared only once the current lot has been sent,
                        // so the next file's documents start a new lot. The 1-second sleep keeps
                        // an empty queue from polling every 10 ms.
                        processWasFinished = false;
                        Thread.Sleep(1000);
                    }

                    if (_normalBlockedProcessorsList.Any())
                    {
                        lock (_lockNormal)
                        {
                            _normalProcessorsList[0].AddRange(_normalBlockedProcessorsList);
                        }
                        _normalBlockedProcessorsList.Clear();
                    }

                    #endregion
                }
                catch (Exception ex)
                {
                    _log.ErrorFormat("Erro na thread de envio do Job {0}. Detalhes: {1}", mdfeJob.jobName, HelperXml.FormatExceptionMsg(ex));
                    JalvaTec.Util.uUtil.WriteExceptionOnEventViewer(ex, "Connector Service");
                }

                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Verifica se o documento deve aguardar o Cancelamento/Encerramento de documentos anteriores antes de ser enviado
        /// <para>Adiciona as mensagens e o status de aguardo quando o documento estiver bloqueado</para>
        /// <para>Retorna true se documento estiver bloqueado para envio e false se estiver apto</para>
        /// </summary>
        private bool CheckMDFeControlSendBlock(MDFeProcessorVO sendProcessor, TorrelioMDFeJobVO mdfeJob, bool addWaitingMessageAndStatus)
        {
            // Returns true when the document must wait. Documents without MdfeControl are never
            // blocked. Every call saves the control record, so each pass of a sending thread
            // writes it once per queued document. The WaitingPlateRelease status marks a document
            // as already reported: messages and the status are written only on its first blocked
            // check, and ValidateAndSendLot removes the status when a lot is sent.
            var isDocBlocked = false;
            var alreadyExists = false;

            if (sendProcessor.MdfeControl != null)
            {
                // An Id below 1 means the control record has not been stored yet. Only the log
                // line depends on it.
                if (sendProcessor.MdfeControl.Id < 1) _log.Debug($"Adicionando/atualizando registro de controle para o documento MDF-e com LogDocId {sendProcessor.LogDocID}");

                sendProcessor.MdfeControlService.Add(sendProcessor.MdfeControl);

                // Callers check for blocks only when this flag is set. It is checked again here,
                // so a call with it unset only saves the control record.
                if (mdfeJob.WaitPendingCancOrCloseEvents)
                {
                    //Caso esteja marcado para esperar por todos os eventos ele vai bloquear quando atender os seguintes critérios:
                    //1. Se o MdFe a ser testado(m1) possuir algum evento de cancelamento ou encerramento
                    //2. Se o MdFe1(m1) for de uma placa anterior e não for igual ao MdFe a ser testado(m2), 
                    //   ou se o MdFe1(m1) for de uma placa anterior e tiver mais horas de atualização que MdFe a ser testado(m2) 
                    //   Tem que ser assim para evitar situações de bloqueio de documentos com mais de um evento de cancelamento ou encerramento,
                    //   ou de bloqueio de documentos com placa e uf iguais com data de envio anterior.
                    //3. O LogStatus de EventWaitingInFilter não esteja autorizado

                    if (mdfeJob.WaitCancOrCloseEvents)
                    {
                        // Two rules apply. With WaitCancOrCloseEvents, every listed document must
                        // be finished. Otherwise, only previous documents for the same plate with
                        // a cancellation or closing still in progress block this one.
                        var idsLogBlocked = sendProcessor.MdfeControlService.FindListLogDocIdWhoBlocksMdFeSend(sendProcessor.MdfeControl);

                        if (idsLogBlocked.Any())
                        {
                            // Este bloco de código sevê para garantir que a notificação de bloqueio de envio não seja exibida multiplas vezes,
                            // caso alguma outra situação seja colocada dentro do critério de bloqueio 
                            alreadyExists = sendProcessor.LogDocumentService.HasStatus(sendProcessor.LogDocID, LogDocumentStatusEnum.WaitingPlateRelease);

                            foreach (var idLog in idsLogBlocked)
                            {
                                var allLogStatus = sendProcessor.LogDocumentService.FindAllLogDocumentStatusEnum(idLog);

                                // A blocking document is released only when it is Authorized and
                                // also Cancelled or Closed. Example: statuses {Authorized, Closed}
                                // release it, while {Authorized} alone or {Cancelled} without
                                // Authorized keep this document waiting.
                                var autorized =
                                    allLogStatus.Contains(LogDocumentStatusEnum.Authorized) &&
                                    allLogStatus.Any(x => x == LogDocumentStatusEnum.Cancelled || x == LogDocumentStatusEnum.Closed);

                                if (!autorized)
                                {
                                    // One message is written per unreleased blocking document, but
                                    // only on the first blocked call for this document.
                                    if (addWaitingMessageAndStatus && !alreadyExists)
                                    {
                                        var doc = sendProcessor.LogDocumentService.FindLogDocumentById(idLog);
                                        const string messageOperation = "Aguardando Cancelamento/Encerramento do documento ";
                                        const string messageAguarde = " para continuar o envio";
                                        var message = $"{messageOperation}{doc?.DocumentKey}{messageAguarde}";

                                        _log.Debug($"Documento com LogDocId {sendProcessor.LogDocID} aguardando Cancelamento/Encerramento do documento {doc?.DocumentKey} para continuar o envio");
                                        MessagesManager.InsertLogMessage(sendProcessor.ProcessID, sendProcessor.LogDocID, eFormsMessages.MessageFactoryType.Initial, eFormsMessages.StatusMessages.NoVerify, (int)eFormsMessages.Messages.EVENT_IS_WAITING_IN_FILTER, message, eFormsMessages.MessageType.Error);
                                    }

                                    isDocBlocked = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        var idsLogBlocked = sendProcessor.MdfeControlService.FindListPreviousLogDocIdForPlate(sendProcessor.MdfeControl);

                        if (idsLogBlocked.Any())
                        {
                            // Este bloco de código sevê para garantir que a notificação de bloqueio de envio não seja exibida multiplas vezes,
                            // caso alguma outra situação seja colocada dentro do critério de bloqueio 
                            alreadyExists = sendProcessor.LogDocumentService.HasStatus(sendProcessor.LogDocID, LogDocumentStatusEnum.WaitingPlateRelease);

                            foreach (var idLog in idsLogBlocked)
                            {
                                // A pending or received closing or cancellation event on the
                                // earlier document holds this one.
                                var isWaitingEventCancClose = sendProcessor.EventService.HasPendingOrReceivedEvent(idLog, eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.MDFeClosing, (short)1)
                                                           || sendProcessor.EventService.HasPendingOrReceivedEvent(idLog, eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.MDFeCancel, (short)1);

                                // An earlier document whose event is still queued for reprocessing
                                // or waiting in the filter also holds this one.
                                var hasInQueueEventCancClose = sendProcessor.LogDocumentService.HasStatus(idLog, LogDocumentStatusEnum.AutoReprocess, LogDocumentStatusEnum.AutoCancReprocess, LogDocumentStatusEnum.MDFeEventWaitingInFilter);

                                if (isWaitingEventCancClose || hasInQueueEventCancClose)
                                {
                                    if (addWaitingMessageAndStatus && !alreadyExists)
                                    {
                                        var doc = sendProcessor.LogDocumentService.FindLogDocumentById(idLog);
                                        const string messageOperation = "Aguardando finalização do evento de Cancelamento/Encerramento pendente para o documento ";
                                        const string messageAguarde = " para continuar o envio";
                                        var message = $"{messageOperation}{doc?.DocumentKey}{messageAguarde}";

                                        _log.DebugFormat($"Documento com LogDocId {sendProcessor.LogDocID} aguardando finalização do evento de Cancelamento/Encerramento pendente para o documento {doc?.DocumentKey} para continuar o envio");
                                        MessagesManager.InsertLogMessage(sendProcessor.ProcessID, sendProcessor.LogDocID, eFormsMessages.MessageFactoryType.Initial, eFormsMessages.StatusMessages.NoVerify, (int)eFormsMessages.Messages.WAITING_FINISH_EVENT_ON_PROCESSING, message, eFormsMessages.MessageType.Error);
                                    }

                                    isDocBlocked = true;
                                }
                            }
                        }
                    }
                }
            }

            // The status is written whatever the value of addWaitingMessageAndStatus.
            if (isDocBlocked && !alreadyExists)
            {
                MessagesManager.InsertLogStatus(sendProcessor.ProcessID, sendProcessor.LogDocID, LogDocumentStatusEnum.WaitingPlateRelease);
            }

            return isDocBlocked;
        }

        /// <summary>
        /// Processa a lista de lotes com emissão Normal já inseridos em um lote
        /// </summary>
        private void ProcessNormalInsertedInALotList()
        {
            var mdfeJob = (TorrelioMDFeJobVO)_processorVO.TorrelioJob;
            var connection = (MdfeConnectionVO)_processorVO.TorrelioJob.TORRELIOLinkComponent.OutputConnection;
            DateTime offlineMessageTime = DateTime.MinValue;
            bool processWasFinished = false;

            #region COMENTARIOS DA FUNÇÃO

            /* As variáveis que controlam os lotes são:     "_normalInsertedInALotProcessorsList", "_normalInsertedInALotCurrentProcessorList" e "_normalInsertedInALotBlockedProcessorsList"
             * 
             * O _normalInsertedInALotProcessorsList sempre terá pelo menos 1 item de List<MdfeProcessorVO>, 
             * para não ter variáveis diferentes com lógicas diferentes separadas por se estiver configurado para montar lotes de um arquivo ou não.
             * No caso de ter a opção configurada como falso para MdfeProcessorManager, a propriedade QueueManager.MountLotsByFile = false, 
             * sempre a _normalInsertedInALotProcessorsList[0] virá com uma lista vazia que será preenchida com novos processos a medida que forem verificados no BD
             * 
             * Já no caso de MountLotsByFile = true, a lista de processos virá separada pelos arquivos de origem que puderam ser processados. Sendo assim, o 
             * _normalInsertedInALotProcessorsList.Count terá a quantidade referente ao número de arquivos que possuem pelo menos 1 processo aguardando ser montado o lote e enviado.
             * 
             * O _normalInsertedInALotCurrentProcessorList é o processo que está aguardando para ser montado o lote e enviado ao webservice. 
             * Ele é preenchido mantendo a configuração de quantidade máxima de processos, lotes por job e número máximo de docs por lote. 
             * Observa-se nessa configuração que a medida que um processo é colocado nessa variável, ele é removido da variável 
             * _normalInsertedInALotProcessorsList[0] que é a fila principal de processos normais.
             * Quando essa variável atinge o limite de algum dos parâmetros o lote é formado e enviado. Se ela ainda possui processo, então limpa a variável e processa novamente.
             * 
             * No caso dos XMLs que possuem eventos pendentes de cancelamento/encerramento bloqueados para envio esses processos são movimentados de 
             * _normalInsertedInALotProcessorsList[0] para as variáveis _normalInsertedInALotBlockedProcessorsList.
             */

            #endregion
            _log.Debug("Iniciando a thread de envio de documentos com tipo de emissão normal que já foram inseridos em um lote...");
            while (_thNormalInsertedInALotIsAlive && Manager.Manager.InstanceIsAlive)
            {
                try
                {
                    #region VALIDA SE A THREAD JÁ ESTÁ OCIOSA POR TANTO TEMPO E A FINALIZA

                    lock (_lockNormalInsertedInALot)
                    {
                        if (!HasPendingProcess(MDFeSendProcessKindEnum.NormalInsertedInALot))
                        {
                            var idleTime = DateTime.Now.Subtract(_lastLotSentNormalInsertedInALot);
                            if (idleTime.TotalMinutes >= 10)
                            {
                                _log.Debug($"A thread de envio de documentos com tipo de emissão normal que já foram inseridos em um lote está ociosa a mais de 10 minutos e será finalizada...");
                                _thNormalInsertedInALotIsAlive = false;
                                break;
                            }
                        }
                    }

                    #endregion

                    #region WAIT FOR DATABASE COMMUNICATION TO BE REESTABLISHED
                    if (!DataBaseFailManager.DataBaseIsOnline)
                    {
                        _log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                        Thread.Sleep(ONLINE_CHECK_INTERVAL_MILLISEC);
                        continue;
                    }
                    #endregion

                    #region VALIDA OS BLOQUEIOS DE CANCELAMENTO E ENCERRAMENTO
                    lock (_lockNormalInsertedInALot)
                    {
                        if (mdfeJob.WaitPendingCancOrCloseEvents && _normalInsertedInALotProcessorsList.Count > 0)
                        {
                            if (_normalInsertedInALotCurrentProcessorList.Count < mdfeJob.lotSize && _normalInsertedInALotProcessorsList[0].Count > 0 && !processWasFinished)
                            {
                                #region VALIDA SE ALGUM PROCESSO ESTÁ BLOQUEADO PARA ENVIO
                                foreach (var processor in _normalInsertedInALotProcessorsList[0])
                                {
                                    var sendProcessor = (MDFeProcessorVO)processor.ProcessorData;

                                    if (CheckMDFeControlSendBlock(sendProcessor, mdfeJob, true))
                                    {
                                        // Unlike the normal thread, StartDateInSendQueue is not
                                        // reset here, because this kind has no abort step.
                                        _normalInsertedInALotBlockedProcessorsList.Add(processor);
                                    }
                                }

                                _normalInsertedInALotProcessorsList[0].RemoveAll(x => _normalInsertedInALotBlockedProcessorsList.Contains(x));

                                if (!_normalInsertedInALotProcessorsList.Any(x => x.Count > 0))
                                {
                                    Thread.Sleep(1000);
                                    _normalInsertedInALotProcessorsList[0].AddRange(_normalInsertedInALotBlockedProcessorsList);
                                    _normalInsertedInALotBlockedProcessorsList.Clear();
                                    continue;
                                }

                                #endregion
                            }
                        }
                    }
                    #endregion

                    #region VERIFICA SE A CONEXÃO ESTÁ OFF-LINE E/OU INSTÁVEL
                    // This kind is held only when the connection is reported offline. Instability
                    // is not checked, and nothing is aborted.
                    if (mdfeJob.AutomateContingencyDocumentsGenerationSend && !MDFeConnectionStatusManager.Instance.IsOnline(mdfeJob.CertName, connection.id))
                    {
                        #region MENSAGEM DE CONEXÃO OFFLINE
                        if (DateTime.Now.Subtract(offlineMessageTime).TotalSeconds >= 60)
                        {
                            var uf = SendPendingLotsManager.Instance.LotInProcessing(mdfeJob.CertName, connection.id, connection.NumberLotsToOffline, connection.CurrentStatus);
                            _log.DebugFormat("Conexão {0} ID {1} está offline para o certificado {2}. Lotes desta conexão estão aguardando na fila de envio", connection.name, connection.id, mdfeJob.CertName);
                            offlineMessageTime = DateTime.Now;
                        }
                        #endregion

                        #region MOVIMENTA PROCESSOS CURRENT E BLOQUEADOS PARA O VETOR PRINCIPAL
                        // Only blocked documents are returned to the queue. The current lot stays
                        // as built and is sent once the connection is back.
                        if (_normalInsertedInALotBlockedProcessorsList.Any())
                        {
                            lock (_lockNormalInsertedInALot)
                            {
                                _normalInsertedInALotProcessorsList[0].AddRange(_normalInsertedInALotBlockedProcessorsList);
                            }
                            _normalInsertedInALotBlockedProcessorsList.Clear();
                        }
                        #endregion

                        Thread.Sleep(1000);
                        continue;
                    }

                    #endregion

                    #region ENVIA OS LOTES NORMAIS DE ACORDO COM OS PROCESSOS EXISTENTES NO PROCESSOR SE CONNECTION ONLINE
                    if (_normalInsertedInALotProcessorsList.Count > 0)
                    {
                        #region MONTA O LOTE DE ACORDO COM O QueueManager.MountLotsByFile
                        /* O tratamento do _normalInsertedInALotProcessorsList[0] virá de acordo com o QueueManager.MountLotsByFile
                         * 
                         * Caso MountLotsByFile = false, o vetor _normalInsertedInALotProcessorsList contém apenas 1 posição, contendo todos os processos inseridos no lote.
                         * No caso de MountLotsByFile = true, o vetor _normalInsertedInALotProcessorsList é separado por arquivo, então sempre o envio 
                         * deve respeitar os arquivos.
                         * 
                         */

                        // _normalInsertedInALotCurrentProcessor - variável para onde será jogado cada processo dentro da MODEL para ser "processado" aos poucos
                        // Condições para parar o preenchimento do _normalInsertedInALotCurrentProcessor para envio do lote:
                        //    1. Alcançar o máximo de processos que deve ter na MODEL
                        //    2. Ultrapassar o tempo limite (TIMEOUT) permitido para chamar o serviço do webserver
                        if ((_normalInsertedInALotCurrentProcessorList.Count < mdfeJob.lotSize) && _normalInsertedInALotProcessorsList[0].Count > 0 && !processWasFinished)
                        {
                            lock (_lockNormalInsertedInALot)
                            {
                                _normalInsertedInALotCurrentProcessorList.Add(_normalInsertedInALotProcessorsList[0][0]);
                                _normalInsertedInALotProcessorsList[0].RemoveAt(0);

                                if (_normalInsertedInALotProcessorsList[0].Count == 0 && _processorVO.QueueManager.MountLotsByFile)
                                {
                                    _normalInsertedInALotProcessorsList.RemoveAt(0);
                                    processWasFinished = true;
                                }
                            }
                        }

                        /* Se _normalInsertedInALotCurrentProcessor atingiu o tamanho máximo do lote ele deve montar o lote e
                             * chamar o método para envio.
                             */
                        if ((_normalInsertedInALotCurrentProcessorList.Count == mdfeJob.lotSize))
                        {
                            var lot = _lot.createLot(ref _normalInsertedInALotCurrentProcessorList, mdfeJob.CertName, mdfeJob.FileSize, true, connection, mdfeJob.id);
                            ValidateAndSendLot(lot, MDFeSendProcessKindEnum.NormalInsertedInALot, connection, mdfeJob);

                        }
                        #endregion
                    }

                    /* 
                     * Se o tempo de espera exceder um tempo limite definido pelo usuário e _normalInsertedInALotCurrentProcessor
                     * é maior que zero, 
                     * ele deve montar o lote que tenha e efetuar a chamada do método para envio.
                     */
                    var _timeouttime = DateTime.Now.Subtract(_lastLotSentNormalInsertedInALot);
                    if (_timeouttime.TotalSeconds >= mdfeJob.ETimeOut && _normalInsertedInALotCurrentProcessorList.Count > 0)
                    {
                        var lot = _lot.createLot(ref _normalInsertedInALotCurrentProcessorList, mdfeJob.CertName, mdfeJob.FileSize, true, connection, mdfeJob.id);
                        ValidateAndSendLot(lot, MDFeSendProcessKindEnum.NormalInsertedInALot, connection, mdfeJob);
                    }

                    /* Propriedade criada para controlar se o lote está processando a mesma fila de processos.
                     * true = está processando a fila atual
                     * false = a fila já foi processada, então pode montar outro vetor de processos
                     */
                    if (_normalInsertedInALotCurrentProcessorList.Count == 0)
                    {
                        processWasFinished = false;
                        Thread.Sleep(1000);
                    }

                    if (_normalInsertedInALotBlockedProcessorsList.Any())
                    {
                        lock (_lockNormalInsertedInALot)
                        {
                            _normalInsertedInALotProcessorsList[0].AddRange(_normalInsertedInALotBlockedProcessorsList);
                        }
                        _normalInsertedInALotBlockedProcessorsList.Clear();
                    }

                    #endregion
                }
                catch (Exception ex)
                {
                    _log.ErrorFormat("Erro na thread de envio do Job {0}. Detalhes: {1}", mdfeJob.jobName, HelperXml.FormatExceptionMsg(ex));
                    JalvaTec.Util.uUtil.WriteExceptionOnEventViewer(ex, "Connector Service");
                }

                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Processa a lista de lotes com emissão de contingência
        /// </summary>
        private void ProcessContingencyList()
        {
            var mdfeJob = (TorrelioMDFeJobVO)_processorVO.TorrelioJob;
            var connection = (MdfeConnectionVO)_processorVO.TorrelioJob.TORRELIOLinkComponent.OutputConnection;
            DateTime offlineMessageTime = DateTime.MinValue;
            bool processWasFinished = false;

            #region COMENTARIOS DA FUNÇÃO

            /* As variáveis que controlam os lotes são:     "_contingencyProcessorsList", "_contingencyCurrentProcessorList" e "_contingencyBlockedProcessorsList"
             * 
             * O _contingencyProcessorsList sempre terá pelo menos 1 item de List<MdfeProcessorVO>, 
             * para não ter variáveis diferentes com lógicas diferentes separadas por se estiver configurado para montar lotes de um arquivo ou não.
             * No caso de ter a opção configurada como falso para MdfeProcessorManager, a propriedade QueueManager.MountLotsByFile = false, 
             * sempre a _contingencyProcessorsList[0] virá com uma lista vazia que será preenchida com novos processos a medida que forem verificados no BD
             * 
             * Já no caso de MountLotsByFile = true, a lista de processos virá separada pelos arquivos de origem que puderam ser processados. Sendo assim, o 
             * _contingencyProcessorsList.Count terá a quantidade referente ao número de arquivos que possuem pelo menos 1 processo aguardando ser montado o lote e enviado.
             * 
             * O _contingencyCurrentProcessorList é o processo que está aguardando para ser montado o lote e enviado ao webservice. 
             * Ele é preenchido mantendo a configuração de quantidade máxima de processos, lotes por job e número máximo de docs por lote. 
             * Observa-se nessa configuração que a medida que um processo é colocado nessa variável, ele é removido da variável 
             * _contingencyProcessorsList[0] que é a fila principal de processos de contingência.
             * Quando essa variável atinge o limite de algum dos parâmetros o lote é formado e enviado. Se ela ainda possui processo, então limpa a variável e processa novamente.
             * 
             * No caso dos XMLs que possuem eventos pendentes de cancelamento/encerramento bloqueados para envio esses processos são movimentados de _contingencyProcessorsList[0] para as variáveis _contingencyBlockedProcessorsList.
             */

            #endregion
            _log.Debug("Iniciando a thread de envio de documentos com tipo de emissão de contingência...");
            while (_thContingencyIsAlive && Manager.Manager.InstanceIsAlive)
            {
                try
                {

                    #region VALIDA SE A THREAD JÁ ESTÁ OCIOSA POR TANTO TEMPO E A FINALIZA

                    lock (_lockContingency)
                    {
                        if (!HasPendingProcess(MDFeSendProcessKindEnum.Contingency))
                        {
                            var idleTime = DateTime.Now.Subtract(_lastLotSentContingency);
                            if (idleTime.TotalMinutes >= 10)
                            {
                                _log.Debug($"A thread de envio de documentos com tipo de emissão de contingência está ociosa a mais de 10 minutos e será finalizada...");
                                _thContingencyIsAlive = false;
                                break;
                            }
                        }
                    }

                    #endregion

                    #region WAIT FOR DATABASE COMMUNICATION TO BE REESTABLISHED
                    if (!DataBaseFailManager.DataBaseIsOnline)
                    {
                        _log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                        Thread.Sleep(ONLINE_CHECK_INTERVAL_MILLISEC);
                        continue;
                    }
                    #endregion

                    #region VALIDA OS BLOQUEIOS DE CANCELAMENTO E ENCERRAMENTO
                    lock (_lockContingency)
                    {
                        if (mdfeJob.WaitPendingCancOrCloseEvents && _contingencyProcessorsList.Count > 0)
                        {
                            if (_contingencyCurrentProcessorList.Count < mdfeJob.lotSize && _contingencyProcessorsList[0].Count > 0 && !processWasFinished)
                            {
                                #region VALIDA SE ALGUM PROCESSO ESTÁ BLOQUEADO PARA ENVIO
                                foreach (var processor in _contingencyProcessorsList[0])
                                {
                                    var sendProcessor = (MDFeProcessorVO)processor.ProcessorData;

                                    if (CheckMDFeControlSendBlock(sendProcessor, mdfeJob, true))
                                    {
                                        _contingencyBlockedProcessorsList.Add(processor);
                                    }
                                }

                                _contingencyProcessorsList[0].RemoveAll(x => _contingencyBlockedProcessorsList.Contains(x));

                                if (!_contingencyProcessorsList.Any(x => x.Count > 0))
                                {
                                    Thread.Sleep(1000);
                                    _contingencyProcessorsList[0].AddRange(_contingencyBlockedProcessorsList);
                                    _contingencyBlockedProcessorsList.Clear();
                                    continue;
                                }

                                #endregion
                            }
                        }
                    }
                    #endregion

                    #region ENVIA OS LOTES DE CONTINGÊNCIA EXISTENTES NO PROCESSOR

                    // Contingency lots are sent without any connection status check.
                    if (_contingencyProcessorsList.Count > 0)
                    {
                        #region MONTA O LOTE DE ACORDO COM O QueueManager.MountLotsByFile
                        /* O tratamento do _contingencyProcessorsList[0] virá de acordo com o QueueManager.MountLotsByFile
                         * 
                         * Caso MountLotsByFile = false, o vetor _contingencyProcessorsList contém apenas 1 posição, contendo todos os processos inseridos no lote.
                         * No caso de MountLotsByFile = true, o vetor _contingencyProcessorsList é separado por arquivo, então sempre o envio deve respeitar os arquivos.
                         * 
                         */

                        // _contingencyCurrentProcessor - variável para onde será jogado cada processo dentro da MODEL para ser "processado" aos poucos
                        // Condições para parar o preenchimento do _contingencyCurrentProcessor para envio do lote:
                        //    1. Alcançar o máximo de processos que deve ter na MODEL
                        //    2. Ultrapassar o tempo limite (TIMEOUT) permitido para chamar o serviço do webserver
                        if ((_contingencyCurrentProcessorList.Count < mdfeJob.lotSize) && _contingencyProcessorsList[0].Count > 0 && !processWasFinished)
                        {
                            lock (_lockContingency)
                            {
                                var processor = _contingencyProcessorsList[0][0];
                                _contingencyCurrentProcessorList.Add(processor);
                                _contingencyProcessorsList[0].RemoveAt(0);

                                if (_contingencyProcessorsList[0].Count == 0 && _processorVO.QueueManager.MountLotsByFile)
                                {
                                    _contingencyProcessorsList.RemoveAt(0);
                                    processWasFinished = true;
                                }
                            }
                        }

                        /* Se _contingencyCurrentProcessor atingiu o tamanho máximo do lote ele deve montar o lote e
                         * chamar o método para envio.
                         */
                        if ((_contingencyCurrentProcessorList.Count == mdfeJob.lotSize))
                        {
                            var lot = _lot.createLot(ref _contingencyCurrentProcessorList, mdfeJob.CertName, mdfeJob.FileSize, true, connection, mdfeJob.id);
                            ValidateAndSendLot(lot, MDFeSendProcessKindEnum.Contingency, connection, mdfeJob);

                        }
                        #endregion
                    }

                    var _timeouttime = DateTime.Now.Subtract(_lastLotSentContingency);
                    if (_timeouttime.TotalSeconds >= mdfeJob.ETimeOut && _contingencyCurrentProcessorList.Count > 0)
                    {
                        var lot = _lot.createLot(ref _contingencyCurrentProcessorList, mdfeJob.CertName, mdfeJob.FileSize, true, connection, mdfeJob.id);
                        ValidateAndSendLot(lot, MDFeSendProcessKindEnum.Contingency, connection, mdfeJob);
                    }

                    /* Propriedade criada para controlar se o lote está processando a mesma fila de processos.
                     * true = está processando a fila atual
                     * false = a fila já foi processada, então pode montar outro vetor de processos
                     */
                    if (_contingencyCurrentProcessorList.Count == 0)
                    {
                        processWasFinished = false;
                        Thread.Sleep(1000);
                    }

                    if (_contingencyBlockedProcessorsList.Any())
                    {
                        lock (_lockContingency)
                        {
                            _contingencyProcessorsList[0].AddRange(_contingencyBlockedProcessorsList);
                        }
                        _contingencyBlockedProcessorsList.Clear();
                    }

                    #endregion
                }
                catch (Exception ex)
                {
                    _log.ErrorFormat("Erro na thread de envio do Job {0}. Detalhes: {1}", mdfeJob.jobName, HelperXml.FormatExceptionMsg(ex));
                    JalvaTec.Util.uUtil.WriteExceptionOnEventViewer(ex, "Connector Service");
                }

                Thread.Sleep(10);
            }
        }
        #endregion

        private void ValidateAndSendLot(LotInfo lot, MDFeSendProcessKindEnum processKind, MdfeConnectionVO connection, TorrelioMDFeJobVO job)
        {
            // An empty lot XML skips the send and leaves both the last-sent time and the lot's
            // processors unchanged.
            if (string.IsNullOrEmpty(lot.XmlLot))
                return;

            if (job.WaitPendingCancOrCloseEvents)
            {
                // Only the first document of the lot has its WaitingPlateRelease status removed
                // here. In sync mode each lot holds one document.
                var processor = (MDFeSendProcessor)lot.processors[0];
                processor.ProcessorData.LogDocumentService.RemoveLogMessageStatus(processor.ProcessorData.LogDocID, LogDocumentStatusEnum.WaitingPlateRelease);
            }

            // The time is set before the send, so the idle and ETimeOut timers of this kind count
            // from when the send started.
            switch (processKind)
            {
                case MDFeSendProcessKindEnum.Normal:
                    _lastLotSentNormal = DateTime.Now;
                    break;
                case MDFeSendProcessKindEnum.NormalInsertedInALot:
                    _lastLotSentNormalInsertedInALot = DateTime.Now;
                    break;
                case MDFeSendProcessKindEnum.Contingency:
                    _lastLotSentContingency = DateTime.Now;
                    break;
            }

            var sender = new MDFeSendManager();
            sender.SendLot(lot.XmlLot, lot.processors, connection, false, lot.LotID, lot.LotDate);

            // The processor list is cleared and its reference dropped after sending. Callers must
            // not use lot.processors afterwards.
            lot.processors.Clear();
            lot.processors = null;
        }
        /// <summary>
        /// Returns true when a current lot holds documents, when the queue has any, and when
        /// reading the lists throws. A failure here therefore keeps the thread alive rather than
        /// ending it.
        /// </summary>
        private bool HasPendingProcess(MDFeSendProcessKindEnum processKind)
        {
            try
            {
                switch (processKind)
                {
                    case MDFeSendProcessKindEnum.Normal:
                        if (_normalCurrentProcessorList.Count == 0)
                        {
                            // In per-file mode emptied file lists are removed, so any remaining
                            // inner list means pending work. Otherwise slot 0 is the whole queue.
                            if (_processorVO.QueueManager.MountLotsByFile)
                                return _normalProcessorsList.Count > 0;

                            return _normalProcessorsList[0].Count > 0;
                        }
                        break;
                    case MDFeSendProcessKindEnum.NormalInsertedInALot:
                        if (_normalInsertedInALotCurrentProcessorList.Count == 0)
                        {
                            if (_processorVO.QueueManager.MountLotsByFile)
                                return _normalInsertedInALotProcessorsList.Count > 0;

                            return _normalInsertedInALotProcessorsList[0].Count > 0;
                        }
                        break;
                    case MDFeSendProcessKindEnum.Contingency:
                        if (_contingencyCurrentProcessorList.Count == 0)
                        {
                            if (_processorVO.QueueManager.MountLotsByFile)
                                return _contingencyProcessorsList.Count > 0;

                            return _contingencyProcessorsList[0].Count > 0;
                        }
                        break;
                }
            }
            catch { }

            return true;
        }

        public void AddProcessorsList(List<IProcessor> processors)
        {
            try
            {

                var normalLotNoInALot = new List<IProcessor>();
                var normalLotInserted = new List<IProcessor>();
                var normalLotContingency = new List<IProcessor>();

                // Log messages for the whole batch are collected here and written in one call
                // after sorting.
                List<DAOMethodInvocationItem> methods = new List<DAOMethodInvocationItem>();
                foreach (var processor in processors)
                {
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        MessagesManager.AddLogMessage(processor, eFormsMessages.Messages.MDFE_CENTRAL_AMBIENT_START_PROCESSING, eFormsMessages.StatusMessages.Sucesso, methods);

                        // In the central environment, a contingency document ("2") without a
                        // related document also gets EVENT_WAITING.
                        if (!processor.ProcessorData.LogDocumentService.HasRelatedDocument(processor.ProcessorData.LogDocID) && processor.ProcessorData.TpEmis == "2")
                            MessagesManager.AddLogMessage(processor, eFormsMessages.Messages.EVENT_WAITING, eFormsMessages.StatusMessages.Sucesso, methods);
                    }
                    else MessagesManager.AddLogMessage(processor, eFormsMessages.Messages.MDFE_START_PROCESSING, eFormsMessages.StatusMessages.Sucesso, methods);

                    // TpEmis "1" is split by whether the document already has the InsertedInALot
                    // status, and "2" goes to contingency. Any other value gets its start message
                    // but joins no queue.
                    switch (processor.ProcessorData.TpEmis)
                    {
                        case "1":
                            processor.ProcessorData.InsertedInALot = processor.ProcessorData.LogDocumentService.HasStatus(processor.ProcessorData.LogDocID, LogDocumentStatusEnum.InsertedInALot);

                            if (processor.ProcessorData.InsertedInALot)
                            {
                                normalLotInserted.Add(processor);
                                break;
                            }
                            else
                            {
                                normalLotNoInALot.Add(processor);
                                break;
                            }
                        case "2":
                            normalLotContingency.Add(processor);
                            break;
                    }
                }

                // The batch's messages go through the first processor's ProcessService. An empty
                // list throws here, the catch logs it, and nothing is queued.
                processors[0].ProcessorData.ProcessService.InvokeDAOMethods(methods);

                if (normalLotContingency.Count > 0)
                {
                    lock (_lockContingency)
                    {
                        // Starting the thread inside this lock, before the documents are added,
                        // keeps them from being lost. The new thread's first idle check waits on
                        // this same lock and then finds them. A thread that ends on idle clears
                        // its flag under this lock, so the check here decides whether a new thread
                        // is needed.
                        if (!_thContingencyIsAlive)
                            StartContingencyThread();

                        // In per-file mode the batch becomes a new inner list, keeping its
                        // documents together for lot building. Otherwise it is appended to slot 0.
                        if (_processorVO.QueueManager.MountLotsByFile)
                            _contingencyProcessorsList.Add(normalLotContingency);
                        else _contingencyProcessorsList[0].AddRange(normalLotContingency);
                    }
                }
                if (normalLotNoInALot.Count > 0)
                {
                    lock (_lockNormal)
                    {
                        if (!_thNormalIsAlive)
                            StartNormalThread();

                        if (_processorVO.QueueManager.MountLotsByFile)
                            _normalProcessorsList.Add(normalLotNoInALot);
                        else _normalProcessorsList[0].AddRange(normalLotNoInALot);
                    }
                }
                if (normalLotInserted.Count > 0)
                {
                    lock (_lockNormalInsertedInALot)
                    {
                        if (!_thNormalInsertedInALotIsAlive)
                            StartNormalInsertedInALotThread();

                        if (_processorVO.QueueManager.MountLotsByFile)
                            _normalInsertedInALotProcessorsList.Add(normalLotInserted);
                        else _normalInsertedInALotProcessorsList[0].AddRange(normalLotInserted);
                    }
                }

                // _processLimit is compared with the number of inner lists, not with the number of
                // documents. Per-file mode adds one inner list per batch; with the flag false each
                // count stays at 1.
                if (_normalProcessorsList.Count > _processLimit || _normalInsertedInALotProcessorsList.Count > _processLimit || _contingencyProcessorsList.Count > _processLimit)
                {
                    HelperXml.FreeMemory(processors);
                }
            }
            catch (Exception ex)
            {
                // An exception leaves in place any kinds already queued from this batch. Kinds
                // after the failing step are not queued.
                _log.ErrorFormat("Erro adicionando processos de envio. Detalhes {0}", HelperXml.FormatExceptionMsg(ex));
            }
        }
    }
}
