/*
 * Exposes related-document queries as a service, delegating nearly every call to one DAO that the
 * base class also holds. Paired methods with and without the HQL suffix forward to the DAO methods
 * of the matching name. The only logic of its own picks, for a given document, the other member of
 * its relation for substitution integration.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.IRelatedDocumentDAO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.RelatedDocument;
using JalvaTec.eForms.New.Core.Interfaces;
using JalvaTec.eForms.New.Core.Services;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.eForms.New.Core.Business.Impl.Services.RelatedDocument
{
    public class RelatedDocumentServiceImpl : ServiceBase<RelatedDocumentVO>, IRelatedDocumentService
    {
        private IRelatedDocumentDAO dao;

        public RelatedDocumentServiceImpl(IRelatedDocumentDAO documentDao) : base(documentDao)
        {
            this.dao = documentDao;
        }
        
        public bool HasRelatedDocument(long logDocID)
        {
            return dao.HasRelatedDocument(logDocID);
        }

        public bool HasRelatedDocumentHQL(long logDocID)
        {
            return dao.HasRelatedDocumentHQL(logDocID);
        }

        public LogDocumentVO GetParentLogDoc(long logDocID)
        {
            return dao.GetParentLogDoc(logDocID);
        }

        public LogDocumentVO GetParentLogDocHQL(long logDocID)
        {
            return dao.GetParentLogDocHQL(logDocID);
        }

        public RelatedDocumentVO GetRelatedDocumentByLogDocId(long logDocId)
        {
            return dao.GetRelatedDocumentByLogDocId(logDocId);
        }

        /// <summary>
        /// Looks up the relation record for logDocId and returns its counterpart: the first child
        /// when the record has no parent, otherwise a sibling under the same parent chosen by
        /// tpEmis.
        /// </summary>
        public RelatedDocumentVO GetRelatedDocumentForSubstitutionIntegration(long logDocId, string tpEmis)
        {
            RelatedDocumentVO relatedDocument = dao.GetRelatedDocumentByLogDocId(logDocId);

            // No relation record for this document means there is no counterpart to return.
            if (relatedDocument == null) return null;

            // A record without a parent is taken as the parent itself, so its first child is the
            // counterpart.
            if (relatedDocument.Parent == null) return relatedDocument.Children[0];


            // Siblings are the parent's children minus the one whose log document is logDocId
            // itself.
            List<RelatedDocumentVO> relatedDocumentList = relatedDocument.Parent.Children.Where(child => child.LogDocument.Id != logDocId).ToList();
            if (relatedDocumentList.Count == 0) return null;

            // The default is the last sibling; with two or more siblings and tpEmis "4", the first
            // is chosen. For example, with three siblings the index is 2 normally and 0 when
            // tpEmis is "4", while a single sibling is index 0 either way.
            int index = relatedDocumentList.Count - 1;

            if (relatedDocumentList.Count > 1)
                if (tpEmis.Equals("4")) index = 0;
            return relatedDocumentList[index];
        }
        public RelatedDocumentVO GetParentRelatedDocumentByLogDocId(long logDocID)
        {
            return dao.GetParentRelatedDocumentByLogDocId(logDocID);
        }

        public RelatedDocumentVO GetChildDocumentsByParentLogDocId(long logDocId)
        {
            return dao.GetChildDocumentsByParentLogDocId(logDocId);
        }

        public void RemoveByLogDocIdHQL(long logDocId)
        {
            dao.RemoveByLogDocIdHQL(logDocId);
        }

        public List<long> GetAllChildDocumentsLogDocIdHQL(long logDocId)
        {
            return dao.GetAllChildDocumentsLogDocIdHQL(logDocId);
        }

        public List<RelatedDocumentVO> GetAllRelatedDocumentsByParentId(long parentId)
        {
            return dao.GetAllRelatedDocumentsByParentId(parentId);
        }
    }
}
