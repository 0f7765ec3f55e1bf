/*
 * Implements ICreateService by pairing the ServiceConst.EntryExecutor key with a method that
 * builds a new EntryExecutorServiceImpl on every call.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.EntryExecutor;

namespace JalvaTec.Services.Business
{
    class CreateEntryExecutorsService : ICreateService
    {
        public string Key()
        {
            return ServiceConst.EntryExecutor;
        }

        public IBusinessService Service()
        {
            return new EntryExecutorServiceImpl();
        }
    }
}
