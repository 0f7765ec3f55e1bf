/*
 * Oracle cache update event access, taking every behavior from its base.
 */
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.eForms.Services.DAO.Oracle
{
    public class OracleCacheUpdateEventDAOImpl : AbstractCacheUpdateEventDAOImpl
    {
    }
}
