/*
 * Tracks whether the AD-e production and homologation web services are usable, through one shared
 * instance, and polls any ambient that is marked down until it answers again. SetADeOffline clears
 * the flag for the failing job's ambient, keeps that job's token and CNPJ for polling, and starts
 * the single polling thread if none is running. IsADeOnline reads the flag. The polling thread and
 * the singleton accessor share one static lock, which guards `_threadIsAlive` and instance
 * creation but not the online flags.
 */
using System;
using System.Threading;
using JalvaTec.eForms.New.Core.Business.Constants;
using JalvaTec.eForms.New.Core.Business.Impl.Cache;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Instance;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.Parameters;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.Util;
using log4net;
using JalvaTec.eForms.New.CTeServices.Manager.WSManager;
using log4net.Repository.Hierarchy;

namespace JalvaTec.eForms.New.CTeServices.Manager.ADe
{
    public class ADeStatusManager
    {
        /// <summary>
        /// Created lazily by GetInstance under `_lockObject`; the private constructor prevents any
        /// other instance.
        /// </summary>
        static ADeStatusManager _instance;
        /// <summary>
        /// True from StartThread until the polling loop exits; it is changed only under
        /// `_lockObject`, so SetADeOffline never starts a second poller.
        /// </summary>
        private bool _threadIsAlive;
        /// <summary>
        /// Token and CNPJ are captured from the first processor that marks each ambient offline;
        /// later failures while it is already offline do not replace them.
        /// </summary>
        private string _productionToken;
        private string _homologToken;
        private string _productionCNPJ;
        private string _homologCNPJ;

        public static ADeStatusManager GetInstance()
        {
            lock (_lockObject)
            {
                return _instance ?? (_instance = new ADeStatusManager());
            }
        }

        /// <summary>
        /// Both ambients start online, so the poller has nothing to do until SetADeOffline clears
        /// one of these flags.
        /// </summary>
        private bool _productionAmbientIsOnline = true;
        private bool _homologAmbientIsOnline = true;
        private ILog _log = JalvaTec.Util.Log.LogFactory.Instance.GetLogger(JalvaTec.Util.Log.LogFactory.ADe);

        private ADeStatusManager() { }

        /// <summary>
        /// Inicia thread GSA
        /// </summary>
        private void StartThread()
        {
            // A plain Thread is foreground by default; its name identifies it in logs.
            var adeStatusThread = new Thread(VerifyADeStatus);
            adeStatusThread.Name = "GSA";
            _threadIsAlive = true;
            adeStatusThread.Start();
        }

