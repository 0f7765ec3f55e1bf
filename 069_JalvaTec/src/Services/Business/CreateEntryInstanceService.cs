/*
 * Implements ICreateService by pairing the ServiceConst.EntryInstance key with a method that
 * builds a new EntryInstanceServiceImpl on every call.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.EntryInstance;

namespace JalvaTec.Services.Business
{
    class CreateEntryInstanceService : ICreateService
    {
        public string Key()
        {
            return ServiceConst.EntryInstance;
        }

        public IBusinessService Service()
        {
            return new EntryInstanceServiceImpl();
        }
    }
}
