/*
 * Keeps a list of consult connections placed in alert and runs a background loop that re-consults
 * them until they recover or run out of attempts. Callers add entries with AddConsultToAlert,
 * keyed by the connection's UF and the certificate name. Each subclass decides when a
 * UF/certificate pair counts as in alert, how to re-consult it and how to remove it, and starts
 * the thread that runs ProcessQueue. ProcessQueue picks one entry per pair under _lock and retries
 * each pair in alert at most every five minutes. It drops all of the pair's entries when a
 * re-consult succeeds or after six attempts.
 */
using JalvaTec.eForms.Services.Business.Processor.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Util.Log;

namespace JalvaTec.eForms.Services.Business.EntryDocuments.EntryConsultAlert
{
    public abstract class AbstractEntryConsultAlertManager
    {
        protected log4net.ILog _log;
        /// <summary>
        /// Static, so one field is shared by this class and every subclass, and each subclass
        /// constructor assigns it. C# lock is reentrant on the same thread, so ProcessQueue can
        /// call RemoveConsultToAlert while already holding it.
        /// </summary>
        protected static object _lock;

        /// <summary>
        /// One alert entry. LastConsultation starts at DateTime.MinValue, so the first pass over a
        /// new pair sees far more than five minutes elapsed and re-consults it at once.
        /// </summary>
        protected class EntryConsultAlertVO
        {
            public object Connection { get; set; }
            public EntryProcessorVO Processor { get; set; }
            public DateTime LastConsultation { get; set; }
            public short AttempsToConsult { get; set; }

