/*
 * Caches output connection settings loaded through IOutputConnectionService, keyed by connection
 * id, in one shared instance that is rebuilt when OutCacheManager's cache time moves past the time
 * this instance was built. A map from id to type, read from ten connection tables, lets
 * GetOutputConnection pick the right finder, cache the result and seed the per-type status
 * managers for connections loaded as Offline. Separately, CheckOutputConnections runs an endless
 * loop over NF-e connections that a timer reloads every five minutes. The loop switches those
 * connections offline and back online inside their scheduled windows and reports each change to
 * the local remoting service.
 */
using JalvaTec.eForms.Remoting;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Linq;
using log4net;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Util;
using Oblato.Parser;
using JalvaTec.eForms.DataServices.Extensions.Helper;
using JalvaTec.eForms.Services.Cache.OutDocuments;
using JalvaTec.Services.Business.OutputConnection;

namespace JalvaTec.eForms.Services.Business.OutputConnection
{
    public class OutputConnectionManager
    {
        #region Singleton

        private static OutputConnectionManager _instance;
        private static object _lockObject = new object();
        private static object _lockConnections = new object();
        private static DateTime _cacheDate = DateTime.Now.AddSeconds(10);

        /// <summary>
        /// A new instance, and with it a full reload of connection ids, is made when the shared
        /// cache time is later than the time stored by the last constructor run; the constructor
        /// records that time, so one advance causes one rebuild.
        /// </summary>
        public static OutputConnectionManager Instance
        {
            get
            {
                lock (_lockObject)
                {
                    if (_cacheDate < OutCacheManager.Instance.InstanceCacheTime) _instance = null;
                    return _instance ?? (_instance = new OutputConnectionManager());
                }
            }
        }

        #endregion Singleton

        private IOutputConnectionService _outputConnectionService = (IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);
        private log4net.ILog _log = JalvaTec.Util.Log.LogFactory.Instance.GetLogger(JalvaTec.Util.Log.LogFactory.ManagementLog);

        /// <summary>
        /// Maps connection id to type; LoadConnectionsIds fills it and GetOutputConnection uses it
        /// to choose the finder.
        /// </summary>
        private IDictionary<long, OutputConnectionType> _connectionsTypes = new Dictionary<long, OutputConnectionType>();

        private IDictionary<long, OutputConnectionVO> _outputConnections = new Dictionary<long, OutputConnectionVO>();

        /// <summary>
        /// Holds form connections by their ePrintServerAddress value; only non-null results are
        /// stored.
        /// </summary>
        private IDictionary<string, FormConnectionVO> _formConnection = new Dictionary<string, FormConnectionVO>();

        private static System.Threading.Timer _timer;

        /// <summary>
        /// Holds the NF-e connections reloaded by the timer callback; CheckOutputConnections and
        /// ConnectionRefresh read this list, not the cache of loaded connections.
        /// </summary>
        private List<NfeConnectionVO> _nfeConnectionList = new List<NfeConnectionVO>();

        private OutputConnectionManager()
        {
            _cacheDate = OutCacheManager.Instance.InstanceCacheTime;
            LoadConnectionsIds();
        }

        /// <summary>
        /// Clears all three caches before rebuilding the type map, so every call also discards each
        /// loaded connection and form lookup. Tables are read in a fixed order and each id is
        /// assigned through the indexer, so an id found in two tables ends up with the type of the
        /// later one; MDFe is read last.
        /// </summary>
        private void LoadConnectionsIds()
        {
            _connectionsTypes.Clear();
            _outputConnections.Clear();
            _formConnection.Clear();

            List<long> connectionIDList = _outputConnectionService.FindAllConnectionIDsByTable("TBCOLDCONNECTION");
            foreach (long connectionId in connectionIDList) _connectionsTypes[connectionId] = OutputConnectionType.Cold;
            connectionIDList = _outputConnectionService.FindAllConnectionIDsByTable("TBCTECONNECTION");
            foreach (long connectionId in connectionIDList) _connectionsTypes[connectionId] = OutputConnectionType.CTe;
            connectionIDList = _outputConnectionService.FindAllConnectionIDsByTable("TBDATABASECONNECTION");
            foreach (long connectionId in connectionIDList) _connectionsTypes[connectionId] = OutputConnectionType.DataBase;
            connectionIDList = _outputConnectionService.FindAllConnectionIDsByTable("TBDPSCONNECTION");
            foreach (long connectionId in connectionIDList) _connectionsTypes[connectionId] = OutputConnectionType.DPS;
            connectionIDList = _outputConnectionService.FindAllConnectionIDsByTable("TBFILECONNECTION");
            foreach (long connectionId in connectionIDList) _connectionsTypes[connectionId] = OutputConnectionType.File;
            connectionIDList = _outputConnectionService.FindAllConnectionIDsByTable("TBFORMCONNECTION");
            foreach (long connectionId in connectionIDList) _connectionsTypes[connectionId] = OutputConnectionType.Form;
            connectionIDList = _outputConnectionService.FindAllConnectionIDsByTable("TBFPSCONNECTION");
            foreach (long connectionId in connectionIDList) _connectionsTypes[connectionId] = OutputConnectionType.FPS;
            connectionIDList = _outputConnectionService.FindAllConnectionIDsByTable("TBNFECONNECTION");
            foreach (long connectionId in connectionIDList) _connectionsTypes[connectionId] = OutputConnectionType.NFe;
            connectionIDList = _outputConnectionService.FindAllConnectionIDsByTable("TBWAYCONNECTION");
            foreach (long connectionId in connectionIDList) _connectionsTypes[connectionId] = OutputConnectionType.Way;
            connectionIDList = _outputConnectionService.FindAllConnectionIDsByTable("TBMDFECONNECTION");
            foreach (long connectionId in connectionIDList) _connectionsTypes[connectionId] = OutputConnectionType.MDFe;
        }

