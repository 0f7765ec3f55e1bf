/*
 * Reads, tests, deletes and updates the status rows kept for a log document, each row carrying a
 * status Kind, a process reference, a date and an optional CStat value. Most methods use the
 * current NHibernate session through LINQ or HQL, while two use native SQL against the
 * TBLOGDOCUMENTSTATUS table. One read opens its own session with forced flushing and cache
 * refresh. The methods share no state besides the session, so they can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.DAO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.LogDocument;
using NHibernate;
using NHibernate.Linq;
using NHibernate.Transform;
using Spring.Data.NHibernate;

namespace JalvaTec.eForms.New.Core.Business.NHibernate.DAO.LogDocument
{
    public class LogDocumentStatusDAOImpl : DaoBase<LogDocumentStatusVO>
, ILogDocumentStatusDAO
    {
        #region Métodos do Log Document Status

        /// <summary>
        /// Projects only the Kind column, so no full entities are loaded; no ordering is applied,
        /// and a document without rows yields an empty list.
        /// </summary>
        public List<LogDocumentStatusEnum> FindAllLogDocumentStatusEnum(long logDocId)
        {
            List<LogDocumentStatusEnum> listLogDocumentStatusEnum;
            IQueryable<LogDocumentStatusEnum> query;
            try
            {
                query = CurrentSession.Query<LogDocumentStatusVO>().Where(m => m.Document.Id == logDocId).Select(m => m.Kind);

                listLogDocumentStatusEnum = query.ToList();
            }
            catch (Exception e)
            {
                throw e;
            }

            return listLogDocumentStatusEnum;
        }

        public List<LogDocumentStatusEnum> FindAllLogDocumentStatusEnumHQL(long logDocId)
        {
            // Filters on the LogDocId property directly instead of going through the Document
            // association used by the LINQ variant.
            return CurrentSession.CreateQuery("select ls.Kind from LogDocumentStatusVO ls where ls.LogDocId = :LogDocId")
            .SetParameter("LogDocId", logDocId)
            .List<LogDocumentStatusEnum>().ToList();
        }

        public bool HasStatusHQL(long logDocID, LogDocumentStatusEnum[] statusList)
        {
            // Fetches the matching Ids and counts them in memory, so the result is true as soon as
            // one row of the document has any of the given kinds.
            var listStatusVOs = CurrentSession.CreateQuery("select ls.Id from LogDocumentStatusVO ls where ls.LogDocId = :LogDocId and ls.Kind in (:Kinds)")
                                    .SetParameter("LogDocId", logDocID)
                                    .SetParameterList("Kinds", statusList)
                                    .List<long>().ToList();

            return listStatusVOs.Count > 0;
        }

        public bool HasStatusHQL(long logDocID, long processId, LogDocumentStatusEnum[] statusList)
        {

            var listStatusVOs = CurrentSession.CreateQuery("select ls.ProcessId from LogDocumentStatusVO ls where ls.LogDocId = :LogDocId and ls.Kind in (:Kinds)")
                                    .SetParameter("LogDocId", logDocID)
                                    .SetParameterList("Kinds", statusList)
                                    .List<long>().ToList();


            // True when at least one matching row has a ProcessId lower than processId; with
            // stored ids 5 and 9 and processId 7, the row with 5 makes it true, while processId 5
            // gives false.
            bool retorno = false;
            foreach (long processIdBase in listStatusVOs)
            {
                if (processId > processIdBase)
                    retorno = true;
            }

            return retorno;
        }

        public bool HasStatus(long logDocID, params LogDocumentStatusEnum[] statusList)
        {
            IQueryable<LogDocumentStatusVO> query;
            bool hasStatus;
            try
            {
                // Any() is sent to the database as an existence check, and params lets callers
                // pass one kind or several.
                query = CurrentSession.Query<LogDocumentStatusVO>()
                    .Where(m => m.Document.Id == logDocID && statusList.Contains(m.Kind));
                hasStatus = (query != null && query.Any());
            }
            catch (Exception e)
            {
                throw e;
            }
            return hasStatus;
        }

        public bool HasStatus(long logDocID, long processID, LogDocumentStatusEnum status)
        {
            IQueryable<LogDocumentStatusVO> query;
            bool hasStatus;
            try
            {
                // Needs all three to match: the document, this exact kind and this exact process
                // Id.
                query = CurrentSession.Query<LogDocumentStatusVO>()
                    .Where(m => m.Document.Id == logDocID && m.Kind == status && m.Process.Id == processID);
                hasStatus = (query != null && query.Any());
            }
            catch (Exception e)
            {
                throw e;
            }
            return hasStatus;
        }

        public bool HasStatus(long logDocID, long processId, params LogDocumentStatusEnum[] statusList)
        {
            IQueryable<LogDocumentStatusVO> query;
            bool hasStatus;
            try
            {
                query = CurrentSession.Query<LogDocumentStatusVO>()
                    .Where(m => m.Document.Id == logDocID && statusList.Contains(m.Kind));
                hasStatus = false;
                // Unlike the overload above, this one loads whole entities and compares in memory,
                // so it is true when any matching row belongs to a process with a lower Id than
                // processId.
                foreach (LogDocumentStatusVO statusVO in query)
                {
                    if (processId > statusVO.Process.Id)
                        hasStatus = true;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return hasStatus;
        }

        public List<LogDocumentStatusVO> FindAllLogDocumentStatusByKind(long logDocId, params LogDocumentStatusEnum[] specificStatus)
        {
            IQueryable<LogDocumentStatusVO> statusVOs;
            List<LogDocumentStatusVO> listLogDocumentStatusVO;
            try
            {
                // Highest Id first, so the most recently inserted row comes first if Ids grow with
                // inserts.
                statusVOs = CurrentSession.Query<LogDocumentStatusVO>()
                    .Where(m => m.Document.Id == logDocId && specificStatus.Contains(m.Kind))
                    .OrderByDescending(m => m.Id);

                listLogDocumentStatusVO = statusVOs.ToList();
            }
            catch (Exception e)
            {
                throw e;
            }
            return listLogDocumentStatusVO;
        }

        public List<LogDocumentStatusVO> FindAllLogDocumentStatusByKind(long logDocId, long processId, LogDocumentStatusEnum specificStatus)
        {
            IQueryable<LogDocumentStatusVO> statusVOs;
            List<LogDocumentStatusVO> listLogDocumentStatusVO;
            try
            {
                // Same ordering as the params overload, but limited to one kind and one process.
                statusVOs = CurrentSession.Query<LogDocumentStatusVO>()
                   .Where(m => m.Document.Id == logDocId && m.Kind == specificStatus && m.Process.Id == processId)
                   .OrderByDescending(m => m.Id);

                listLogDocumentStatusVO = statusVOs.ToList();
            }
            catch (Exception e)
            {
                throw e;
            }
            return listLogDocumentStatusVO;
        }

        public List<LogDocumentStatusVO> FindLastLogDocumentStatusByKindAndProcessKind(
            long logDocId, ProcessorEnum processKind, params LogDocumentStatusEnum[] statusList)
        {
            // Both enum values are cast to int so the process kind is compared by its number; the
            // newest StatusDate wins, and Id breaks ties between rows with the same date.
            var statusVOs =
                CurrentSession.Query<LogDocumentStatusVO>()
                    .Where(
                        m =>
                            m.Document.Id == logDocId && statusList.Contains(m.Kind) &&
                            (int) m.Process.Kind == (int) processKind)
                    .OrderByDescending(m => m.StatusDate)
                    .ThenByDescending(m => m.Id);

            // Returns a list of zero or one element instead of a single entity.
            return statusVOs.Take(1).ToList();
        }

        public List<LogDocumentStatusVO> FindAllLogDocumentStatusByKind(long logDocId, long processId, params LogDocumentStatusEnum[] statusList)
        {
            IQueryable<LogDocumentStatusVO> statusVOs;
            List<LogDocumentStatusVO> listLogDocumentStatusVO;
            try
            {
                statusVOs = CurrentSession.Query<LogDocumentStatusVO>()
                    .Where(m => m.Document.Id == logDocId && statusList.Contains(m.Kind) && m.Process.Id == processId)
                    .OrderByDescending(m => m.Id);

                listLogDocumentStatusVO = statusVOs.ToList();
            }
            catch (Exception e)
            {
                throw e;
            }
            return listLogDocumentStatusVO;
        }

        public List<LogDocumentStatusVO> FindAllLogDocumentStatusByLogDocument(long logDocId)
        {
                     

            // With true as the second argument, a session is created if none is bound; the modes
            // set next stay on the returned session object after this method ends.
            var session = SessionFactoryUtils.GetSession(this.HibernateTemplate.SessionFactory,true);
            // FlushMode.Always writes pending changes before the query, so rows saved earlier in
            // the same session are included.
            session.FlushMode = FlushMode.Always;
            // CacheMode.Refresh reads from the database and refreshes the second-level cache
            // instead of reading rows from it.
            session.CacheMode = CacheMode.Refresh;


            IQueryable<LogDocumentStatusVO> statusVOs;
            List<LogDocumentStatusVO> listLogDocumentStatusVO;
            try
            {
                // Oldest StatusDate first, the reverse of the Id-descending order used elsewhere.
                statusVOs = session.Query<LogDocumentStatusVO>()
                    .Where(m => m.Document.Id == logDocId)
                    .OrderBy(m => m.StatusDate);
                listLogDocumentStatusVO = statusVOs.ToList();
            }
            catch (Exception e)
            {
                throw e;
            }
            return listLogDocumentStatusVO;
        }

        public void RemoveByLogDocIdAndStatusHQL(long logDocId, LogDocumentStatusEnum[] statusList)
        {
            try
            {
                // Runs as one bulk HQL delete; entities already loaded in the session are not
                // updated by it.
                CurrentSession.CreateQuery("delete LogDocumentStatusVO lds where lds.LogDocId = :LogDocId and lds.Kind in (:Kinds)")
                .SetParameter("LogDocId", logDocId)
                .SetParameterList("Kinds", statusList)
                .ExecuteUpdate();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public void RemoveByLogDocIdHQL(long logDocId)
        {
            try
            {
                // Deletes every status row of the document, whatever its kind.
                CurrentSession.CreateQuery("delete LogDocumentStatusVO lds where lds.LogDocId = :LogDocId")
                .SetParameter("LogDocId", logDocId)
                .ExecuteUpdate();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public int GetRejectedStatusCount(long logDocId, int cStat)
        {
            try
            {
                // Counts only Rejected rows whose CStatNullable equals cStat; the Ids are loaded
                // and counted in memory.
                var listStatusVOs = CurrentSession.CreateQuery(
                    "select ls.Id from LogDocumentStatusVO ls where ls.LogDocId = :LogDocId and ls.Kind = :Kind and ls.CStatNullable = :cStat")
                    .SetParameter("LogDocId", logDocId)
                    .SetParameter("Kind", LogDocumentStatusEnum.Rejected)
                    .SetParameter("cStat", cStat)
                    .List<long>().ToList();

                return listStatusVOs.Count;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public List<LogDocumentStatusVO> FindAllLogDocumentStatusById(long logDocumentId)
        {
            List<LogDocumentStatusVO> listStatus;
            // Returns every status row of the document, highest Id first, through the plain
            // current session.
            listStatus = CurrentSession.Query<LogDocumentStatusVO>()
                                       .Where(s => s.Document.Id == logDocumentId)
                                       .OrderByDescending(s => s.Id)
                                       .ToList();
            return listStatus;
        }

        public bool HasEpecDuplicated(long logDocId)
        {
            // Looks only for EPECRejected rows whose CStatNullable is 631.
            List<LogDocumentStatusVO> listStatus =
                CurrentSession.Query<LogDocumentStatusVO>()
                    .Where(m => m.Document.Id == logDocId && m.Kind == LogDocumentStatusEnum.EPECRejected && m.CStatNullable == 631)
                    .ToList();
            return (listStatus != null && listStatus.Any());
        }

        public void RemoveLogStatusOlderHQL(long logDocId, LogDocumentStatusEnum kind)
        {
            // Native SQL on the table and column names, so the mapping's property names don't
            // apply here.
            var sql =
                "DELETE FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = :LogDocId " +
                "AND KIND = :Kind AND DATESTATUS < :DateSearch";

            try
            {
                // DateTime.Now is taken from the application clock, so every row of this kind
                // dated before the call is deleted.
                CurrentSession.CreateSQLQuery(sql)
                            .SetParameter("LogDocId", logDocId)
                            .SetParameter("Kind", kind)
                            .SetParameter("DateSearch", DateTime.Now)
                            .ExecuteUpdate();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void UpdateLogStatus(LogDocumentStatusVO lds)
        {
            // Updates every row of the document with this kind, not just one, setting the same
            // ProcessId and CStat on all of them.
            var sql = "UPDATE TBLOGDOCUMENTSTATUS SET PROCESSID = :ProcessId, CSTAT = :Cstat WHERE LOGDOCID = :LogDocId " +
                      "AND KIND = :Kind ";
            try
            {
                // Kind is passed as its GetHashCode result rather than as the enum value itself.
                CurrentSession.CreateSQLQuery(sql)
                     .SetParameter("ProcessId", lds.ProcessId)
                     .SetParameter("Cstat", lds.CStat)
                     .SetParameter("LogDocId", lds.LogDocId)
                     .SetParameter("Kind", lds.Kind.GetHashCode())

                     .ExecuteUpdate();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        public List<LogDocumentStatusVO> FindOlderLogDocumentStatusByKind(long logDocId, LogDocumentStatusEnum kind)
        {
            IQueryable<LogDocumentStatusVO> statusVOs;
            List<LogDocumentStatusVO> listLogDocumentStatusVO;
            try
            {
                // Keeps rows of the kind dated before the application's current time, lowest Id
                // first.
                statusVOs = CurrentSession.Query<LogDocumentStatusVO>()
                    .Where(m => m.Document.Id == logDocId && m.Kind == kind && m.StatusDate < DateTime.Now)
                    .OrderBy(m => m.Id);

                listLogDocumentStatusVO = statusVOs.ToList();
            }
            catch (Exception e)
            {
                throw e;
            }
            return listLogDocumentStatusVO;
        }


        public LogDocumentStatusEnum FindLatestLogDocumentStatus(long logDocId)
        {
            IQueryable<LogDocumentStatusEnum> query;
            LogDocumentStatusEnum latestStatus;
            try
            {
                // Projects Kind after sorting by Id descending, so only the kind of the row with
                // the highest Id is read.
                query =
                    CurrentSession.Query<LogDocumentStatusVO>().Where(m => m.Document.Id == logDocId).OrderByDescending(
                        m => m.Id).Select(m => m.Kind);
                // With no rows FirstOrDefault returns default(LogDocumentStatusEnum), the member
                // with underlying value 0 if one exists.
                latestStatus = query.FirstOrDefault();
            }
            catch (Exception e)
            {
                throw e;
            }
            return latestStatus;
        }

        #endregion
    }
}