            /// <summary>
            /// Gives log text. It is empty when Connection is null, and the endpoint part stays
            /// empty for connection types other than the two tested. Processor must be set whenever
            /// Connection is.
            /// </summary>
            public string GetConsultInfo()
            {
                var endPoint = string.Empty;
                if (Connection != null)
                {
                    if (Connection is VO.Connection.OutputConnection.NfeConnectionVO)
                        endPoint = (Connection as VO.Connection.OutputConnection.NfeConnectionVO).nfeConsultation;
                    else if (Connection is CteConnectionVO)
                        endPoint = (Connection as CteConnectionVO).cteConsultation;
                    return "ENDEREÇO: " + endPoint + " CERTIFICADO: " + Processor.TorrelioJob.CertName;
                }
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Can hold several entries for the same UF/certificate pair; the subclass
        /// HaveConsultInAlert counts them against its threshold.
        /// </summary>
        protected List<EntryConsultAlertVO> _entryConsultAlerts;
        protected Dictionary<int, int> _connections = new Dictionary<int, int>();

        /// <summary>
        /// cStat values that still count as failing: a re-consult returning any of them leaves the
        /// pair in alert.
        /// </summary>
        public List<int> CStatsToAlert = new List<int> { 0, 90, 999 };

        public AbstractEntryConsultAlertManager()
        {
            // Created before StartThread because the started thread reads this list.
            _entryConsultAlerts = new List<EntryConsultAlertVO>();
            _log = LogFactory.Instance.GetLogger( LogFactory.EntryConsultAlert );
            StartThread();
        }

        /// <summary>
        /// Adds only while the pair is not yet in alert, so entries pile up to the subclass
        /// threshold and then stop. For example, with a threshold of 3 and &gt;=, calls one to
        /// three see counts 0, 1 and 2 and add; the fourth sees 3 and is skipped.
        /// </summary>
        public void AddConsultToAlert(EntryProcessorVO processor, object connection)
        {
            lock (_lock)
            {
                if (!HaveConsultInAlert(connection, processor.TorrelioJob.CertName))
                {
                    var entryConsult = new EntryConsultAlertVO()
                    {
                        Connection = connection,
                        Processor = processor
                    };

                    _log.DebugFormat("Adicionando SEFAZ de consulta em alerta " + entryConsult.GetConsultInfo());

                    _entryConsultAlerts.Add(
                        entryConsult);

                    _log.DebugFormat("Adicionado SEFAZ de consulta em alerta " + entryConsult.GetConsultInfo());
                }
            }
        }

        /// <summary>
        /// Removes every entry of the pair, not just one; the removal itself is done by the
        /// subclass.
        /// </summary>
        public void RemoveConsultToAlert(EntryProcessorVO processor, object connection)
        {
            lock (_lock)
            {
                RemoveConsultInAlert(connection, processor.TorrelioJob.CertName);
            }
        }

        /// <summary>
        /// Returns -1 for any connection that is neither type, so ProcessQueue groups such entries
        /// by certificate name alone.
        /// </summary>
        private int CheckConnectionUF(EntryConsultAlertVO process)
        {
            int uf = -1;
            if (process.Connection is VO.Connection.OutputConnection.NfeConnectionVO)
                uf = (process.Connection as VO.Connection.OutputConnection.NfeConnectionVO).uf;
            else if (process.Connection is CteConnectionVO)
                uf = (process.Connection as CteConnectionVO).uf;

            return uf;
        }

        protected void ProcessQueue()
        {
            // Never returns; it runs for the life of the thread.
            while (true)
            {
                if (_entryConsultAlerts.Count > 0)
                {
                    // The copy is built under the lock, so the slow re-consults below run without
                    // holding it.
                    var distinctConsults = new List<EntryConsultAlertVO>();

                    lock (_lock)
                    {
                        foreach (var entryConsultAlert in _entryConsultAlerts)
                        {

                            // Keeps the first entry in list order for each UF/certificate pair.
                            // That entry's counter and timestamp stand for the whole pair.
                            if (!distinctConsults.Any(x => CheckConnectionUF(x) == CheckConnectionUF(entryConsultAlert) && x.Processor.TorrelioJob.CertName == entryConsultAlert.Processor.TorrelioJob.CertName))
                                distinctConsults.Add(entryConsultAlert);
                        }
                    }

                    foreach (var consult in distinctConsults)
                    {
                        // Pairs below the threshold, or already removed, are skipped, and no
                        // attempt is counted for them.
                        if (HaveConsultInAlert(consult.Connection, consult.Processor.TorrelioJob.CertName))
                        {
                            // Example: the first retry is immediate and later ones come every five
                            // minutes, so after failures at about 0, 5, 10, 15, 20 and 25 minutes
                            // the next pass removes the pair.
                            if (consult.AttempsToConsult == 6)
                            {
                                _log.Debug("SEFAZ de consulta em alerta " + consult.GetConsultInfo() + " excedeu o limite de tempo e será removida do gerenciador.");

                                lock (_lock)
                                {
                                    RemoveConsultToAlert(consult.Processor, consult.Connection);
                                }
                            }
                            else
                            {
                                var timeSpan = DateTime.Now.Subtract(consult.LastConsultation);

                                if (timeSpan.TotalMinutes >= 5)
                                {
                                    if (CouldConsult(consult))
                                    {
                                        lock (_lock)
                                        {
                                            _log.Debug("Realizada a comunicação com sucesso na SEFAZ de consulta em alerta " + consult.GetConsultInfo());

                                            RemoveConsultToAlert(consult.Processor, consult.Connection);
                                        }
                                    }

                                    // Also runs after a success, but that entry has already left
                                    // the list by then.
                                    consult.AttempsToConsult++;
                                    consult.LastConsultation = DateTime.Now;
                                }
                            }
                        }
                    }

                    // Waits 5 seconds between passes while entries exist, and 20 seconds when the
                    // list is empty.
                    System.Threading.Thread.Sleep(5000);
                }
                else
                {
                    System.Threading.Thread.Sleep(20000);
                }
            }
        }

        /// <summary>
        /// Must start a thread that runs ProcessQueue; it is called from the base constructor.
        /// </summary>
        protected abstract void StartThread();

        /// <summary>
        /// Returns true when the pair has recovered, which makes ProcessQueue remove it.
        /// </summary>
        protected abstract bool CouldConsult(EntryConsultAlertVO entryConsultAlert);

        public abstract bool HaveConsultInAlert(object connection, string certName);

        /// <summary>
        /// Does not lock by itself; RemoveConsultToAlert wraps it in _lock.
        /// </summary>
        public abstract void RemoveConsultInAlert(object connection, string certName);
    }
}
