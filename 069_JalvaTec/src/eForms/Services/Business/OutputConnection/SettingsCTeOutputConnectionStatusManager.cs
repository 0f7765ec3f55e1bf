/*
 * Tracks, for each CT-e connection id, the certificate names marked offline, held in memory by one
 * lazily created shared instance. Its logic matches MDFeConnectionStatusManager but keeps separate
 * state, so marks made here never affect MDF-e checks. OutputConnectionManager stores "*" for a
 * CT-e connection it loads as Offline, and IsOnline reads that as every certificate offline.
 */
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.eForms.Services.Business.OutputConnection
{
    /// <summary>
    /// Classe para controle do status de conexões de saída de CT-e.
    /// </summary>
    public class SettingsCTeOutputConnectionStatusManager
    {
        #region Singleton

        private static SettingsCTeOutputConnectionStatusManager _instance;
        private static object _lockObject = new object();
        public static SettingsCTeOutputConnectionStatusManager Instance
        {
            get
            {
                lock (_lockObject) { return _instance ?? (_instance = new SettingsCTeOutputConnectionStatusManager()); }
            }
        }

        #endregion Singleton

        private Dictionary<int, List<string>> _offLineConnections = new Dictionary<int, List<string>>();

        private SettingsCTeOutputConnectionStatusManager()
        {
        }

        /// <summary>
        /// Runs under the instance lock. Status 0 lists the name once even if repeated, status 1
        /// unlists it, and other values are ignored. Removing never deletes the id's list, so an
        /// emptied list simply reads as online.
        /// </summary>
        public void SetCurrentConnectionStatus(string certName, int connectionID, int status)
        {
            lock (_lockObject)
            {
                if (_offLineConnections.ContainsKey(connectionID) && _offLineConnections[connectionID].Any(x => x == certName))
                {
                    if (status == 1)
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

        public bool IsOnline(string certName, int connectionID)
        {
            lock (_lockObject)
            {
                return (!_offLineConnections.ContainsKey(connectionID) || !_offLineConnections[connectionID].Any(x => x == "*" || x == certName));
            }
        }
    }
}
