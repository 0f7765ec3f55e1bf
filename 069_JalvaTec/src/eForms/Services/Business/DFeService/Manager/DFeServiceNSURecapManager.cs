/*
 * Concrete NSU retry manager: its loop runs while the manager is alive and, every 2 seconds, calls
 * Process once at least _loopIntervalMinutes (10 by default) have passed since the last full run.
 */
using JalvaTec.Services.Util;
using System;
using System.Threading;

namespace JalvaTec.eForms.Services.Business.DFeService.Manager
{
    public class DFeServiceNSURecapManager : DFeNSURecapManager
    {
        private static DFeServiceNSURecapManager _instance;

        public static DFeServiceNSURecapManager Instance
        {
            get
            {
                // The first access runs the base constructor, which reads
                // GeneralSettings.Instance.DFeConfig, so the settings must be loaded before
                // Instance is used.
                if (_instance == null)
                    _instance = new DFeServiceNSURecapManager();
                return _instance;
            }
        }
        public override void StartProcess()
        {
            while (_isAlive)
            {
                try
                {
                    // With _lastExecution at MinValue the first pass runs at once; after a run
                    // that throws, the value is unchanged and the next pass retries after 2
                    // seconds.
                    if (DateTime.Now.Subtract(_lastExecution).TotalMinutes >= _loopIntervalMinutes)
                    {
                        this.Process();
                    }

                }
                catch (Exception e)
                {
                    _log.Error("Erro ao executar a repescagem de NSU não processados de DF-e");
                    JalvaTec.Util.uUtil.LogAllInnerException(e, _log, false);
                }

                Thread.Sleep(2000);
            }
        }
    }
}
