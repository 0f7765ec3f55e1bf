/*
 * DFe-service variant of the unprocessed-event loop: while the DFe instance is alive it checks
 * every 2 seconds and, once the interval has passed, processes only the folders named after the
 * CNPJs of the cached DFe configurations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using JalvaTec.eForms.Services.Cache.DFeService;
using JalvaTec.eForms.VO.DFeService;
using JalvaTec.Services.Util;

namespace JalvaTec.eForms.Services.Business.DFeService.Manager
{
    public class DFeServiceUnprocessEventManager : DFeUnprocessEventManager
    {
        private static DFeServiceUnprocessEventManager _instance;

        public static DFeServiceUnprocessEventManager Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new DFeServiceUnprocessEventManager();
                return _instance;
            }
        }

        public override void StartProcess()
        {
            while (DFeInstanceManager.Instance.InstanceIsAlive)
            {
                try
                {
                    if (DateTime.Now.Subtract(_lastExecution).TotalMinutes >= _loopIntervalMinutes)
                    {
                        // Distinct drops repeated CNPJs from configurations that share one, for
                        // example the same CNPJ set up for NFe and CTe.
                        List<string> cnpjs = DFeCacheManager.Instance.DFeInstance.DFeConfigurations.Select(x => x.Cnpj).Distinct().ToList();
                        // false makes Process match folder names exactly against this list; an
                        // empty list processes no folder but still updates _lastExecution.
                        this.Process(cnpjs, false);
                    }

                }
                catch (Exception e)
                {
                    _log.Error("Erro ao executar a limpeza dos eventos não processados de DF-e");
                    JalvaTec.Util.uUtil.LogAllInnerException(e, _log, false);
                }

                Thread.Sleep(2000);
            }
        }
    }
}
