/*
 * Keeps a process-wide record, behind one static lock, of connections found to be unstable and of
 * document keys whose EPEC was asked to be aborted. A connection is identified by connection id,
 * certificate, emission type and whether it is synchronous. Callers register it, query it, and
 * clear it. Entries added with a positive TimeToRemove expire by time through a background monitor
 * thread. Entries with zero stay until TryToRemoveUnstableConnection or
 * RemoveAllUnstableConnection removes them. The abort list works as a set of keys that callers
 * add, check and remove.
 */
namespace JalvaTec.eForms.ServicesManager
{
    using log4net;
    using JalvaTec.eForms.VO.UnstableConection;
    using JalvaTec.Util.Log;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;

    public class UnstableConnectionManager
    {
        private List<UnstableConnectionVO> _unstableConnections;
        private List<string> _epecToAbort;
        private static UnstableConnectionManager _instance;
        /// <summary>
        /// Created lazily on first access under _lockProcess, so only one instance, and therefore
        /// one monitor thread, is ever created.
        /// </summary>
        public static UnstableConnectionManager Instance
        {
            get
            {
                lock(_lockProcess)
                {
                    return _instance ?? (_instance = new UnstableConnectionManager());
                }
            }
        }

        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.UnstableConnectionManager);
        private static object _lockProcess = new object();

        private UnstableConnectionManager()
        {
            _unstableConnections = new List<UnstableConnectionVO>();
            _epecToAbort = new List<string>();
            // The monitor runs as a background thread so it does not keep the process alive on
            // shutdown. It runs at below-normal priority because it only wakes once a minute.
            var th = new Thread(() => StartMonitorUnstableConnection());
            th.IsBackground = true;
            th.Priority = ThreadPriority.BelowNormal;
            th.Name = "TUCM";
            th.Start();
        }

        /// <summary>
        /// Adiciona a conexão instável na fila
        /// </summary>
        public void AddUnstableConnection(long connectionId, int timeToRemove, string certificate, string tpEmis = "1", bool sync = false)
        {
            lock (_lockProcess)
            {
                // A matching entry is left as it is: a repeated add does not refresh AddingDate or
                // change TimeToRemove, so the first registration decides when the entry expires.
                var unstableConnetion = _unstableConnections.FirstOrDefault(x => x.ConnectionId == connectionId && x.Certificate == certificate && x.TpEmiss == tpEmis && x.SynchronousWs == sync);
                if (unstableConnetion == null)
                {
                    _log.DebugFormat("Adicionando conexão instável Id {0}, Certificado '{1}'", connectionId, certificate);
                    unstableConnetion = new UnstableConnectionVO();
                    unstableConnetion.ConnectionId = connectionId;
                    unstableConnetion.Certificate = certificate;
                    unstableConnetion.TimeToRemove = timeToRemove;
                    unstableConnetion.AddingDate = DateTime.Now;
                    unstableConnetion.SynchronousWs = sync;
                    unstableConnetion.TpEmiss = tpEmis;

                    if (timeToRemove > 0)
                        _log.DebugFormat("Previsão de instabilidade da conexão instável é de mais {0} minutos", timeToRemove);

                    _unstableConnections.Add(unstableConnetion);
                }
            }
        }

        /// <summary>
        /// Adiciona o epec na fila de aborts
        /// </summary>
        public void AddToAbort(string documentKey)
        {
            lock (_lockProcess)
            {
                // Keys are kept without duplicates; string Equals compares ordinally and is
                // case-sensitive.
                var epecKey = _epecToAbort.FirstOrDefault(x => x.Equals(documentKey));
                if(epecKey == null)
                {
                    _log.DebugFormat("Adicionando documento {0} para Abortar", documentKey);
                    _epecToAbort.Add(documentKey);
                }
            }
        }

        /// <summary>
        /// Remove o documento da fila de aborts.
        /// </summary>
        public void RemoveToAbort(string documentKey)
        {
            lock (_lockProcess)
            {
                var epecKey = _epecToAbort.FirstOrDefault(x => x.Equals(documentKey));
                if (epecKey != null)
                {
                    _log.DebugFormat("Removendo da fila do abort documento {0}.", documentKey);
                    _epecToAbort.Remove(documentKey);
                }
            }
        }

