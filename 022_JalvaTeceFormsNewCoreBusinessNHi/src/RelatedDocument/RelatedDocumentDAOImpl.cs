/*
 * Queries links between log documents stored as RelatedDocumentVO rows, where each row points at
 * one log document and may point at a parent row. Several lookups exist in both a LINQ form and an
 * HQL form that reach the same link through different mapped properties: LogDocument.Id versus
 * LogDocId, and Parent versus ParentIdNullable. All calls go through the session inherited from
 * DaoBase, and the delete runs as a bulk HQL statement.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using JalvaTec.eForms.New.Core.DAO;

using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;

using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.IRelatedDocumentDAO;
using NHibernate.Linq;

namespace JalvaTec.eForms.New.Core.Business.NHibernate.DAO.RelatedDocument {
    public class RelatedDocumentDAOImpl : DaoBase<RelatedDocumentVO>, IRelatedDocumentDAO {
        public bool HasRelatedDocument(Int64 logDocID) {
            IQueryable<RelatedDocumentVO> iq = base.CurrentSession.Query<RelatedDocumentVO>().Where(d => d.LogDocument.Id == logDocID);
            return iq.Any();
        }

        public bool HasRelatedDocumentHQL(Int64 logDocID) {
            var ids = base.CurrentSession.CreateQuery("select rd.Id from RelatedDocumentVO rd where rd.LogDocId = :LogDocId")
                .SetInt64("LogDocId", logDocID)
                .List<long>();

            return ids.Any();
        }

        public LogDocumentVO GetParentLogDoc(Int64 logDocID) {
            IQueryable<RelatedDocumentVO> iq = base.CurrentSession.Query<RelatedDocumentVO>().Where(d => d.LogDocument.Id == logDocID);
            RelatedDocumentVO rd = iq.FirstOrDefault();

            return (rd != null && rd.Parent != null) ? rd.Parent.LogDocument : null;
        }

        public LogDocumentVO GetParentLogDocHQL(Int64 logDocID) {
            // UniqueResult returns null when no row matches and throws when more than one row
            // does.
            var result = base.CurrentSession.CreateQuery("select ld from RelatedDocumentVO rd, RelatedDocumentVO rdd , LogDocumentVO ld where rd.ParentIdNullable = rdd.Id and rdd.LogDocId = ld.Id and rd.LogDocId = :LogDocId")
                .SetInt64("LogDocId", logDocID)
                .UniqueResult<LogDocumentVO>();

            return result;
        }

       public RelatedDocumentVO GetRelatedDocumentByLogDocId(Int64 logDocId)
       {
            IQueryable<RelatedDocumentVO> iq = base.CurrentSession.Query<RelatedDocumentVO>().Where(d => d.LogDocument.Id == logDocId);
            return iq.FirstOrDefault();
       }

       public RelatedDocumentVO GetChildDocumentsByParentLogDocId(Int64 logDocId)
       {
           IQueryable<RelatedDocumentVO> iq = base.CurrentSession.Query<RelatedDocumentVO>().Where(d => d.Parent.LogDocument.Id == logDocId);
           return iq.FirstOrDefault();
       }

        public List<Int64> GetAllChildDocumentsLogDocIdHQL(Int64 logDocId) {
            // The rdd rows for the given log document anchor the match. An rd row qualifies as a
            // sibling, as rdd's parent, or, when rdd has no parent, as rdd itself or one of its
            // children. SQL null equality fails, so the sibling test only applies when rdd has a
            // parent. Example: a root with log doc 10 has children with 20 and 30. A call with 20
            // yields 20 and 30 through the shared parent, plus 10 as the parent. A call with 10
            // yields the same three.
            var result = base.CurrentSession.CreateQuery("select rd.LogDocId from RelatedDocumentVO rd, RelatedDocumentVO rdd , LogDocumentVO ld where (rd.ParentIdNullable = rdd.ParentIdNullable OR rd.Id = rdd.ParentIdNullable OR (rdd.ParentIdNullable is null and (rd.Id = rdd.Id OR rd.ParentIdNullable = rdd.Id))) and rdd.LogDocId = ld.Id and rdd.LogDocId = :LogDocId")
                .SetInt64("LogDocId", logDocId)
                .List<Int64>();

            return result.ToList<Int64>();
        }

        public RelatedDocumentVO GetParentRelatedDocumentByLogDocId(Int64 logDocID) {
            IQueryable<RelatedDocumentVO> iq = base.CurrentSession.Query<RelatedDocumentVO>().Where(d => d.LogDocument.Id == logDocID);
            RelatedDocumentVO rd = iq.FirstOrDefault();

            // A row without a parent is returned itself, so callers get the root either way; the
            // result is null only when no row exists.
            if (rd != null && rd.Parent != null)
                return rd.Parent;
            else
                return rd;
        }

        public void RemoveByLogDocIdHQL(Int64 logDocId) {
            // ExecuteUpdate deletes directly in the database; entities already loaded into the
            // session are left as they were.
            base.CurrentSession.CreateQuery("delete RelatedDocumentVO rd where rd.LogDocId = :LogDocId")
                .SetInt64("LogDocId", logDocId)
                .ExecuteUpdate();
        }

        public List<RelatedDocumentVO> GetAllRelatedDocumentsByParentId(Int64 parentId) {
            IQueryable<RelatedDocumentVO> iq = base.CurrentSession.Query<RelatedDocumentVO>().Where(d => d.Parent.Id == parentId);

            return iq.ToList<RelatedDocumentVO>();
        }
    }
}