        public void InsertConnectionStatus(long connectionID, string certName, int status, string connectionName)
        {
            _outputConnectionService.InsertConnectionStatus(connectionID, certName, status, connectionName);
        }

        public OutputConnectionVO GetOutputConnection(long outputId)
        {
            // Ids below 1 return null without touching the caches.
            if (outputId < 1) return null;
            else
            {
                OutputConnectionVO connectionReturn = null;

                lock (_lockConnections)
                {
                    // An unknown id triggers a full reload, which also empties the connection
                    // cache, so a connection added after the map was built can be found.
                    if (!_connectionsTypes.ContainsKey(outputId)) LoadConnectionsIds();

                    if (!_outputConnections.ContainsKey(outputId))
                    {
                        // If the id is still not in the map after the reload, this indexer throws
                        // KeyNotFoundException.
                        switch (_connectionsTypes[outputId])
                        {
                            case OutputConnectionType.NFe:
                                NfeConnectionVO nfe = _outputConnectionService.FindNfeByCode((int)outputId);
                                _outputConnections[outputId] = nfe;

                                // For NF-e, CT-e and MDF-e, a connection loaded as Offline gets a
                                // "*" entry, so IsOnline reports every certificate on it offline.
                                // This happens only on first load, not when the object is served
                                // from the cache.
                                if (nfe.CurrentStatus == ConnectionStatus.Offline)
                                    SettingsNFeOutputConnectionStatusManager.Instance.SetCurrentConnectionStatus("*", nfe.id, (int)ConnectionStatus.Offline);
                                break;

                            case OutputConnectionType.Form: _outputConnections[outputId] = _outputConnectionService.FindFormsByCode((int)outputId); break;
                            case OutputConnectionType.Cold: _outputConnections[outputId] = _outputConnectionService.FindColdByCode((int)outputId); break;
                            case OutputConnectionType.DPS: _outputConnections[outputId] = _outputConnectionService.FindDPSByCode((int)outputId); break;
                            case OutputConnectionType.FPS: _outputConnections[outputId] = _outputConnectionService.FindFPSByCode((int)outputId); break;
                            case OutputConnectionType.CTe:
                                CteConnectionVO cte = _outputConnectionService.FindCteByCode((int)outputId);
                                _outputConnections[outputId] = cte;

                                if (cte.CurrentStatus == ConnectionStatus.Offline)
                                    SettingsCTeOutputConnectionStatusManager.Instance.SetCurrentConnectionStatus("*", cte.id, (int)ConnectionStatus.Offline);
                                break;

                            case OutputConnectionType.Way: _outputConnections[outputId] = _outputConnectionService.FindWayConnectionByCode((int)outputId); break;
                            case OutputConnectionType.File: _outputConnections[outputId] = (OutputConnectionVO)_outputConnectionService.FindFileOutputByCode((int)outputId); break;
                            case OutputConnectionType.DataBase: _outputConnections[outputId] = (OutputConnectionVO)_outputConnectionService.FindDatabaseOutputByCode((int)outputId); break;
                            case OutputConnectionType.MDFe:
                                MdfeConnectionVO mdfe = _outputConnectionService.FindMdfeByCode((int)outputId);
                                _outputConnections[outputId] = (OutputConnectionVO)mdfe;

                                if (mdfe.CurrentStatus == ConnectionStatus.Offline)
                                    MDFeConnectionStatusManager.Instance.SetCurrentConnectionStatus("*", mdfe.id, (int)ConnectionStatus.Offline);
                                break;
                        }
                    }

                    // The read happens inside the lock, so ClearConnections or another caller's
                    // reload cannot empty the entry between the store above and this read.
                    connectionReturn = _outputConnections[outputId];
                }

                return connectionReturn;
            }
        }

