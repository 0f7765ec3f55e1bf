/*
 * Singleton watchdog over a map of monitored keys to last-execution times. A loop checks the map
 * every 60 seconds; when an entry is stale, it stops the connector through Manager.Manager.Stop,
 * waits two minutes and kills the current process. The same _obj lock guards lazy creation in
 * Instance and each pass over the map.
 */
using JalvaTec.Services.Util;
using log4net;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.Threading;

namespace JalvaTec.Services.Util
{
    public class ConnectorServiceThreadManager
    {
        private static ConnectorServiceThreadManager _instance;
        /// <summary>
        /// Keys identify monitored threads, and the log prints a key as the stuck thread. Values
        /// are their last execution times, read here only under _obj.
        /// </summary>
        private Dictionary<string, DateTime> _dictionaryMonitoring;
        private static object _obj = new object();
        private ILog _log;

        private ConnectorServiceThreadManager() 
        {
            _dictionaryMonitoring = new Dictionary<string, DateTime>();
            _log = LogFactory.Instance.GetLogger(LogFactory.ManagementThreadLog);
        }

        public static ConnectorServiceThreadManager Instance
        {
            get
            {
                lock (_obj)
                {
                    if (_instance == null)
                    {
                        _instance = new ConnectorServiceThreadManager();
                    }
                }
                return _instance;
            }
        }

        private void StartManagement()
        {
            _log.DebugFormat("Iniciando Gerenciador de Threads do Connector Service...");

            while (true)
            {
                lock (_obj)
                {
                    foreach (var item in _dictionaryMonitoring)
                    {
                        // An entry trips when the Minutes component of the elapsed TimeSpan is 5
                        // or more; for example, a value 7 minutes old trips it.
                        if ((DateTime.Now - item.Value).Minutes >= 5)
                        {
                            _log.DebugFormat("Identificada uma thread travada: {0} com data da últma execução: {1}", item.Key, item.Value.ToString());
                            _log.Debug("Iniciando o processo de parada da instância do Connector Service por instabilidade na comunicação com o WebService da SEFAZ");

                            Manager.Manager.Stop();

                            // This two-minute wait runs while _obj is held, so any call to
                            // Instance blocks until the process is killed.
                            Thread.Sleep(120 * 1000);

                            var thisProcess = System.Diagnostics.Process.GetCurrentProcess();
                            thisProcess.Kill();
                            break;
                        }
                    }
                }
                Thread.Sleep(60 * 1000);
            }
        }
    }
}
