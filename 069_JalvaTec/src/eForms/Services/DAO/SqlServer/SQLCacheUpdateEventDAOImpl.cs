/*
 * Declares the SQL Server cache-update-event DAO, adding nothing to
 * AbstractCacheUpdateEventDAOImpl.
 */
using JalvaTec.eForms.Services.DAO.Core;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.VO;

namespace JalvaTec.eForms.Services.DAO.SqlServer
{
    public class SQLCacheUpdateEventDAOImpl : AbstractCacheUpdateEventDAOImpl
    {
    }
}
