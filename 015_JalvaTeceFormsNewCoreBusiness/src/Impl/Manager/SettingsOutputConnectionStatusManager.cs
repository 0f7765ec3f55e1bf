/*
 * Tracks which output connections are offline, keyed by connection id, as lists of certificate
 * names in which the entry "*" marks the whole connection offline. ReLoadOfflineConnections
 * rebuilds the map from the database with "*" entries, SetCurrentConnectionStatus adds or removes
 * single names, and IsOnline reads the map. All three share one static lock, which also guards the
 * lazy singleton.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.Util.Log;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Facade;
using log4net;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Pools.Services;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;

namespace JalvaTec.eForms.New.Core.Business.Impl.Manager
{
    public class SettingsOutputConnectionStatusManager : IConnectionStatusManager
    {
        private static SettingsOutputConnectionStatusManager _instance;
        public static SettingsOutputConnectionStatusManager Instance
        {
            get
            {
                lock (_lockObject)
                {
                    return _instance ?? (_instance = new SettingsOutputConnectionStatusManager());
                }
            }
        }

        private Dictionary<long, List<String>> _offLineConnections = new Dictionary<long, List<string>>();

         SettingsOutputConnectionStatusManager()
        {
        }

        /// <summary>
        /// Status 0 adds the name if it is not yet listed, and status 1 removes it if it is listed;
        /// other statuses, or a repeat of the current state, change nothing. A "*" entry is never
        /// removed here. After a reload lists "*" for id 7, status 1 for cert "A" on id 7 finds "A"
        /// missing and takes the else branch, which ignores 1, so IsOnline("A", 7) stays false.
        /// </summary>
        public void SetCurrentConnectionStatus(String certName, long connectionID, int status)
        {
            lock (_lockObject)
            {
                if (_offLineConnections.ContainsKey(connectionID) && _offLineConnections[connectionID].Any(x => x == certName))
                {
                    if(status == 1)
                        _offLineConnections[connectionID].Remove(certName);
                }
                else
                {
                    if (status == 0)
                    {
                        if (!_offLineConnections.ContainsKey(connectionID))
                            _offLineConnections[connectionID] = new List<string>();
                        _offLineConnections[connectionID].Add(certName);
                    }
                }
            }
        }

        public bool IsOnline(String certName, long connectionID)
        {
            lock (_lockObject)
            {
                // Online unless the id lists "*" or this exact name; an id with an empty list
                // counts as online.
                return !_offLineConnections.ContainsKey(connectionID) || !_offLineConnections[connectionID].Any(x => x == "*" || x == certName);
            }
        }

        public void ReLoadOfflineConnections()
        {
            lock (_lockObject)
            {
                IDatabaseAccessFacade _dbFacade = (IDatabaseAccessFacade)SpringContextManager.Instance.GetObject("DatabaseAccessFacade");
                IServicesPool _pool = (IServicesPool)SpringContextManager.Instance.GetObject("ServicesPool");

                // Clearing before the query also drops names set by SetCurrentConnectionStatus. If
                // the query throws, the map stays empty and every connection reads as online.
                _offLineConnections.Clear();
                List<OutputConnectionVO> lst = _dbFacade.InvokeSingleMethod(() => _pool.OutputConnectionService.GetOfflineConnections());

                foreach (OutputConnectionVO ocvo in lst)
                {
                    if (!_offLineConnections.ContainsKey(ocvo.Id))
                        _offLineConnections[ocvo.Id] = new List<string>();
                    _offLineConnections[ocvo.Id].Add("*");
                }
            }
        }

        private static Object _lockObject = new Object();
    }
}
