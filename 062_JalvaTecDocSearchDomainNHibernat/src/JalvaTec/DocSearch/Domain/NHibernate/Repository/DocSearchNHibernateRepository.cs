/*
 * Reads and writes DocSearchRequest rows through NHibernate for the request repository. Each data
 * method opens its own session from the shared NHibernateContext, does its work in one
 * transaction, commits, and on any exception rolls back and rethrows, so no session or transaction
 * lasts past the call. GetPendingRequests claims requests by moving them from Unprocessed to
 * Processing; ResetProcessingRequests puts requests left in Processing back to Unprocessed and
 * purges old Finished ones. Objects returned are detached, since their session is disposed before
 * the method returns.
 */
using JalvaTec.DocSearch.Domain.NHibernate.Context;
using JalvaTec.DocSearch.Domain.Repository;
using JalvaTec.DocSearch.Domain.VO;
using NHibernate;
using NHibernate.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.DocSearch.Domain.NHibernate.Repository
{
    public class DocSearchNHibernateRepository : DocSearchAbstractRepository
    {
        /// <summary>
        /// One per repository; the session factory behind it is shared by table name through
        /// NHibernateSessionManager.
        /// </summary>
        private NHibernateContext _nHibernateContext;

        public DocSearchNHibernateRepository(RepositoryContext baseContext) : base(baseContext)
        {
            // Building the context picks the provider strategy and creates or reuses the session
            // factory, so mapping or connection setup errors can surface here as
            // DatabaseConnectionException.
            _nHibernateContext = new NHibernateContext(baseContext);
        }
        #region "IDocSearchRepository"
        /// <summary>
        /// Reports whether a session can be opened; no transaction or query is needed.
        /// </summary>
        protected override bool TryConnection()
        {
            Boolean connectionEstablished = false;
            try
            {
                // Opening and disposing at once is enough, because OpenSession throws when the
                // connection is not open.
                using ((_nHibernateContext.OpenSession()))
                {
                }
                connectionEstablished = true;
            }
            catch (Exception)
            {
                connectionEstablished = false;
            }

            return connectionEstablished;
        }

        public override void ResetProcessingRequests()
        {
            using (var session = _nHibernateContext.OpenSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    try
                    {
                        // First returns every Processing request to Unprocessed, so requests left
                        // in Processing are claimed again by GetPendingRequests.
                        String commandResetString = "update DocSearchRequest as req set req.Status = :p0 where req.Status = :p1";
                        session.CreateQuery(commandResetString)
                                .SetParameter("p0", DocSearchRequestStatusEnum.Unprocessed)
                                .SetParameter("p1", DocSearchRequestStatusEnum.Processing)
                                .ExecuteUpdate();

                        // Then deletes Finished requests created at least a day ago by local time;
                        // e.g. run at 10:00, one created at 09:00 the previous day is removed, one
                        // created at 11:00 is kept.
                        String commandDeleteString = "delete DocSearchRequest as req where req.Status = :p0 and req.Created <= :p1";
                        session.CreateQuery(commandDeleteString)
                                .SetParameter("p0", DocSearchRequestStatusEnum.Finished)
                                .SetParameter("p1", DateTime.Now.AddDays(-1))
                                .ExecuteUpdate();

                        // Both bulk statements commit together, so a failure in either leaves
                        // neither applied.
                        transaction.Commit();
                    }
                    catch (Exception Ex)
                    {
                        // Undoes any partial work before the exception reaches the caller.
                        transaction.Rollback();
                        throw Ex;
                    }
                }
            }
        }

        public override Boolean CheckForNewRequests()
        {
            int newRequestsCount = 0;
            using (var session = _nHibernateContext.OpenSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    try
                    {
                        // Counts matching rows in the database rather than loading the requests.
                        newRequestsCount = session.Query<DocSearchRequest>().Where(request => request.Status == DocSearchRequestStatusEnum.Unprocessed).Select(request => request.ProtocolID).Count();

                        transaction.Commit();
                    }
                    catch (Exception Ex)
                    {
                        transaction.Rollback();
                        throw Ex;
                    }
                }
            }
            // E.g. a count of 3 gives true, 0 gives false.
            return newRequestsCount > 0;
        }

        /// <summary>
        /// Claims at most recordsCount Unprocessed requests, lowest ProtocolID first, marks them
        /// Processing and returns them, all within one transaction.
        /// </summary>
        public override IEnumerable<DocSearchRequest> GetPendingRequests(Int32 recordsCount)
        {
            IEnumerable<DocSearchRequest> newRequests = Enumerable.Empty<DocSearchRequest>();
            using (ISession session = _nHibernateContext.OpenSession())
            {
                using (ITransaction transaction = session.BeginTransaction())
                {
                    try
                    {
                        // Only ids are read first, ordered and limited in the query; e.g.
                        // Unprocessed ids 9, 5 and 7 with recordsCount 2 give [5, 7].
                        List<long> protocols = session.Query<DocSearchRequest>().Where(request => request.Status == DocSearchRequestStatusEnum.Unprocessed).OrderBy(request => request.ProtocolID).Select(request => request.ProtocolID).Take(recordsCount).ToList();

                        // With no ids the update and reload are skipped and the empty sequence set
                        // above is returned.
                        if (protocols.Count > 0)
                        {
                            // The bulk update changes the rows directly in the database, not
                            // through entities held by the session.
                            session.CreateQuery("update DocSearchRequest as req set req.Status = :p0 where req.ProtocolID IN (:p1)")
                                    .SetParameter("p0", DocSearchRequestStatusEnum.Processing)
                                    .SetParameterList("p1", protocols)
                                    .ExecuteUpdate();

                            // Reloaded after the update so the objects carry the Processing
                            // status; ToList loads them while the session is open, and the query
                            // sets no order.
                            newRequests = session.Query<DocSearchRequest>().Where(request => protocols.Contains(request.ProtocolID)).ToList();
                        }

                        transaction.Commit();
                    }
                    catch (Exception Ex)
                    {
                        transaction.Rollback();
                        throw Ex;
                    }
                }
            }
            return newRequests;
        }

        public override void SaveRequest(DocSearchRequest request)
        {
            using (var session = _nHibernateContext.OpenSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    try
                    {
                        // NHibernate decides between insert and update from the request's
                        // ProtocolID.
                        session.SaveOrUpdate(request);
                        transaction.Commit();
                    }
                    catch (Exception Ex)
                    {
                        transaction.Rollback();
                        throw Ex;
                    }
                }
            }
        }

        public override DocSearchRequest GetRequest(long protocolID)
        {
            DocSearchRequest request = null;
            using (var session = _nHibernateContext.OpenSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    try
                    {
                        // Returns null when no request has the given ProtocolID.
                        request = session.Query<DocSearchRequest>().Where(req => req.ProtocolID == protocolID).FirstOrDefault();
                        transaction.Commit();
                    }
                    catch (Exception Ex)
                    {
                        transaction.Rollback();
                        throw Ex;
                    }
                }
            }
            return request;
        }

        public override void DeleteRequest(DocSearchRequest request)
        {
            using (var session = _nHibernateContext.OpenSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    try
                    {
                        // The delete is flushed when the transaction commits.
                        session.Delete(request);
                        transaction.Commit();
                    }
                    catch (Exception Ex)
                    {
                        transaction.Rollback();
                        throw Ex;
                    }
                }
            }
        }
        #endregion
    }
}
