using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.CacheUpdateEvent;
using JalvaTec.eForms.Services.DAO.Core;
using JalvaTec.Framework.Exceptions;

namespace JalvaTec.eForms.Services.DAO.Oracle
{
    public class OracleCacheUpdateEventDAOImpl : AbstractCacheUpdateEventDAOImpl
    {
    }
}
