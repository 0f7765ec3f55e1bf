/*
 * Implements ICreateService by pairing the ServiceConst.ColdSync key with a method that builds a
 * new ColdSyncServiceImpl on every call.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.Cold;

namespace JalvaTec.Services.Business
{
    class CreateColdSyncService : ICreateService
    {
        public string Key()
        {
            return ServiceConst.ColdSync;
        }

        public IBusinessService Service()
        {
            return new ColdSyncServiceImpl();
        }
    }
}
