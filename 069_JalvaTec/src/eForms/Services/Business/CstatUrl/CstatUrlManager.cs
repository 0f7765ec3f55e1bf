/*
 * Loads a map from integer codes to URL strings out of a named database table. CstatUrlManager
 * forwards each call to one shared static CstatUrlServiceImpl. That service opens a connection
 * from DatabaseContext's provider, hands it to the CstatUrlDAO and returns the DAO's dictionary.
 */
using JalvaTec.Core.DAL;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.DAO;
using System.Collections.Generic;
using System.Data;

namespace JalvaTec.eForms.Services.Business.CstatUrl
{
    public class CstatUrlManager
    {
        private static readonly ICstatUrlService _cstatUrlService = new CstatUrlServiceImpl();
        public static IDictionary<int, string> GetUrlFromDatabase(string tableName)
        {
            var urlCache = _cstatUrlService.GetUrlFromDatabase(tableName);
            return urlCache;
        }
    }

    public class CstatUrlServiceImpl : ICstatUrlService, IBusinessService
    {
        public IDictionary<int, string> GetUrlFromDatabase(string tableName)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            // CreateConnection receives null. The using block disposes the connection once the
            // DAO's result is returned, so that result must be complete by then.
            using (IDbConnection connection = provider.CreateConnection(null))
            {
                provider.OpenConnection(connection);
                var dao = (ICstatUrlDAO)provider.GetDAO(JalvaTec.Services.DAO.DAOConst.CstatUrlDAO, connection);
                return dao.GetUrlFromDatabase(tableName);
            }
        }
    }
}
