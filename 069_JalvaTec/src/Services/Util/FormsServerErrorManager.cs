/*
 * Holds forms send processors whose forms server could not be reached, and retries them once a
 * server answers again. Add records each processor with its primary and alternative server
 * addresses under one shared lock. A background worker wakes every minute, moves the pending lists
 * into snapshots, probes each address, and sends processors whose server answered back to their
 * print queue or to the lot manager. Entries still unreachable get status messages at most every
 * five minutes and are re-added for the next cycle. When a cycle ends with nothing pending, the
 * worker stops and clears the singleton, so the next Instance access builds a fresh one.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.Processor.Impl;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using log4net;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Printer;
using JalvaTec.eFormsMessages;
using JalvaTec.Util.Log;

namespace JalvaTec.Services.Util
{
    public class FormsServerErrorManager
    {
        private static FormsServerErrorManager _instance;
        /// <summary>
        /// The same lock guards singleton creation and the pending lists, so Instance, Add,
        /// GetFormsList and AddRemainProcess all serialize on it.
        /// </summary>
        private static object lockObject = new object();
        private Thread _workThread;
        /// <summary>
        /// Set false only by AddRemainProcess when nothing is pending; it ends the worker loop and
        /// makes Add forward to a new instance.
        /// </summary>
        private bool _keepAlive;
        /// <summary>
        /// Creating the instance also starts its worker thread, so the first access after a
        /// shutdown, including the one made inside Add, spawns a new thread.
        /// </summary>
        public static FormsServerErrorManager Instance
        {
            get
            {
                lock (lockObject)
                {
                    if (_instance == null)
                        _instance = new FormsServerErrorManager();
                }
                return _instance;
            }
        }


        /// <summary>
        /// Distinct addresses to probe; Add skips duplicates, so one probe covers every processor
        /// waiting on that server.
        /// </summary>
        private List<String> _serverAddress = new List<string>();
        private List<String> _serverAddressTemp = new List<string>();

        private List<FormsProcessorError> _formsProcess = new List<FormsProcessorError>();
        private List<FormsProcessorError> _formsProcessTemp = new List<FormsProcessorError>();

        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.FormsLog);


        private FormsServerErrorManager()
        {
            CreateThread();
        }

        private void CreateThread()
        {
            _keepAlive = true;
            _workThread = new Thread(StartProcess);
            // As a background thread it does not keep the process alive on exit.
            _workThread.IsBackground = true;
            _workThread.Name = "GFE";
            _workThread.Priority = ThreadPriority.Normal;
            _workThread.Start();
        }

        /// <summary>
        /// Only FormsSendProcessor and FormsLotSendProcessor set vo; for any other type, reading
        /// vo.OutputConnection throws, the catch below logs it, and nothing is recorded.
        /// </summary>
        public void Add(IProcessor formsProcessor)
        {
            try
            {
                lock (lockObject)
                {
                    // This instance's worker has stopped, so the entry goes to the current instance.
                    if (!_keepAlive)
                    {
                        Instance.Add(formsProcessor);
                        return;
                    }
                    FormsProcessorVO vo = null;
                    if (formsProcessor is FormsSendProcessor)
                    {
                        vo = (FormsProcessorVO)formsProcessor.ProcessorData;
                    }
                    else if (formsProcessor is FormsLotSendProcessor)
                    {

                        // A lot's server addresses come from its first member only.
                        vo = (FormsProcessorVO)((FormsLotSendProcessor)formsProcessor).ProcessorsList[0];
                    }
                    FormConnectionVO connection = (FormConnectionVO)vo.OutputConnection;
                    if (!_serverAddress.Contains(connection.destAddress))
                        _serverAddress.Add(connection.destAddress);

                    FormsProcessorError fpe = new FormsProcessorError();
                    fpe.Processor = formsProcessor;
                    fpe.ServerAddress = connection.destAddress;
                    // The alternative address is probed too, so the entry is released when either
                    // server answers.
                    if (vo.AlternativeFormsConnection != null)
                    {
                        if (!_serverAddress.Contains(vo.AlternativeFormsConnection.destAddress))
                            _serverAddress.Add(vo.AlternativeFormsConnection.destAddress);

                        fpe.AlternativeServerAddress = vo.AlternativeFormsConnection.destAddress;
                    }
                    _formsProcess.Add(fpe);
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Erro adicionando processo de envio forms. Detalhes: {0}", HelperXml.FormatExceptionMsg(e));
            }
        }

        private void GetFormsList()
        {
            // Moves pending entries into the Temp lists and empties the live ones, under the lock
            // Add takes, so Add calls made during a check land in fresh lists.
            lock (lockObject)
            {
                _formsProcessTemp = new List<FormsProcessorError>(_formsProcess);
                _serverAddressTemp = new List<string>(_serverAddress);
                _formsProcess.Clear();
                _serverAddress.Clear();
            }
        }

        private void StartProcess()
        {
            // The loop ends when _keepAlive goes false or the Manager instance stops.
            while (_keepAlive && Manager.Manager.InstanceIsAlive)
            {
                // While the database is down, it polls every 10 seconds without probing servers or
                // touching the pending lists.
                if (!DataBaseFailManager.DataBaseIsOnline)
                {
                    _log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                    Thread.Sleep(10000);
                    continue;
                }

                // Sleeping before the snapshot lets Add calls gather, so a newly added processor
                // is first retried up to about a minute later.
                Thread.Sleep(60000);
                try
                {
                    GetFormsList();

                    VerifyFormsConnections();


                }
                catch (DataBaseException dbe)
                {
                    DataBaseFailManager.Instance.AddNewException("Gerenciador de servidores Forms indisponíveis", dbe);
                }
                catch (Exception e)
                {
                    _log.ErrorFormat("Erro verificando comunicação com servidores Forms. Detalhes: {0}", HelperXml.FormatExceptionMsg(e));
                }
                finally
                {
                    // Runs after an exception as well, so entries moved out by GetFormsList are
                    // put back for the next cycle.
                    AddRemainProcess();
                }
            }
        }

        private void AddRemainProcess()
        {
            lock (lockObject)
            {
                // Checking both lists under the lock means no Add slipped in; with both empty, the
                // singleton is cleared and the worker loop exits after this call.
                if (_formsProcess.Count == 0 && _formsProcessTemp.Count == 0)
                {
                    _instance = null;
                    _keepAlive = false;
                    return;
                }
            }

            // Outside the lock; each Add takes it again and re-records the entry's addresses, so
            // the next snapshot probes them again.
            _formsProcessTemp.ForEach(fpe =>
            {
                Add(fpe.Processor);
            });



        }

        /// <summary>
        /// Works only on the Temp snapshots, so it runs without the lock while Add keeps filling
        /// the live lists.
        /// </summary>
        private void VerifyFormsConnections()
        {
            List<string> connectedAddress = new List<string>();
            _serverAddressTemp.ForEach((address) =>
            {
                _log.DebugFormat("verificando a disponibilidade do servidor forms no endereço: {0}", address);

                DCSManager manager = new DCSManager();
                if (manager.ServerIsOnLine(address))
                {
                    connectedAddress.Add(address);
                    _log.DebugFormat("comunicação restabelecida com o servidor forms no endereço {0}", address);
                }
                else
                {
                    _log.DebugFormat("servidor forms no endereço {0} permanece indisponível", address);
                }
            });


            // Reachable processors are grouped by the id of their job's thread, so each job's
            // entries are enqueued together.
            IDictionary<int, List<IProcessor>> processors = new Dictionary<int, List<IProcessor>>();
            _formsProcessTemp.RemoveAll(fpe =>
            {
                // Example: an entry whose primary A is down and whose alternative B is up is
                // released, because B is in connectedAddress. RemoveAll drops every released
                // entry, leaving only unreachable ones in the snapshot.
                if (connectedAddress.Contains(fpe.ServerAddress) || connectedAddress.Contains(fpe.AlternativeServerAddress))
                {
                    if (fpe.Processor is FormsSendProcessor)
                    {
                        if (!processors.ContainsKey(fpe.Processor.ProcessorData.TorrelioJob.ThreadTORRELIOJob.id))
                            processors[fpe.Processor.ProcessorData.TorrelioJob.ThreadTORRELIOJob.id] = new List<IProcessor>();
                        processors[fpe.Processor.ProcessorData.TorrelioJob.ThreadTORRELIOJob.id].Add(fpe.Processor);
                    }
                    else if (fpe.Processor is FormsLotSendProcessor)
                    {
                        // Lot entries are keyed by their first member's job thread id.
                        if (!processors.ContainsKey(((FormsLotSendProcessor)fpe.Processor).ProcessorsList[0].TorrelioJob.ThreadTORRELIOJob.id))
                            processors[((FormsLotSendProcessor)fpe.Processor).ProcessorsList[0].TorrelioJob.ThreadTORRELIOJob.id] = new List<IProcessor>();
                        processors[((FormsLotSendProcessor)fpe.Processor).ProcessorsList[0].TorrelioJob.ThreadTORRELIOJob.id].Add(fpe.Processor);
                    }
                    return true;
                }

                return false;
            });

            foreach (List<IProcessor> lt in processors.Values)
            {
                // A group's kind is read from its first entry; single sends go back together at
                // the front of that entry's print queue.
                if (lt[0] is FormsSendProcessor)
                {
                    lt[0].ProcessorData.QueueManager.PrintQueue.EnqueueOnTop(lt);
                }
                else if (lt[0] is FormsLotSendProcessor)
                {
                    // Lots are split into their member processor VOs, each handed to
                    // FormsLotManager.
                    foreach (IProcessor pr in lt)
                    {
                        foreach (ProcessorVO pVO in ((FormsLotSendProcessor)pr).ProcessorsList)
                        {
                            JalvaTec.eForms.Services.Util.FormsLotManager.Instance.EnqueueProcessor(pVO);
                        }
                    }
                }
            }


            // What remains found neither server online; these get status messages here and are
            // re-added by AddRemainProcess.
            _formsProcessTemp.ForEach(fpe =>
            {
                LogErrorAttemptStatus(fpe.Processor);
            });


            // Leaves the address snapshot holding only addresses that stayed unreachable.
            _serverAddressTemp.RemoveAll(addr => { return connectedAddress.Contains(addr); });
        }


        /// <summary>
        /// Throttles status messages by each processor VO's LastLogEntry; a lot's members each keep
        /// their own timestamp.
        /// </summary>
        private void LogErrorAttemptStatus(IProcessor proc)
        {
            if (proc is FormsSendProcessor)
            {
                TimeSpan ts = DateTime.Now.Subtract(proc.ProcessorData.LastLogEntry);

                // Example: a check 3 minutes after the last entry returns; one 6 minutes after
                // writes the error and waiting messages and resets the timestamp, so with
                // one-minute cycles messages appear about every five or six checks.
                if (ts.TotalMinutes < 5)
                    return;

                proc.ProcessorData.LastLogEntry = DateTime.Now;
                MessagesManager.InsertLogMessage(proc, Messages.M_INCONSISTENTDOCUMENT_DETAIL, StatusMessages.Erro, null);
                MessagesManager.InsertLogMessage(proc, Messages.MESSAGE_ERROR_CONNECT_SERVER_FORMS, StatusMessages.Aguardando, null);
            }
            else if (proc is FormsLotSendProcessor)
            {
                foreach (ProcessorVO pVO in ((FormsLotSendProcessor)proc).ProcessorsList)
                {
                    TimeSpan ts = DateTime.Now.Subtract(pVO.LastLogEntry);

                    if (ts.TotalMinutes < 5)
                        continue;

                    pVO.LastLogEntry = DateTime.Now;
                    MessagesManager.InsertLogMessage(pVO, Messages.M_INCONSISTENTDOCUMENT_DETAIL, StatusMessages.Erro, null);
                    MessagesManager.InsertLogMessage(pVO, Messages.MESSAGE_ERROR_CONNECT_SERVER_FORMS, StatusMessages.Aguardando, null);
                }
            }
        }
    }


    /// <summary>
    /// Pairs a pending processor with the addresses recorded when it was added, so
    /// VerifyFormsConnections can match it against the servers that answered.
    /// </summary>
    internal class FormsProcessorError
    {
        public string ServerAddress;
        public string AlternativeServerAddress;
        public IProcessor Processor;
    }
}