        private void VerifyADeStatus()
        {
            // Loops only while the instance is alive and at least one ambient is offline; each
            // pass probes only the offline ambients and then waits 30 seconds. Example: with
            // production down and homologation up, only production is queried on each pass until
            // it answers.
            while (InstanceManager.InstanceIsAlive && (!_homologAmbientIsOnline || !_productionAmbientIsOnline))
            {
                if (!_productionAmbientIsOnline)
                {
                    try
                    {
                        _log.DebugFormat(
                            "Disparando consulta no WS de status AD-e de produção endereço: {0}, CNPJ: {1}",
                            GeneralSettingsCache.ADeConfig.XmlObject.WebServicesProduction.StatusUrl,
                            _productionCNPJ);

                        // True selects the production client; the CNPJ and token are the ones
                        // stored by SetADeOffline.
                        var status = WSADeManager.GetStatus(true);
                        var retorno = status.wsADeStatus(_productionCNPJ, _productionToken);
                        _log.DebugFormat("XML retornado pelo WS de status AD-e produção: {0}", retorno);

                        // Only a response containing this exact CodST element marks the ambient
                        // online again; any other answer or an exception leaves it offline, and it
                        // is retried on the next pass.
                        if (retorno.Contains("<CodST>009</CodST>")) _productionAmbientIsOnline = true;
                    }
                    catch (Exception e)
                    {
                        _log.ErrorFormat(
                            "Erro disparando consulta no WS de status AD-e de produção endereço: {0}, CNPJ: {1}, Detalhes: {2}",
                            GeneralSettingsCache.ADeConfig.XmlObject.WebServicesProduction.StatusUrl,
                            _productionCNPJ,
                            ExceptionHelper.FormatExceptionMsg(e));
                    }
                }

                if (!_homologAmbientIsOnline)
                {
                    try
                    {
                        _log.DebugFormat(
                            "Disparando consulta no WS de status AD-e de homologação endereço: {0}, CNPJ: {1}",
                            GeneralSettingsCache.ADeConfig.XmlObject.WebServicesHomolog.StatusUrl,
                            _homologCNPJ);

                        var status = WSADeManager.GetStatus(false);

                        var retorno = status.wsADeStatus(_homologCNPJ, _homologToken);
                        _log.DebugFormat("XML retornado pelo WS de status AD-e homologação: {0}", retorno);

                        if (retorno.Contains("<CodST>009</CodST>")) _homologAmbientIsOnline = true;
                    }
                    catch (Exception e)
                    {
                        _log.ErrorFormat(
                            "Erro disparando consulta no WS de status AD-e de homologação endereço: {0}, CNPJ: {1}, Detalhes: {2}",
                            GeneralSettingsCache.ADeConfig.XmlObject.WebServicesHomolog.StatusUrl,
                            _homologCNPJ,
                            ExceptionHelper.FormatExceptionMsg(e));
                    }
                }

                Thread.Sleep(30000);
            }

            // Re-checks under the lock SetADeOffline uses. If an ambient went offline after the
            // loop condition was last evaluated, SetADeOffline saw `_threadIsAlive` still true and
            // started nothing, so this restart keeps that ambient polled.
            lock (_lockObject)
            {
                _threadIsAlive = false;
                if (InstanceManager.InstanceIsAlive && (!_homologAmbientIsOnline || !_productionAmbientIsOnline)) StartThread();
            }
        }

        public void SetADeOffline(IProcessor processor)
        {
            // AmbientType 1 selects the production flags, the same test ADeQueueManager uses for
            // IsProductionAmbient.
            if (((CteConnectionVO)processor.ProcessorData.TorrelioJob.TorrelioLinkComponent.OutputConnection).AmbientType == 1)
            {
                if (_productionAmbientIsOnline)
                {
                    _productionAmbientIsOnline = false;
                    _productionToken = ((TorrelioCteJobVO)processor.ProcessorData.TorrelioJob).JobConfigXmlObject.Fields.ADeToken;
                    // The CNPJ is the 14 characters starting at index 6 of the key without its
                    // prefix, so the key needs at least 20 characters after the prefix.
                    _productionCNPJ = processor.ProcessorData.DocumentKey.RemoveDocumentKeyPrefix().Substring(6, 14);
                }
            }
            else
            {
                if (_homologAmbientIsOnline)
                {
                    _homologAmbientIsOnline = false;
                    _homologToken = ((TorrelioCteJobVO)processor.ProcessorData.TorrelioJob).JobConfigXmlObject.Fields.ADeToken;
                    _homologCNPJ = processor.ProcessorData.DocumentKey.RemoveDocumentKeyPrefix().Substring(6, 14);
                }
            }

            // Runs on every call; `_threadIsAlive` limits it to one polling thread at a time.
            lock (_lockObject)
            {
                if (!_threadIsAlive) StartThread();
            }
        }

        /// <summary>
        /// Returns the cached flag for the job's ambient; no web service call is made here.
        /// </summary>
        public bool IsADeOnline(TorrelioCteJobVO cteJob)
        {
            if (((CteConnectionVO)cteJob.TorrelioLinkComponent.OutputConnection).AmbientType == 1)
                return _productionAmbientIsOnline;

            return _homologAmbientIsOnline;
        }

        /// <summary>
        /// Static field initializers run before any static member is used, so GetInstance can lock
        /// on this even though it is declared last.
        /// </summary>
        private static readonly object _lockObject = new object();
    }
}
