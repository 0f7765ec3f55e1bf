/*
 * Entry-service variant of the unprocessed-event loop: while the entry manager is alive, it checks
 * every 2 seconds and, when the interval has passed, processes every CNPJ folder, but only when no
 * DFe configuration is loaded or it is set not to use the DFe service for consults.
 */
using System;
using System.Threading;

using JalvaTec.eForms.Services.Cache.DFeService;
using JalvaTec.eForms.Services.EntryManager;
using JalvaTec.eForms.VO.DFeService;
using JalvaTec.Services.Util;

namespace JalvaTec.eForms.Services.Business.DFeService.Manager
{
    public class DFeEntryServiceUnprocessEventManager : DFeUnprocessEventManager
    {
        private static DFeEntryServiceUnprocessEventManager _instance;

        public static DFeEntryServiceUnprocessEventManager Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new DFeEntryServiceUnprocessEventManager();
                return _instance;
            }
        }

        public override void StartProcess()
        {
            while (EntryManager.EntryManager.InstanceIsAlive)
            {
                try
                {
                    // A null DFeConfig also lets the cleanup run, so the entry service processes
                    // the folder even without DF-e settings.
                    if (GeneralSettings.Instance.DFeConfig == null || !(GeneralSettings.Instance.DFeConfig.UseDFeServiceToConsultDFe))
                    {
                        if (DateTime.Now.Subtract(_lastExecution).TotalMinutes >= _loopIntervalMinutes)
                        {
                            // A null list with isEntryService true makes Process take every
                            // subfolder, whatever its name.
                            this.Process(null, true);
                        }
                    }

                }
                catch (Exception e)
                {
                    _log.Error("Erro ao executar a limpeza dos eventos não processados de DF-e");
                    JalvaTec.Util.uUtil.LogAllInnerException(e, _log, false);
                }

                // The 2-second sleep only sets how often the check runs; the hourly pace comes
                // from _lastExecution and _loopIntervalMinutes.
                Thread.Sleep(2000);
            }
        }
    }
}
