/*
 * Blocks the calling thread until the remoting endpoint is up. It first waits for every default
 * executor to leave recovery, then tries to open a TCP server channel on the connector's remoting
 * port and publish RemotingHelper on it. Failures are retried each minute, so Start returns only
 * after a successful registration.
 */
using System;
using JalvaTec.eForms.New.Core.Business.Impl.Cache.OutDocuments;
using JalvaTec.eForms.New.Core.Business.Impl.Util;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Channels;
using JalvaTec.eForms.New.Core.Util;
using System.Diagnostics;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Instance;
using JalvaTec.Util.Log;
using log4net;
using System.Threading;
using System.Timers;


namespace JalvaTec.eForms.New.Core.Business.Impl.Manager.Remoting
{
    public class RemotingManager : IThreadManager
    {
        public void Start()
        {
            bool isRegistered = false;

            //aguarda término das verificações e recuperações de falhas
            #region Aguarda recuperação de falhas dos executores
            bool isExecutorStillRecovering = true;

            ILog newLogger = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);
            // Each pass rescans the default executors from the start. Finding one still in
            // recovery logs it, sleeps five seconds and breaks, so the scan restarts; the loop
            // ends only when a full pass finds none recovering.
            while (isExecutorStillRecovering)
            {
                isExecutorStillRecovering = false;

                foreach (var executorManager in OutCacheManager.DefaultExecutorsManagers.Values)
                {
                    if (executorManager.InRecovery)
                    {
                        isExecutorStillRecovering = true;
                        newLogger.DebugFormat("Aguardando recuperação de falhas do executor {0} finalizar para registrar canal remoting na porta {1}...", executorManager.ExecutorName, OutCacheManager.Instance.ConnectorInstance.RemotingPort);
                        Thread.Sleep(5000);
                        break;
                    }
                }
            }
            #endregion

            while (!isRegistered)
            {
                try
                {
                    // The channel is kept in a static member of InstanceManager, so it stays
                    // reachable after Start returns. A new channel object is built on every
                    // attempt.
                    InstanceManager.TcpChannelRemoting = new TcpServerChannel("RemotingImpl", OutCacheManager.Instance.ConnectorInstance.RemotingPort);
                    ChannelServices.RegisterChannel(InstanceManager.TcpChannelRemoting);
                    // SingleCall makes remoting create a fresh RemotingHelper for each incoming
                    // call, reached at the URI RemotingImpl.
                    RemotingConfiguration.RegisterWellKnownServiceType(typeof(RemotingHelper), "RemotingImpl", WellKnownObjectMode.SingleCall);
                    isRegistered = true;
                    newLogger.DebugFormat("Canal do remoting registrado com sucesso na porta {0}", OutCacheManager.Instance.ConnectorInstance.RemotingPort);
                }
                catch(Exception e)
                {
                    newLogger.ErrorFormat("Erro tentando registrar canal remoting na porta {0}. Detalhes {1}", OutCacheManager.Instance.ConnectorInstance.RemotingPort, ExceptionHelper.FormatExceptionMsg(e));
                    // The event log source joins a fixed prefix with the connector's ControlId,
                    // and the same formatted exception text goes to both logs before the 60-second
                    // wait.
                    EventLog.WriteEntry("JalvaTec Connector Service " + OutCacheManager.Instance.ConnectorInstance.ControlId.ToString(), ExceptionHelper.FormatExceptionMsg(e), EventLogEntryType.Error);
                    Thread.Sleep(1000 * 60);
                }
            }
        }
    }
}
