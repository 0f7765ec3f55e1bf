/*
 * MDFe variant of the alert manager. It is a lazily created single instance whose thread, named
 * TCAM, runs the shared ProcessQueue loop. Entries are matched by MdfeConnectionVO.Uf and
 * certificate name, and re-consults go through WSEntryHelper.GetRetConsult.
 */
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Util;
using System;
using System.Linq;
using System.Threading;
using JalvaTec.Util;
using JalvaTec.Util.Log;

namespace JalvaTec.eForms.Services.Business.EntryDocuments.EntryConsultAlert
{
    public class MDFeEntryConsultAlertManager : AbstractEntryConsultAlertManager
    {
        /// <summary>
        /// Compared with &gt;=, so a pair is in alert at three entries; the fourth
        /// AddConsultToAlert call for that pair is skipped.
        /// </summary>
        private readonly int _consultInAlert = 3;

        private static MDFeEntryConsultAlertManager _instance;
        public static MDFeEntryConsultAlertManager Instance
        {
            // Created on first read; constructing it also starts the background thread through the
            // base constructor.
            get { return _instance ?? (_instance = new MDFeEntryConsultAlertManager()); }
        }

        private MDFeEntryConsultAlertManager()
        {
            _lock = new object();
        }
        protected override void StartThread()
        {
            Thread thread = new Thread(new ThreadStart(ProcessQueue));
            thread.Name = "TCAM";
            thread.Priority = ThreadPriority.Normal;
            thread.Start();
        }

        protected override bool CouldConsult(EntryConsultAlertVO entryConsultAlert)
        {
            // This cast sits outside the try, so a Connection that is not an MdfeConnectionVO
            // throws out of CouldConsult.
            var mdfeConnection = (MdfeConnectionVO)entryConsultAlert.Connection;

            _log.DebugFormat("Tentando reconsultar SEFAZ de consulta em alerta " + entryConsultAlert.GetConsultInfo());

            try
            {
                var retConsult = WSEntryHelper.GetRetConsult(entryConsultAlert.Processor, _log, mdfeConnection);
                _log.DebugFormat("CSTAT retornado: {0}. Documento {1}", retConsult.cStat, entryConsultAlert.Processor.DocumentKey);
                // True means recovered, because the cStat is not among CStatsToAlert. Exceptions
                // return false and still count as one of the six attempts.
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
            var mdfeConnection = (MdfeConnectionVO)connection;
            // Every entry's Connection must be an MdfeConnectionVO for this cast; matching uses Uf
            // and certificate name.
            var consults = _entryConsultAlerts.FindAll(x => ((MdfeConnectionVO)x.Connection).Uf == mdfeConnection.Uf && x.Processor.TorrelioJob.CertName == certName);
            return consults.Count >= _consultInAlert;
        }

        public override void RemoveConsultInAlert(object connection, string certName)
        {
            var mdfeConnection = (MdfeConnectionVO)connection;
            // Drops every entry of the pair at once.
            _entryConsultAlerts.RemoveAll(x => ((MdfeConnectionVO)x.Connection).Uf == mdfeConnection.Uf && x.Processor.TorrelioJob.CertName == certName);
        }
    }
}
