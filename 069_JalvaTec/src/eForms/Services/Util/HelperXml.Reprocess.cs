using System;
using System.Linq;
using log4net;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.LogDocument;

namespace JalvaTec.Services.Util
{
    /// <summary>
    /// Automatic reprocessing of rejected output documents: a rejection whose cStat is in the configured
    /// list schedules one AutoReprocess (AutoCancReprocess for a cancellation) status per attempt, an
    /// interval apart, which the reprocessing job picks up once its date is due (NFe and MDFe jobs only,
    /// as that job reads them); any other cStat ends the cycle.
    /// </summary>
    public static partial class HelperXml
    {
        /// <summary>
        /// Returns whether the document stays in the automatic reprocessing cycle.
        /// </summary>
        public static bool VerifyProcessForAutoReprocess(long processId, int cStat, long logDocId, bool isCancel, ILog log, int jobKind)
        {
            var config = GeneralSettings.Instance.AutomaticReprocessingConfig;
            if (config == null || !config.AutReprocessRejectedDoc || string.IsNullOrWhiteSpace(config.OutputCStatReject))
                return false;
            if (jobKind != (int)TorrelioJobType.NFe && jobKind != (int)TorrelioJobType.MDFe)
                return false;

            LogDocumentStatusEnum kind = isCancel ? LogDocumentStatusEnum.AutoCancReprocess : LogDocumentStatusEnum.AutoReprocess;
            string[] cStats = config.OutputCStatReject.Split(',').Select(x => x.Trim()).ToArray();
            if (!cStats.Contains(Convert.ToString(cStat)))
            {
                RemoveProcessAutoReprocess(processId, cStat, logDocId, isCancel, log, jobKind);
                return false;
            }

            ILogDocumentService logDocumentService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
            if (logDocumentService.HasStatus(logDocId, kind))
                return true;

            for (int i = 1; i <= config.NumberOfAttempts; ++i)
            {
                log.DebugFormat("Inserindo o status {0} para o logDocId {1} referente tentativa de número {2}", kind, logDocId, i);
                MessagesManager.InsertLogStatus(processId, logDocId, cStat, kind, DateTime.Now.AddHours(i * config.TimeBetweenAttempts));
            }
            return true;
        }

        /// <summary>
        /// Ends the automatic reprocessing cycle of the document: its pending AutoReprocess
        /// (AutoCancReprocess for a cancellation) statuses are removed.
        /// </summary>
        public static void RemoveProcessAutoReprocess(long processId, int cStat, long logDocId, bool isCancel, ILog log, int jobKind)
        {
            LogDocumentStatusEnum kind = isCancel ? LogDocumentStatusEnum.AutoCancReprocess : LogDocumentStatusEnum.AutoReprocess;
            ILogDocumentService logDocumentService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
            if (logDocumentService.HasStatus(logDocId, kind))
            {
                log.DebugFormat("Removendo todos os status {0} para o logDocId {1}", kind, logDocId);
                logDocumentService.RemoveLogMessageStatus(logDocId, kind);
            }
        }
    }
}
