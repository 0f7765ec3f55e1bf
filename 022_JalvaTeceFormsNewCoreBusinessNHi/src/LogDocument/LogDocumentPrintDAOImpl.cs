/*
 * Loads the print records of log documents through the current NHibernate session, filtering by
 * the Id of each record's LogDocument.
 */
using System;
using System.Linq;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.DAO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.LogDocument;
using NHibernate.Linq;

namespace JalvaTec.eForms.New.Core.Business.NHibernate.DAO.LogDocument
{
    public class LogDocumentPrintDAOImpl : DaoBase<LogDocumentPrintVO>, ILogDocumentPrintDAO
    {
        public List<LogDocumentPrintVO> GetLogDocumentPrintedsByLogDocIds(List<long> logDocIds)
        {
            // logDocIds.Contains becomes an SQL IN filter; nothing runs against the database until
            // ToList.
            var query = CurrentSession.Query<LogDocumentPrintVO>()
                .Where(doc => logDocIds.Contains(doc.LogDocument.Id));

            return query.ToList();
        }
    }
}