        /// <summary>
        /// Verifica se o EPEC pode ser abortado, pois foi solicitado por outro processo
        /// </summary>
        public bool CanAbortEpec(string documentKey)
        {
            lock (_lockProcess)
            {
                return _epecToAbort.Any(x => x.Equals(documentKey));
            }
        }

        /// <summary>
        /// Verifica se a conexão informada está na lista de conexões instáveis
        /// </summary>
        public bool IsConnectionUnstable(long connectionId, string certificate, string tpEmis = "1", bool sync = false)
        {
            lock (_lockProcess)
            {
                return _unstableConnections.Any(x => x.ConnectionId == connectionId && x.Certificate == certificate && x.TpEmiss == tpEmis && x.SynchronousWs == sync);
            }
        }

        /// <summary>
        /// Retorna a  conexão passada.
        /// </summary>
        public UnstableConnectionVO GetUnstableConnection(long connectionId, string certificate, string tpEmis = "1")
        {
            lock (_lockProcess)
            {
                // Unlike the other lookups, this ignores the synchronous flag. When two entries
                // differ only by that flag, the one added first is returned.
                return _unstableConnections.FirstOrDefault(x => x.ConnectionId == connectionId && x.Certificate == certificate && x.TpEmiss == tpEmis);
            }
        }

        /// <summary>
        /// Informa se existe tempo para tentar usar a conexão instável.
        /// </summary>
        public bool NeedToWait(long connectionId, string certificate)
        {
            lock (_lockProcess)
            {
                // Matches on connection id and certificate only, and returns true when no entry
                // exists for that pair under any emission type or sync mode.
                return _unstableConnections.FirstOrDefault(x => x.ConnectionId == connectionId && x.Certificate == certificate) == null;
            }
        }
        /// <summary>
        /// Tenta informar que a conexão instável pode ser removida após o tempo.
        /// </summary>
        public void TryToRemoveUnstableConnection(long connectionId, string certificate, string tpEmis = "1", bool sync = false)
        {
            lock (_lockProcess)
            {
                var connection = _unstableConnections.FirstOrDefault(x => x.ConnectionId == connectionId && x.Certificate == certificate && x.TpEmiss == tpEmis && x.SynchronousWs == sync);
                // Entries with a positive TimeToRemove are left alone here and expire only through
                // the monitor. For example, one added with 15 minutes stays even if this is called
                // sooner.
                if (connection != null && connection.TimeToRemove == 0)
                {
                    _log.DebugFormat("Removendo conexão instável Id {0}, Certificado '{1}'.", connection.ConnectionId, connection.Certificate);
                    _unstableConnections.Remove(connection);
                }
            }
        }

        /// <summary>
        /// Remove todas conexões da fila de conexões instáteis.
        /// </summary>
        public void RemoveAllUnstableConnection()
        {
            lock (_lockProcess)
            {
                _unstableConnections.Clear();
            }
        }

        public void StartMonitorUnstableConnection()
        {
            _log.Debug("Iniciando Gerenciador de Conexões Instáveis...");
            while (true)
            {
                lock (_lockProcess)
                {
                    var list = new List<UnstableConnectionVO>();
                    // Due entries are collected first and removed after the loop, because removing
                    // from _unstableConnections while the Where query enumerates it would throw.
                    foreach (var item in _unstableConnections.Where(x => x.TimeToRemove > 0))
                    {
                        // With AddingDate 10:00 and TimeToRemove 15, the entry is removed on the
                        // first pass at or after 10:15. Passes run once a minute, so removal can
                        // lag by up to about a minute.
                        if (DateTime.Now >= item.AddingDate.AddMinutes(item.TimeToRemove))
                        {
                            _log.DebugFormat("Removendo conexão instável Id {0}, Certificado '{1}', pois o tempo configurado expirou.", item.ConnectionId, item.Certificate);
                            list.Add(item);
                        }
                    }

                    list.ForEach(x => _unstableConnections.Remove(x));
                }
                // Sleeps outside the lock, so callers are not blocked between passes.
                Thread.Sleep(1000 * 60);
            }
        }
    }
}
