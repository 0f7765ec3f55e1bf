/*
 * Keeps one shared record of offline certificate names per connection ID. Every read and write,
 * including creation of the single instance, runs under the same static lock, so updates and
 * checks from concurrent callers do not interleave.
 */
namespace JalvaTec.eForms.Services.Business.OutputConnection
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class NFeConnectionStatusManager
    {
        private static object _lockObject = new object();
        private Dictionary<int, List<String>> _offLineConnections = new Dictionary<int, List<string>>();

        private static NFeConnectionStatusManager _instance;
        public static NFeConnectionStatusManager Instance
        {
            get
            {
                lock (_lockObject)
                {
                    if (_instance == null)
                        _instance = new NFeConnectionStatusManager();

                    return _instance;
                }
            }
        }

        private NFeConnectionStatusManager()
        {
        }

        public void SetCurrentConnectionStatus(string certName, int connectionID, int status)
        {
            lock (_lockObject)
            {
                // Only a name not yet listed can be added (status 0), and only a listed name can
                // be removed (status 1). Any other status, or a status that does not match the
                // name's current state, is ignored.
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
                // An unknown ID or an emptied list reports online. A "*" entry reports every name
                // offline: with {3:["*"]}, IsOnline("X",3) returns false.
                if (_offLineConnections.ContainsKey(connectionID) &&
                    _offLineConnections[connectionID].Any(x => x == "*" || x == certName))
                    return false;

                return true;
            }
        }
    }
}
