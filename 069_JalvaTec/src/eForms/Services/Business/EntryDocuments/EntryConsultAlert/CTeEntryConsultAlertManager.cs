/*
 * CTe variant of the alert manager. It is a lazily created single instance whose thread, named
 * TCAC, runs the shared ProcessQueue loop. Entries are matched by CteConnectionVO.uf and
 * certificate name, and re-consults go through WSEntryHelper.GetRetConsultCTe.
 */
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Util;
using System;
using System.Linq;
using JalvaTec.Util;

namespace JalvaTec.eForms.Services.Business.EntryDocuments.EntryConsultAlert
{
    public class CTeEntryConsultAlertManager : AbstractEntryConsultAlertManager
    {
        /// <summary>
        /// Compared with a strict &gt;, so a pair counts as in alert only at four entries, and
        /// AddConsultToAlert keeps adding until then.
        /// </summary>
        private int _consultInAlert = 3;

        private static CTeEntryConsultAlertManager _instance;
        public static CTeEntryConsultAlertManager Instance
        {
            // Created on first read; constructing it also starts the background thread through the
            // base constructor.
            get { return _instance ?? (_instance = new CTeEntryConsultAlertManager()); }
        }

        private CTeEntryConsultAlertManager()
        {
            _lock = new object();
        }

        protected override void StartThread()
        {
            System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(ProcessQueue));
            thread.Name = "TCAC";
            thread.Priority = System.Threading.ThreadPriority.Normal;
            thread.Start();
        }


        protected override bool CouldConsult(EntryConsultAlertVO entryConsultAlert)
        {
            // This cast sits outside the try, so every entry in this manager must carry a
            // CteConnectionVO or an InvalidCastException escapes.
            var cteConnection = (CteConnectionVO)entryConsultAlert.Connection;

            _log.DebugFormat("Tentando reconsultar SEFAZ de consulta em alerta " + entryConsultAlert.GetConsultInfo());

            try
            {
                var retConsult = WSEntryHelper.GetRetConsultCTe(entryConsultAlert.Processor, _log, false, cteConnection);
                _log.DebugFormat("CSTAT retornado: {0}. Documento {1}", retConsult.cStat, entryConsultAlert.Processor.DocumentKey);
                // True means recovered, because the returned cStat is not among CStatsToAlert. An
                // exception returns false, and ProcessQueue still counts it as an attempt.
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
            var cteConnection = (CteConnectionVO)connection;

            // Counts all entries with the same uf and certificate; every entry's Connection must
            // be a CteConnectionVO for this cast.
            var consults = _entryConsultAlerts.FindAll(x => ((CteConnectionVO)x.Connection).uf == cteConnection.uf && x.Processor.TorrelioJob.CertName == certName);
            return consults.Count > _consultInAlert;
        }

        public override void RemoveConsultInAlert(object connection, string certName)
        {
            var cteConnection = (CteConnectionVO)connection;
            // Removes every matching entry at once, whatever its attempt count.
            _entryConsultAlerts.RemoveAll(x => ((CteConnectionVO)x.Connection).uf == cteConnection.uf && x.Processor.TorrelioJob.CertName == certName);
        }
    }
}
