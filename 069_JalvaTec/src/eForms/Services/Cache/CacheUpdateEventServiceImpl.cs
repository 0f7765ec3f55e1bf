/*
 * Reads and deletes cache update event records through the DAO obtained from the shared database
 * provider, creating a fresh connection for each call and disposing it when the call ends.
 */
using JalvaTec.Core.DAL;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.DAO;
using JalvaTec.eForms.VO.Cache;
using JalvaTec.Services.DAO;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Cache
{
    public class CacheUpdateEventServiceImpl : ICacheUpdateEventService, IBusinessService
    {
        /// <summary>
        /// Deletes inside its own transaction; if dao.Delete throws, CommitTransaction is skipped
        /// and the using block still disposes the connection.
        /// </summary>
        public void Delete(long id)
        {
            IProvider prov = DatabaseContext.Instance.Provider;
            using (var con = prov.CreateConnection())
            {
                prov.OpenConnection(con);
                var tran = prov.BeginTransaction(con);
                ICacheUpdateEventDAO dao = (ICacheUpdateEventDAO)prov.GetDAO(DAOConst.CacheUpdateEventDAO, con, tran);

                dao.Delete(id);

                prov.CommitTransaction(tran);
            }
        }

        /// <summary>
        /// Hands the DAO the new connection without opening it here or starting a transaction.
        /// </summary>
        public List<CacheUpdateEventVO> GetAll()
        {
            IProvider prov = DatabaseContext.Instance.Provider;
            using (var con = prov.CreateConnection())
            {
                ICacheUpdateEventDAO dao = (ICacheUpdateEventDAO)prov.GetDAO(DAOConst.CacheUpdateEventDAO, con);

                return dao.GetAll();
            }
        }
    }
}