        /// <summary>
        /// Lazy: nothing is read until the result is enumerated, and each matching id goes through
        /// GetOutputConnection, so connections not yet cached are loaded one by one as the caller
        /// iterates.
        /// </summary>
        public IEnumerable<OutputConnectionVO> GetOutputConnectionList(OutputConnectionType type)
        {
            foreach (long id in _connectionsTypes.Keys)
            {
                if (_connectionsTypes[id] == type) yield return GetOutputConnection(id);
            }
        }

        /// <summary>
        /// Replaces the cached object and its type, so the next GetOutputConnection for this id
        /// returns it without calling the service.
        /// </summary>
        public void RefreshOutputConnection(OutputConnectionVO outputConnection)
        {
            _outputConnections[outputConnection.id] = outputConnection;
            _connectionsTypes[outputConnection.id] = outputConnection.ConnectionType;
        }

        /// <summary>
        /// Drops both the object and its type, so a later GetOutputConnection for this id first
        /// reloads the whole type map.
        /// </summary>
        public void RemoveOutputConnection(long id)
        {
            _outputConnections.Remove(id);
            _connectionsTypes.Remove(id);
        }

        /// <summary>
        /// Drops only the cached object and keeps the type, so the next GetOutputConnection fetches
        /// a fresh copy from the service without reloading the map.
        /// </summary>
        public void CloseEditingOutputConnection(long id)
        {
            _outputConnections.Remove(id);
        }

        public FormConnectionVO GetFormsConnectionByExtraDoc(string xml)
        {
            // A document that lacks the ePrintServerAddress tag name returns null without any
            // lookup.
            if (xml.Contains("ePrintServerAddress"))
            {
                XmlManipulation x = new XmlManipulation(xml);
                string address = x.TagSeek("ePrintServerAddress");
                if (_formConnection.ContainsKey(address))
                    return _formConnection[address];
                else
                {
                    FormConnectionVO frmConnection = _outputConnectionService.FindFormByAddress(address);
                    // A null result is not stored, so an unknown address is looked up again on
                    // every call.
                    if (frmConnection != null)
                    {
                        _formConnection.Add(address, frmConnection);
                    }

                    return frmConnection;
                }
            }
            else
                return null;
        }

        /// <summary>
        /// Empties only the loaded objects; the type map and the form cache stay, so each
        /// connection is fetched again on request without reloading the ids.
        /// </summary>
        public void ClearConnections()
        {
            lock (_lockConnections)
            {
                _outputConnections.Clear();
            }
        }

        /// <summary>
        /// A connection passed in by the job always wins. Otherwise tpEmis 6 selects the SVCAN
        /// connection and 7 the SVCRS one from the contingency settings, each only when its
        /// configured id is positive. Example: tpEmis 7 with SVCRS id 12 returns connection 12 cast
        /// to NfeConnectionVO; tpEmis 6 with SVCAN id 0, or any other tpEmis, returns null.
        /// </summary>
        public NfeConnectionVO GetNFeSVCConnection(int tpEmis, NfeConnectionVO jobSVCConnection)
        {
            if (jobSVCConnection != null) return jobSVCConnection;
            else
            {
                NfeConnectionVO connectionReturn = null;
                long svcanID = GeneralSettings.Instance.ContingencyConfig.SVCANNFeConnectionID;
                long svcrsID = GeneralSettings.Instance.ContingencyConfig.SVCRSNFeConnectionID;

                if (tpEmis == 6 && svcanID > 0)
                    connectionReturn = (NfeConnectionVO)GetOutputConnection(svcanID);
                else if (tpEmis == 7 && svcrsID > 0)
                    connectionReturn = (NfeConnectionVO)GetOutputConnection(svcrsID);

                return connectionReturn;
            }
        }

        private void StartConnectionLoader()
        {
            // First run is immediate, then every 5 * 60 * 1000 = 300000 ms, which is five minutes. The timer is started
            // once assigned: its callback locks on it.
            _timer = new System.Threading.Timer(new TimerCallback(GetNFeConnectionList), null, Timeout.Infinite, 5 * 60 * 1000);
            _timer.Change(0, 5 * 60 * 1000);
        }

