/*
 * Answers contingency questions for a CT-e job from its configuration flags and the emission type.
 * Two variants also ask the services pool whether the log document has related documents.
 * HasOtherContingency reads the emission type from the document key, while IsContingency takes the
 * code directly.
 */
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Pools.Services;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;

using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Util;

namespace JalvaTec.eForms.New.Core.Business.Impl.Util
{
    public class ContingencyHelper : IContingencyHelper
    {
        /// <summary>
        /// Must be set before either logDocId overload is called; the one-argument check does not
        /// use it.
        /// </summary>
        public IServicesPool _pool;

        public bool ShouldAwaitAuthorizationOrForbidden(TorrelioCteJobVO job)
        {
            return job.JobConfigXmlObject.Fields.IntegrateSubWhenAuthorizeOrForbidContingency;
        }

        public bool ShouldAwaitAuthorizationOrForbiddenHQL(TorrelioCteJobVO job, long logDocId)
        {
            // The configuration flag is tested first, so the related-document query runs only when
            // the flag is true.
            return job.JobConfigXmlObject.Fields.IntegrateSubWhenAuthorizeOrForbidContingency && _pool.RelatedDocumentService.HasRelatedDocumentHQL(logDocId);
        }

        public bool ShouldAwaitAuthorizationOrForbidden(TorrelioCteJobVO job, long logDocId)
        {
            return job.JobConfigXmlObject.Fields.IntegrateSubWhenAuthorizeOrForbidContingency && _pool.RelatedDocumentService.HasRelatedDocument(logDocId);
        }

        public bool HasOtherContingency(string currentDocumentKey, TorrelioCteJobVO job)
        {
            // The emission type is the single character at index 34 of the key after prefix
            // removal. A shorter key makes Substring throw.
            string tipoEmissaoAtual = currentDocumentKey.RemoveDocumentKeyPrefix().Substring(34, 1);

            switch (tipoEmissaoAtual)
            {
                case "1":
                    return job.AutomateContingencyDocumentsGenerationSend || job.AutomateContingencyDocumentsGenerationReturn;

                case "4":
                    return job.JobConfigXmlObject.Fields.AutomateContingDocGenEpec;

                case "7":
                case "8":
                    return job.JobConfigXmlObject.Fields.AutomateContingencyDocumentsGenerationSendSVC || job.JobConfigXmlObject.Fields.AutomateContingencyDocumentsGenerationReturnSVC;

                // Any other code, such as 2, 3 or 5, reports no automated contingency.
                default:
                    return false;
            }
        }

        public bool IsContingency(string currentTpEmis)
        {
            // Codes 2, 4, 5, 7 and 8 count as contingency; 1, 3 and all other values do not.
            return currentTpEmis.IsEqualsAny("2", "4", "5", "7", "8");
        }
    }
}
