/*
 * Answers contingency questions for an NFe job using the job's configuration flags and the
 * emission-type character of a document key, without keeping any state. All methods except
 * IsContingency and CanGenerateEPEC cast the job with "as" to TorrelioNfeJobVO and read its flags
 * directly, so callers must pass an NFe job.
 */
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Manager;
using JalvaTec.Util;

namespace JalvaTec.eForms.Services.Util {
    public class ContingencyHelper {       
        public static bool ShouldAwaitAuthorizationOrForbidden(TorrelioJobVO job) {
            return (job as TorrelioNfeJobVO).IntegrateSubWhenAuthorizeOrForbidContingency;
        }

        /// <summary>
        /// Uses the same flag as the single-argument overload, but also requires the log document
        /// to have a related document. Because of &amp;&amp;, HasRelatedDocument is called only
        /// when the flag is set.
        /// </summary>
        public static bool ShouldAwaitAuthorizationOrForbidden(TorrelioJobVO job, long logDocId) {
            var logDocumentService = ServiceFactory.Instance.Factory.GetService(ServiceConst.LogDocument) as ILogDocumentService;
            var isAwaiting = (job as TorrelioNfeJobVO).IntegrateSubWhenAuthorizeOrForbidContingency && logDocumentService.HasRelatedDocument(logDocId);

            return isAwaiting;
        }

        public static bool HasOtherContingency(string currentDocumentKey, TorrelioJobVO job) {
            var torrelioNfeJobVO = job as TorrelioNfeJobVO;
            // Reads the character at index 34 of the key without its prefix, the same position
            // DocKeyHelper.GetEmissionTypeFromDocumentKey uses. Codes other than 1, 4, 6 and 7
            // return false.
            var currentTpEmis = currentDocumentKey.RemoveDocumentKeyPrefix().Substring(34, 1);
            switch (currentTpEmis) {
                case "1":
                    return torrelioNfeJobVO.AutomateContingencyDocumentsGenerationSend || torrelioNfeJobVO.AutomateContingencyDocumentsGenerationReturn;
                case "4":
                    return torrelioNfeJobVO.AutomateAlternativeContingencyDocumentsGenerationEPEC;
                case "6":
                case "7":
                    return torrelioNfeJobVO.AutomateContingencyDocumentsGenerationSendSVC || torrelioNfeJobVO.AutomateContingencyDocumentsGenerationReturnSVC;
            }

            return false;
        }

        /// <summary>
        /// Only NFe jobs can count as contingency here. For them, codes 2, 4, 5, 6 and 7 count, and
        /// 1, 3, 9 or any other value do not.
        /// </summary>
        public static bool IsContingency(string currentTpEmis, TorrelioJobVO job) {
            if (job is TorrelioNfeJobVO)
                return currentTpEmis.IsEqualsAny("2", "4", "5", "6", "7");

            return false;
        }

        /// <summary>
        /// EPEC is refused only when an SVC connection is given, the job uses SVC, and the status
        /// manager reports SVC online for this uf. In every other case it is allowed.
        /// </summary>
        public static bool CanGenerateEPEC(int uf, TorrelioNfeJobVO job, NfeConnectionVO svcConnection) {
            if (svcConnection != null && job.UseSVC)
                return !SVCConnectionStatusManager.Instance.IsSVCOnline(uf, svcConnection, job.CertName);
            return true;
        }
    }
}