        /// <summary>
        /// Timer callback that replaces the whole list under the same lock the check loop holds, so
        /// the loop never iterates a list while it is being swapped. On failure the previous list
        /// stays, and the thread sleeps one second while still holding the lock.
        /// </summary>
        private void GetNFeConnectionList(object state)
        {
            lock (_timer)
            {
                _log.Debug("Buscando as conexões de saída de NF-e para validar o tempo do agendador.");

                try
                {
                    _nfeConnectionList = _outputConnectionService.GetAllNfeConnection();
                }
                catch (Exception ex)
                {
                    _log.DebugFormat("Erro ao buscar as conexões de saída de NF-e para validar o tempo do agendador. Detalhes: {0}", ex);
                    Thread.Sleep(1000);
                }
            }
        }

        /// <summary>
        /// Never returns: the caller's thread runs this loop for good, scanning the timer-loaded
        /// list every 20 seconds. StartConnectionLoader must run first because the loop locks on
        /// _timer, and the lock is held for each whole pass.
        /// </summary>
        public void CheckOutputConnections()
        {
            StartConnectionLoader();
            while (true)
            {
                lock (_timer)
                {
                    foreach (NfeConnectionVO connection in _nfeConnectionList.Where(x => x.uf != 91 && x.uf != 92))
                    {
                        // The current time is shifted by DataServiceHelper for the connection's
                        // uf, so the window is compared in that connection's time rather than the
                        // server's.
                        DateTime dateTimeConnection = DataServiceHelper.ChangeDateToSpecificTimeZone(DateTime.Now, connection.uf);

                        // Example, with a window from 10:00 to 12:00: at 11:00 an Online
                        // connection turns Offline. At 12:00 it is Offline, so the first test
                        // fails and the second turns it Online; the flag is then cleared and
                        // saved.
                        if (connection.ChangeStatusToOffline)
                        {
                            var newCurrentStatus = connection.CurrentStatus;

                            if (JalvaTec.Util.Extension.Between(dateTimeConnection, connection.ChangeStatusToOfflineStart, connection.ChangeStatusToOfflineEnd)
                                && connection.CurrentStatus == ConnectionStatus.Online)
                            {
                                newCurrentStatus = ConnectionStatus.Offline;
                            }
                            else if (connection.ChangeStatusToOfflineEnd <= dateTimeConnection && connection.CurrentStatus == ConnectionStatus.Offline)
                            {
                                newCurrentStatus = ConnectionStatus.Online;
                            }

                            // The in-memory object changes and the local service is told only when
                            // the status actually flips; the next timer reload replaces these
                            // objects with what the service returns.
                            if (newCurrentStatus != connection.CurrentStatus)
                            {
                                connection.CurrentStatus = newCurrentStatus;
                                SetCurrentConnectionStatus(connection);
                            }

                            // Once the window has ended, the schedule is switched off, and this
                            // update passes the connection with its current status, so the
                            // connection is not handled again.
                            if (dateTimeConnection >= connection.ChangeStatusToOfflineEnd)
                            {
                                connection.ChangeStatusToOffline = false;
                                _outputConnectionService.UpdateNfeConnection(connection);
                            }
                        }
                    }
                }

                Thread.Sleep(20000);
            }
        }

        /// <summary>
        /// Does nothing when the connector instance is not registered. Any exception from creating
        /// the remoting proxy or from the call is swallowed, so the in-memory status change stands
        /// even if the service was not told.
        /// </summary>
        private void SetCurrentConnectionStatus(OutputConnectionVO connection)
        {
            if (OutCacheManager.Instance.ConnectorInstance.Registered)
            {                
                try
                {
                    IRemoting eFormsService = (IRemoting)Activator.GetObject(typeof(IRemoting), "tcp://localhost:" + OutCacheManager.Instance.ConnectorInstance.RemotingPort.ToString() + "/RemotingImpl");
                    // Status and type are sent as their GetHashCode values. The cast means only
                    // NfeConnectionVO objects may be passed, which holds for the single caller
                    // above.
                    eFormsService.SetCurrentConnectionStatus(connection.id, ((NfeConnectionVO)connection).CurrentStatus.GetHashCode(), connection.ConnectionType.GetHashCode(), true);
                }
                catch { }                
            }
        }

        /// <summary>
        /// Looks the id up in the timer-loaded NF-e list, not in the connection cache, and returns
        /// null if the id is absent or the first load has not yet filled the list.
        /// </summary>
        public NfeConnectionVO ConnectionRefresh(long connectionId)
        {
            var connection = _nfeConnectionList.FirstOrDefault(x => x.id == connectionId);
            return connection;
        }
    }
}
