/*
 * Keeps, per certificate name and output connection id, a queue of held send lots and at most one
 * lot in flight, all guarded by one lock. The first Add starts a background thread that, every two
 * seconds, hands the head lot of each idle connection back to its processor's queue once that
 * lot's resend interval has passed since the connection's StartTime; EnqueueNext sends the next
 * lot at once. LotInProcessing and TryRegisterConnectionAsOnline compare the held count with the
 * offline threshold and write status changes through OutputConnectionManager, remembering offline
 * pairs in a second map.
 */
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using log4net;
using System;
using System.Collections.Generic;
using System.Threading;

namespace JalvaTec.eForms.Services.Util
{
    /// <summary>
    /// Holds the send lots that failed for want of a connection, per certificate and output connection, and sends
    /// them again one at a time in arrival order: a failed lot comes back through Add, a sent one lets the next go
    /// through EnqueueNext. The senders write the documents' pending status before calling Add. A connection whose
    /// pending lots reach its NumberLotsToOffline is recorded offline (status 0) and back online (status 1) once
    /// none is left.
    /// </summary>
    public class SendPendingLotsManager
    {
        /// <summary>
        /// StartTime is set when the entry is created and again on each Send, and it paces the next
        /// timed resend.
        /// </summary>
        private class PendingConnection
        {
            public long ConnectionId;
            public string ConnectionName;
            public List<IProcessor> PendingLots = new List<IProcessor>();
            public IProcessor LotInProcessing;
            public DateTime StartTime;
        }

        private static SendPendingLotsManager _instance;
        private static readonly object _instanceLock = new object();
        /// <summary>
        /// Guards _connections, _connectionsOffs, _thread and every PendingConnection; all public
        /// methods and the polling loop take it, so Send always runs under it.
        /// </summary>
        private readonly object _lock = new object();
        /// <summary>
        /// Outer key is the certificate name, inner key the connection id. Entries are never
        /// removed here, so a pair stays listed with an empty queue after its lots drain.
        /// </summary>
        private readonly Dictionary<string, Dictionary<long, PendingConnection>> _connections = new Dictionary<string, Dictionary<long, PendingConnection>>();
        /// <summary>
        /// Connection id to the certificate names recorded offline here; it stops a second offline
        /// insert and is the only thing that lets TryRegisterConnectionAsOnline act.
        /// </summary>
        private readonly Dictionary<long, List<string>> _connectionsOffs = new Dictionary<long, List<string>>();
        private Thread _thread;
        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.SendPendingLotsManager);

        private SendPendingLotsManager() { }

        public static SendPendingLotsManager Instance
        {
            get
            {
                lock (_instanceLock)
                {
                    if (_instance == null)
                        _instance = new SendPendingLotsManager();
                    return _instance;
                }
            }
        }

