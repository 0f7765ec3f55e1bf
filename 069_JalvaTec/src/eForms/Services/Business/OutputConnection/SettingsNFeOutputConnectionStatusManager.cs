/*
 * Tracks which certificate names are marked offline for each output connection ID, through one
 * lazily created shared instance. SetCurrentConnectionStatus adds a name to a connection's offline
 * list on status 0 and removes it on status 1. IsOnline returns false while that list holds the
 * name or "*". Every read and write of the dictionary and its lists happens inside a lock on one
 * static object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.Core.DAL;
using JalvaTec.Services.Business.OutputConnection;


namespace JalvaTec.eForms.Services.Business.OutputConnection
{
    public class SettingsNFeOutputConnectionStatusManager
    {
        

        private static SettingsNFeOutputConnectionStatusManager _instance;   

        public static SettingsNFeOutputConnectionStatusManager Instance
        {
            get
            {
                lock (_lockObject)
                {                    
                    // The instance is created on first access, inside the same lock the instance
                    // methods use, so two threads cannot both create it.
                    return _instance ?? (_instance = new SettingsNFeOutputConnectionStatusManager());
                }
            }
        }


        /// <summary>
        /// Define o status atual da conexão informada para o certificado informado
        /// </summary>
        /// <param name="certName">Nome do certificado</param>
        /// <param name="connectionID">Identificador da conexão</param>
        /// <param name="status">Status da conexão (1 - Disponível, 0 - Indisponível)</param>
        public void SetCurrentConnectionStatus(String certName, int connectionID, int status)
        {
            lock(_lockObject)
            {
                // When the name is already listed, only status 1 changes anything. A repeated
                // status 0 is ignored, so a name is never listed twice for a connection.
                if (_offLineConnections.ContainsKey(connectionID) && _offLineConnections[connectionID].Any(x => x == certName))
                {
                    if (status == 1)
                        _offLineConnections[connectionID].Remove(certName);
                }
                else
                {
                    // Any status other than 0 or 1 leaves the lists unchanged, whatever the
                    // current state.
                    if (status == 0)
                    {
                        if (!_offLineConnections.ContainsKey(connectionID))
                            _offLineConnections[connectionID] = new List<String>();
                        _offLineConnections[connectionID].Add(certName);
                    }
                }
            }
        }

        public Boolean IsOnline(String certName, int connectionID)
        {
            lock (_lockObject)
            {
                // An entry of "*" marks the connection offline for every certificate. It can only
                // get there by passing "*" as certName to SetCurrentConnectionStatus. An empty
                // list left after removals counts as online.
                return (!_offLineConnections.ContainsKey(connectionID) || !_offLineConnections[connectionID].Any(x => x == "*" || x == certName));
            }
        }

        #region Atributos


        /// <summary>
        /// Static and shared by the Instance getter and both instance methods, so they all
        /// serialize on the same monitor.
        /// </summary>
        private static object _lockObject = new object();
        /// <summary>
        /// Maps a connection ID to the certificate names currently offline on it. Lists are created
        /// on the first status 0 and are never removed.
        /// </summary>
        Dictionary<int, List<String>> _offLineConnections = new Dictionary<int, List<String>>();
        #endregion


        #region Construtor
        private SettingsNFeOutputConnectionStatusManager()
        {
            
        }
        #endregion
    }
}
