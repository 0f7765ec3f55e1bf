/*
 * Business contract that lists every cache update event and deletes one by id.
 */
using System.Collections.Generic;
using JalvaTec.Core.Service;
using JalvaTec.eForms.VO.Cache;

namespace JalvaTec.eForms.Services.Cache
{
    public interface ICacheUpdateEventService : IBusinessService
    {
        List<CacheUpdateEventVO> GetAll();
        void Delete(long id);
    }
}
