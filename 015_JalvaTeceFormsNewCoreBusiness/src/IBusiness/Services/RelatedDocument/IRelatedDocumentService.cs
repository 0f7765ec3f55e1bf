/*
 * Declares reads and removal for links between log documents: whether a log document has a related
 * one, its parent as a LogDocumentVO or as a RelatedDocumentVO, and the children under a parent.
 */
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Services;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.RelatedDocument
{
    /// <summary>
    /// Related Document Service, as RelatedDocumentServiceImpl (015) implements it.
    /// </summary>
    public interface IRelatedDocumentService : IServiceBase<RelatedDocumentVO>
    {
        bool HasRelatedDocument(long logDocID);
        bool HasRelatedDocumentHQL(long logDocID);
        LogDocumentVO GetParentLogDoc(long logDocID);
        LogDocumentVO GetParentLogDocHQL(long logDocID);
        RelatedDocumentVO GetRelatedDocumentByLogDocId(long logDocId);
        RelatedDocumentVO GetRelatedDocumentForSubstitutionIntegration(long logDocId, string tpEmis);
        RelatedDocumentVO GetParentRelatedDocumentByLogDocId(long logDocID);
        /// <summary>
        /// Returns one RelatedDocumentVO, not a list; GetAllChildDocumentsLogDocIdHQL returns the
        /// child ids as a List&lt;long&gt;.
        /// </summary>
        RelatedDocumentVO GetChildDocumentsByParentLogDocId(long logDocId);
        void RemoveByLogDocIdHQL(long logDocId);
        List<long> GetAllChildDocumentsLogDocIdHQL(long logDocId);
        List<RelatedDocumentVO> GetAllRelatedDocumentsByParentId(long parentId);
    }
}
