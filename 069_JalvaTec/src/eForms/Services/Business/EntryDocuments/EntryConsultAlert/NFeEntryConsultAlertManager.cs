/*
 * NFe variant of the alert manager. It is a lazily created single instance whose thread, named
 * TCAN, runs the shared ProcessQueue loop. Entries are matched by NfeConnectionVO.uf and
 * certificate name, and re-consults go through WSEntryHelper.GetRetConsultWithSVRSFallback.
 */
using JalvaTec.eForms.Services.Util;
using System;
using System.Linq;
using System.Threading;
using JalvaTec.Util;

namespace JalvaTec.eForms.Services.Business.EntryDocuments.EntryConsultAlert
{
    public class NFeEntryConsultAlertManager : AbstractEntryConsultAlertManager
    {
        /// <summary>
        /// Compared with &gt;=, so a pair is in alert at three entries, and AddConsultToAlert stops
        /// adding once it gets there.
        /// </summary>
        private int _consultInAlert = 3;

        private static NFeEntryConsultAlertManager _instance;
        public static NFeEntryConsultAlertManager Instance
        {
            // Created on first read; constructing it also starts the background thread through the
            // base constructor.
            get { return _instance ?? (_instance = new NFeEntryConsultAlertManager()); }
        }
        
        private NFeEntryConsultAlertManager()
        {
            _lock = new object();
        }

        protected override void StartThread()
        {
            Thread thread = new Thread(new ThreadStart(ProcessQueue));
            thread.Name = "TCAN";
            thread.Priority = ThreadPriority.Normal;
            thread.Start();
        }

        protected override bool CouldConsult(EntryConsultAlertVO entryConsultAlert)
        {
            // This cast sits outside the try, so every entry in this manager must carry an
            // NfeConnectionVO.
            var nfeConnection = (VO.Connection.OutputConnection.NfeConnectionVO)entryConsultAlert.Connection;

            _log.DebugFormat("Tentando reconsultar SEFAZ de consulta em alerta " + entryConsultAlert.GetConsultInfo());

            try
            {
                var retConsult = WSEntryHelper.GetRetConsultWithSVRSFallback(entryConsultAlert.Processor, _log, nfeConnection);
                _log.DebugFormat("CSTAT retornado: {0}. Documento {1}", retConsult.cStat, entryConsultAlert.Processor.DocumentKey);
                // True means recovered, because the cStat is not among CStatsToAlert. A thrown
                // exception returns false, and ProcessQueue still counts the attempt.
                return !retConsult.cStat.IsIn(CStatsToAlert.ToArray());
            }
            catch (Exception e)
            {
                _log.Debug("Erro ao tentar reconsultar SEFAZ de consulta. Ex: " + e.Message);
                return false;
            }
        }

        public override bool HaveConsultInAlert(object connection, string certName)
        {
            var nfeConnection = (VO.Connection.OutputConnection.NfeConnectionVO)connection;
            // Counts all entries with the same uf and certificate name; each entry's Connection
            // must be an NfeConnectionVO.
            var consults = _entryConsultAlerts.FindAll(x => ((VO.Connection.OutputConnection.NfeConnectionVO)x.Connection).uf == nfeConnection.uf && x.Processor.TorrelioJob.CertName == certName);
            return consults.Count >= _consultInAlert;
        }

        public override void RemoveConsultInAlert(object connection, string certName)
        {
            var nfeConnection = (VO.Connection.OutputConnection.NfeConnectionVO)connection;
            // Drops every entry of the pair at once.
            _entryConsultAlerts.RemoveAll(x => ((VO.Connection.OutputConnection.NfeConnectionVO)x.Connection).uf == nfeConnection.uf && x.Processor.TorrelioJob.CertName == certName);
        }
    }
}
