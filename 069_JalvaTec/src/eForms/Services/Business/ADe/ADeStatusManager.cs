/*
 * Tracks whether the AD-e production and homologation environments are online, through one lazily
 * created shared instance. Callers report an outage with SetADeOffline, which stores the token and
 * CNPJ for that environment and starts a background thread if none is running. IsADeOnline reads
 * the flags. The thread polls the status web service of each offline environment every 30 seconds,
 * until its reply contains CodST 009 or the hosting manager stops. On exit it restarts itself
 * under the lock if an environment went offline again in the meantime. _lockObject guards both the
 * creation of the instance and _threadIsAlive.
 */
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using JalvaTec.eForms.Services.ConsultaADe;
using log4net;
using System;
using System.Threading;

namespace JalvaTec.eForms.Services.Business.ADe
{
    public class ADeStatusManager
    {
        /// <summary>
        /// Shared by the Instance getter and by the code that starts or ends the polling thread, so
        /// that checking _threadIsAlive and starting a thread happen as one step.
        /// </summary>
        private static object _lockObject = new object();
        private static ADeStatusManager _instance;

        public static ADeStatusManager Instance
        {
            get
            {
                lock (_lockObject)
                {
                    // Created on first access; every later access returns the same object.
                    return _instance ?? (_instance = new ADeStatusManager());
                }
            }
        }

        private ILog _log = JalvaTec.Util.Log.LogFactory.Instance.GetLogger(JalvaTec.Util.Log.LogFactory.ADe);

        /// <summary>
        /// True from just before a polling thread starts until it leaves its loop, so SetADeOffline
        /// does not start a second thread.
        /// </summary>
        private bool _threadIsAlive;
        /// <summary>
        /// Both environments start online; they go offline only through SetADeOffline and come back
        /// online only through the polling loop.
        /// </summary>
        private bool _productionAmbientIsOnline = true;
        private bool _homologAmbientIsOnline = true; 

        /// <summary>
        /// Captured when an environment goes offline and passed by the polling thread to the status
        /// query.
        /// </summary>
        private string _productionToken;
        private string _homologToken;

        private string _productionCNPJ;
        private string _homologCNPJ;

        private ADeStatusManager()
        {

        }

        private void StartThread()
        {
            Thread th = new Thread(VerifyADeStatus);
            th.Name = "GSA";
            // Set before Start, so a SetADeOffline call arriving right afterwards already sees a
            // running thread.
            _threadIsAlive = true;
            th.Start();
        }

        private void VerifyADeStatus()
        {
            // The thread keeps polling while the manager is alive and at least one environment is
            // offline; once both are online it ends.
            while (JalvaTec.Services.Manager.Manager.InstanceIsAlive && (!_homologAmbientIsOnline || !_productionAmbientIsOnline))
            {

                if (!_productionAmbientIsOnline)
                {
                    try
                    {
                        _log.DebugFormat("Disparando consulta no WS de status AD-e de produção endereço: {0}, CNPJ: {1}, Token: {2}",
                            GeneralSettings.Instance.ADeConfig.WebServicesProduction.StatusUrl, _productionCNPJ, "***");
                        StatusServico wsProducao = WSADeManager.GetStatus(true);
                        string ret = wsProducao.wsADeStatus(_productionCNPJ, _productionToken);
                        _log.DebugFormat("XML retornado pelo WS de status AD-e produção: {0}", ret);
                        // Only a reply containing this exact CodST element sets the flag back; any
                        // other reply leaves it offline for the next round.
                        if (ret.Contains("<CodST>009</CodST>"))
                            _productionAmbientIsOnline = true;


                    }
                    catch (Exception e)
                    {
                        // The error is logged and the flag stays false, so the next iteration
                        // retries after the pause.
                        _log.ErrorFormat("Erro disparando consulta no WS de status AD-e de produção endereço: {0}, CNPJ: {1}, Token: {2}, Detalhes: {3}", GeneralSettings.Instance.ADeConfig.WebServicesProduction.StatusUrl, _productionCNPJ, "***", HelperXml.FormatExceptionMsg(e));
                    }
                }

                if (!_homologAmbientIsOnline)
                {
                    try
                    {
                        _log.DebugFormat("Disparando consulta no WS de status AD-e de homologação endereço: {0}, CNPJ: {1}, Token: {2}",
                            GeneralSettings.Instance.ADeConfig.WebServicesHomolog.StatusUrl, _homologCNPJ, "***");
                        StatusServico wsHomologacao = WSADeManager.GetStatus(false);
                        string ret = wsHomologacao.wsADeStatus(_homologCNPJ, _homologToken);
                        _log.DebugFormat("XML retornado pelo WS de status AD-e homologação: {0}", ret);
                        if (ret.Contains("<CodST>009</CodST>"))
                            _homologAmbientIsOnline = true;
                    }
                    catch (Exception e)
                    {
                        _log.ErrorFormat("Erro disparando consulta no WS de status AD-e de homologação endereço: {0}, CNPJ: {1}, Token: {2}, Detalhes: {3}", GeneralSettings.Instance.ADeConfig.WebServicesHomolog.StatusUrl, _homologCNPJ, "***", HelperXml.FormatExceptionMsg(e));
                    }
                }
                // Pauses 30 seconds after each round before the loop condition is checked again.
                Thread.Sleep(30000);
            }
            // SetADeOffline takes the same lock. If an environment went offline after the loop
            // condition failed but before _threadIsAlive was cleared, SetADeOffline saw a live
            // thread and started none, so polling restarts here.
            lock (_lockObject)
            {
                _threadIsAlive = false;
                if (JalvaTec.Services.Manager.Manager.InstanceIsAlive && (!_homologAmbientIsOnline || !_productionAmbientIsOnline))
                    StartThread();
            }
        }

        /// <summary>
        /// ambientType "1" selects production; any other value, including null, selects
        /// homologation. Token and CNPJ are stored only on the change to offline, so repeated calls
        /// while already offline keep the first values.
        /// </summary>
        public void SetADeOffline(string adeToken, string cnpj, string ambientType)
        {
            if (ambientType == "1")
            {
                if (_productionAmbientIsOnline)
                {
                    _productionAmbientIsOnline = false;
                    _productionToken = adeToken;
                    _productionCNPJ = cnpj;
                }
            }
            else
            {
                if (_homologAmbientIsOnline)
                {
                    _homologAmbientIsOnline = false;
                    _homologToken = adeToken;
                    _homologCNPJ = cnpj;
                }
            }

            lock (_lockObject)
            {
                if (!_threadIsAlive)
                    StartThread();
            }
        }

        /// <summary>
        /// Uses the same mapping as SetADeOffline: "1" is production and anything else is
        /// homologation.
        /// </summary>
        public bool IsADeOnline(string ambientType)
        {
            return ambientType == "1" ? _productionAmbientIsOnline : _homologAmbientIsOnline;
        }
    }
}
