/*
 * Declares contingency checks against a TorrelioCteJobVO: whether to await authorization or
 * forbidden, with or without a log document id and in an HQL-suffixed form, whether another
 * contingency exists for a document key, and whether a tpEmis string counts as contingency.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util
{
    /// <summary>
    /// Contingency Helper, as ContingencyHelper (015) implements it.
    /// </summary>
    public interface IContingencyHelper
    {
        bool ShouldAwaitAuthorizationOrForbidden(TorrelioCteJobVO job);
        bool ShouldAwaitAuthorizationOrForbiddenHQL(TorrelioCteJobVO job, long logDocId);
        bool ShouldAwaitAuthorizationOrForbidden(TorrelioCteJobVO job, long logDocId);
        bool HasOtherContingency(string currentDocumentKey, TorrelioCteJobVO job);
        bool IsContingency(string currentTpEmis);
    }
}
