using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the CacheUpdateEvent DAO: the shared SQL of AbstractCacheUpdateEventDAOImpl runs as it stands.
    /// </summary>
    public class MySqlCacheUpdateEventDAOImpl : AbstractCacheUpdateEventDAOImpl
    {
    }
}
