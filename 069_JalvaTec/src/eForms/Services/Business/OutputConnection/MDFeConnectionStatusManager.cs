/*
 * Tracks, for each MDF-e connection id, which certificate names are marked offline, held in memory
 * by one lazily created shared instance. OutputConnectionManager adds "*" for a connection it
 * loads as Offline, and IsOnline treats "*" as covering every certificate. Writes and reads take
 * the same lock that guards instance creation, so a check never sees a list while it is being
 * changed.
 */
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.eForms.Services.Business.OutputConnection
{
    /// <summary>
    /// Classe para controle do status de conexões de saída de MDFe.
    /// </summary>
    public class MDFeConnectionStatusManager
    {
        #region Singleton

        private static MDFeConnectionStatusManager _instance;
        private static object _lockObject = new object();
        public static MDFeConnectionStatusManager Instance
        {
            get
            {
                lock (_lockObject) { return _instance ?? (_instance = new MDFeConnectionStatusManager()); }
            }
        }

        #endregion Singleton

        private Dictionary<int, List<string>> _offLineConnections = new Dictionary<int, List<string>>();

        private MDFeConnectionStatusManager()
        {
        }

        /// <summary>
        /// Status 0 adds the name only if it is not already listed, and status 1 removes it only if
        /// it is listed; any other value changes nothing. Example: ("A", 5, 0) called twice leaves
        /// ["A"] under 5, and a later ("A", 5, 1) leaves an empty list that reads as online.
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