        public void Add(IProcessor processor, OutputConnectionVO outputConnection, string certificateName)
        {
            try
            {
                lock (_lock)
                {
                    // The thread is created on the first Add and created again whenever the
                    // earlier one is no longer alive.
                    if (_thread == null || !_thread.IsAlive)
                    {
                        _thread = new Thread(Start) { Name = "GLP", IsBackground = true, Priority = ThreadPriority.Normal };
                        _thread.Start();
                    }
                    if (!_connections.ContainsKey(certificateName))
                        _connections[certificateName] = new Dictionary<long, PendingConnection>();
                    PendingConnection connection;
                    if (!_connections[certificateName].TryGetValue(outputConnection.id, out connection))
                    {
                        _log.DebugFormat("Adicionando a conexão {0} na lista de conexões com problema de comunicação, para o certificado {1}", outputConnection.name, certificateName);
                        connection = new PendingConnection { ConnectionId = outputConnection.id, ConnectionName = outputConnection.name, StartTime = DateTime.Now };
                        _connections[certificateName][outputConnection.id] = connection;
                    }
                    // The lot in flight that fails again goes back to the front and keeps its place.
                    if (connection.LotInProcessing == processor)
                    {
                        // Example: with A in flight and [B] queued, a failing A comes back here
                        // and the queue becomes [A, B]; clearing LotInProcessing lets the poller
                        // retry A after the interval counted from A's last Send.
                        connection.PendingLots.Insert(0, processor);
                        connection.LotInProcessing = null;
                    }
                    else
                        connection.PendingLots.Add(processor);
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Erro adicionando a conexão {0} na lista de conexões com problema de comunicação. Detalhes {1}", outputConnection.name, uUtil.FormatExceptionMsg(e));
            }
        }

        public void EnqueueNext(string certificateName, long connectionId)
        {
            lock (_lock)
            {
                PendingConnection connection = Find(certificateName, connectionId);
                if (connection == null)
                    return;
                // The in-flight slot is cleared even when nothing is queued. The next head is sent
                // at once, without waiting for ResendInterval.
                connection.LotInProcessing = null;
                if (connection.PendingLots.Count == 0)
                    return;
                Send(connection);
            }
        }

        /// <summary>
        /// True while the connection has lots held here. Once their number reaches numberLotsToOffline (when above
        /// zero) the connection is recorded offline for the certificate, once.
        /// </summary>
        public bool LotInProcessing(string certificateName, long connectionId, int numberLotsToOffline, ConnectionStatus currentStatus)
        {
            lock (_lock)
            {
                PendingConnection connection = Find(certificateName, connectionId);
                if (connection == null)
                    return false;
                int count = Count(connection);
                // Example: with a threshold of 3, two queued lots plus one in flight make 3, so an
                // Online pair not yet recorded gets status 0 once; a threshold of zero or less
                // never marks a pair offline.
                if (numberLotsToOffline > 0 && count >= numberLotsToOffline && currentStatus == ConnectionStatus.Online
                    && !(_connectionsOffs.ContainsKey(connectionId) && _connectionsOffs[connectionId].Contains(certificateName)))
                {
                    OutputConnectionManager.Instance.InsertConnectionStatus(connectionId, certificateName, 0, connection.ConnectionName);
                    if (!_connectionsOffs.ContainsKey(connectionId))
                        _connectionsOffs[connectionId] = new List<string>();
                    _connectionsOffs[connectionId].Add(certificateName);
                }
                return count > 0;
            }
        }

        public void TryRegisterConnectionAsOnline(string certificateName, long connectionId, string connectionName)
        {
            lock (_lock)
            {
                // Only pairs this class marked offline are switched back. Status 1 is written only
                // when no lot is queued or in flight, and the pair is then dropped so a later
                // build-up can mark it offline again.
                if (!_connectionsOffs.ContainsKey(connectionId) || !_connectionsOffs[connectionId].Contains(certificateName))
                    return;
                PendingConnection connection = Find(certificateName, connectionId);
                if (connection == null || Count(connection) < 1)
                {
                    OutputConnectionManager.Instance.InsertConnectionStatus(connectionId, certificateName, 1, connectionName);
                    _connectionsOffs[connectionId].Remove(certificateName);
                }
            }
        }

        private void Start()
        {
            _log.Info("Gerenciador de lotes pendentes de envio inicializado");
            while (true)
            {
                // With a two-second poll, a resend fires up to about two seconds after its
                // interval has elapsed.
                Thread.Sleep(2000);
                try
                {
                    lock (_lock)
                    {
                        foreach (var byConnection in _connections.Values)
                            foreach (PendingConnection connection in byConnection.Values)
                            {
                                if (connection.LotInProcessing != null || connection.PendingLots.Count == 0)
                                    continue;
                                // Example: with a 30-second interval, the head lot goes out on the
                                // first poll at or after 30 seconds from StartTime; an interval of
                                // 0 sends it on the next poll.
                                if (DateTime.Now.Subtract(connection.StartTime).TotalSeconds >= ResendInterval(connection.PendingLots[0]))
                                    Send(connection);
                            }
                    }
                }
                catch (Exception e)
                {
                    // Catching inside the loop keeps the thread polling after an error.
                    _log.ErrorFormat("Erro na execução do gerenciador de lotes pendentes de envio. Detalhes {0}", uUtil.FormatExceptionMsg(e));
                }
            }
        }

        /// <summary>Hands the head lot of the connection to its queue; the caller holds the lock.</summary>
        private void Send(PendingConnection connection)
        {
            IProcessor lot = connection.PendingLots[0];
            // Every queued occurrence of this same processor (compared by reference) is removed,
            // so a lot added twice is sent once.
            connection.PendingLots.RemoveAll(p => p == lot);
            connection.LotInProcessing = lot;
            // Resetting StartTime makes a retry after a new failure wait a full interval from this
            // send.
            connection.StartTime = DateTime.Now;
            _log.DebugFormat("Adicionando lote {0} na fila de processamento para tentativa de envio", (lot.ProcessorData as EletronicSendVO)?.LotID);
            lot.ProcessorData.QueueManager.Enqueue(lot);
        }

        private static int ResendInterval(IProcessor lot)
        {
            // Only NFe and CTe jobs carry an interval; any other job gives 0.
            if (lot.ProcessorData.TorrelioJob is TorrelioNfeJobVO nfeJob)
                return nfeJob.ResendInterval;
            if (lot.ProcessorData.TorrelioJob is TorrelioCteJobVO cteJob)
                return cteJob.ResendInterval;
            return 0;
        }

        private PendingConnection Find(string certificateName, long connectionId)
        {
            Dictionary<long, PendingConnection> byConnection;
            PendingConnection connection;
            if (!_connections.TryGetValue(certificateName, out byConnection) || !byConnection.TryGetValue(connectionId, out connection))
                return null;
            return connection;
        }

        private static int Count(PendingConnection connection)
        {
            // The lot in flight counts as pending, both for the offline threshold and for going
            // back online.
            return connection.PendingLots.Count + (connection.LotInProcessing != null ? 1 : 0);
        }
    }
}
