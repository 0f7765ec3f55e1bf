/*
 * Tracks, for each pair of state code and contingency output connection, whether that connection
 * is reachable, for callers that go through the shared Instance. The first IsSVCOnline call for a
 * pair adds an entry and then polls every 500 ms until a background loop started by the
 * constructor has filled in its status. Later calls return the cached value and refresh its
 * last-usage time. The verifier rechecks each entry at most every five minutes by reloading the
 * connection from the database and sending a status request, while a second loop drops entries
 * left unused for twenty minutes. All three share the list under one lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using log4net;
using System.Xml.Linq;
using JalvaTec.Util.Log;
using JalvaTec.eForms.New.Core;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager;
using JalvaTec.eForms.New.Core.Business.DTO.OutputConnection;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Facade;
using JalvaTec.eForms.New.ICTeServices.Facade;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Pools.Services;
using JalvaTec.eForms.New.CTeServices.Manager.WSManager;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Instance;

namespace JalvaTec.eForms.New.CTeServices.Manager.OutputConnection {
    public class SVCConnectionStatusManager {
        #region Attributes

        /// <summary>
        /// Guards only the creation of the singleton; the list has its own lock.
        /// </summary>
        private static object _lock = new object();
        private static object _lockConnections = new object();
        private static SVCConnectionStatusManager _instance;
        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);

        /// <summary>
        /// Both background loops and outside callers read and write this list, so every access
        /// happens inside a lock on _lockConnections.
        /// </summary>
        private List<SVCConnectionStatusDTO> _svcConnectionList;
        #endregion

        #region Properties

        /// <summary>
        /// The lock is taken on every read, so the constructor, and the two loops it starts, run
        /// only once.
        /// </summary>
        public static SVCConnectionStatusManager Instance {
            get {
                lock (_lock) {
                    if (_instance == null) {
                        _instance = new SVCConnectionStatusManager();
                    }

                    return _instance;
                }
            }
        }

        #endregion

        #region Constructors

        private SVCConnectionStatusManager() {
            _log.DebugFormat("Iniciando gerenciador de validação do status das conexões de saída em contingência SVC...");
            _svcConnectionList = new List<SVCConnectionStatusDTO>();

            // Both loops run until InstanceManager reports that the instance is no longer alive.
            Task.Factory.StartNew(VerifySVCConnectionsStatus);
            Task.Factory.StartNew(RemoveUnverifiedConnections);
        }

        #endregion

        #region Methods

        private void VerifySVCConnectionsStatus() {
            // Enquanto a instância estiver viva
            while (InstanceManager.InstanceIsAlive) {
                lock (_lockConnections) {
                    if (_svcConnectionList.Any()) {
                        // Example: an entry last verified at 10:00 is skipped until a pass at or
                        // after 10:05, which comes at most about 500 ms late because of the sleep
                        // below. The lock stays held through the database lookup and the status
                        // request, so IsSVCOnline and SetSVCConnectionToOffline wait for the whole
                        // pass.
                        foreach (SVCConnectionStatusDTO connection in _svcConnectionList.Where(x => DateTime.Now.Subtract(x.LastSEFAZVerification).TotalMinutes >= 5)) {
                            var databaseAccessFacade = ((IDatabaseAccessFacade)SpringContextManager.Instance.GetObject("DatabaseAccessFacade"));
                            var pool = (IServicesPool)SpringContextManager.Instance.GetObject("ServicesPool");
                            CteConnectionVO svcUpdatedConnection;
                            try {
                                // Reloading the connection picks up a changed CurrentStatus or
                                // changed connection data before the status request is sent.
                                svcUpdatedConnection = databaseAccessFacade.InvokeSingleMethod(() => (CteConnectionVO)pool.OutputConnectionService.GetById(connection.SVCConnection.Id));
                            } catch (Exception ex) {
                                _log.Error(ex);
                                svcUpdatedConnection = null;
                            }
                            // A missing record or a failed lookup counts as offline.
                            if (svcUpdatedConnection == null) {
                                connection.IsOnline = false;
                                // Stamping the time here means a missing connection is retried
                                // only after another five minutes.
                                connection.LastSEFAZVerification = DateTime.Now;
                                continue;
                            }
                            connection.SVCConnection = svcUpdatedConnection;
                            _log.DebugFormat("Validando status da conexão de saída '{0}' com o estado '{1}'", connection.SVCConnection.Name, connection.UF);
                            // A connection not marked online in the database is reported offline
                            // without sending a request.
                            if (connection.SVCConnection.CurrentStatus == ConnectionStatusEnum.Online) {
                                try {
                                    var response = SendXml(connection);
                                    var cStat = XDocument.Parse(response).FindElement("cStat").ValueOrDefault();
                                    // Any cStat other than these three counts as online; an
                                    // exception from the request or from parsing falls into the
                                    // catch below and marks the connection offline.
                                    connection.IsOnline = !cStat.IsIn("114", "513", "999");
                                } catch {
                                    connection.IsOnline = false;
                                }
                            } else {
                                connection.IsOnline = false;
                            }

                            connection.LastSEFAZVerification = DateTime.Now;
                        }
                    }
                }
                // Aguarda 500 milissegundos
                System.Threading.Thread.Sleep(500);
            }
        }

        /// <summary>
        /// Affects only an entry that is already tracked. It stays offline until the verifier next
        /// checks it, up to five minutes after its last verification.
        /// </summary>
        public void SetSVCConnectionToOffline(Int32 uf, CteConnectionVO connection) {
            lock (_lockConnections) {
                var svcConnection = _svcConnectionList.Find(x => x.UF == uf && x.SVCConnection.Id == connection.Id);
                if (svcConnection != null) {
                    svcConnection.IsOnline = false;
                }
            }
        }

        /// <summary>
        /// Example: an entry last returned to a caller at 10:00 is removed by the first sweep at or
        /// after 10:20. Sweeps run once a minute, so removal can come up to about 21 minutes after
        /// that last use.
        /// </summary>
        private void RemoveUnverifiedConnections() {
            while (InstanceManager.InstanceIsAlive) {
                lock (_lockConnections) {
                    _svcConnectionList.RemoveAll(x => {
                        if (DateTime.Now.Subtract(x.LastUsage).TotalMinutes >= 20) {
                            _log.DebugFormat("Removendo conexão de saída '{0}' com o estado '{1}' do gerenciador de verificação de status, pois está a mais de 20 minutos sem solicitação", x.SVCConnection.Name, x.UF);
                            return true;
                        }

                        return false;
                    });
                }
                System.Threading.Thread.Sleep(60000);
            }
        }

        /// <summary>
        /// Blocks the caller until a status exists: the first call for a pair adds an entry, and
        /// later iterations find it but keep waiting while IsOnline is still null. Sleeping outside
        /// the lock lets the verifier take the lock in the meantime.
        /// </summary>
        public Boolean IsSVCOnline(Int32 uf, CteConnectionVO connection, String certificateName) {
            while (InstanceManager.InstanceIsAlive) {
                lock (_lockConnections) {
                    var svcConnection = _svcConnectionList.Find(x => x.UF == uf && x.SVCConnection.Id == connection.Id);
                    if (svcConnection != null) {
                        if (svcConnection.IsOnline != null) {
                            svcConnection.LastUsage = DateTime.Now;
                            return (Boolean)svcConnection.IsOnline;
                        }
                    } else {
                        _svcConnectionList.Add(new SVCConnectionStatusDTO(uf, connection, certificateName));
                    }
                }
                // Aguarda 500 milissegundos
                System.Threading.Thread.Sleep(500);
            }

            // Reached only when the instance stops while the caller is waiting, so shutdown
            // reports the connection as offline.
            return false;
        }

        /// <summary>
        /// Throws on a null or empty response so that the verifier's catch records the connection
        /// as offline.
        /// </summary>
        private String SendXml(SVCConnectionStatusDTO connection) {
            String retorno = "";
            retorno = WSCTeManager.GetWsStatusCTe(connection.SVCConnection, connection.CertificateName);
            _log.DebugFormat("Retono do gerenciador de verificação de status para SVC: {0} ", retorno);
            if (retorno == null || (retorno != null && String.IsNullOrEmpty(retorno)))
                throw new Exception("Retorno da SEFAZ em branco.");
            return retorno;
        }
        #endregion
    }
}
