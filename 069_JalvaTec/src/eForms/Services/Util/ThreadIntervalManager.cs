/*
 * Tracks whether integration work is active. Callers report activity through Pulse, and a
 * background loop started by the constructor re-evaluates the wait mode every 500 ms. The mode
 * becomes Slow once no pulse has arrived for 30 seconds, and Integrated otherwise.
 * IntegrationWaitTime exposes the current mode as an integer.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace JalvaTec.eForms.Services.Util
{
    public class ThreadIntervalManager
    {
        private static ThreadIntervalManager _instance;
        private static Object lockObject = new object();
        private WaitModeEnum _integrationWaitTime;

        public static ThreadIntervalManager Instance
        {
            get
            {
                // The lock makes concurrent first calls create a single instance. This matters
                // because each construction starts its own endless monitor loop.
                lock (lockObject)
                {
                    if (_instance == null)
                        _instance = new ThreadIntervalManager();
                }

                return _instance;
            }
        }

        #region Private Members   

        private DateTime _integrationPulse = DateTime.Now;

        #endregion

        #region Constructors

        public ThreadIntervalManager()
        {
            Task.Factory.StartNew(StartMonitor);
        }

        #endregion

        private void StartMonitor()
        {
            while (true)
            {
                _integrationWaitTime = _integrationPulse < DateTime.Now.AddSeconds(-30)
                    ? WaitModeEnum.Slow
                    : WaitModeEnum.Integrated;
                Thread.Sleep(500);
            }
        }
        /// <summary>
        /// Tempo que uma Thread de integração deve esperar entre a realização de comandos de BUSCA NO BANCO DE DADOS. (Ex.: GETs)
        /// </summary>
        public int IntegrationWaitTime
        {
            // GetHashCode on an enum returns its underlying integer value, so the wait time is the
            // number defined for the current WaitModeEnum member.
            get { return _integrationWaitTime.GetHashCode(); }
        }

        /// <summary>
        /// Only Integration pulses are recorded; other process types are ignored.
        /// </summary>
        public void Pulse(ProcessTypeEnum processType)
        {            
            lock (lockObject)
            {
                switch (processType)
                {
                    case ProcessTypeEnum.Integration:
                        _integrationPulse = DateTime.Now;
                        break;
                }
            }
        }
    }
}
