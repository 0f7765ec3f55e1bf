/*
 * Implements ICreateService by pairing the ServiceConst.CacheUpdateEventService key with a fresh
 * CacheUpdateEventServiceImpl on each Service call.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Cache;

namespace JalvaTec.Services.Business
{
  class CreateCacheUpdateEventService : ICreateService
  {
    public string Key()
    {
      return ServiceConst.CacheUpdateEventService;
    }

    public IBusinessService Service()
    {
      return new CacheUpdateEventServiceImpl();
    }
  }
}
