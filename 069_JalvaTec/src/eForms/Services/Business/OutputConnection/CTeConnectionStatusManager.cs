/*
 * Tracks, for each connection ID, which certificate names are currently offline, through one
 * process-wide instance. Status updates, online checks and the instance getter all lock the same
 * static object, so calls from several threads see a consistent map.
 */
namespace JalvaTec.eForms.Services.Business.OutputConnection
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using log4net;

    using JalvaTec.eForms.VO;

    using LightVO = JalvaTec.eForms.VO.Light;

    public class CTeConnectionStatusManager
    {
        private static object _lockObject = new object();
        /// <summary>
        /// Maps a connection ID to its offline certificate names; a "*" entry marks every
        /// certificate offline for that ID.
        /// </summary>
        private Dictionary<int, List<String>> _offLineConnections = new Dictionary<int, List<string>>();

        private static CTeConnectionStatusManager _instance;
		public static CTeConnectionStatusManager Instance
        {
            get
            {
                lock (_lockObject)
                {
					if (_instance == null)
						_instance = new CTeConnectionStatusManager();

					return _instance;
                }
            }
		}

        private CTeConnectionStatusManager()
        {
        }

        public void SetCurrentConnectionStatus(string certName, int connectionID, int status)
        {
            lock (_lockObject)
            {
                // Status 0 adds a name only when it is absent, so this method never adds a
                // duplicate. Status 1 removes a name that is present, and any other value changes
                // nothing. Example: (A,5,0) gives {5:[A]}, then (A,5,1) leaves an empty list under
                // 5.
                if (_offLineConnections.ContainsKey(connectionID) && _offLineConnections[connectionID].Any(x => x == certName))
                {
                    // ONLINE
                    if (status == 1)
                        // REMOVE A CONEXÃO DA LISTA DE CONEXÕES OFFLINE
                        _offLineConnections[connectionID].Remove(certName);
                }
                else if (status == 0)
                {
                    if (!_offLineConnections.ContainsKey(connectionID))
                        _offLineConnections[connectionID] = new List<string>();

                    _offLineConnections[connectionID].Add(certName);
                }
            }
        }

        public bool IsOnline(string certName, int connectionID)
        {
            lock (_lockObject)
            {
                if (_offLineConnections.ContainsKey(connectionID) &&
                    _offLineConnections[connectionID].Any(x => x == "*" || x == certName))
                    return false;

                return true;
            }
        }
    }
}
