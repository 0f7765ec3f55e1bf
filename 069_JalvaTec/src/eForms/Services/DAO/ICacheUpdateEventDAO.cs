/*
 * Lists all cache update events and deletes one by id; it extends no base interface.
 */
using System.Collections.Generic;
using JalvaTec.eForms.VO.Cache;

namespace JalvaTec.eForms.Services.DAO
{
    public interface ICacheUpdateEventDAO
    {
        List<CacheUpdateEventVO> GetAll();
        void Delete(long id);
    }
}
