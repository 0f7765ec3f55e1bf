/*
 * Declares the RelatedDocumentVO access beyond IDaoBase, keyed by log document ids. It covers
 * whether a document has relations, its parent log document, its own, parent or child relation,
 * all child ids, all relations under a parent, and removal.
 */
using System;
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.DAO;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.IRelatedDocumentDAO
{
    /// <summary>
    /// Related DocumentDAO, as RelatedDocumentDAOImpl (022) implements it.
    /// </summary>
    public interface IRelatedDocumentDAO : IDaoBase<RelatedDocumentVO>
    {
        bool HasRelatedDocument(Int64 logDocID);
        /// <summary>
        /// Several members here have an HQL-suffixed twin that takes the same argument, as GetById
        /// and GetByIdHQL do in IDaoBase.
        /// </summary>
        bool HasRelatedDocumentHQL(Int64 logDocID);
        LogDocumentVO GetParentLogDoc(Int64 logDocID);
        LogDocumentVO GetParentLogDocHQL(Int64 logDocID);
        RelatedDocumentVO GetRelatedDocumentByLogDocId(Int64 logDocId);
        RelatedDocumentVO GetChildDocumentsByParentLogDocId(Int64 logDocId);
        List<Int64> GetAllChildDocumentsLogDocIdHQL(Int64 logDocId);
        RelatedDocumentVO GetParentRelatedDocumentByLogDocId(Int64 logDocID);
        void RemoveByLogDocIdHQL(Int64 logDocId);
        List<RelatedDocumentVO> GetAllRelatedDocumentsByParentId(Int64 parentId);
    }
}
