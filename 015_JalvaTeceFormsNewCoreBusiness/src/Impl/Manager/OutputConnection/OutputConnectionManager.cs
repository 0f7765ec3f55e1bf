/*
 * Keeps an in-memory list of CT-e output connections, refreshed by a timer every five minutes, and
 * runs an endless loop. The loop switches each scheduled connection offline inside its window and
 * back online after it. When the connector is registered, changes are pushed to a local remoting
 * endpoint, and the schedule flag is cleared and saved once the window ends. The list, timer and
 * locks are static and shared by every instance Instance creates. The loader and the loop take the
 * same lock, so a refresh never replaces the list mid-pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting;
using System.Threading;
using log4net;
using JalvaTec.eForms.DataServices.Extensions.Helper;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.Config.Fields;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.Config.Fields.Email;
using JalvaTec.eForms.New.Core.Business.Impl.Cache.OutDocuments;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Connection.Email;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.ADE;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.OutputConnection;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Schema;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.eForms.Remoting;
using JalvaTec.eForms.Util;
using JalvaTec.eForms.Util.Configuration;
using JalvaTec.Util.Log;

namespace JalvaTec.eForms.New.Core.Business.Impl.Manager.OutputConnection
{
    public class OutputConnectionManager : JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.IThreadManager
    {
        private static System.Threading.Timer _timer;

        private IOutputConnectionService<OutputConnectionVO> _outputConnectionService = null;

        private static OutputConnectionManager _instance;

        public static OutputConnectionManager Instance
        {
            get
            {
                lock (_lockObject)
                {
                    // A cache time newer than the one recorded at construction discards the
                    // instance, so a fresh one is built and records the new time.
                    if (_cacheDate < OutCacheManager.Instance.InstanceCacheTime)
                        _instance = null;

                    return _instance ?? (_instance = new OutputConnectionManager());
                }
            }
        }

        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);

        private OutputConnectionManager()
        {
            _cacheDate = OutCacheManager.Instance.InstanceCacheTime;
        }
    
        private void StartConnectionLoader()
        {
            // Due time 0 loads the list at once; the period of 300000 ms repeats the load every
            // five minutes.
            _timer = new System.Threading.Timer(GetCTeConnectionList, null, 0, 300000);
        }
    
        private void GetCTeConnectionList(object state)
        {
            try
            {
                lock (_lockTimer)
                {
                    _log.Debug("Buscando as conexões de saída de CT-e para validar o tempo do agendador.");
                    try
                    {
                        _cteConnectionList = _outputConnectionService.GetAllCTeConnection();
                    }
                    catch (System.Exception ex)
                    {
                        _log.DebugFormat("Erro ao buscar as conexões de saída de CT-e para validar o tempo do agendador. Detalhes: {0}", ex);
                        // On failure the previous list stays in use; the one-second pause happens
                        // while the lock is held, so the status loop waits too.
                        Thread.Sleep(1000);
                    }
                }
            }
            catch (System.Exception ex)
            {
                _log.DebugFormat("Ocorreu um erro ao buscar as conexões de saída de CT-e para validar o tempo do agendador. Detalhes: {0}", ex);
            }
        }
    
        private static List<CteConnectionVO> _cteConnectionList = new List<CteConnectionVO>();

        private static object _lockObject = new object();

        private static object _lockTimer = new object();

        /// <summary>
        /// Overwritten by each constructor with the current cache time.
        /// </summary>
        private static DateTime _cacheDate = DateTime.Now.AddSeconds(10);

        public void Start()
        {
            StartConnectionLoader();
            // Never returns, so Start blocks the thread that calls it.
            while (true)
            {
                lock (_lockTimer)
                {
                    foreach (var connection in _cteConnectionList)
                    {
                        // The schedule window is compared against local time for the connection's
                        // state, derived from its Uf value.
                        DateTime timeZone = DataServiceHelper.ChangeDateToSpecificTimeZone(DateTime.Now, (int)connection.Uf);
                        if (connection.ConfigXmlObject.Fields.ChangeStatusToOffline)
                        {
                            ConnectionStatusEnum status = connection.ConfigXmlObject.Fields.CurrentStatus;
                            // With a 22:00-23:00 window, an Online connection at a time inside the
                            // window goes Offline; an Offline one at 23:10 returns Online through
                            // the else branch.
                            if (timeZone.Between(connection.ConfigXmlObject.Fields.ChangeStatusToOfflineStart,connection.ConfigXmlObject.Fields.ChangeStatusToOfflineEnd) && connection.ConfigXmlObject.Fields.CurrentStatus == ConnectionStatusEnum.Online)
                            {
                                status = ConnectionStatusEnum.Offline;
                            }
                            else if (connection.ConfigXmlObject.Fields.ChangeStatusToOfflineEnd <= timeZone && connection.ConfigXmlObject.Fields.CurrentStatus == ConnectionStatusEnum.Offline)
                            {
                                status = ConnectionStatusEnum.Online;
                            }

                            // Only a real change is stored and pushed; an in-window switch is sent
                            // by remoting but not saved through the service here.
                            if (status != connection.ConfigXmlObject.Fields.CurrentStatus)
                            {
                                connection.ConfigXmlObject.Fields.CurrentStatus = status;
                                SetCurrentConnectionStatus(connection);
                            }

                            // Once the window has ended, the flag is cleared and the connection
                            // saved, after this same pass has restored Online. The connection is
                            // then skipped until the flag is set again.
                            if (timeZone >= connection.ConfigXmlObject.Fields.ChangeStatusToOfflineEnd)
                            {
                                connection.ConfigXmlObject.Fields.ChangeStatusToOffline = false;
                                _outputConnectionService.Update(connection);
                            }
                        }
                    }
                }

                // Twenty seconds between passes, so a switch can lag a window edge by up to that
                // much.
                Thread.Sleep(20000);
            }
        }
    
        private void SetCurrentConnectionStatus(CteConnectionVO connection)
        {
            if (OutCacheManager.Instance.ConnectorInstance.Registered)
            {
                try
                {
                    // Builds a .NET Remoting TCP proxy to the connector on localhost at its
                    // configured port.
                    var remotingService = (IRemoting)Activator.GetObject(typeof(IRemoting), "tcp://localhost:" + OutCacheManager.Instance.ConnectorInstance.RemotingPort + "/RemotingImpl");
                    remotingService.SetCurrentConnectionStatus(Convert.ToInt32(connection.Id), (int)connection.ConfigXmlObject.Fields.CurrentStatus, (int)connection.ConnectionType, true);
                }
                catch
                {
                    // Any failure, including an id beyond Int32 range in Convert.ToInt32, is
                    // swallowed. The in-memory status keeps its new value and is not re-sent on
                    // later passes.
                    return;
                }
            }
        }

        public CteConnectionVO ConnectionRefresh(long connectionId)
        {
            // Reads the last loaded list without the lock and returns null when the id is absent.
            var connection = _cteConnectionList.FirstOrDefault(x => x.Id == connectionId);
            return connection;
        }
    }
}
