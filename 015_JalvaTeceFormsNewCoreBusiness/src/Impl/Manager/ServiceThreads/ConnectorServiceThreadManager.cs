/*
 * Starts named worker threads that each build an IThreadManager from the Spring context and run
 * its Start method, keeping one object per name. CreateThread passes the object name, arguments
 * and thread name to the new thread through instance fields. It then holds _lock and waits on an
 * AutoResetEvent until CallStart has stored the object in _objects under _lockSet. Names in
 * _threadsRunning mark threads as running, and the threads drop their own name through
 * RemoveThread. StartManagement polls _dictionaryMonitoring and stops the instance and then the
 * process when an entry is five or more minutes old.
 */
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Instance;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.Util.Log;
using log4net;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace JalvaTec.eForms.New.Core.Business.Impl.Manager.ServiceThreads
{
    public class ConnectorServiceThreadManager
    {
        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.ManagementThreadLog);
        /// <summary>
        /// CallStart signals this once the new object is stored. CreateThread swaps it for a fresh,
        /// unsignalled event after each wait.
        /// </summary>
        protected AutoResetEvent _autoResetEvent = new AutoResetEvent(false);
        /// <summary>
        /// Static, yet it guards instance state: singleton creation, _threadsRunning and the
        /// handoff fields. CreateThread holds it for up to 30 seconds, so Instance, ThreadIsAlive
        /// and RemoveThread block during that wait.
        /// </summary>
        protected static object _lock = new object();
        /// <summary>
        /// Guards _objects apart from _lock because CallStart writes _objects while CreateThread
        /// still holds _lock. If both used _lock, the new thread would stall until the 30-second
        /// wait ran out.
        /// </summary>
        protected static object _lockSet = new object();
        private Dictionary<string, IThreadManager> _objects = new Dictionary<string, IThreadManager>();

        /// <summary>
        /// Maps a name to a last-run time; StartManagement treats entries five or more minutes old
        /// as stuck.
        /// </summary>
        private Dictionary<string, DateTime> _dictionaryMonitoring;

        /// <summary>
        /// Names counted as running; ThreadIsAlive checks only this list, not the real thread
        /// state.
        /// </summary>
        public List<string> _threadsRunning = new List<string>();
        private static ConnectorServiceThreadManager _instance;

        /// <summary>
        /// These three fields carry the inputs of the current CreateThread call to CallStart on the
        /// new thread. They stay put because _lock is held during the wait.
        /// </summary>
        private string _springObject;
        private object[] _arguments;
        private string _threadName;

        private ConnectorServiceThreadManager()
        {
            _dictionaryMonitoring = new Dictionary<string, DateTime>();
        }

        /// <summary>
        /// Propreidade que retorna a instance do service manager
        /// </summary>  
        public static ConnectorServiceThreadManager Instance
        {
            get
            {
                // Locking before the null check means concurrent first callers create only one
                // instance.
                lock (_lock)
                {
                    if (_instance == null)
                    {
                        _instance = new ConnectorServiceThreadManager();
                    }
                }

                return _instance;
            }
        }


        /// <summary>
        /// Metodo que cria uma thread que será monitorada pelo ThreadManagement
        /// </summary>
        /// <param name="springObject">Object de referencia no spring</param>
        /// <param name="threadName">Nome da thread</param>
        /// <param name="threadPriority">Prioridade</param>
        /// <param name="isBackground">é execução em background</param>
        /// <param name="arguments">array de argumentos para construção da thread</param>
        /// <returns></returns>
        public IThreadManager CreateMonitoredThread(string springObject, string threadName, ThreadPriority threadPriority, bool isBackground, object[] arguments = null)
        {
            // Adds nothing to CreateThread, so the same duplicate-name handling and 30-second
            // limit apply.
            IThreadManager serviceManager = CreateThread(springObject, threadName, threadPriority, isBackground, arguments);
            return serviceManager;
        }

        /// <summary>
        /// Função que gerencia se a thread de execução de serviço que está verificando e executando os tasks está travada
        /// </summary>
        private void StartManagement()
        {
            _log.DebugFormat("Iniciando Gerenciador de Threads do Connector Service...");

            // Checks every 60 seconds. An entry 4.9 minutes old passes; at 5.0 minutes
            // InstanceManager.Stop is called, and the loop sleeps 120 seconds while still holding
            // _lock. The current process is then killed.
            while (true)
            {
                lock (_lock)
                {
                    foreach (KeyValuePair<string, DateTime> threadInfo in this._dictionaryMonitoring)
                    {
                        double differenceMinutes = (DateTime.Now - threadInfo.Value).TotalMinutes;

                        if (differenceMinutes >= 5)
                        {
                            this._log.DebugFormat("Identificada uma thread travada: {0} com data da últma execução: {1}", threadInfo.Key, threadInfo.Value.ToString());
                            _log.Debug("Iniciando o processo de parada da instância do Connector Service por instabilidade na comunicação com o WebService da SEFAZ");
                            InstanceManager.Stop();
                            Thread.Sleep(120000);
                            Process proc = Process.GetCurrentProcess();
                            proc.Kill();
                            break;

                        }
                    }
                }

                Thread.Sleep(60000);
            }

        }

        public virtual IThreadManager CreateThread(string springObject, string threadName, ThreadPriority threadPriority, bool isBackground, object[] arguments = null)
        {
            lock (_lock)
            {
                // A name already in _threadsRunning skips creation, and the method returns the
                // object stored earlier under that name.
                if (!_threadsRunning.Contains(threadName))
                {
                    _springObject = springObject;
                    _arguments = arguments;
                    _threadName = threadName;
                    // CallStart reads the fields assigned just above, so they must be set before
                    // Start.
                    Thread processThread = new Thread(CallStart);
                    processThread.IsBackground = isBackground;
                    processThread.Name = threadName;
                    processThread.Priority = threadPriority;
                    processThread.Start();

                    // Waits up to 30000 ms for CallStart to store the object and call Set; false
                    // means the time ran out.
                    bool result = _autoResetEvent.WaitOne(30000);
                    _autoResetEvent.Close();
                    _autoResetEvent = new AutoResetEvent(false);

                    // On timeout the thread is aborted, its name is dropped from both _objects and
                    // _threadsRunning, and null is returned.
                    if (!result)
                    {
                        _log.Debug($"Tempo de criação da thread {threadName} excedido. Processo abortado.");
                        processThread.Abort();
                        lock (_lockSet)
                        {
                            _objects.Remove(threadName);
                        }
                        _threadsRunning.Remove(threadName);
                        return null;
                    }
                    // The name is listed only after the object exists, so ThreadIsAlive reports
                    // true only for threads that passed the handoff.
                    _threadsRunning.Add(threadName);
                    _log.InfoFormat("Thread {0} com data de execução {1} adicionada ao gerenciador de threads", threadName, DateTime.Now);

                }

            }


            // Reached both after a fresh start and for an already running name; the indexer throws
            // KeyNotFoundException if nothing is stored under the name.
            lock (_lockSet)
            {
                return _objects[threadName];
            }
        }

        public bool ThreadIsAlive(string threadName)
        {
            lock (_lock)
            {
                return _threadsRunning.Any(x => x.Equals(threadName));
            }
        }

        /// <summary>
        /// Remove a thread atual da lista de threads em execução
        /// </summary>
        public void RemoveThread()
        {
            // Uses the calling thread's Name, which CreateThread set to the registered name, so
            // this overload only fits calls made from the managed thread itself. The _objects
            // entry stays, and a later CreateThread with the same name overwrites it.
            string threadName = Thread.CurrentThread.Name;
            lock (_lock)
            {
                _threadsRunning.Remove(threadName);
                _log.InfoFormat("Thread {0} removida do gerenciador de threads", threadName);
            }
        }

        /// <summary>
        /// Remove uma thread da lista de threads em execução
        /// </summary>
        public void RemoveThread(string threadName)
        {
            lock (_lock)
            {
                _threadsRunning.Remove(threadName);
                _log.InfoFormat("Thread {0} removida do gerenciador de threads", threadName);
            }
        }

        private void CallStart()
        {

            IThreadManager serviceManager = null;

            // Built on the new thread, so a slow Spring lookup counts against the creator's
            // 30-second wait.
            serviceManager = CreateSpringObject(_springObject, _arguments);
            lock (_lockSet)
            {
                _objects[_threadName] = serviceManager;
            }

            // Set comes after the store so that CreateThread finds the object when it wakes. Start
            // then runs on this thread, which lives as long as Start does.
            _autoResetEvent.Set();
            serviceManager.Start();

        }

        private IThreadManager CreateSpringObject(string springObject, object[] arguments)
        {
            IThreadManager _iServiceManager;
            try
            {
                // Tests the field rather than the parameter; CallStart passes the field, so both
                // agree. Null arguments pick the lookup by name alone.
                if (_arguments == null)
                    _iServiceManager = (IThreadManager)SpringContextManager.Instance.GetObject(springObject);
                else
                    _iServiceManager = (IThreadManager)SpringContextManager.Instance.GetObject(springObject, arguments);


            }
            catch (Exception ex)
            {
                // Logs the message and both stack traces, then rethrows, so CallStart never sets
                // the event and the creator's wait runs to its limit.
                _log.InfoFormat("Erro ao criar Thread: Exception: {0}, STACKTRACE: {1}, STACKTRACE2: {2}",
                    "" + ex.Message,
                    "" + ex.StackTrace,
                    "" + (!String.IsNullOrEmpty(Environment.StackTrace) ? Environment.StackTrace : string.Empty));
                throw;
            }

            return _iServiceManager;

        }





    }
}
