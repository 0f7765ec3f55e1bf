/*
 * Gives access to stored event reasons. Each method gets the shared provider, creates its own
 * connection in a using block, gets the event reasons DAO for it and delegates to it. The two read
 * methods request the DAO without a transaction. UpdateEventReasons runs the whole list in one
 * transaction, committed only after the DAO call returns.
 */
using JalvaTec.Core.DAL;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.DAO;
using JalvaTec.Services.DAO;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.EventReasons
{
    public class EventReasonsServiceImpl : IEventReasonsService, IBusinessService
    {
        public List<EventReasonsVO> FindAllEventReasons()
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (System.Data.IDbConnection conn = provider.CreateConnection())
            {
                IEventReasonsDAO dao = (IEventReasonsDAO)provider.GetDAO(DAOConst.EventReasonsDAO, conn);
                return dao.FindAllEventReasons();
            }
        }

        public EventReasonsVO FindEventReasonsById(long id)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (System.Data.IDbConnection conn = provider.CreateConnection())
            {
                IEventReasonsDAO dao = (IEventReasonsDAO)provider.GetDAO(DAOConst.EventReasonsDAO, conn);
                return dao.FindEventReasonsByID(id);
            }
        }

        public void UpdateEventReasons(List<EventReasonsVO> reasons)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (System.Data.IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                // If the DAO update throws, the commit is skipped and the connection is disposed
                // with the transaction still uncommitted.
                System.Data.IDbTransaction transaction = provider.BeginTransaction(conn);
                IEventReasonsDAO dao = (IEventReasonsDAO)provider.GetDAO(DAOConst.EventReasonsDAO, conn, transaction);

                dao.UpdateEventReasons(reasons);

                provider.CommitTransaction(transaction);
            }
        }
    }
}
